using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using ZenvaRen.Mobile.Platforms.Android.Extensions;
using ZenvaRen.Mobile.UIComponents.FormElements.Base;
using Microsoft.Maui;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Platform;
using Color = Android.Graphics.Color;

namespace ZenvaRen.Mobile.Handlers
{
    /// <summary>
    /// Native entry handler for customizing picker
    /// </summary>
    /// <seealso cref="Microsoft.Maui.Handlers.PickerHandler" />
    public class CustomPickerHandler : PickerHandler
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomPickerHandler"/> class.
        /// </summary>
        public CustomPickerHandler() : base(PropertyMapper)
        {
            // Set the property mapper
        }

        #endregion

        #region Property Mappers

        /// <summary>
        /// The property mapper
        /// </summary>
        public static new IPropertyMapper<CustomPicker, CustomPickerHandler> PropertyMapper =
            new PropertyMapper<CustomPicker, CustomPickerHandler>(PickerHandler.Mapper)
            {
                [nameof(CustomPicker.IsFocused)] = MapIsFocused,
                [nameof(CustomPicker.PaddingLeft)] = MapPaddingLeft,
                [nameof(CustomPicker.PaddingRight)] = MapPaddingRight
            };

        /// <summary>
        /// Maps whether the view is focused.
        /// </summary>
        /// <param name="handler">The handler.</param>
        /// <param name="picker">The picker.</param>
        public static void MapIsFocused(CustomPickerHandler handler, CustomPicker picker)
        {
            // Get whether the platform is focused/unfocused and exit if the same
            bool manuallyChangingFocus = handler.PlatformView.IsFocused != picker.IsFocused;

            // Only act when the native and virtual focus differ, so focus changes that began
            // natively are not pushed back to the native view.
            if (!manuallyChangingFocus)
                return;

            // Reflect the change in the platform view
            if (picker.IsFocused)
                handler.PlatformView.RequestFocus();
            else
                handler.PlatformView.ClearFocus();
        }

        /// <summary>
        /// Maps the padding left.
        /// </summary>
        /// <param name="handler">The handler.</param>
        /// <param name="picker">The picker.</param>
        public static void MapPaddingLeft(CustomPickerHandler handler, CustomPicker picker) => MapPadding(handler, picker);

        /// <summary>
        /// Maps the padding right.
        /// </summary>
        /// <param name="handler">The handler.</param>
        /// <param name="picker">The picker.</param>
        public static void MapPaddingRight(CustomPickerHandler handler, CustomPicker picker) => MapPadding(handler, picker);

        /// <summary>
        /// Connecting the handler for Picker
        /// </summary>
        /// <param name="platformView">The platform view.</param>
        protected override void ConnectHandler(MauiPicker platformView)
        {
            // Call the base which the base doesn't have the method available outside of the handler class
            base.ConnectHandler(platformView);

            // Remove the background tint
            platformView.BackgroundTintList = ColorStateList.ValueOf(Color.Transparent);

            // Check for the element that has the properties bound and att the events from input controls
            if (VirtualView is CustomPicker picker)
            {
                // These three subscriptions are removed one for one in DisconnectHandler; adding a
                // new event here needs a matching removal there.
                picker.Focused += OnFocused;
                picker.Unfocused += OnUnfocused;
                picker.SelectedIndexChanged += OnSelectedIndexChanged;
            }
        }

        /// <summary>
        /// Disconnecting the handler for Picker
        /// </summary>
        /// <param name="platformView">The platform view.</param>
        protected override void DisconnectHandler(MauiPicker platformView)
        {
            // Events are detached before the base disconnect, while VirtualView still refers to
            // the picker that was subscribed.
            if (VirtualView is CustomPicker picker)
            {
                // Check for the element that has the properties bound and detach the events from input controls
                picker.Focused -= OnFocused;
                picker.Unfocused -= OnUnfocused;
                picker.SelectedIndexChanged -= OnSelectedIndexChanged;
            }

            // Call the base which the base doesn't have the method available outside of the handler class
            base.DisconnectHandler(platformView);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Maps the padding.
        /// </summary>
        /// <param name="handler">The handler.</param>
        /// <param name="picker">The picker.</param>
        private static void MapPadding(CustomPickerHandler handler, CustomPicker picker)
        {
            // Native Android uses pixel sizes
            handler.PlatformView.SetPadding
            (
                left: picker.PaddingLeft.FromDipToPx(handler.PlatformView.Resources.DisplayMetrics),
                top: 0,
                right: picker.PaddingRight.FromDipToPx(handler.PlatformView.Resources.DisplayMetrics),
                bottom: 0
            );

            // Set the font padding to false so that the extra spacing is removed
            handler.PlatformView.SetIncludeFontPadding(false);

            // Set the gravity to vertical center and left
            handler.PlatformView.Gravity = Android.Views.GravityFlags.CenterVertical | Android.Views.GravityFlags.Left;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Called when [focused].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnFocused(object sender, EventArgs e)
        {
            if (VirtualView is CustomPicker picker)
            {
                // This flag only ever moves to true and marks that the picker has been opened at
                // least once.
                picker.HasBeenFocused = true;
            }
        }

        /// <summary>
        /// Called when [unfocused].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnUnfocused(object sender, EventArgs e)
        {
            if (VirtualView is CustomPicker picker)
            {
                // Both losing focus and changing the selection set this flag, so code that reads
                // it sees either one as a finished interaction.
                picker.HasBeenUnfocusedOrSelectedIndexChanged = true;
            }
        }

        /// <summary>
        /// Called when [selected index changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // Mark as not focused which will get triggered after we update the element internal value
            VirtualView.IsFocused = false;

            // Picking an item also clears virtual focus, so the picker counts as finished as soon
            // as a value is chosen.
            if (VirtualView is CustomPicker picker)
            {
                picker.HasBeenUnfocusedOrSelectedIndexChanged = true;
            }
        }

        #endregion
    }
}
