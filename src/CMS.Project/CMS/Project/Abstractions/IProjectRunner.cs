/*
 * Runs and stops a project, exposing the one it holds.
 */
namespace CMS.Project.Abstractions;

public interface IProjectRunner
{
    Project? Project { get; }

    Task RunAsync(Project project);

    Task StopAsync();
}
