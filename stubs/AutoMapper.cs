// Stand-in for Volo.Abp.AutoMapper: one mapper from the profiles of the named modules' assemblies.
using System.Reflection;
using AutoMapper;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Volo.Abp.Modularity;

namespace Volo.Abp.AutoMapper;

public class AbpAutoMapperModule : AbpModule;

public class AbpAutoMapperOptions
{
    internal List<Assembly> Assemblies { get; } = [];
    internal bool Validate { get; private set; }

    public void AddMaps<TModule>(bool validate)
    {
        Assemblies.Add(typeof(TModule).Assembly);
        Validate |= validate;
    }
}

public static class AbpAutoMapperServiceCollectionExtensions
{
    /// <summary>
    /// Ignores TContext and registers one IMapper singleton; Volo.Abp registers a context-specific
    /// object mapper.
    /// </summary>
    public static IServiceCollection AddAutoMapperObjectMapper<TContext>(this IServiceCollection services) => services.AddSingleton(provider =>
    {
        var options = provider.GetRequiredService<IOptions<AbpAutoMapperOptions>>().Value;
        var configuration = new MapperConfiguration(c => c.AddMaps(options.Assemblies));
        if (options.Validate)
            configuration.AssertConfigurationIsValid();
        return configuration.CreateMapper();
    });
}
