using System;
using Microsoft.EntityFrameworkCore;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using CMS.Plugin.WareCmsUtilityApi.Domain.Data;
using Volo.Abp.DependencyInjection;

namespace CMS.Plugin.WareCmsUtilityApi.EntityFrameworkCore;

public class CMSPluginDbSchemaMigrator : ICMSPluginDbSchemaMigrator, ITransientDependency
{
    private readonly IServiceProvider _serviceProvider;
    private readonly ILogger<CMSPluginDbSchemaMigrator> _logger;

    public CMSPluginDbSchemaMigrator(
        IServiceProvider serviceProvider,
        ILogger<CMSPluginDbSchemaMigrator> logger)
    {
        _serviceProvider = serviceProvider;
        _logger = logger;
    }

    public async Task MigrateAsync()
    {
        /* We intentionally resolving the CMSPluginDbContext
         * from IServiceProvider (instead of directly injecting it)
         * to properly get the connection string of the current tenant in the
         * current scope.
         */

        var database = _serviceProvider
            .GetRequiredService<ICMSPluginDbContext>()
           .Database;
        _logger.LogInformation($"Start database {database.GetDbConnection().Database} migrate");
        await database.MigrateAsync().ConfigureAwait(false);
    }
}
