/*
 * Packs the target project's backup into a folder and returns its path.
 */
namespace CMS.Project.Abstractions;

public interface IProjectPacker : IProjectActionWith
{
    Task<string> PackAsync(string outputPath, IList<string>? ids = null);
}
