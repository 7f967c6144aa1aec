/*
 * Marks a worker or unit that carries a settable target project.
 */
namespace CMS.Project.Abstractions;

public interface IProjectActionWith
{
    Project? Project { get; set; }
}
