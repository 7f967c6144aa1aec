/*
 * Keeps projects in a process-local dictionary keyed by id, so its contents are lost on restart.
 * Every method finishes synchronously and wraps its result in a completed ValueTask.
 */
using CMS.Project.Abstractions;

namespace CMS.Project;

public class InMemoryProjectStorage : IProjectStorage
{
    private Dictionary<string, Project> _projects = new Dictionary<string, Project>();

    public ValueTask<Project?> GetProjectAsync(string id)
    {
        if (!_projects.ContainsKey(id))
        {
            // An unknown id yields null rather than throwing.
            return ValueTask.FromResult<Project?>(null);
        }

        return ValueTask.FromResult<Project?>(_projects[id]);
    }

    public ValueTask<Project[]> GetAllProjectAsync()
    {
        return ValueTask.FromResult(_projects.Values.ToArray());
    }

    public ValueTask SaveProjectAsync(string id, Project project)
    {
        // The indexer adds a new id, or replaces the stored project for an existing one.
        _projects[id] = project;
        return ValueTask.CompletedTask;
    }

    public ValueTask RemoveProjectAsync(string id)
    {
        if (_projects.ContainsKey(id))
        {
            _projects.Remove(id);
        }

        return ValueTask.CompletedTask;
    }
}
