/*
 * Shared names and paths for project files: the .cmsproj and .cmsbak extensions, the default
 * data/projects directory under the app base, a new temp directory path per call, and a version
 * string from the executing assembly.
 */
using System.Reflection;

namespace CMS.Project;

public static class ProjectConsts
{
    public const string ProjectFileExtension = ".cmsproj";

    public const string ProjectBackupFileExtension = ".cmsbak";

    public static string GetProjectFilePath(string path, string name)
    {
        return Path.Combine(path, name + ProjectFileExtension);
    }

    public static string GetDefaultProjectDirPath()
    {
        // Creates the directory on demand, so callers always get a path that exists.
        var dir = Path.Combine(AppContext.BaseDirectory, "data", "projects");
        if (!Directory.Exists(dir))
        {
            Directory.CreateDirectory(dir);
        }

        return dir;
    }

    public static string GetTempDirectoryPath()
    {
        // Only builds the path; the directory is not created here, so callers such as
        // ProjectPacker create it themselves.
        return Path.Combine(AppContext.BaseDirectory, "temp", Guid.NewGuid().ToString("N"));
    }

    public static string GetVersionFromAssembly()
    {
        var assembly = Assembly.GetExecutingAssembly();
        var version = assembly.GetName().Version;
        if (version == null)
        {
            return "Unknown";
        }

        return $"{version.Major}.{version.Minor}.{version.Build}";
    }
}
