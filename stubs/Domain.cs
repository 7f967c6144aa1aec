// Stand-in for ABP's Volo.Abp.Ddd.Domain and Volo.Abp.Specifications packages and for the repository
// of Volo.Abp.EntityFrameworkCore, which are not served: the members that the plug-in uses, handing
// the work on to EF Core.
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace Volo.Abp.Domain.Entities
{
    public abstract class Entity<TKey>
    {
        public virtual TKey Id { get; protected set; } = default!;

        protected Entity(TKey id)
        {
            Id = id;
        }
    }
}

namespace Volo.Abp.Domain.Repositories
{
    public interface IRepository<TEntity, TKey> where TEntity : class
    {
        Task<TEntity> InsertAsync(TEntity entity, CancellationToken cancellationToken = default);
    }
}

namespace Volo.Abp.Domain.Repositories.EntityFrameworkCore
{
    public class EfCoreRepository<TDbContext, TEntity, TKey>(IDbContextProvider<TDbContext> dbContextProvider)
        : IRepository<TEntity, TKey>
        where TDbContext : IEfCoreDbContext
        where TEntity : class
    {
        protected Task<TDbContext> GetDbContextAsync() => dbContextProvider.GetDbContextAsync();

        public async Task<DbSet<TEntity>> GetDbSetAsync() => (await GetDbContextAsync()).Set<TEntity>();

        public async Task<IQueryable<TEntity>> GetQueryableAsync() => await GetDbSetAsync();

        public virtual Task<IQueryable<TEntity>> WithDetailsAsync() => GetQueryableAsync();

        /// <summary>
        /// Returns the argument as is in this stub, unlike ABP, which falls back to the ambient
        /// token.
        /// </summary>
        protected CancellationToken GetCancellationToken(CancellationToken preferredValue = default) => preferredValue;

        /// <summary>
        /// Saves at once in this stub, unlike ABP, which saves on insert only with autoSave, else
        /// when the unit of work completes.
        /// </summary>
        public async Task<TEntity> InsertAsync(TEntity entity, CancellationToken cancellationToken = default)
        {
            var dbContext = await GetDbContextAsync();
            dbContext.Set<TEntity>().Add(entity);
            await dbContext.SaveChangesAsync(cancellationToken);
            return entity;
        }
    }
}

namespace Volo.Abp.Specifications
{
    public abstract class Specification<T>
    {
        public abstract Expression<Func<T, bool>> ToExpression();
    }
}
