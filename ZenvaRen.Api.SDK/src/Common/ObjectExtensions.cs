/*
 * Null-tolerant helpers: Clone returns null for null input or a mismatched clone type, and
 * EqualOrNull treats two nulls as equal.
 */
using System;

namespace ZenvaRen.Api.SDK.Common
{
    public static class ObjectExtensions
    {
        public static T Clone<T>(this T itemToClone) where T : class, ICloneable
            => itemToClone?.Clone() as T;

        public static bool EqualOrNull<T>(this T item1, T item2) where T : class, IEquatable<T>
            => item1?.Equals(item2) ?? (item2 is null);
    }
}
