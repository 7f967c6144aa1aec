/*
 * Registers the project subsystem. Accessor, context, packer, unpacker and cleaner are scoped; the
 * builder and JSON project file are transient; the environment, storage, runner and upgrade cache
 * are singletons. It also seeds ProjectOptions with the runner-based resolution strategy.
 */
using CMS.Environment;
using CMS.Project;
using CMS.Project.Abstractions;
using CMS.Project.ResolutionStrategy;

namespace Microsoft.Extensions.DependencyInjection;

public static class ProjectServiceCollectionExtensions
{
    public static IServiceCollection AddProject(this IServiceCollection services, Action<ProjectOptions>? setup = null)
    {
        services.AddScoped<IProjectAccessor, ProjectAccessor>();
        services.AddScoped<IProjectContext, ProjectContext>();
        services.AddTransient<IProjectBuilder, ProjectBuilder>();
        services.AddTransient<IProjectFile, JsonProjectFile>();
        services.AddSingleton<AppEnvironment>();
        services.AddSingleton<IProjectStorage, InMemoryProjectStorage>();
        services.AddSingleton<ProjectRunner>();
        // Both interfaces forward to the single ProjectRunner instance, so they share its state
        // rather than getting separate runners.
        services.AddSingleton<IProjectRunner>(x => x.GetRequiredService<ProjectRunner>());
        services.AddSingleton<IProjectServiceRunner>(x => x.GetRequiredService<ProjectRunner>());
        services.AddScoped<IProjectPacker, ProjectPacker>();
        services.AddScoped<IProjectUnpacker, ProjectUnpacker>();
        services.AddScoped<IProjectCleaner, ProjectCleaner>();
        // As a singleton, the hash cache lives across scopes, and its file is read once when the
        // cache is constructed.
        services.AddSingleton<IProjectUpgradedCache, JsonProjectUpgradeCache>();
        services.Configure<ProjectOptions>(options =>
        {
            // Defaults are set before setup runs, so the caller's delegate can replace the
            // strategy array and the flag.
            options.ResolutionStrategies = new List<IProjectResolutionStrategy>
            {
                new ProjectRunnerResolutionStrategy()
            }.ToArray();
            options.ProjectRunWithService = false;
            setup?.Invoke(options);
        });

        return services;
    }
}
