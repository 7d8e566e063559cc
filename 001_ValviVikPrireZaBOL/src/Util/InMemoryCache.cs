/*
 * Implements the cache over the process-wide MemoryCache.Default, and each stored entry expires a
 * configured number of minutes after it is stored. The minutes come from the InMemoryCacheTimeout
 * app setting, read once per instance, with 10 used when the setting is absent. A value of zero or
 * less turns storing off, so GetOrSet just calls back and Set does nothing, while Get still reads.
 */
namespace ValviVik.PrireZa.BOL.Util
 {
  using System;
  using System.Configuration;
  using System.Runtime.Caching;

  public class InMemoryCache : ICacheService
  {
    private static ICacheService _cache;
    public static ICacheService Global
    { get { return _cache ?? (_cache = new InMemoryCache()); } }
    private int? _timeout;
    private int Timeout
    {
      get
      {
        if (!_timeout.HasValue)
        {
          // A setting that is not numeric makes Convert.ToInt32 throw here, on the first use of
          // Timeout.
          _timeout = ConfigurationManager.AppSettings["InMemoryCacheTimeout"] == null ? 10 : Convert.ToInt32(ConfigurationManager.AppSettings["InMemoryCacheTimeout"]);
        }

        return _timeout.Value;
      }
    }
    public InMemoryCache()
    {
    }

    public T GetOrSet<T>(string cacheKey, Func<T> getItemCallback) where T : class
    {
      if (this.Timeout <= 0)
      {
        return getItemCallback();
      }

      T item = MemoryCache.Default.Get(cacheKey) as T;
      // A missing entry and an entry of another type both count as a miss. A null result from the
      // callback is not stored, so the callback runs again on the next call.
      if (item == null)
      {
        item = getItemCallback();
        if (item != null)
          MemoryCache.Default.Add(cacheKey, item, DateTime.Now.AddMinutes(this.Timeout));
      }
      return item;
    }

    public void Set<T>(string cacheKey, T item) where T : class
    {
      if (this.Timeout > 0 && item != null)
      {
        MemoryCache.Default.Set(cacheKey, item, DateTime.Now.AddMinutes(this.Timeout));
      }
    }

    public T Get<T>(string cacheKey) where T : class
    {
      return MemoryCache.Default.Get(cacheKey) as T;
    }

  }
}
