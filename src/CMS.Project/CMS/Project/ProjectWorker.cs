using CMS.Project.Abstractions;
using Microsoft.Extensions.DependencyInjection;

namespace CMS.Project;

/// <summary>
/// Runs in a scope of its own, which ends when the worker is disposed.
/// </summary>
public abstract class ProjectWorker : IProjectActionWith, IDisposable
{
    private readonly IServiceScope _scope;

    protected IServiceProvider ServiceProvider => _scope.ServiceProvider;

    public Project? Project { get; set; }

    protected ProjectWorker(IServiceScopeFactory serviceScopeFactory)
    {
        _scope = serviceScopeFactory.CreateScope();
    }

    public void Dispose()
    {
        _scope.Dispose();
    }
}
