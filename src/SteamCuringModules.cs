/*
 * Domain module depending on AbpDddDomainModule, plus an empty contracts module.
 */
using Volo.Abp.Domain;
using Volo.Abp.Modularity;

namespace Zalvotia.Ics.SteamCuring;

[DependsOn(typeof(AbpDddDomainModule))]
public class SteamCuringDomainModule : AbpModule;

public class SteamCuringApplicationContractsModule : AbpModule;
