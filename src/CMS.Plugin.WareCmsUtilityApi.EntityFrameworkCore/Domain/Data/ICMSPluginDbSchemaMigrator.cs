/*
 * Declares one parameterless async step that hosts and tests await before any repository call.
 */
namespace CMS.Plugin.WareCmsUtilityApi.Domain.Data;

public interface ICMSPluginDbSchemaMigrator
{
    Task MigrateAsync();
}
