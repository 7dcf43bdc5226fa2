using System.Security.Cryptography;
using System.Text;
using Android.Content;

namespace ZenvaRen.Mobile.Platforms.Android.Services
{
    /// <summary>
    /// The key the old secure storage kept in the device key store under its alias: an AES key,
    /// each value stored as a 12-byte IV followed by the AES-GCM ciphertext and tag. The device key
    /// store is stood in by one key per alias for the life of the process.
    /// </summary>
    public class AndroidKeyStore
    {
        private static readonly Dictionary<string, byte[]> Keys = new();
        private const int IvLength = 12;
        private readonly string alias;

        public AndroidKeyStore(Context context, string keystoreAlias, bool alwaysUseAsymmetricKeyStorage)
        {
            alias = keystoreAlias;
        }

        /// <summary>
        /// Throws when the data was not encrypted with this alias's key.
        /// </summary>
        public string Decrypt(byte[] data)
        {
            byte[] key;
            lock (Keys)
            {
                if (!Keys.TryGetValue(alias, out key))
                {
                    Keys[alias] = key = RandomNumberGenerator.GetBytes(32);
                }
            }

            var tagLength = AesGcm.TagByteSizes.MaxSize;
            var cipherLength = data.Length - IvLength - tagLength;
            var plain = new byte[cipherLength];
            using var aes = new AesGcm(key, tagLength);
            aes.Decrypt(data.AsSpan(0, IvLength), data.AsSpan(IvLength, cipherLength), data.AsSpan(IvLength + cipherLength), plain);
            return Encoding.UTF8.GetString(plain);
        }
    }
}
