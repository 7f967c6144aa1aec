namespace CMS.Project.Abstractions;

/// <summary>
/// Packs its files into the temp directory of a backup and restores them from an unpacked one.
/// </summary>
public interface IProjectPackerFileUnit
{
    Task PackFilesAsync(string tempPath, IList<string>? ids);

    Task UnpackFilesAsync(string tempPath, IList<string>? ids);
}
