/*
 * Resolves the current project for a scope. A project set on IProjectContext wins; otherwise the
 * configured resolution strategies are tried in order and the first non-null result is kept in
 * Project for later calls.
 */
using CMS.Project.Abstractions;
using Microsoft.Extensions.Options;

namespace CMS.Project;

public class ProjectAccessor : IProjectAccessor
{
    private readonly IServiceProvider _serviceProvider;
    private readonly IProjectContext _projectContext;
    private readonly ProjectOptions _options;

    public Project? Project { get; private set; }

    public ProjectAccessor(IServiceProvider serviceProvider, IProjectContext projectContext,
        IOptions<ProjectOptions> options)
    {
        _serviceProvider = serviceProvider;
        _projectContext = projectContext;
        _options = options.Value;
    }

    public async ValueTask<Project?> GetProjectAsync(bool forceUpdate = false)
    {
        if (_projectContext.Project != null)
        {
            return _projectContext.Project;
        }

        // Resolution reruns only when nothing is cached or forceUpdate is true, and forceUpdate
        // has no effect once the context holds a project. If every strategy returns null, Project
        // stays null and the next call tries again.
        if (Project == null || forceUpdate)
        {
            foreach (var strategy in _options.ResolutionStrategies)
            {
                Project = await strategy.ResolveProjectAsync(_serviceProvider);
                if (Project != null)
                {
                    break;
                }
            }
        }

        return Project;
    }
}
