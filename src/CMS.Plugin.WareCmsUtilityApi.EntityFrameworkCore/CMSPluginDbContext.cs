using CMS.Plugin.WareCmsUtilityApi.Domain.Samples;
using Microsoft.EntityFrameworkCore;

namespace CMS.Plugin.WareCmsUtilityApi.EntityFrameworkCore;

/// <summary>
/// The host chooses the database provider and connection string through ConfigureDbContext.
/// </summary>
public class CMSPluginDbContext(DbContextOptions<CMSPluginDbContext> options) : DbContext(options), ICMSPluginDbContext
{
    public DbSet<Sample> Samples { get; set; }
}
