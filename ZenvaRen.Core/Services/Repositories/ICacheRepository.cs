namespace ZenvaRen.Core.Services.Repositories;

/// <summary>
/// Keeps one value until it expires.
/// </summary>
public interface ICacheRepository<T>
{
    /// <summary>
    /// Replaces the cached value; its lifetime starts now.
    /// </summary>
    Task Add(T item);

    Task Clear();

    /// <summary>
    /// The cached value, or default when there is none or it has expired.
    /// </summary>
    T Get();
}
