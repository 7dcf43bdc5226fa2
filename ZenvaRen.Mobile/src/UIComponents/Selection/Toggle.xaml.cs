/*
 * Tapping the control flips the bindable IsToggled value, and because that property binds two-way,
 * the change flows back to any bound source. Title and BrightnessVariant are one-way properties.
 * Switch_Toggled re-raises the ToggledEventArgs it receives as this control's Toggled event.
 */
using System;
using ZenvaRen.Mobile.UIComponents.Brand;
using Microsoft.Maui.Controls;

namespace ZenvaRen.Mobile.UIComponents.Selection
{
    public partial class Toggle
    {
        public Toggle()
        {
            InitializeComponent();

            // Tapping anywhere on the control, not just the inner switch, inverts IsToggled.
            GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() =>
                {
                    IsToggled = !IsToggled;
                })
            });
        }

        public event EventHandler<ToggledEventArgs>? Toggled;

        public static readonly BindableProperty TitleProperty =
            BindableProperty.CreateAttached(nameof(Title), typeof(string), typeof(Toggle), default, BindingMode.OneWay);

        /// <summary>
        /// Two-way binding lets a tap-driven flip update a bound view-model property. The default
        /// is false.
        /// </summary>
        public static readonly BindableProperty IsToggledProperty =
            BindableProperty.CreateAttached(nameof(IsToggled), typeof(bool), typeof(Toggle), false, BindingMode.TwoWay);

        public static readonly BindableProperty BrightnessVariantProperty =
            BindableProperty.CreateAttached(nameof(BrightnessVariant), typeof(BrightnessVariant), typeof(Toggle), BrightnessVariant.Light, BindingMode.OneWay);

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public bool IsToggled
        {
            get => (bool)GetValue(IsToggledProperty);
            set => SetValue(IsToggledProperty, value);
        }

        public BrightnessVariant BrightnessVariant
        {
            get => (BrightnessVariant)GetValue(BrightnessVariantProperty);
            set => SetValue(BrightnessVariantProperty, value);
        }

        void Switch_Toggled(object sender, ToggledEventArgs e)
        {
            // Passes along the original sender instead of this control, so listeners see the
            // element that raised the change.
            Toggled?.Invoke(sender, e);
        }
    }
}
