// Stand-in for ABP's Volo.Abp.Dapper package, which is not served: gives Dapper queries the
// context's connection and current transaction.
using System.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using Volo.Abp.EntityFrameworkCore;

namespace Volo.Abp.Domain.Repositories.Dapper;

public abstract class DapperRepository<TDbContext>(IDbContextProvider<TDbContext> dbContextProvider)
    where TDbContext : IEfCoreDbContext
{
    public async Task<IDbConnection> GetDbConnectionAsync() =>
        (await dbContextProvider.GetDbContextAsync()).Database.GetDbConnection();

    public async Task<IDbTransaction?> GetDbTransactionAsync() =>
        (await dbContextProvider.GetDbContextAsync()).Database.CurrentTransaction?.GetDbTransaction();
}
