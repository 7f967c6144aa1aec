/*
 * One part of cleaning a project, given the ids to clean.
 */
namespace CMS.Project.Abstractions;

public interface IProjectCleanUnit
{
    Task CleanAsync(Project project, IList<string> ids);
}
