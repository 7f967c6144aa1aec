/*
 * Checks the plug-in's sample repository and Dapper access against a new, migrated SQLite file per
 * test. xUnit makes an instance per test, so InitializeAsync builds the ABP application and one
 * scope and migrates, and DisposeAsync disposes scope and application before deleting the file.
 * Tests fill the table through AddAsync, which inserts as the host does, then check lookups, name
 * clashes, paging, filters, specifications and counts.
 */
using System.Linq.Expressions;
using CMS.Plugin.WareCmsUtilityApi.Domain.Data;
using CMS.Plugin.WareCmsUtilityApi.Domain.Samples;
using CMS.Plugin.WareCmsUtilityApi.EntityFrameworkCore;
using Dapper;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.Modularity;
using Volo.Abp.Specifications;

namespace Tests;

[DependsOn(typeof(CMSPluginEntityFrameworkCoreModule))]
public class TestHostModule : AbpModule
{
}

/// <summary>
/// Loads the plug-in's module as a host does, on a new SQLite file, and migrates it.
/// </summary>
public class PluginTests : IAsyncLifetime
{
    private IAbpApplicationWithInternalServiceProvider _app = null!;
    private IServiceScope _scope = null!;
    /// <summary>
    /// A new file per test instance keeps tests from sharing rows.
    /// </summary>
    private readonly string _file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");

    private ISampleRepository Samples => _scope.ServiceProvider.GetRequiredService<ISampleRepository>();

    public async Task InitializeAsync()
    {
        _app = await AbpApplicationFactory.CreateAsync<TestHostModule>(options =>
        {
            options.Services.ReplaceConfiguration(new ConfigurationBuilder()
                .AddInMemoryCollection(new Dictionary<string, string?> { ["Abp:Telemetry:IsEnabled"] = "false" })
                .Build());
            // Pooling=false makes each connection release the file when closed, so File.Delete in
            // DisposeAsync can remove it.
            options.Services.ConfigureDbContext<CMSPluginDbContext>(o => o.UseSqlite($"Data Source={_file};Pooling=false"));
        });
        await _app.InitializeAsync();
        _scope = _app.ServiceProvider.CreateScope();
        await _scope.ServiceProvider.GetRequiredService<ICMSPluginDbSchemaMigrator>().MigrateAsync();
    }

    public async Task DisposeAsync()
    {
        _scope.Dispose();
        await _app.ShutdownAsync();
        _app.Dispose();
        File.Delete(_file);
    }

    private async Task AddAsync(params string[] names)
    {
        foreach (var name in names)
        {
            // Each name takes GetMaxSortAsync at its turn: on an empty table "b" gets 1, then "a"
            // gets 2, as the tests expect.
            await Samples.InsertAsync(new Sample(Guid.NewGuid(), name, await Samples.GetMaxSortAsync()));
        }
    }

    [Fact]
    public async Task Migrate_CreatesAnEmptyTable_WhoseMaxSortStartsAtOne()
    {
        Assert.Equal(0, await Samples.GetCountAsync());
        // An empty table gives 1, so the first sample added gets sort 1.
        Assert.Equal(1, await Samples.GetMaxSortAsync());
    }

    [Fact]
    public async Task FindByName_AndMaxSortOnAFilledTable()
    {
        await AddAsync("b", "a");

        Assert.Equal(2, (await Samples.FindByNameAsync("a")).Sort);
        // An unknown name gives null rather than an exception.
        Assert.Null(await Samples.FindByNameAsync("c"));
        Assert.Equal(3, await Samples.GetMaxSortAsync());
    }

    [Fact]
    public async Task NameExist_OnAddAndOnEdit()
    {
        await AddAsync("a");
        var a = await Samples.FindByNameAsync("a");

        Assert.True(await Samples.NameExistAsync("a"));
        Assert.False(await Samples.NameExistAsync("b"));
        // Passing the sample's own id leaves it out, as when saving it unrenamed; any other id
        // still clashes.
        Assert.False(await Samples.NameExistAsync("a", a.Id));
        Assert.True(await Samples.NameExistAsync("a", Guid.NewGuid()));
    }

    [Fact]
    public async Task ListAndCount_FilterSortPageAndSpecify()
    {
        await AddAsync("ab", "b", "ac", "ad");

        // Filter "a" keeps ab, ac, ad; Name desc orders ad, ac, ab; skipping 1 and taking 2 leaves
        // ac, ab.
        var page = await Samples.GetListAsync("Name desc", 2, 1, "a");
        Assert.Equal(new[] { "ac", "ab" }, page.Select(x => x.Name));
        Assert.Equal(new[] { "ab", "b", "ac", "ad" }, (await Samples.GetListAsync()).Select(x => x.Name));
        var later = new SortAbove(2);
        // Sorts run ab 1, b 2, ac 3, ad 4, so SortAbove(2) keeps ac and ad, both matching "a".
        Assert.Equal(new[] { "ac", "ad" }, (await Samples.GetListAsync(filter: "a", specification: later)).Select(x => x.Name));
        Assert.Equal(3, await Samples.GetCountAsync("a"));
        Assert.Equal(2, await Samples.GetCountAsync(specification: later));
    }

    [Fact]
    public async Task Dapper_QueriesThePluginsDatabase()
    {
        await AddAsync("ab", "b", "ac");
        var dapper = _scope.ServiceProvider.GetRequiredService<ICMSPluginDapperRepository>();

        var count = await (await dapper.GetDbConnectionAsync()).ExecuteScalarAsync<long>(
            "SELECT COUNT(*) FROM Samples WHERE Name LIKE @pattern", new { pattern = "a%" },
            await dapper.GetDbTransactionAsync());

        // LIKE "a%" matches names starting with a: ab and ac, not b.
        Assert.Equal(2, count);
    }

    private class SortAbove(int sort) : Specification<Sample>
    {
        public override Expression<Func<Sample, bool>> ToExpression() => x => x.Sort > sort;
    }
}
