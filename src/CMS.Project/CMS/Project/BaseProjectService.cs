/*
 * Skeleton for a project service: subclasses supply Key and Description, and may override the
 * priority and auth flags (by default no auth, no basic auth, trial allowed). Starting and
 * stopping only set State and complete at once, so overrides should call the base method to keep
 * State current.
 */
using CMS.Project.Abstractions;

namespace CMS.Project;

public abstract class BaseProjectService : IProjectService
{
    public abstract string Key { get; }

    public abstract string Description { get; }

    public virtual int Priority => 500;

    /// <summary>
    /// Changes only through StartAsync and StopAsync; before either call it holds the enum's
    /// default value.
    /// </summary>
    public ProjectServiceState State { get; private set; }

    public virtual bool AuthRequired { get; } = false;

    public virtual bool AllowBaseAuth { get; } = false;

    public virtual bool AllowTrial { get; } = true;

    public virtual Task StartAsync(IServiceProvider serviceProvider)
    {
        State = ProjectServiceState.Started;
        return Task.CompletedTask;
    }

    public virtual Task StopAsync(IServiceProvider serviceProvider)
    {
        State = ProjectServiceState.Stopped;
        return Task.CompletedTask;
    }
}
