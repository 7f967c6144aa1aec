/*
 * Finds a current project from services, or null when it cannot.
 */
namespace CMS.Project.Abstractions;

public interface IProjectResolutionStrategy
{
    ValueTask<Project?> ResolveProjectAsync(IServiceProvider serviceProvider);
}
