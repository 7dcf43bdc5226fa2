/*
 * Passes keys and values straight through to MAUI SecureStorage. GetAsync returns whatever
 * SecureStorage yields, which is null for a key that was never stored.
 */
using ZenvaRen.Core.Services;
using Microsoft.Maui.Storage;
using System.Threading.Tasks;

namespace ZenvaRen.Mobile.Droid.Services
{
    public class SecureStorageService : ISecureStorageService
    {
        public async Task<string> GetAsync(string key)
        {
            return await SecureStorage.GetAsync(key);
        }

        public async Task SetAsync(string key, string itemToSave)
        {
            await SecureStorage.SetAsync(key, itemToSave);
        }
    }
}
