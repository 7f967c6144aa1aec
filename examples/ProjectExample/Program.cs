// Does a caller's part: builds a project and a copy of it in the folder named first, then stores,
// runs, packs, unpacks, cleans, caches and compares them, and encrypts the password named third.
using CMS.Project;
using CMS.Project.Abstractions;
using Microsoft.Extensions.DependencyInjection;

if (args.Length < 3)
{
    Console.WriteLine("usage: ProjectExample <folder> <name> <password>");
    return;
}

// ProjectRunWithService makes the runner start and stop registered services; the three singletons
// add one service, one pack file unit and one clean unit.
var services = new ServiceCollection()
    .AddProject(options => options.ProjectRunWithService = true)
    .AddSingleton<IProjectService, EchoService>()
    .AddSingleton<IProjectPackerFileUnit, NotesUnit>()
    .AddSingleton<IProjectCleanUnit, EchoCleanUnit>()
    .BuildServiceProvider();
using var scope = services.CreateScope();
var provider = scope.ServiceProvider;

Project project, copy;
// Build failures come as ArgumentException, as the tests expect for an existing file; the message
// is printed and the program ends.
try
{
    project = await provider.GetRequiredService<IProjectBuilder>().BuildAsync(args[0], args[1]);
    // CopyFrom makes this build reuse the first project's content under the name with -copy and a
    // new id, as the tests check.
    copy = await provider.GetRequiredService<IProjectBuilder>().CopyFrom(project).BuildAsync(args[0], args[1] + "-copy");
}
catch (ArgumentException e)
{
    Console.WriteLine(e.Message);
    return;
}

Console.WriteLine($"built {project.FilePath}: id {project.Info.Id}, version {project.Info.Version}");
Console.WriteLine($"copied {copy.FilePath}: id {copy.Info.Id}");

var storage = provider.GetRequiredService<IProjectStorage>();
await storage.SaveProjectAsync(project.Info.Id, project);
await storage.SaveProjectAsync(copy.Info.Id, copy);
Console.WriteLine($"stored: {string.Join(", ", (await storage.GetAllProjectAsync()).Select(x => x.Name))}");

var runner = provider.GetRequiredService<IProjectRunner>();
await runner.RunAsync(project);
// Single throws unless exactly one IProjectService is registered.
var service = provider.GetServices<IProjectService>().Single();
Console.WriteLine($"running {(await provider.GetRequiredService<IProjectAccessor>().GetProjectAsync())?.Name}, {service.Key} {service.State}");

var packer = provider.GetRequiredService<IProjectPacker>();
// Both workers need Project set first; the unpacker throws ArgumentNullException without it.
packer.Project = project;
// The returned backup path is what the unpacker reads below.
var backup = await packer.PackAsync(Path.Combine(args[0], "backups"));
Console.WriteLine($"packed {backup}");
var unpacker = provider.GetRequiredService<IProjectUnpacker>();
unpacker.Project = project;
// Calls NotesUnit.UnpackFilesAsync, which prints the restored notes and the id file found in the
// backup.
await unpacker.UnpackAsync(backup);

var cleaner = provider.GetRequiredService<IProjectCleaner>();
cleaner.Project = project;
await cleaner.CleanAsync(project, new List<string> { "notes" });

// Stops the services started by RunAsync and clears the runner's project.
await runner.StopAsync();
Console.WriteLine($"stopped, {service.Key} {service.State}");

var cache = provider.GetRequiredService<IProjectUpgradedCache>();
cache.AddOrUpdate(project);
cache.SaveCache();
// Only the first project is added here, so the copy is expected to read false.
Console.WriteLine($"upgraded: {cache.IsUpgraded(project)}, {copy.Name} upgraded: {cache.IsUpgraded(copy)}, cache in {ProjectConsts.GetDefaultProjectDirPath()}");
// Different ids in the info make the tests expect differing hashes.
Console.WriteLine($"same file hash: {Project.EqualsFileHash(project, copy)}");

var encrypted = ProjectPasswordHelper.Encrypt(args[2]);
Console.WriteLine($"password encrypted: {encrypted[..16]}..., decrypted: {ProjectPasswordHelper.Decrypt(encrypted)}");

class EchoService : BaseProjectService
{
    public override string Key => "echo";

    public override string Description => "Says that it runs.";
}

// Packs a notes file kept beside the project and restores it from the backup.
class NotesUnit : IProjectPackerFileUnit, IProjectActionWith
{
    public Project? Project { get; set; }

    /// <summary>
    /// The notes sit beside the project file, with only the extension changed to .notes.
    /// </summary>
    private string NotesPath => Path.ChangeExtension(Project!.FilePath, ".notes");

    /// <summary>
    /// Rewrites the notes on each pack, then copies them into the backup's temp folder under the
    /// name notes.
    /// </summary>
    public Task PackFilesAsync(string tempPath, IList<string>? ids)
    {
        File.WriteAllText(NotesPath, $"notes of {Project!.Name}");
        File.Copy(NotesPath, Path.Combine(tempPath, "notes"));
        return Task.CompletedTask;
    }

    public Task UnpackFilesAsync(string tempPath, IList<string>? ids)
    {
        // Overwrites the notes beside the project; the id file read next is not written by this
        // unit.
        File.Copy(Path.Combine(tempPath, "notes"), NotesPath, true);
        Console.WriteLine($"unpacked: {File.ReadAllText(NotesPath)}, id {File.ReadAllText(Path.Combine(tempPath, "id"))}");
        return Task.CompletedTask;
    }
}

class EchoCleanUnit : IProjectCleanUnit
{
    public Task CleanAsync(Project project, IList<string> ids)
    {
        Console.WriteLine($"cleaned {string.Join(", ", ids)} of {project.Name}");
        return Task.CompletedTask;
    }
}
