/*
 * Identity and metadata of a project (id, version and creation time), convertible to and from a
 * string dictionary. Setters are private, so values change only through NewInfo, UpdateInfo and
 * NewId.
 */
namespace CMS.Project;

public class ProjectInfo
{
    public string Id { get; private set; } = string.Empty;

    public string Version { get; private set; } = string.Empty;

    public DateTime CreateTime { get; private set; }

    public static ProjectInfo NewInfo()
    {
        // Id is a 32-character hex GUID without dashes; CreateTime is local time.
        return new ProjectInfo()
        {
            Id = Guid.NewGuid().ToString("N"),
            Version = ProjectConsts.GetVersionFromAssembly(),
            CreateTime = DateTime.Now
        };
    }

    public static ProjectInfo NewInfo(Dictionary<string, string> infos)
    {
        var info = NewInfo();

        // Starts from fresh defaults, so keys missing from the dictionary keep a new id, the
        // current version and the current time. Unknown keys are ignored.
        foreach (var kv in infos)
        {
            switch (kv.Key)
            {
                case "Id":
                    info.Id = kv.Value;
                    break;
                case "Version":
                    info.Version = kv.Value;
                    break;
                case "CreateTime":
                    // DateTime.Parse throws on an unparsable value; the round-trip "O" format
                    // written by GetInfos parses back.
                    info.CreateTime = DateTime.Parse(kv.Value);
                    break;
            }
        }

        return info;
    }

    public static ProjectInfo UpdateInfo(ProjectInfo info)
    {
        // Changes and returns the same instance, stamping it with the running assembly version.
        info.Version = ProjectConsts.GetVersionFromAssembly();
        return info;
    }

    public Dictionary<string, string> GetInfos()
    {
        return new Dictionary<string, string>()
        {
            { "Id", Id },
            { "Version", Version },
            { "CreateTime", CreateTime.ToString("O") }
        };
    }

    public void NewId()
    {
        Id = Guid.NewGuid().ToString("N");
    }
}
