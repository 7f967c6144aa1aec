/*
 * Checks the project library as registered by AddProject, each test building its own scoped
 * provider and working in a temp folder that Dispose removes. The tests cover building and copying
 * project files, storage, running with services, how the accessor picks a project, pack and unpack
 * through a file unit, cleaning, the upgrade cache on disk, project info parsing and password
 * encryption. The nested classes at the end log or fix what the library calls, so tests can assert
 * call order and arguments.
 */
using System.Text.Json.Nodes;
using CMS.Environment;
using CMS.Project;
using CMS.Project.Abstractions;
using Microsoft.Extensions.DependencyInjection;

namespace Tests;

public class ProjectTests : IDisposable
{
    /// <summary>
    /// Shared by LogService and LogCleanUnit so tests can assert the order of calls.
    /// </summary>
    private readonly List<string> _log = new();
    /// <summary>
    /// A unique folder per instance; the test never creates it, so Dispose deletes it only if it
    /// exists.
    /// </summary>
    private readonly string _dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

    public void Dispose()
    {
        if (Directory.Exists(_dir))
        {
            Directory.Delete(_dir, true);
        }
    }

    private IServiceProvider Provider(Action<ProjectOptions>? setup = null, Action<IServiceCollection>? add = null)
    {
        var services = new ServiceCollection().AddProject(setup);
        // Extra registrations come after AddProject, so for a service resolved singly the last one
        // registered wins.
        add?.Invoke(services);
        return services.BuildServiceProvider().CreateScope().ServiceProvider;
    }

    private Task<Project> BuildAsync(IServiceProvider provider, string name = "demo") =>
        provider.GetRequiredService<IProjectBuilder>().BuildAsync(_dir, name);

    [Fact]
    public async Task Build_WritesInfoThatReadsBack_AndRefusesAnExistingFile()
    {
        var provider = Provider();
        var project = await BuildAsync(provider);

        var info = await provider.GetRequiredService<IProjectFile>().GetProjectInfoAsync(project.FilePath);
        Assert.Equal(project.Info.GetInfos(), info.GetInfos());
        Assert.Equal("2.16.0", info.Version);
        // A second build with the same default name in the same folder must throw.
        await Assert.ThrowsAsync<ArgumentException>(() => BuildAsync(provider));
    }

    [Fact]
    public async Task CopyFrom_KeepsContentWithNewInfo()
    {
        var provider = Provider();
        var source = await BuildAsync(provider);
        var json = JsonNode.Parse(File.ReadAllText(source.FilePath))!;
        json["Pages"] = "home";
        File.WriteAllText(source.FilePath, json.ToJsonString());

        var copy = await provider.GetRequiredService<IProjectBuilder>().CopyFrom(source).BuildAsync(_dir, "copy");

        Assert.Equal("home", JsonNode.Parse(File.ReadAllText(copy.FilePath))!["Pages"]!.GetValue<string>());
        var info = await provider.GetRequiredService<IProjectFile>().GetProjectInfoAsync(copy.FilePath);
        Assert.Equal(copy.Info.Id, info.Id);
        Assert.NotEqual(source.Info.Id, info.Id);
        Assert.False(Project.EqualsFileHash(source, copy));
        // Copying the source file over the copy makes the contents, and so the hashes, equal.
        File.Copy(source.FilePath, copy.FilePath, true);
        Assert.True(Project.EqualsFileHash(source, copy));
    }

    [Fact]
    public async Task Storage_SavesListsAndRemoves()
    {
        var storage = Provider().GetRequiredService<IProjectStorage>();
        // The file path need not exist; Assert.Same below checks that storage hands back the very
        // object saved.
        var project = new Project("a.cmsproj", ProjectInfo.NewInfo());
        await storage.SaveProjectAsync("a", project);

        Assert.Same(project, await storage.GetProjectAsync("a"));
        Assert.Single(await storage.GetAllProjectAsync());
        await storage.RemoveProjectAsync("a");
        Assert.Null(await storage.GetProjectAsync("a"));
    }

    [Fact]
    public async Task Run_StartsServicesInPriorityOrder_AndTheAccessorFindsTheProject()
    {
        // "late" is registered first with priority 900 and "early" second with 100, so only
        // sorting by priority puts early first.
        var provider = Provider(o => o.ProjectRunWithService = true, s => s
            .AddSingleton<IProjectService>(new LogService(_log, "late", 900))
            .AddSingleton<IProjectService>(new LogService(_log, "early", 100)));
        var project = new Project("a.cmsproj", ProjectInfo.NewInfo());
        var runner = provider.GetRequiredService<IProjectRunner>();

        await runner.RunAsync(project);
        Assert.Same(project, await provider.GetRequiredService<IProjectAccessor>().GetProjectAsync());
        Assert.All(provider.GetServices<IProjectService>(), s => Assert.Equal(ProjectServiceState.Started, s.State));
        await runner.StopAsync();

        // Stopping also goes by ascending priority, so early stops before late.
        Assert.Equal(new[] { "start early", "start late", "stop early", "stop late" }, _log);
        Assert.Null(runner.Project);
    }

    [Fact]
    public async Task Accessor_ContextWins_ThenStrategiesInOrder()
    {
        var first = new Project("first.cmsproj", ProjectInfo.NewInfo());
        var second = new Project("second.cmsproj", ProjectInfo.NewInfo());
        // The first strategy gives null, so the accessor must go on to the second; the third is
        // never reached.
        var provider = Provider(o => o.ResolutionStrategies = new IProjectResolutionStrategy[]
        {
            new FixedStrategy(null), new FixedStrategy(first), new FixedStrategy(second)
        });

        Assert.Same(first, await provider.GetRequiredService<IProjectAccessor>().GetProjectAsync());
        // Once the context holds a project it wins over every strategy.
        provider.GetRequiredService<IProjectContext>().Project = second;
        Assert.Same(second, await provider.GetRequiredService<IProjectAccessor>().GetProjectAsync());
    }

    [Fact]
    public async Task PackThenUnpack_RestoresTheUnitsFiles()
    {
        // Registered as an instance, so the test holds the same object that the unpacker resolves
        // and gives Project to.
        var unit = new NotesUnit();
        var provider = Provider(add: s => s.AddSingleton<IProjectPackerFileUnit>(unit));
        var project = await BuildAsync(provider);
        var packer = provider.GetRequiredService<IProjectPacker>();
        packer.Project = project;
        // Notes is packed as "packed" and then changed, so reading "packed" afterwards proves the
        // file was restored.
        unit.Notes = "packed";

        var backup = await packer.PackAsync(_dir, new[] { "notes" });
        unit.Notes = "changed";
        var unpacker = provider.GetRequiredService<IProjectUnpacker>();
        // Without Project the unpacker throws before touching the backup.
        await Assert.ThrowsAsync<ArgumentNullException>(() => unpacker.UnpackAsync(backup));
        unpacker.Project = project;
        await unpacker.UnpackAsync(backup, new[] { "notes" });

        Assert.Equal("packed", unit.Notes);
        // The unpacker hands its Project to every unit that implements IProjectActionWith.
        Assert.Same(project, unit.Project);
    }

    [Fact]
    public async Task Clean_RunsEveryUnitWithTheIds()
    {
        var provider = Provider(add: s => s
            .AddSingleton<IProjectCleanUnit>(new LogCleanUnit(_log))
            .AddSingleton<IProjectCleanUnit>(new LogCleanUnit(_log)));
        var project = new Project("a.cmsproj", ProjectInfo.NewInfo());
        var cleaner = provider.GetRequiredService<IProjectCleaner>();

        await cleaner.CleanAsync(project, new[] { "x" });

        // Each of the two units logs the name a of a.cmsproj, the id x, and its own Project's name
        // a, which the cleaner must set though the test never sets the cleaner's Project.
        Assert.Equal(new[] { "clean a x a", "clean a x a" }, _log);
    }

    [Fact]
    public async Task UpgradeCache_MatchesHashes_ReloadsCacheJson_AndIgnoresOtherInstances()
    {
        var provider = Provider();
        var project = await BuildAsync(provider);
        var other = await BuildAsync(provider, "other");
        var cache = provider.GetRequiredService<IProjectUpgradedCache>();
        Assert.False(cache.IsUpgraded(project));
        cache.AddOrUpdate(project);
        cache.AddOrUpdate(other);
        cache.SaveCache();

        var environment = provider.GetRequiredService<AppEnvironment>();
        // A trailing space changes other's file after saving, so its recorded hash no longer
        // matches.
        File.AppendAllText(other.FilePath, " ");
        // A fresh cache built with the same environment must read what SaveCache wrote.
        var reloaded = new JsonProjectUpgradeCache(environment);
        Assert.True(reloaded.IsUpgraded(project));
        Assert.False(reloaded.IsUpgraded(other));

        // The cache file lies in the default project folder, outside _dir, so Dispose leaves it in
        // place.
        var cachePath = Path.Combine(ProjectConsts.GetDefaultProjectDirPath(), JsonProjectUpgradeCache.JsonFileName);
        // Replacing the instance hash makes the saved entries belong to another install, so they
        // must be ignored.
        File.WriteAllText(cachePath, File.ReadAllText(cachePath).Replace(environment.InstanceHash, "another"));
        Assert.False(new JsonProjectUpgradeCache(environment).IsUpgraded(project));
    }

    [Fact]
    public void ProjectInfo_RoundTripsAndFillsDefaults()
    {
        var info = ProjectInfo.NewInfo();
        Assert.Equal(info.GetInfos(), ProjectInfo.NewInfo(info.GetInfos()).GetInfos());

        var partial = ProjectInfo.NewInfo(new Dictionary<string, string> { ["Version"] = "1.0.0", ["Other"] = "x" });
        // Known keys are taken, unknown ones like Other are accepted, and missing ones such as the
        // id are filled in.
        Assert.Equal("1.0.0", partial.Version);
        Assert.Equal(32, partial.Id.Length);
        // A CreateTime that cannot be parsed must throw FormatException.
        Assert.Throws<FormatException>(() => ProjectInfo.NewInfo(new Dictionary<string, string> { ["CreateTime"] = "bad" }));
    }

    [Fact]
    public void Password_DecryptReversesEncrypt()
    {
        // The non-ASCII ä checks that characters beyond ASCII survive the round trip.
        var encrypted = ProjectPasswordHelper.Encrypt("pässword");
        Assert.NotEqual("pässword", encrypted);
        Assert.Equal("pässword", ProjectPasswordHelper.Decrypt(encrypted));
    }

    private class LogService(List<string> log, string key, int priority) : BaseProjectService
    {
        public override string Key => key;

        public override string Description => key;

        public override int Priority => priority;

        public override Task StartAsync(IServiceProvider serviceProvider)
        {
            log.Add("start " + key);
            return base.StartAsync(serviceProvider);
        }

        public override Task StopAsync(IServiceProvider serviceProvider)
        {
            log.Add("stop " + key);
            return base.StopAsync(serviceProvider);
        }
    }

    private class FixedStrategy(Project? project) : IProjectResolutionStrategy
    {
        public ValueTask<Project?> ResolveProjectAsync(IServiceProvider serviceProvider) => ValueTask.FromResult(project);
    }

    private class NotesUnit : IProjectPackerFileUnit, IProjectActionWith
    {
        public Project? Project { get; set; }

        public string Notes { get; set; } = "";

        /// <summary>
        /// Uses the first id as the file name, so packing and unpacking both need ids; null ids
        /// make ids![0] throw NullReferenceException.
        /// </summary>
        public Task PackFilesAsync(string tempPath, IList<string>? ids) =>
            File.WriteAllTextAsync(Path.Combine(tempPath, ids![0]), Notes);

        public async Task UnpackFilesAsync(string tempPath, IList<string>? ids) =>
            Notes = await File.ReadAllTextAsync(Path.Combine(tempPath, ids![0]));
    }

    private class LogCleanUnit(List<string> log) : IProjectCleanUnit, IProjectActionWith
    {
        public Project? Project { get; set; }

        public Task CleanAsync(Project project, IList<string> ids)
        {
            log.Add($"clean {project.Name} {string.Join(",", ids)} {Project?.Name}");
            return Task.CompletedTask;
        }
    }
}
