namespace ZenvaRen.Mobile.Extensions
{
    /// <summary>
    /// Reads app resources by key.
    /// </summary>
    public static class ResourceExtensions
    {
        /// <summary>
        /// The value stored under key in the dictionary or any dictionary merged into it; null when
        /// none holds the key.
        /// </summary>
        public static object GetResourceValue(this ResourceDictionary resources, string key) =>
            resources.TryGetValue(key, out var value) ? value : null;

        public static T GetResourceValue<T>(this ResourceDictionary resources, string key) =>
            (T)resources.GetResourceValue(key);
    }
}
