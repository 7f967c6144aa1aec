// Does the host's part: loads the plug-in's module on the SQLite file named first, migrates it,
// adds the sample names that follow and queries them.
using CMS.Plugin.WareCmsUtilityApi.Domain.Data;
using CMS.Plugin.WareCmsUtilityApi.Domain.Samples;
using CMS.Plugin.WareCmsUtilityApi.EntityFrameworkCore;
using Dapper;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.Modularity;

// args[1] is needed later for the lookup and the filter.
if (args.Length < 2)
{
    Console.WriteLine("usage: PluginHost <sqlite file> <sample name>...");
    return;
}

using var app = await AbpApplicationFactory.CreateAsync<HostModule>(options =>
{
    // Replaces the configuration with one in-memory key that turns ABP telemetry off.
    options.Services.ReplaceConfiguration(new ConfigurationBuilder()
        .AddInMemoryCollection(new Dictionary<string, string?> { ["Abp:Telemetry:IsEnabled"] = "false" })
        .Build());
    // Points the plug-in context at SQLite on the file from args[0], which SQLite creates if it is
    // absent.
    options.Services.ConfigureDbContext<CMSPluginDbContext>(o => o.UseSqlite($"Data Source={args[0]}"));
});
await app.InitializeAsync();
using var scope = app.ServiceProvider.CreateScope();
var services = scope.ServiceProvider;

// Runs before any repository call so the Samples table exists.
await services.GetRequiredService<ICMSPluginDbSchemaMigrator>().MigrateAsync();
var samples = services.GetRequiredService<ISampleRepository>();
foreach (var name in args.Skip(1))
{
    if (await samples.NameExistAsync(name))
    {
        Console.WriteLine($"refused: {name} exists");
        continue;
    }

    // GetMaxSortAsync is read again before each insert, so every name added takes the value
    // current at its turn.
    var sample = await samples.InsertAsync(new Sample(Guid.NewGuid(), name, await samples.GetMaxSortAsync()));
    Console.WriteLine($"added: {sample.Name} sort {sample.Sort}");
}

// args[1] was either added above or refused as already present, so it is in the table here.
var first = await samples.FindByNameAsync(args[1]);
Console.WriteLine($"find {args[1]}: {first.Id} sort {first.Sort}");
// First character of the first name: "apple" gives "a".
var filter = args[1][..1];
var page = await samples.GetListAsync("Name desc", 2, 0, filter);
Console.WriteLine($"list filter '{filter}', Name desc, first 2: {string.Join(", ", page.Select(x => x.Name))}");
Console.WriteLine($"count: {await samples.GetCountAsync()}");

var dapper = services.GetRequiredService<ICMSPluginDapperRepository>();
// Dapper runs on the context's connection and current transaction, null when none is open; the
// pattern matches the filter anywhere in a name.
var matches = await (await dapper.GetDbConnectionAsync()).ExecuteScalarAsync<long>(
    "SELECT COUNT(*) FROM Samples WHERE Name LIKE @pattern", new { pattern = $"%{filter}%" },
    await dapper.GetDbTransactionAsync());
Console.WriteLine($"dapper count of names with '{filter}': {matches}");

await app.ShutdownAsync();

[DependsOn(typeof(CMSPluginEntityFrameworkCoreModule))]
public class HostModule : AbpModule
{
}
