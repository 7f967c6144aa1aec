/*
 * Remembers which projects have been upgraded by pairing each project id with a SHA-256 hash of
 * its file, persisted as cache.json in the default project directory. The constructor loads hashes
 * saved under the same instance hash; those entries are marked local and hold no Project until
 * IsUpgraded confirms the file is unchanged. AddOrUpdate and Remove change only memory, so
 * SaveCache must be called to persist them.
 */
using System.Text.Json;
using CMS.Environment;
using CMS.Project.Abstractions;

namespace CMS.Project;

public class JsonProjectUpgradeCache : IProjectUpgradedCache
{
    public const string JsonFileName = "cache.json";
    private readonly AppEnvironment _environment;
    private readonly Dictionary<string, ProjectFileCacheItem> _projectCache = new Dictionary<string, ProjectFileCacheItem>();

    public JsonProjectUpgradeCache(AppEnvironment environment)
    {
        _environment = environment;
        LoadCache();
    }

    public bool IsUpgraded(Project project)
    {
        // Ids with no entry count as not upgraded.
        if (!_projectCache.ContainsKey(project.Info.Id))
        {
            return false;
        }

        var cacheItem = _projectCache[project.Info.Id];

        // Before using caching, determine whether it is from a local file and whether the file has been modified
        if (cacheItem.LocalCache || cacheItem.Project == null)
        {
            // Rehashing reads the whole file. On a match the entry is promoted to an in-memory
            // entry holding this project, so later calls skip hashing and use the cheaper
            // comparison below.
            var hash = project.GetFileHash();
            var matches = cacheItem.FileHash == hash;
            if (matches)
            {
                cacheItem.LocalCache = false;
                cacheItem.Project = project;
                cacheItem.FileHash = hash;
            }

            return matches;
        }

        // In-memory entries compare only path, id and version, so a file edited after AddOrUpdate
        // still counts as upgraded while those three values match.
        return cacheItem.Project.FilePath == project.FilePath
               && cacheItem.Project.Info.Id == project.Info.Id
               && cacheItem.Project.Info.Version == project.Info.Version;
    }

    public void AddOrUpdate(Project project)
    {
        // Replaces any earlier entry; GetFileHash throws if the project file no longer exists.
        _projectCache[project.Info.Id] = new ProjectFileCacheItem()
        {
            LocalCache = false,
            FileHash = project.GetFileHash(),
            Project = project
        };
    }

    public void Remove(string projectId)
    {
        if (_projectCache.ContainsKey(projectId))
        {
            _projectCache.Remove(projectId);
        }
    }

    public void LoadCache()
    {
        // GetDefaultProjectDirPath creates the directory if it is missing, so this call can create
        // it even when no cache file exists.
        var filePath = Path.Combine(ProjectConsts.GetDefaultProjectDirPath(), JsonFileName);
        if (File.Exists(filePath))
        {
            var jsonText = File.ReadAllText(filePath);
            var cacheInfo = JsonSerializer.Deserialize<ProjectUpgradeCacheJsonInfo>(jsonText);
            // Entries are written over any already held; a file saved under another instance hash
            // is skipped. Malformed JSON makes Deserialize throw, which fails construction.
            if (cacheInfo != null && _environment.InstanceHash == cacheInfo.InstanceHash)
            {
                foreach (var kv in cacheInfo.ProjectFileHashes)
                {
                    _projectCache[kv.Key] = new ProjectFileCacheItem()
                    {
                        LocalCache = true,
                        FileHash = kv.Value
                    };
                }
            }
        }
    }

    public void SaveCache()
    {
        var text = JsonSerializer.Serialize(new ProjectUpgradeCacheJsonInfo()
        {
            InstanceHash = _environment.InstanceHash,
            ProjectFileHashes = _projectCache.ToDictionary(x => x.Key, x => x.Value.FileHash)
        }, new JsonSerializerOptions()
        {
            WriteIndented = true
        });

        File.WriteAllText(Path.Combine(ProjectConsts.GetDefaultProjectDirPath(), JsonFileName), text);
    }
}

public class ProjectUpgradeCacheJsonInfo
{
    public string InstanceHash { get; set; } = string.Empty;

    public Dictionary<string, string> ProjectFileHashes { get; set; } = new Dictionary<string, string>();
}

public class ProjectFileCacheItem
{
    public bool LocalCache { get; set; } = false;
    
    public string FileHash { get; set; } = string.Empty;

    public Project? Project { get; set; }
}
