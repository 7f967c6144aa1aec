/*
 * Declares the plug-in context contract: ABP's EF Core context plus a get-only Samples set.
 */
using CMS.Plugin.WareCmsUtilityApi.Domain.Samples;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace CMS.Plugin.WareCmsUtilityApi.Domain.Data;

public interface ICMSPluginDbContext : IEfCoreDbContext
{
    DbSet<Sample> Samples { get; }
}
