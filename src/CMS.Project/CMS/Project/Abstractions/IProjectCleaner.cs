/*
 * Cleans a project by ids and carries a settable target project.
 */
namespace CMS.Project.Abstractions;

public interface IProjectCleaner : IProjectActionWith
{
    Task CleanAsync(Project project, IList<string> ids);
}
