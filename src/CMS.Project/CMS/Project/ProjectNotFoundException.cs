/*
 * Exception type with no message or data, used to signal a missing project.
 */
namespace CMS.Project;

public class ProjectNotFoundException : Exception
{
    public ProjectNotFoundException()
    {
    }
}
