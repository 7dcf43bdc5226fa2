namespace ZenvaRen.Core.Services.Repositories;

/// <summary>
/// Keeps values activated once a month, e.g. a reward's claim code, each under its own key.
/// </summary>
public interface IMonthlyActivatedCacheRepository<T>
{
    /// <summary>
    /// Stores the value under the key as activated now.
    /// </summary>
    Task Add(string key, T value);

    /// <summary>
    /// The value activated under the key this calendar month; null when there is none.
    /// </summary>
    MonthlyActivatedCachedValue<T> Get(string key);
}

/// <summary>
/// A cached value and when it was activated.
/// </summary>
public class MonthlyActivatedCachedValue<T>
{
    public T Value { get; set; }

    /// <summary>
    /// Local time.
    /// </summary>
    public DateTime ActivatedAt { get; set; }
}
