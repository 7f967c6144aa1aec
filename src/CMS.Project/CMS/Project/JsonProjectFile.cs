using System.Text.Json;
using System.Text.Json.Nodes;
using CMS.Project.Abstractions;

namespace CMS.Project;

/// <summary>
/// A project file is a JSON object whose "Info" property holds ProjectInfo.GetInfos().
/// </summary>
public class JsonProjectFile : IProjectFile
{
    private const string InfoKey = "Info";

    public Task CreateAsync(string filePath, ProjectInfo info)
    {
        return WriteAsync(filePath, new JsonObject(), info);
    }

    /// <summary>
    /// Replaces the info and keeps the rest of the file's content.
    /// </summary>
    public async Task UpdateProjectInfoAsync(string filePath, ProjectInfo info)
    {
        await WriteAsync(filePath, await ReadAsync(filePath), info);
    }

    public async Task<ProjectInfo> GetProjectInfoAsync(string filePath)
    {
        var infos = (await ReadAsync(filePath))[InfoKey].Deserialize<Dictionary<string, string>>();
        return ProjectInfo.NewInfo(infos ?? new Dictionary<string, string>());
    }

    private static async Task<JsonObject> ReadAsync(string filePath)
    {
        return JsonNode.Parse(await File.ReadAllTextAsync(filePath))!.AsObject();
    }

    private static Task WriteAsync(string filePath, JsonObject content, ProjectInfo info)
    {
        content[InfoKey] = JsonSerializer.SerializeToNode(info.GetInfos());
        return File.WriteAllTextAsync(filePath, content.ToJsonString());
    }
}
