using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using ZenvaRen.Mobile.UIComponents.Selection;
using Microsoft.Maui;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Platform;
using Switch = Android.Widget.Switch;

namespace ZenvaRen.Mobile.Handlers
{
    /// <summary>
    /// Native entry handler for customizing switch
    /// </summary>
    /// <seealso cref="Microsoft.Maui.Handlers.SwitchHandler" />
    public class CustomSwitchHandler : SwitchHandler
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomSwitchHandler"/> class.
        /// </summary>
        public CustomSwitchHandler() : base(PropertyMapper)
        {
            // Set the property mapper
        }

        #endregion

        #region Property Mappers

        /// <summary>
        /// The property mapper
        /// </summary>
        public static new IPropertyMapper<CustomSwitch, CustomSwitchHandler> PropertyMapper =
            new PropertyMapper<CustomSwitch, CustomSwitchHandler>(SwitchHandler.Mapper)
            {
                [nameof(CustomSwitch.IsToggled)] = MapIsToggled
            };

        /// <summary>
        /// Maps whether the switch is toggled.
        /// </summary>
        /// <param name="handler">The handler.</param>
        /// <param name="customSwitch">The custom switch.</param>
        public static void MapIsToggled(CustomSwitchHandler handler, CustomSwitch customSwitch)
        {
            // Colours are applied again on every toggle because the filter on the shared track and
            // thumb drawables replaces the one set for the other state.
            if (customSwitch.IsToggled)
            {
                // Multiply mode scales the drawable's own pixels by the colour, so the drawable's
                // base shade affects the final colour.
                handler.PlatformView.TrackDrawable.SetColorFilter(new PorterDuffColorFilter(customSwitch.OnBackgroundColor.ToPlatform(), PorterDuff.Mode.Multiply));
                handler.PlatformView.ThumbDrawable.SetColorFilter(new PorterDuffColorFilter(customSwitch.OnThumbColor.ToPlatform(), PorterDuff.Mode.Multiply));
            }
            else
            {
                handler.PlatformView.TrackDrawable.SetColorFilter(new PorterDuffColorFilter(customSwitch.OffBackgroundColor.ToPlatform(), PorterDuff.Mode.Multiply));
                // NOTE: Due to a limitation on Android we were unable to independently set the off track tint colour through the Xaml, so setting it via the handler instead.
                handler.PlatformView.TrackDrawable.SetTint(customSwitch.OffBackgroundColor.ToPlatform());
                // In the off state the track gets both a colour filter and a tint, each in
                // Multiply mode, using the same off background colour.
                handler.PlatformView.TrackDrawable.SetTintMode(PorterDuff.Mode.Multiply);
                handler.PlatformView.ThumbDrawable.SetColorFilter(new PorterDuffColorFilter(customSwitch.OffThumbColor.ToPlatform(), PorterDuff.Mode.Multiply));
            }
        }

        #endregion
    }
}
