/*
 * A settable current project, which the accessor prefers over strategies.
 */
namespace CMS.Project.Abstractions;

public interface IProjectContext
{
    Project? Project { get; set; }
}
