using CMS.Plugin.WareCmsUtilityApi.Domain.Samples;

namespace CMS.Plugin.WareCmsUtilityApi.EntityFrameworkCore.Extensions;

public static class SampleEfCoreQueryableExtensions
{
    /// <summary>
    /// A sample has no related entities yet, so there are no details to include.
    /// </summary>
    public static IQueryable<Sample> IncludeDetails(this IQueryable<Sample> queryable, bool include = true)
    {
        return queryable;
    }
}
