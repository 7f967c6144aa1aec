using CMS.Project.Abstractions;
using Microsoft.Extensions.DependencyInjection;

namespace CMS.Project.ResolutionStrategy;

/// <summary>
/// Resolves the project that the runner holds.
/// </summary>
public class ProjectRunnerResolutionStrategy : IProjectResolutionStrategy
{
    public ValueTask<Project?> ResolveProjectAsync(IServiceProvider serviceProvider)
    {
        return ValueTask.FromResult(serviceProvider.GetRequiredService<IProjectRunner>().Project);
    }
}
