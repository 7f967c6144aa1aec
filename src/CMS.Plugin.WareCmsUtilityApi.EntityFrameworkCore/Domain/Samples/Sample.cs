/*
 * A Guid-keyed entity holding a name and an integer sort, set on construction.
 */
using Volo.Abp.Domain.Entities;

namespace CMS.Plugin.WareCmsUtilityApi.Domain.Samples;

public class Sample : Entity<Guid>
{
    public string Name { get; set; }

    public int Sort { get; set; }

    public Sample(Guid id, string name, int sort) : base(id)
    {
        Name = name;
        Sort = sort;
    }
}
