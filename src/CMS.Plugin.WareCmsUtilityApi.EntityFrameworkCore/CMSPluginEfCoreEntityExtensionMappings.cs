/*
 * Sets up EF Core entity extension mappings by applying the shared module extension configuration
 * on each call, then running a block at most once through a static one-time runner.
 */
using CMS.Plugin.WareCmsUtilityApi.Domain.Shared;
using Volo.Abp.Threading;

namespace CMS.Plugin.WareCmsUtilityApi.EntityFrameworkCore
{
    public static class CMSPluginEfCoreEntityExtensionMappings
    {
        private static readonly OneTimeRunner OneTimeRunner = new OneTimeRunner();

        public static void Configure()
        {
            CMSPluginModuleExtensionConfigurator.Configure();

            OneTimeRunner.Run(() =>
            {
            });
        }
    }
}
