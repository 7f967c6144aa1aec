/*
 * An empty ABP module that overrides no configuration step.
 */
using Volo.Abp.Modularity;

namespace CMS.Plugin.WareCmsUtilityApi.Domain;

public class CMSPluginDomainModule : AbpModule
{
}
