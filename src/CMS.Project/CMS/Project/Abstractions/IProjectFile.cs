/*
 * Creates a project file, rewrites its info, or reads the info back from a path.
 */
namespace CMS.Project.Abstractions;

public interface IProjectFile
{
    Task CreateAsync(string filePath, ProjectInfo info);

    Task UpdateProjectInfoAsync(string filePath, ProjectInfo info);

    Task<ProjectInfo> GetProjectInfoAsync(string filePath);
}
