/*
 * Packs the inherited Project into a .cmsbak zip. It stages files in a fresh temp directory,
 * writes the project id into a file named id, and lets each distinct IProjectPackerFileUnit add
 * its own files. It then zips the directory, deletes it, and returns the archive path.
 */
using CMS.Project.Abstractions;
using Microsoft.Extensions.DependencyInjection;
using System.IO.Compression;

namespace CMS.Project;

public class ProjectPacker : ProjectWorker, IProjectPacker
{
    public ProjectPacker(IServiceScopeFactory serviceScopeFactory) : base(serviceScopeFactory)
    {
    }

    public async Task<string> PackAsync(string outputPath, IList<string>? ids = null)
    {
        // Throws ArgumentNullException when no project has been set on this worker.
        if (Project == null)
        {
            throw new ArgumentNullException(nameof(Project));
        }

        if (!Directory.Exists(outputPath))
        {
            Directory.CreateDirectory(outputPath);
        }

        var tempPath = ProjectConsts.GetTempDirectoryPath();
        Directory.CreateDirectory(tempPath);

        var projectFile = ServiceProvider.GetRequiredService<IProjectFile>();
        // The id is read from the project file itself rather than taken from Project.Info.
        var info = await projectFile.GetProjectInfoAsync(Project.FilePath);

        File.WriteAllText(Path.Combine(tempPath, "id"), info.Id);
        var fileUnits = ServiceProvider.GetRequiredService<IEnumerable<IProjectPackerFileUnit>>();

        // Distinct removes duplicate unit entries by their equality, so no unit instance packs
        // twice.
        var fileUnitList = fileUnits.Distinct().ToList();
        foreach (var fileUnit in fileUnitList)
        {
            if (fileUnit is IProjectActionWith projectActionWith)
            {
                projectActionWith.Project = Project;
            }

            await fileUnit.PackFilesAsync(tempPath, ids);
        }

        // The name is the project name, an underscore, the local time as yyyyMMddHHmmss, then the
        // .cmsbak extension.
        var path = Path.Combine(outputPath, $"{Project.Name}_{DateTime.Now:yyyyMMddHHmmss}{ProjectConsts.ProjectBackupFileExtension}");
        // Passing false leaves out the temp folder itself, so the archive root holds the id file
        // and the units' output directly.
        ZipFile.CreateFromDirectory(tempPath, path, CompressionLevel.Optimal, false);

        Directory.Delete(tempPath, true);
        return path;
    }
}
