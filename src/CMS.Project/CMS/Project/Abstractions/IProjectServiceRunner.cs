/*
 * Starts and stops the project services as a group.
 */
namespace CMS.Project.Abstractions;

public interface IProjectServiceRunner
{
    Task StartServicesAsync();

    Task StopServicesAsync();
}
