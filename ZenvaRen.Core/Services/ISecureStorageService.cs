namespace ZenvaRen.Core.Services;

public interface ISecureStorageService
{
    /// <summary>
    /// Null when nothing is stored under the key.
    /// </summary>
    Task<string> GetAsync(string key);

    Task SetAsync(string key, string itemToSave);
}
