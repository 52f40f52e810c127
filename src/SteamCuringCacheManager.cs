/*
 * Caches client settings by code and the latest record DTO by client id in distributed caches.
 * Each call switches the current tenant to the host, so all tenants read and write the same
 * entries. A client read that misses the cache goes to the database across all tenants, then falls
 * back to a default built from the code, and whichever result it gets is cached. RemoveClientAsync
 * evicts an entry so the next read reloads it. Records are stored only by SetRecordAsync and
 * expire one day after each set.
 */
using Zalvotia.Ics.SteamCuring.Clients;
using Zalvotia.Ics.SteamCuring.Records.Dtos;
using Microsoft.Extensions.Caching.Distributed;
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Volo.Abp.Caching;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.MultiTenancy;

namespace Zalvotia.Ics.SteamCuring;
public class SteamCuringCacheManager : SteamCuringAppService
{
    private IDistributedCache<SteamCuringClient> ClientCache => LazyServiceProvider.LazyGetRequiredService<IDistributedCache<SteamCuringClient>>();
    private ISteamCuringClientRepository ClientRepository => LazyServiceProvider.LazyGetRequiredService<ISteamCuringClientRepository>();
    /// <summary>
    /// 获取客户端设置
    /// </summary>
    /// <param name="code"></param>
    /// <returns></returns>
    public virtual async Task<SteamCuringClient> GetClientAsync(string code)
    {
        using (CurrentTenant.Change(null))
        {
            return await ClientCache.GetOrAddAsync(code, async () =>
            {
                // The tenant filter is disabled so that a client belonging to any tenant can be
                // found by its code.
                using (DataFilter.Disable<IMultiTenant>())
                {
                    var entity = await ClientRepository.FirstOrDefaultAsync(_ => _.Code == code);
                    if (entity != null)
                        return entity;
                    // An unknown code still caches a default, so later reads skip the database
                    // until the entry is removed.
                    return SteamCuringClient.GetDefault(code);
                }
            });
        }
    }

    public virtual async Task RemoveClientAsync(string code)
    {
        using (CurrentTenant.Change(null))
        {
            await ClientCache.RemoveAsync(code);
        }
    }

    /// 实时记录缓存
    private IDistributedCache<SteamCuringRecordDto, Guid> RecordCache => LazyServiceProvider.LazyGetRequiredService<IDistributedCache<SteamCuringRecordDto, Guid>>();
    public virtual async Task SetRecordAsync(SteamCuringRecordDto record)
    {
        using (CurrentTenant.Change(null))
        {
            await RecordCache.SetAsync(record.ClientId,record,new DistributedCacheEntryOptions { AbsoluteExpirationRelativeToNow = TimeSpan.FromDays(1)});
        }
    }
    public virtual async Task<SteamCuringRecordDto> GetRecordAsync(Guid clientId)
    {
        using (CurrentTenant.Change(null))
        {
            return await RecordCache.GetAsync(clientId);
        }
    }
}
