/*
 * Represents a project as a file path plus its ProjectInfo, with Name taken from the file name
 * without extension. Its hash methods reread the file on every call and produce a lowercase hex
 * SHA-256 digest.
 */
using System.Security.Cryptography;

namespace CMS.Project;

public class Project
{
    public string Name => Path.GetFileNameWithoutExtension(FilePath);

    public ProjectInfo Info { get; init; }

    public string FilePath { get; init; }

    public Project(string filePath, ProjectInfo info)
    {
        FilePath = filePath;
        Info = info;
    }

    public string GetFileHash()
    {
        // A missing file throws ArgumentNullException naming FilePath; no hash is returned.
        if (!File.Exists(FilePath))
        {
            throw new ArgumentNullException(nameof(FilePath));
        }
        
        return ComputeFileHash(FilePath);
    }

    public static bool EqualsFileHash(Project a, Project b)
    {
        // If either file is missing the projects compare as unequal instead of throwing.
        if (!File.Exists(a.FilePath) || !File.Exists(b.FilePath))
        {
            return false;
        }

        var aHash = ComputeFileHash(a.FilePath);
        var bHash = ComputeFileHash(b.FilePath);

        return aHash == bHash;
    }

    private static string ComputeFileHash(string filePath)
    {
        using var sha256 = SHA256.Create();
        using var stream = File.OpenRead(filePath);
        var hashBytes = sha256.ComputeHash(stream);
        // BitConverter gives pairs such as "AB-01"; removing the dashes and lowercasing gives 64
        // hex characters for the 32-byte digest.
        return BitConverter.ToString(hashBytes).Replace("-", "").ToLowerInvariant();
    }
}
