/*
 * Runs every registered IProjectCleanUnit against one project and a list of ids, one at a time in
 * resolution order, awaiting each unit before starting the next.
 */
using Microsoft.Extensions.DependencyInjection;
using CMS.Project.Abstractions;

namespace CMS.Project;

public class ProjectCleaner : ProjectWorker, IProjectCleaner
{
    public ProjectCleaner(IServiceScopeFactory serviceScopeFactory) : base(serviceScopeFactory)
    {
    }

    public async Task CleanAsync(Project project, IList<string> ids)
    {
        if (project == null)
        {
            throw new ArgumentNullException(nameof(project));
        }

        var cleanUnits = ServiceProvider.GetServices<IProjectCleanUnit>();
        foreach (var cleanUnit in cleanUnits)
        {
            // Units that implement IProjectActionWith receive the project on their property before
            // CleanAsync is called.
            if (cleanUnit is IProjectActionWith projectActionWith)
            {
                projectActionWith.Project = project;
            }

            await cleanUnit.CleanAsync(project, ids);
        }
    }
}
