/*
 * Closes the soft keyboard for the focused window of the current MAUI activity and clears focus
 * from the window, ignoring any exception thrown along the way.
 */
using Android.App;
using Android.Content;
using Android.Views.InputMethods;
using ZenvaRen.Core.Services;

namespace ZenvaRen.Mobile.Platforms.Services
{
    public class KeyboardService : IKeyboardService
    {
        public void HideKeyboard()
        {
            var activity = Microsoft.Maui.ApplicationModel.Platform.CurrentActivity;

            if (activity.GetSystemService(Context.InputMethodService) is InputMethodManager inputMethodManager)
            {
                try
                {
                    // When no view has focus, the hide call is made with a null token.
                    var token = activity.CurrentFocus?.WindowToken;
                    inputMethodManager.HideSoftInputFromWindow(token, HideSoftInputFlags.None);

                    activity.Window.DecorView.ClearFocus();
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
