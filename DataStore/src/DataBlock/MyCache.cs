/*
 * Remembers the last block that a sample lookup found: its position in the block list, the global
 * index of its first sample, and the half-open range [lower, upper) of indices it covers, so the
 * next lookup in that range skips the earlier blocks. CacheNotSet marks an empty cache; a reset
 * also sets the total to 0, so a fresh walk starts at offset 0.
 */
namespace DataStore.DataBlock;

class MyCache
{
    // Cache
    public const int CacheNotSet = -1;

    public long CacheLastSample { get; private set; }
    public int CacheLastBlock { get; private set; }
    public long CacheLastTotalSample { get; private set; }
    public long CacheLowerRange { get; private set; }
    public long CacheUperRange { get; private set; }
    public void Cache_Reset()
    {
        CacheLastSample = CacheNotSet;
        CacheLastBlock = CacheNotSet;
        CacheLastTotalSample = 0;
        CacheLowerRange = CacheNotSet;
        CacheUperRange = CacheNotSet;
    }
    public void UpdateCache(long lastSample, int lastBlock, long lastTotalSample, long lowerRange, long uperRange)
    {
        CacheLastSample = lastSample;
        CacheLastBlock = lastBlock;
        CacheLastTotalSample = lastTotalSample;
        CacheLowerRange = lowerRange;
        CacheUperRange = uperRange;
    }

    public MyCache()
    {
        Cache_Reset();
    }

    /// <summary>
    /// True only when the cache is set and lower &lt;= index &lt; upper; for the range [2000,
    /// 2500), 2499 passes and 2500 fails.
    /// </summary>
    public bool CheckIndex(long index)
    {
        if (CacheLowerRange != CacheNotSet && index >= CacheLowerRange && index < CacheUperRange)
            return true;
        return false;
    }
}
