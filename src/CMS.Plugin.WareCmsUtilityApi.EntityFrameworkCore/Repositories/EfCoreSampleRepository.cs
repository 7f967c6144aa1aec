/*
 * Entity Framework Core repository for Sample entities, built on the ABP base repository and the
 * plugin's database context. It adds name lookup, a name-uniqueness check, next-sort-value
 * calculation, and filtered, paged listing with a matching count. GetListAsync and GetCountAsync
 * apply the same specification and name filter, so a count describes the same rows the list pages
 * through.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading;
using System.Threading.Tasks;
using CMS.Plugin.WareCmsUtilityApi.Domain.Samples;
using CMS.Plugin.WareCmsUtilityApi.EntityFrameworkCore.Extensions;
using Microsoft.EntityFrameworkCore;
using Volo.Abp;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.Specifications;

namespace CMS.Plugin.WareCmsUtilityApi.EntityFrameworkCore.Repositories;

public class EfCoreSampleRepository : EfCoreRepository<ICMSPluginDbContext, Sample, Guid>, ISampleRepository
{
    public EfCoreSampleRepository(IDbContextProvider<ICMSPluginDbContext> dbContextProvider) : base(dbContextProvider)
    {
    }

    /// <summary>
    /// 通过名称查询
    /// </summary>
    /// <param name="name"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    public virtual async Task<Sample> FindByNameAsync(string name, CancellationToken cancellationToken = default)
    {
        // Ordering by Sort before taking the first match means that if several rows share the
        // name, the one with the lowest Sort is returned; null when none match.
        return await (await GetDbSetAsync())
            .IncludeDetails()
            .OrderBy(t => t.Sort)
            .FirstOrDefaultAsync(t => t.Name == name, GetCancellationToken(cancellationToken))
            .ConfigureAwait(false);
    }

    /// <summary>
    /// 名称是否存在
    ///  添加时：只要存在即为true
    ///  编辑时：只有当id不等于本身的id，且存在才为true
    /// </summary>
    /// <param name="name"></param>
    /// <param name="id"></param>
    /// <returns></returns>
    public async Task<bool> NameExistAsync(string name, Guid? id = null)
    {
        // When id is given, that row is excluded, so a record being edited does not collide with
        // its own name.
        return await (await GetDbSetAsync())
            .WhereIf(id.HasValue, p => p.Id != id)
            .AnyAsync(x => x.Name == name);
    }


    public async Task<int> GetMaxSortAsync()
    {
        var hasAny = await (await base.GetQueryableAsync()).AnyAsync();

        // An empty table is checked first because MaxAsync over an empty sequence of non-nullable
        // values throws; an empty table yields 1, and a maximum of 5 yields 6.
        if (!hasAny)
        {
            return 1;
        }

        var sort = await (await base.GetQueryableAsync()).MaxAsync(x => x.Sort);


        return sort + 1;
    }


    public async Task<List<Sample>> GetListAsync(
        string? sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        string? filter = null,
        Specification<Sample>? specification = null,
        bool includeDetails = false,
        CancellationToken cancellationToken = default)
    {
        // A null specification falls back to SampleSpecification; filter matches any substring of
        // Name; sorting is a dynamic LINQ string defaulting to "Sort" before skip/take paging.
        specification ??= new SampleSpecification();

        return await (await GetDbSetAsync())
            .IncludeDetails(includeDetails)
            .Where(specification.ToExpression())
            .WhereIf(!filter.IsNullOrWhiteSpace(), u => u.Name.Contains(filter))
            .OrderBy(sorting.IsNullOrEmpty() ? "Sort" : sorting).PageBy(skipCount, maxResultCount)
            .ToListAsync(GetCancellationToken(cancellationToken));
    }

    public async Task<long> GetCountAsync(
        string filter = null,
        Specification<Sample> specification = null,
        CancellationToken cancellationToken = default)
    {
        specification ??= new SampleSpecification();
        var query = (await base.GetQueryableAsync()).Where(specification.ToExpression())
            .WhereIf(!filter.IsNullOrWhiteSpace(), u => u.Name.Contains(filter));
        return await query.CountAsync(GetCancellationToken(cancellationToken));
    }

    /// <summary>
    /// Overriding this routes the base repository's detail-loading queries through IncludeDetails.
    /// </summary>
    public override async Task<IQueryable<Sample>> WithDetailsAsync()
    {
        return (await base.GetQueryableAsync()).IncludeDetails();
    }
}
