/*
 * Stores the current project on the instance and drives IProjectService instances through the
 * injected provider. RunAsync stops first, so switching projects stops the old project's services
 * before starting them again for the new one. Services are fetched anew and sorted ascending by
 * Priority on every start and stop, so stopping goes lowest priority first too.
 */
using CMS.Project.Abstractions;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;

namespace CMS.Project;

/// <summary>
/// Holds the one running project. With ProjectRunWithService on, running starts every registered
/// service in priority order and stopping stops them.
/// </summary>
public class ProjectRunner : IProjectRunner, IProjectServiceRunner
{
    private readonly IServiceProvider _serviceProvider;
    private readonly ProjectOptions _options;

    public Project? Project { get; private set; }

    public ProjectRunner(IServiceProvider serviceProvider, IOptions<ProjectOptions> options)
    {
        _serviceProvider = serviceProvider;
        _options = options.Value;
    }

    /// <summary>
    /// A project already running is stopped first.
    /// </summary>
    public async Task RunAsync(Project project)
    {
        await StopAsync();
        Project = project;
        if (_options.ProjectRunWithService)
        {
            await StartServicesAsync();
        }
    }

    public async Task StopAsync()
    {
        // With no project running, services are not asked to stop; Project is cleared either way.
        if (Project != null && _options.ProjectRunWithService)
        {
            await StopServicesAsync();
        }

        Project = null;
    }

    public async Task StartServicesAsync()
    {
        foreach (var service in GetServices())
        {
            await service.StartAsync(_serviceProvider);
        }
    }

    public async Task StopServicesAsync()
    {
        foreach (var service in GetServices())
        {
            await service.StopAsync(_serviceProvider);
        }
    }

    private IEnumerable<IProjectService> GetServices()
    {
        // OrderBy is stable, so equal priorities keep registration order; priorities 900 then 100
        // run as 100, 900.
        return _serviceProvider.GetServices<IProjectService>().OrderBy(x => x.Priority);
    }
}
