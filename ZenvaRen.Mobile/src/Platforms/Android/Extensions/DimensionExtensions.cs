/*
 * Converts a dp value to whole screen pixels via TypedValue.ApplyDimension and the given display
 * metrics; the int cast truncates, so 10 dp at density 2.625 gives 26.25, then 26.
 */
using Android.Util;

namespace ZenvaRen.Mobile.Platforms.Android.Extensions
{
    public static class DimensionExtensions
    {
        public static int FromDipToPx(this int px, DisplayMetrics metrics) => (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, px, metrics);
        /// <summary>
        /// The double is narrowed to float before conversion.
        /// </summary>
        public static int FromDipToPx(this double px, DisplayMetrics metrics) => (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, (float)px, metrics);
        public static int FromDipToPx(this float px, DisplayMetrics metrics) => (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, px, metrics);
    }
}
