/*
 * A keyed service that runners start and stop in Priority order, reporting State plus auth and
 * trial flags.
 */
namespace CMS.Project.Abstractions;

public interface IProjectService
{
    string Key { get; }

    string Description { get; }

    int Priority { get; }

    ProjectServiceState State { get; }

    bool AuthRequired { get; }

    bool AllowBaseAuth { get; }

    bool AllowTrial { get; }

    Task StartAsync(IServiceProvider serviceProvider);

    Task StopAsync(IServiceProvider serviceProvider);
}
