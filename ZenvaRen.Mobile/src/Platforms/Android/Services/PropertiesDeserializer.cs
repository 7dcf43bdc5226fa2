/*
 * Reads a legacy property dictionary from isolated storage on a thread-pool thread. The file holds
 * binary XML for a Dictionary<string, object>, read back with DataContractSerializer. A missing or
 * empty file yields null. Any read error is rethrown as LegacyApplicationDeserializationException,
 * with the original error as the inner exception.
 */
using ZenvaRen.Core.Errors;
using ZenvaRen.Mobile.Services;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using System.Threading.Tasks;

namespace ZenvaRen.Mobile.Platforms.Android.Services
{
    public class PropertiesDeserializer : IPropertiesDeserializer
    {
        private const string PropertyStoreFile = "PropertyStore.forms";

        public Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            return Task.Run(new Func<IDictionary<string, object>>(() =>
            {
                using (var isolatedStorageFile = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    if (!isolatedStorageFile.FileExists(PropertyStoreFile))
                    {
                        return null;
                    }

                    using (var stream = isolatedStorageFile.OpenFile(PropertyStoreFile, FileMode.Open, FileAccess.Read))
                    {
                        // Max quotas lift the reader's size limits, so large stored dictionaries
                        // can be read.
                        using (var reader = XmlDictionaryReader.CreateBinaryReader(stream, XmlDictionaryReaderQuotas.Max))
                        {
                            // An empty file is reported as null instead of reaching the
                            // serializer.
                            if (stream.Length == 0L)
                            {
                                return null;
                            }

                            try
                            {
                                // The cast is inside the try, so a file holding another type also
                                // surfaces as the legacy exception.
                                return (IDictionary<string, object>)new DataContractSerializer(typeof(Dictionary<string, object>)).ReadObject(reader);
                            }
                            catch (Exception exc)
                            {
                                throw new LegacyApplicationDeserializationException("Error deserializing legacy properties.", exc);
                            }
                        }
                    }
                }
            }));
        }
    }
}
