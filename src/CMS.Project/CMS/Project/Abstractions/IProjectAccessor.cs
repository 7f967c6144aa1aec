/*
 * Gives the current project, possibly null, as a property or resolved asynchronously.
 */
namespace CMS.Project.Abstractions;

public interface IProjectAccessor
{
    Project? Project { get; }

    ValueTask<Project?> GetProjectAsync(bool forceUpdate = false);
}
