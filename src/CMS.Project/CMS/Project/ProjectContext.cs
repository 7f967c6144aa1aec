/*
 * Scoped holder for an explicitly chosen project, which ProjectAccessor returns ahead of any
 * strategy.
 */
using CMS.Project.Abstractions;

namespace CMS.Project;

public class ProjectContext : IProjectContext
{
    public Project? Project { get; set; }
}
