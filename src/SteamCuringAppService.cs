/*
 * A base class for application services that sets the localization resource and the object-mapping
 * context, so derived services localize text and map objects with this module's configuration.
 */
using System.Linq;
using Volo.Abp.Application.Services;
using Zalvotia.Ics.SteamCuring.Localization;

namespace Zalvotia.Ics.SteamCuring;

/* Inherit your application services from this class.
 */
public abstract class SteamCuringAppService : ApplicationService
{
    protected SteamCuringAppService()
    {
        LocalizationResource = typeof(SteamCuringResource);
        ObjectMapperContext = typeof(SteamCuringApplicationModule);
    }
}
