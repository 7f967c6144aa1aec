/*
 * Wires the plugin's EF Core layer into ABP by applying entity extension mappings before services
 * are configured, then registering the plugin DbContext, its interface and the EF Core sample
 * repository.
 */
using CMS.Plugin.WareCmsUtilityApi.Domain;
using CMS.Plugin.WareCmsUtilityApi.Domain.Samples;
using CMS.Plugin.WareCmsUtilityApi.EntityFrameworkCore.Repositories;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.Modularity;

namespace CMS.Plugin.WareCmsUtilityApi.EntityFrameworkCore;

[DependsOn(
    typeof(CMSPluginDomainModule),
    typeof(AbpEntityFrameworkCoreModule)
)]
public class CMSPluginEntityFrameworkCoreModule : AbpModule
{
    public override void PreConfigureServices(ServiceConfigurationContext context)
    {
        CMSPluginEfCoreEntityExtensionMappings.Configure();
    }

    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddDbContext<CMSPluginDbContext>();
        // The interface forwards to the concrete context, which AddDbContext registers as scoped
        // by default, so both types resolve to the same context within one scope.
        context.Services.AddScoped<ICMSPluginDbContext>(x => x.GetRequiredService<CMSPluginDbContext>());
        context.Services.AddTransient<ISampleRepository, EfCoreSampleRepository>();
    }
}
