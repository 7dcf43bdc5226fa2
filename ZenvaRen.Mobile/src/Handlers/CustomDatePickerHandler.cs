using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Graphics;
using ZenvaRen.Mobile.UIComponents.FormElements.Base;
using Microsoft.Maui.Handlers;
using Microsoft.Maui;
using Microsoft.Maui.Platform;
using Android.Widget;
using Android.Views;
using ZenvaRen.Mobile.UIComponents.Brand;
using ZenvaRen.Mobile.Platforms.Android.Extensions;

namespace ZenvaRen.Mobile.Handlers
{
    /// <summary>
    /// Native entry handler for customizing date picker
    /// </summary>
    /// <seealso cref="Microsoft.Maui.Handlers.DatePickerHandler" />
    public class CustomDatePickerHandler : DatePickerHandler
    {
        #region Variables

        /// <summary>
        /// The date picker dialog
        /// </summary>
        private DatePickerDialog datePickerDialog;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomDatePickerHandler"/> class.
        /// </summary>
        public CustomDatePickerHandler() : base(PropertyMapper)
        {
            // Set the property mapper
        }

        #endregion

        #region Property Mappers

        /// <summary>
        /// The property mapper
        /// </summary>
        public static new IPropertyMapper<CustomDatePicker, CustomDatePickerHandler> PropertyMapper =
            new PropertyMapper<CustomDatePicker, CustomDatePickerHandler>(DatePickerHandler.Mapper)
            {
                [nameof(CustomDatePicker.IsFocused)] = MapIsFocused,
                [nameof(CustomDatePicker.PaddingLeft)] = MapPaddingLeft,
                [nameof(CustomDatePicker.PaddingRight)] = MapPaddingRight
            };

        /// <summary>
        /// Maps whether the view is focused.
        /// </summary>
        /// <param name="handler">The handler.</param>
        /// <param name="datePicker">The date picker.</param>
        public static void MapIsFocused(CustomDatePickerHandler handler, CustomDatePicker datePicker)
        {
            // Get whether the platform is focused/unfocused and exit if the same
            bool manuallyChangingFocus = handler.PlatformView.IsFocused != datePicker.IsFocused;

            // Platform and virtual focus already agree, so no native call is made; this stops
            // focus changes that started natively from being echoed back to the native view.
            if (!manuallyChangingFocus)
                return;

            // Reflect the change in the platform view
            if (datePicker.IsFocused)
                handler.PlatformView.RequestFocus();
            else
                handler.PlatformView.ClearFocus();
        }

        /// <summary>
        /// Maps the padding left.
        /// </summary>
        /// <param name="handler">The handler.</param>
        /// <param name="datePicker">The date picker.</param>
        public static void MapPaddingLeft(CustomDatePickerHandler handler, CustomDatePicker datePicker) => MapPadding(handler, datePicker);

        /// <summary>
        /// Maps the padding right.
        /// </summary>
        /// <param name="handler">The handler.</param>
        /// <param name="datePicker">The date picker.</param>
        public static void MapPaddingRight(CustomDatePickerHandler handler, CustomDatePicker datePicker) => MapPadding(handler, datePicker);

        /// <summary>
        /// Creates the date picker dialog.
        /// </summary>
        /// <param name="year">The year.</param>
        /// <param name="month">The month.</param>
        /// <param name="day">The day.</param>
        /// <returns></returns>
        protected override DatePickerDialog CreateDatePickerDialog(int year, int month, int day)
        {
            int customStyleResId = Resource.Style.DefaultDatePickerDialogTheme;

            // The dialog is only created when the virtual view is a CustomDatePicker; otherwise
            // the field keeps whatever dialog was stored before, which may be null.
            if (VirtualView is CustomDatePicker datePicker)
            {
                // Each product category gets its own dialog theme style; any value not listed here
                // falls back to the default theme, so a new category needs a case added to be
                // themed.
                switch (datePicker.ProductCategoryVariant)
                {
                    case ProductCategoryVariants.Motor:
                        customStyleResId = Resource.Style.MotorDatePickerDialogTheme;
                        break;
                    case ProductCategoryVariants.Home:
                        customStyleResId = Resource.Style.HomeDatePickerDialogTheme;
                        break;
                    case ProductCategoryVariants.Pet:
                        customStyleResId = Resource.Style.PetDatePickerDialogTheme;
                        break;
                    case ProductCategoryVariants.Life:
                        customStyleResId = Resource.Style.LifeDatePickerDialogTheme;
                        break;
                    case ProductCategoryVariants.Travel:
                        customStyleResId = Resource.Style.TravelDatePickerDialogTheme;
                        break;
                    case ProductCategoryVariants.Business:
                        customStyleResId = Resource.Style.BusinessDatePickerDialogTheme;
                        break;
                    case ProductCategoryVariants.Utilities:
                        customStyleResId = Resource.Style.UtilitiesDatePickerDialogTheme;
                        break;
                    case ProductCategoryVariants.Finance:
                        customStyleResId = Resource.Style.FinanceDatePickerDialogTheme;
                        break;
                    case ProductCategoryVariants.CarCare:
                        customStyleResId = Resource.Style.CarCareDatePickerDialogTheme;
                        break;
                    default:
                        customStyleResId = Resource.Style.DefaultDatePickerDialogTheme;
                        break;
                }

                // Create the dialog with the themed style
                datePickerDialog = new (Context, customStyleResId, (o, e) =>
                {
                    // Set the date the user selected
                    datePicker.Date = e.Date;
                }, year, month, day);

                // Subscribe the events of the the dialog shown and dismissed
                datePickerDialog.ShowEvent += OnDialogShown;
                datePickerDialog.DismissEvent += OnDialogDismissed;
            }

            // The same dialog instance is kept in a field so the show and dismiss events can be
            // attached here and detached in DisconnectHandler.
            return datePickerDialog;
        }

        /// <summary>
        /// Connecting the handler for the date picker
        /// </summary>
        /// <param name="platformView"></param>
        protected override void ConnectHandler(MauiDatePicker platformView)
        {
            // Call the base which the base doesn't have the method available outside of the handler class
            base.ConnectHandler(platformView);

            // Remove the background tint
            platformView.BackgroundTintList = ColorStateList.ValueOf(Android.Graphics.Color.Transparent);

            // Subscribe the events of the the dialog shown and dismissed
            if (datePickerDialog != null)
            {
                // The events are only attached here if a dialog already exists when the handler
                // connects; a dialog created later is subscribed by CreateDatePickerDialog.
                datePickerDialog.ShowEvent += OnDialogShown;
                datePickerDialog.DismissEvent += OnDialogDismissed;
            }
        }

        /// <summary>
        /// Disconnecting the handler for the date picker
        /// </summary>
        /// <param name="platformView"></param>
        protected override void DisconnectHandler(MauiDatePicker platformView)
        {
            // Detaching has to happen before the field is cleared below, or the handlers stay
            // attached to a dialog this handler can no longer reach.
            if (datePickerDialog != null)
            {
                // Unsubscribe the events of the the dialog shown and dismissed
                datePickerDialog.ShowEvent -= OnDialogShown;
                datePickerDialog.DismissEvent -= OnDialogDismissed;
            }

            // Call the base which the base doesn't have the method available outside of the handler class
            base.DisconnectHandler(platformView);

            // Release the dialog
            datePickerDialog = null;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Maps the padding.
        /// </summary>
        /// <param name="handler">The handler.</param>
        /// <param name="datePicker">The date picker.</param>
        private static void MapPadding(CustomDatePickerHandler handler, CustomDatePicker datePicker)
        {
            // Native Android uses pixel sizes
            handler.PlatformView.SetPadding
            (
                datePicker.PaddingLeft.FromDipToPx(handler.PlatformView.Resources.DisplayMetrics),
                0,
                datePicker.PaddingRight.FromDipToPx(handler.PlatformView.Resources.DisplayMetrics),
                0
            );

            // Set the font padding to false so that the extra spacing is removed
            handler.PlatformView.SetIncludeFontPadding(false);

            // Set the gravity to vertical center and left
            handler.PlatformView.Gravity = GravityFlags.CenterVertical | GravityFlags.Left;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Called when dialog shown.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnDialogShown(object sender, EventArgs e)
        {
            // Mark as focused which will get triggered after we update the element internal value
            VirtualView.IsFocused = true;
            // HasBeenFocused is only ever set to true here and never reset, so it records that the
            // dialog has opened at least once.
            if (VirtualView is CustomDatePicker datePicker)
            {
                datePicker.HasBeenFocused = true;
            }
        }

        /// <summary>
        /// Called when dialog dismissed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnDialogDismissed(object sender, EventArgs e)
        {
            // Mark as not focused which will get triggered after we update the element internal value
            VirtualView.IsFocused = false;
            // Dismissing counts as finishing the field whether or not a date was picked, so this
            // flag may be set even when the date is unchanged.
            if (VirtualView is CustomDatePicker datePicker)
            {
                datePicker.HasBeenUnfocusedOrDateSelected = true;
            }
        }

        #endregion
    }
}
