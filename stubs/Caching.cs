// Stand-in for Volo.Abp.Caching: typed distributed caches over Microsoft's IDistributedCache, items stored as JSON.
using System.Text.Json;
using Microsoft.Extensions.Caching.Distributed;

namespace Volo.Abp.Caching;

public interface IDistributedCache<TCacheItem, TCacheKey>
{
    Task<TCacheItem> GetAsync(TCacheKey key);
    Task SetAsync(TCacheKey key, TCacheItem value, DistributedCacheEntryOptions options);
    Task<TCacheItem> GetOrAddAsync(TCacheKey key, Func<Task<TCacheItem>> factory);
    Task RemoveAsync(TCacheKey key);
}

public interface IDistributedCache<TCacheItem> : IDistributedCache<TCacheItem, string>;

public class DistributedCache<TCacheItem, TCacheKey>(IDistributedCache cache) : IDistributedCache<TCacheItem, TCacheKey>
{
    private static string Key(TCacheKey key) => $"{typeof(TCacheItem).FullName}:{key}";

    public async Task<TCacheItem> GetAsync(TCacheKey key)
    {
        var bytes = await cache.GetAsync(Key(key));
        return bytes == null ? default : JsonSerializer.Deserialize<TCacheItem>(bytes);
    }

    public Task SetAsync(TCacheKey key, TCacheItem value, DistributedCacheEntryOptions options)
        => cache.SetAsync(Key(key), JsonSerializer.SerializeToUtf8Bytes(value), options);

    /// <summary>
    /// Checks and fills with no lock, so concurrent misses can each run the factory; Volo.Abp's
    /// GetOrAddAsync locks around this.
    /// </summary>
    public async Task<TCacheItem> GetOrAddAsync(TCacheKey key, Func<Task<TCacheItem>> factory)
    {
        var item = await GetAsync(key);
        if (item == null)
            await SetAsync(key, item = await factory(), new());
        return item;
    }

    public Task RemoveAsync(TCacheKey key) => cache.RemoveAsync(Key(key));
}

public class DistributedCache<TCacheItem>(IDistributedCache cache) : DistributedCache<TCacheItem, string>(cache), IDistributedCache<TCacheItem>;
