/*
 * Tracks which projects count as upgraded, with explicit load and save steps.
 */
namespace CMS.Project.Abstractions;

public interface IProjectUpgradedCache
{
    bool IsUpgraded(Project project);

    void AddOrUpdate(Project project);

    void Remove(string projectId);

    void LoadCache();

    void SaveCache();
}
