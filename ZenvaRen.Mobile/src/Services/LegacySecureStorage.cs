using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Storage;
using System;
using System.Linq;
using System.Threading.Tasks;
namespace ZenvaRen.Mobile.Services
{
    /// <summary>
    /// Provides a mechanism for securely storing and retrieving sensitive data
    /// </summary>
    public class LegacySecureStorage
    {
        /// <summary>
        /// Get Value
        /// </summary>
        /// <param name="key">Key</param>
        /// <returns>Value</returns>
        public static Task<string> GetAsync(string key)
        {
            // Blank keys are rejected, not just null ones, though the exception type is
            // ArgumentNullException.
            if (string.IsNullOrWhiteSpace(key))
                throw new ArgumentNullException(nameof(key));

            var result = string.Empty;

            // The lock object is new on each call, so it does not serialise calls against each
            // other.
            var _lock = new object();

            // Values are read from preferences under the legacy alias as Base64 ciphertext and
            // decrypted with the Android key store under the same alias.
            string base64Value = Preferences.Get(key, null, Alias);

            if (!string.IsNullOrEmpty(base64Value))
            {
                byte[] encryptedBytes = Convert.FromBase64String(base64Value);
                lock (_lock)
                {
                    var store = new Platforms.Android.Services.AndroidKeyStore(Platform.AppContext, Alias, false);
                    result = store.Decrypt(encryptedBytes);
                }
            }

            // A missing or empty stored value yields an empty string, not null.
            return Task.FromResult(result);
        }

        /// <summary>
        /// Remove Key
        /// </summary>
        /// <param name="key">Key</param>
        /// <returns>True is key was removed, otherwise false.</returns>
        public static bool Remove(string key)
        {
            // Always reports true, whether or not the key existed.
            Preferences.Remove(key, Alias);
            return true;
        }

        /// <summary>
        /// Removes all keys from SecureStorage.
        /// </summary>
        public static void RemoveAll()
        {
            Preferences.Clear(Alias);
        }

        /// <summary>
        /// Gets the Legacy alias.
        /// </summary>
        internal static readonly string Alias = $"{AppInfo.PackageName}.xamarinessentials";
    }
}
