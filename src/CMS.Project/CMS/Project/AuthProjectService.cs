/*
 * Base for project services that require authentication and allow both trial and basic auth.
 */
namespace CMS.Project;

public abstract class AuthProjectService : BaseProjectService
{
    public override bool AuthRequired { get; } = true;

    public override bool AllowTrial { get; } = true;

    public override bool AllowBaseAuth { get; } = true;
}
