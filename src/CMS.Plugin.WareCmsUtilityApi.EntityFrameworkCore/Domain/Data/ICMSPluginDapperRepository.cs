using System.Data;

namespace CMS.Plugin.WareCmsUtilityApi.Domain.Data;

/// <summary>
/// The connection and current transaction of the plug-in's database, for Dapper queries.
/// </summary>
public interface ICMSPluginDapperRepository
{
    Task<IDbConnection> GetDbConnectionAsync();

    Task<IDbTransaction?> GetDbTransactionAsync();
}
