#pragma warning disable
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

[System.CodeDom.Compiler.GeneratedCode("Nerdbank.GitVersioning.Tasks", "3.6.139.59561")]
[ExcludeFromCodeCoverage]
internal static class ThisAssembly
{
	/// <summary>Gets version components of the assembly.</summary>
	internal const string AssemblyConfiguration = "Release";

	/// <summary>Gets version components of the assembly.</summary>
	internal const string AssemblyFileVersion = "2.16.1.1";

	/// <summary>Gets version components of the assembly.</summary>
	internal const string AssemblyInformationalVersion = "2.16.1.1+53f9e92aa0";

	/// <summary>Gets version components of the assembly.</summary>
	internal const string AssemblyName = "CMS.Project";

	/// <summary>Gets version components of the assembly.</summary>
	internal const string AssemblyTitle = "CMS.Project";

	/// <summary>Gets version components of the assembly.</summary>
	internal const string AssemblyVersion = "2.16.0.0";

	/// <summary>Gets version control info of the last commit to before the assembly was built.</summary>
	internal const string GitCommitId = "53f9e92aa0d7ef3e0de5c8ef7836f2865cc098e7";

	/// <summary>Gets version control info of the last commit to before the assembly was built.</summary>
	internal static readonly DateTime GitCommitDate = new DateTime(638584512980000000, DateTimeKind.Utc);

	/// <summary>Gets the version of this project when built.</summary>
	internal const bool IsPrerelease = false;

	/// <summary>Gets the version of this project when built.</summary>
	internal const bool IsPublicRelease = true;

	/// <summary>Gets the version of this project when built.</summary>
	internal const string RootNamespace = "CMS.Project";
}
