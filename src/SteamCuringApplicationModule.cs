/*
 * Sets up the application layer as an ABP module that depends on the domain, contracts, DDD
 * application and AutoMapper modules. It registers AutoMapper as the object mapper for this
 * module's context and loads the profiles in its assembly with validation on, so any map that does
 * not match its members fails validation.
 */
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Modularity;
using Volo.Abp.Application;
using Volo.Abp.AutoMapper;

namespace Zalvotia.Ics.SteamCuring;

[DependsOn(
    typeof(SteamCuringDomainModule),
    typeof(SteamCuringApplicationContractsModule),
    typeof(AbpDddApplicationModule),
    typeof(AbpAutoMapperModule))]
public class SteamCuringApplicationModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddAutoMapperObjectMapper<SteamCuringApplicationModule>();
        Configure<AbpAutoMapperOptions>(options =>
        {
            options.AddMaps<SteamCuringApplicationModule>(validate: true);
        });
    }
}
