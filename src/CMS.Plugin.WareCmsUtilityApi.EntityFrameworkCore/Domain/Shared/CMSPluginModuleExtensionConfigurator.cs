namespace CMS.Plugin.WareCmsUtilityApi.Domain.Shared;

/// <summary>
/// The plug-in adds no extra properties to other modules' entities.
/// </summary>
public static class CMSPluginModuleExtensionConfigurator
{
    public static void Configure()
    {
    }
}
