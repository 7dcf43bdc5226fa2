using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using ZenvaRen.Mobile.Platforms.Android.Extensions;
using ZenvaRen.Mobile.UIComponents.FormElements.Base;
using Microsoft.Maui;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Platform;
using EntryHandler = Microsoft.Maui.Handlers.EntryHandler;

namespace ZenvaRen.Mobile.Handlers
{
    /// <summary>
    /// Native entry handler for customizing text fields
    /// </summary>
    /// <seealso cref="Microsoft.Maui.Handlers.EntryHandler" />
    public class CustomEntryHandler : EntryHandler
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomEntryHandler"/> class.
        /// </summary>
        public CustomEntryHandler() : base(PropertyMapper)
        {
            // Set the property mapper
        }

        #endregion

        #region Property Mappers

        /// <summary>
        /// The property mapper
        /// </summary>
        public static new IPropertyMapper<CustomTextField, CustomEntryHandler> PropertyMapper =
            new PropertyMapper<CustomTextField, CustomEntryHandler>(EntryHandler.Mapper)
            {
                [nameof(CustomTextField.IsFocused)] = MapIsFocused,
                [nameof(CustomTextField.PaddingLeft)] = MapPaddingLeft,
                [nameof(CustomTextField.PaddingRight)] = MapPaddingRight,
                [nameof(CustomTextField.TintColor)] = MapTintColor
            }; 

        /// <summary>
        /// Maps whether the view is focused.
        /// </summary>
        /// <param name="handler">The handler.</param>
        /// <param name="textField">The text field.</param>
        public static void MapIsFocused(CustomEntryHandler handler, CustomTextField textField)
        {
            // Get whether the platform is focused/unfocused and exit if the same
            bool manuallyChangingFocus = handler.PlatformView.IsFocused != textField.IsFocused;

            // Only act when the native and virtual focus differ, so native focus events that
            // update IsFocused do not loop back into RequestFocus or ClearFocus.
            if (!manuallyChangingFocus)
                return;

            // Reflect the change in the platform view
            if (textField.IsFocused)
                handler.PlatformView.RequestFocus();
            else
                handler.PlatformView.ClearFocus();
        }

        /// <summary>
        /// Maps the padding left.
        /// </summary>
        /// <param name="handler">The handler.</param>
        /// <param name="textField">The text field.</param>
        public static void MapPaddingLeft(CustomEntryHandler handler, CustomTextField textField) => MapPadding(handler, textField);

        /// <summary>
        /// Maps the padding right.
        /// </summary>
        /// <param name="handler">The handler.</param>
        /// <param name="textField">The text field.</param>
        public static void MapPaddingRight(CustomEntryHandler handler, CustomTextField textField) => MapPadding(handler, textField);

        /// <summary>
        /// Maps the tint color.
        /// </summary>
        /// <param name="handler">The handler.</param>
        /// <param name="textField">The text field.</param>
        public static void MapTintColor(CustomEntryHandler handler, CustomTextField textField)
        {
            // A null TintColor leaves the native foreground tint untouched, so the first null
            // value from binding does not clear the left image tint.
            if (textField.TintColor is not null)
            {
                // Any exception while applying the tint is swallowed, so a failed tint leaves the
                // previous tint in place and is not reported.
                try
                {
                    // TintColor is null on first set, which breaks entry left image, we will skip that application here
                    handler.PlatformView.ForegroundTintList = ColorStateList.ValueOf(textField.TintColor.ToPlatform());
                }
                catch { } // Catch everything
            }
        }

        /// <summary>
        /// Connecting the handler for Entry
        /// </summary>
        /// <param name="platformView"></param>
        protected override void ConnectHandler(AndroidX.AppCompat.Widget.AppCompatEditText platformView)
        {
            // Call the base which the base doesn't have the method available outside of the handler class
            base.ConnectHandler(platformView);

            // Remove the background tint
            platformView.BackgroundTintList = ColorStateList.ValueOf(Android.Graphics.Color.Transparent);

            // Check for the element that has the properties bound and att the events from input controls
            if (VirtualView is CustomTextField textField)
            {
                // These subscriptions must be matched by the removals in DisconnectHandler, or the
                // handler stays referenced by the text field after it is disconnected.
                textField.Focused += OnFocused;
                textField.Unfocused += OnUnfocused;
                textField.Completed += OnCompleted;
            }
        }

        /// <summary>
        /// Disconnecting the handler for Entry
        /// </summary>
        /// <param name="platformView"></param>
        protected override void DisconnectHandler(AndroidX.AppCompat.Widget.AppCompatEditText platformView)
        {
            // Unsubscribing happens before the base disconnect, while VirtualView can still be
            // cast to the text field that was subscribed.
            if (VirtualView is CustomTextField textField)
            {
                // Check for the element that has the properties bound and detach the events from input controls
                textField.Focused -= OnFocused;
                textField.Unfocused -= OnUnfocused;
                textField.Completed -= OnCompleted;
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
        /// <param name="textField">The text field.</param>
        private static void MapPadding(CustomEntryHandler handler, CustomTextField textField)
        {
            // Native Android uses pixel sizes
            handler.PlatformView.SetPadding
            (
                left: textField.PaddingLeft.FromDipToPx(handler.PlatformView.Resources.DisplayMetrics),
                top: 0,
                right: textField.PaddingRight.FromDipToPx(handler.PlatformView.Resources.DisplayMetrics),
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
            // HasBeenFocused is only set to true and never cleared here, so it marks that the
            // field has been entered at least once.
            if (VirtualView is CustomTextField textField)
            {
                textField.HasBeenFocused = true;
            }
        }

        /// <summary>
        /// Called when [unfocused].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnUnfocused(object sender, EventArgs e)
        {
            if (VirtualView is CustomTextField textField)
            {
                // Losing focus and pressing Completed both set the same flag, so code that reads
                // it cannot tell which of the two happened.
                textField.HasBeenUnfocusedOrCompleted = true;
            }
        }

        /// <summary>
        /// Called when [completed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnCompleted(object sender, EventArgs e)
        {
            // Mark as not focused which will get triggered after we update the element internal value
            VirtualView.IsFocused = false;

            // Completed also drops virtual focus first, and MapIsFocused then clears native focus,
            // so the keyboard action ends editing just like tapping away.
            if (VirtualView is CustomTextField textField)
            {
                textField.HasBeenUnfocusedOrCompleted = true;
            }
        }

        #endregion
    }
}
