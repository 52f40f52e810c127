/*
 * Listens on the local event bus for changes to SteamCuringClient entities and removes the changed
 * client's cached entry, keyed by its Code, through the injected cache manager.
 */
using Zalvotia.Ics.SteamCuring.Clients;
using System.Threading.Tasks;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Entities.Events;
using Volo.Abp.EventBus;

namespace Zalvotia.Ics.SteamCuring.LocalEventHandlers
{
    /// <summary>
    /// ITransientDependency has ABP register this handler by convention, with a new instance
    /// created each time it is resolved.
    /// </summary>
    public class SteamCuringClientLocalEventHandler :
        ILocalEventHandler<EntityChangedEventData<SteamCuringClient>>,
        ITransientDependency
    {
        private readonly SteamCuringCacheManager _cacheManager;

        public SteamCuringClientLocalEventHandler(SteamCuringCacheManager cacheManager)
        {
            _cacheManager = cacheManager;
        }

        public async Task HandleEventAsync(EntityChangedEventData<SteamCuringClient> eventData)
        {
            SteamCuringClient client = eventData.Entity;
            await _cacheManager.RemoveClientAsync(client.Code);
        }
    }
}
