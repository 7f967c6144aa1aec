using CMS.Plugin.WareCmsUtilityApi.Domain;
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
    }
}
