namespace ValviVik.PrireZa.BOL.Util
 {
  using System;

  /// <summary>
  /// Cache of reference items by key; implementations may skip storing and always call back.
  /// The class constraint on each method allows null as a value of T.
  /// </summary>
  public interface ICacheService
  {
    T GetOrSet<T>(string cacheKey, Func<T> getItemCallback) where T : class;
    void Set<T>(string cacheKey, T item) where T : class;
    T Get<T>(string cacheKey) where T : class;
  }
}
