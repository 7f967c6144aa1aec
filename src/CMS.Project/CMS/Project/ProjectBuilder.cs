/*
 * Creates a new project file, either empty through IProjectFile.CreateAsync or as a copy of an
 * existing project whose info is then rewritten. Callers chain SetPassword and CopyFrom before
 * calling BuildAsync. Info starts as a fresh ProjectInfo with a new id and the current assembly
 * version, and it can be replaced before building.
 */
using CMS.Project.Abstractions;

namespace CMS.Project;

public class ProjectBuilder : IProjectBuilder
{
    private readonly IProjectFile _projectFile;

    public ProjectInfo Info { get; set; }

    public Project? CopySource { get; private set; }

    public string? Password { get; private set; }

    public ProjectBuilder(IProjectFile projectFile)
    {
        _projectFile = projectFile;
        Info = ProjectInfo.NewInfo();
    }

    public async Task<Project> BuildAsync(string path, string name)
    {
        // Relative paths resolve against the application base directory, not the current working
        // directory.
        if (!Path.IsPathRooted(path))
        {
            path = Path.Combine(AppContext.BaseDirectory, path);
        }

        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }

        var filePath = ProjectConsts.GetProjectFilePath(path, name);
        // An existing file with the same name is never overwritten; it throws ArgumentException.
        if (File.Exists(filePath))
        {
            throw new ArgumentException($"{filePath} is exist");
        }

        return await InitProjectFileAsync(filePath);
    }

    public IProjectBuilder SetPassword(string password)
    {
        Password = password;
        return this;
    }

    public IProjectBuilder CopyFrom(Project project)
    {
        // Checking here makes a bad source fail when it is chosen, not later at File.Copy inside
        // BuildAsync.
        if (!File.Exists(project.FilePath))
        {
            throw new FileNotFoundException(project.FilePath);
        }

        CopySource = project;
        return this;
    }

    private async Task<Project> InitProjectFileAsync(string projectFilePath)
    {
        if (CopySource != null)
        {
            File.Copy(CopySource.FilePath, projectFilePath);
            // The copy still carries the source's info, so the builder's Info is written over it
            // and the copy gets the builder's id instead of the source's.
            await _projectFile.UpdateProjectInfoAsync(projectFilePath, Info);
        }
        else
        {
            await _projectFile.CreateAsync(projectFilePath, Info);
        }

        return new Project(projectFilePath, Info);
    }
}
