/*
 * Extends the MAUI ScrollView with three bindable properties so they can be set from XAML or
 * bindings. The class only stores these values and reads none of them itself, so any scrolling
 * effect comes from whatever code consumes them.
 */
namespace ZenvaRen.Mobile.Views.Common
{
    public class CustomScrollView : Microsoft.Maui.Controls.ScrollView
    {
        /// <summary>
        /// Registered as an int with OneWay as the default binding mode, so bound values flow from
        /// source to view only.
        /// </summary>
        public static readonly Microsoft.Maui.Controls.BindableProperty MaxStartYOffsetProperty = Microsoft.Maui.Controls.BindableProperty.Create(propertyName: "MaxStartYOffset", returnType: typeof(int), declaringType: typeof(CustomScrollView), defaultValue: null, defaultBindingMode: Microsoft.Maui.Controls.BindingMode.OneWay);

        public int MaxStartYOffset { get => (int)GetValue(CustomScrollView.MaxStartYOffsetProperty); set => SetValue(CustomScrollView.MaxStartYOffsetProperty, value); }

        /// <summary>
        /// Defaults to false; it is stored independently of MaxStartYOffset, and nothing here links
        /// the two.
        /// </summary>
        public static readonly Microsoft.Maui.Controls.BindableProperty EnableMaxStartYOffsetProperty = Microsoft.Maui.Controls.BindableProperty.Create(propertyName: "EnableMaxStartYOffset", returnType: typeof(bool), declaringType: typeof(CustomScrollView), defaultValue: false, defaultBindingMode: Microsoft.Maui.Controls.BindingMode.OneWay);

        public bool EnableMaxStartYOffset { get => (bool)GetValue(CustomScrollView.EnableMaxStartYOffsetProperty); set => SetValue(CustomScrollView.EnableMaxStartYOffsetProperty, value); }

        /// <summary>
        /// Held as a plain int with a default of 0 rather than as an enum, so any integer value is
        /// accepted without validation.
        /// </summary>
        public static readonly Microsoft.Maui.Controls.BindableProperty ContentInsetAdjustmentBehaviorProperty = Microsoft.Maui.Controls.BindableProperty.Create(propertyName: "ContentInsetAdjustmentBehavior", returnType: typeof(int), declaringType: typeof(CustomScrollView), defaultValue: 0, defaultBindingMode: Microsoft.Maui.Controls.BindingMode.OneWay);

        public int ContentInsetAdjustmentBehavior { get => (int)GetValue(CustomScrollView.ContentInsetAdjustmentBehaviorProperty); set => SetValue(CustomScrollView.ContentInsetAdjustmentBehaviorProperty, value); }
    }
}
