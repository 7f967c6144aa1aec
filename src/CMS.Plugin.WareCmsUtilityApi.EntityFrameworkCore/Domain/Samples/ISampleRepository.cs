/*
 * Adds sample queries to the generic repository: lookup by name, a name clash check that can leave
 * out one id, the sort value used for the next insert, and a list filtered by text and
 * specification, sorted by a string such as "Name desc" and paged, with a matching count.
 */
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Specifications;

namespace CMS.Plugin.WareCmsUtilityApi.Domain.Samples;

public interface ISampleRepository : IRepository<Sample, Guid>
{
    Task<Sample> FindByNameAsync(string name, CancellationToken cancellationToken = default);

    Task<bool> NameExistAsync(string name, Guid? id = null);

    Task<int> GetMaxSortAsync();

    Task<List<Sample>> GetListAsync(string? sorting = null, int maxResultCount = int.MaxValue, int skipCount = 0,
        string? filter = null, Specification<Sample>? specification = null, bool includeDetails = false,
        CancellationToken cancellationToken = default);

    Task<long> GetCountAsync(string? filter = null, Specification<Sample>? specification = null,
        CancellationToken cancellationToken = default);
}
