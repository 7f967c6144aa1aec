/*
 * Fluent builder: SetPassword and CopyFrom return it for chaining; BuildAsync creates the project
 * at a path.
 */
namespace CMS.Project.Abstractions;

public interface IProjectBuilder
{
    ProjectInfo Info { get; set; }

    Project? CopySource { get; }

    string? Password { get; }

    Task<Project> BuildAsync(string path, string name);

    IProjectBuilder SetPassword(string password);

    IProjectBuilder CopyFrom(Project project);
}
