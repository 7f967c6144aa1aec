using CMS.Project.Abstractions;
using Microsoft.Extensions.DependencyInjection;
using System.IO.Compression;

namespace CMS.Project;

public class ProjectUnpacker : ProjectWorker, IProjectUnpacker
{
    public ProjectUnpacker(IServiceScopeFactory serviceScopeFactory) : base(serviceScopeFactory)
    {
    }

    /// <summary>
    /// Needs Project set first. The backup is extracted to a new temp directory, from which every
    /// registered file unit restores its files; the directory is then deleted.
    /// </summary>
    public async Task UnpackAsync(string backupFilePath, IList<string>? ids = null)
    {
        if (Project == null)
        {
            throw new ArgumentNullException(nameof(Project));
        }

        var tempPath = ProjectConsts.GetTempDirectoryPath();
        ZipFile.ExtractToDirectory(backupFilePath, tempPath);

        var fileUnits = ServiceProvider.GetServices<IProjectPackerFileUnit>().Distinct();
        foreach (var fileUnit in fileUnits)
        {
            if (fileUnit is IProjectActionWith projectActionWith)
            {
                projectActionWith.Project = Project;
            }

            await fileUnit.UnpackFilesAsync(tempPath, ids);
        }

        Directory.Delete(tempPath, true);
    }
}
