// Stand-in for ABP's Volo.Abp.EntityFrameworkCore package, which is not served: the members that the
// plug-in uses, handing the work on to EF Core.
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Modularity;

namespace Volo.Abp.EntityFrameworkCore;

public interface IEfCoreDbContext
{
    DatabaseFacade Database { get; }

    DbSet<TEntity> Set<TEntity>() where TEntity : class;

    Task<int> SaveChangesAsync(CancellationToken cancellationToken = default);
}

public interface IDbContextProvider<TDbContext> where TDbContext : IEfCoreDbContext
{
    Task<TDbContext> GetDbContextAsync();
}

/// <summary>
/// Resolves the context from the current scope.
/// </summary>
public class DbContextProvider<TDbContext>(IServiceProvider serviceProvider) : IDbContextProvider<TDbContext>
    where TDbContext : IEfCoreDbContext
{
    public Task<TDbContext> GetDbContextAsync() => Task.FromResult(serviceProvider.GetRequiredService<TDbContext>());
}

public class AbpEntityFrameworkCoreModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddTransient(typeof(IDbContextProvider<>), typeof(DbContextProvider<>));
    }
}
