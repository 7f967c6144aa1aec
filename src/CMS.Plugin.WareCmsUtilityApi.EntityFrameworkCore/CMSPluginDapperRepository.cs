/*
 * Gives Dapper access to the plugin database through ABP's Dapper repository base, which works
 * over the plugin's EF Core context interface; ABP registers it as transient.
 */
using Volo.Abp.Domain.Repositories.Dapper;
using CMS.Plugin.WareCmsUtilityApi.Domain.Data;
using Volo.Abp.DependencyInjection;
using Volo.Abp.EntityFrameworkCore;

namespace CMS.Plugin.WareCmsUtilityApi.EntityFrameworkCore
{
    /// <summary>
    /// 自定义 Dapper 操作类
    /// </summary>
    public class CMSPluginDapperRepository: DapperRepository<ICMSPluginDbContext>, ICMSPluginDapperRepository, ITransientDependency
    {
        /// <summary>
        /// The context provider is passed straight to the base class, and no state is added.
        /// </summary>
        public CMSPluginDapperRepository(
            IDbContextProvider<ICMSPluginDbContext> dbContextProvider) : base(
                dbContextProvider)
        {
        }
    }
}
