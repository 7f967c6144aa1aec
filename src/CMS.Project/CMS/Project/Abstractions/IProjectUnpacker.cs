/*
 * Restores the target project's files from a backup file path.
 */
namespace CMS.Project.Abstractions;

public interface IProjectUnpacker : IProjectActionWith
{
    Task UnpackAsync(string backupFilePath, IList<string>? ids = null);
}
