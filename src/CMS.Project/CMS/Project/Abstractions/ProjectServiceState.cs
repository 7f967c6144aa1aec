/*
 * The two states a project service reports; Stopped is the enum's default value.
 */
namespace CMS.Project.Abstractions;

public enum ProjectServiceState
{
    Stopped,
    Started
}
