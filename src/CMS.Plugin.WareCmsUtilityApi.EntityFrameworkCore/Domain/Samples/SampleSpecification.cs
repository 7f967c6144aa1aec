using System.Linq.Expressions;
using Volo.Abp.Specifications;

namespace CMS.Plugin.WareCmsUtilityApi.Domain.Samples;

/// <summary>
/// The default specification: every sample.
/// </summary>
public class SampleSpecification : Specification<Sample>
{
    public override Expression<Func<Sample, bool>> ToExpression()
    {
        return sample => true;
    }
}
