// Stand-in for MAUI's Android-only members that net10.0 lacks and no net10.0 type shares a name with:
// MauiApplication (builds the MAUI app at process start), MauiAppCompatActivity (creates the MAUI window),
// WebAuthenticatorCallbackActivity (hands the sign-in redirect back), ToPlatform, MauiPicker/MauiDatePicker, and the
// Compatibility renderer bases (nothing registers a renderer, so they are never created).
using System;
using System.ComponentModel;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Google.Android.Material.BottomNavigation;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Platform;
using Microsoft.Maui.Hosting;

namespace Microsoft.Maui
{
    public abstract class MauiApplication : global::Android.App.Application
    {
        protected MauiApplication(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership) { Current = this; }

        public static MauiApplication Current { get; private set; } = null!;
        public IServiceProvider Services { get; private set; } = null!;
        public IApplication Application { get; private set; } = null!;

        protected abstract MauiApp CreateMauiApp();

        /// <summary>Builds the MAUI app and resolves its Application.</summary>
        public override void OnCreate()
        {
            Services = CreateMauiApp().Services;
            Application = Services.GetRequiredService<IApplication>();
            Application.Handler = new ApplicationContextHandler(new MauiContext(Services));
            base.OnCreate();
        }
    }

    /// <summary>The application's handler: it only carries the app's MauiContext, where animations find their manager.</summary>
    sealed class ApplicationContextHandler(IMauiContext context) : IElementHandler
    {
        public object? PlatformView => null;
        public IElement? VirtualView { get; private set; }
        public IMauiContext? MauiContext { get; private set; } = context;
        public void SetMauiContext(IMauiContext mauiContext) => MauiContext = mauiContext;
        public void SetVirtualView(IElement view) => VirtualView = view;
        public void UpdateValue(string property) { }
        public void Invoke(string command, object? args = null) { }
        public void DisconnectHandler() => VirtualView = null;
    }

    public class MauiAppCompatActivity : AndroidX.AppCompat.App.AppCompatActivity
    {
        /// <summary>Creates this activity's MAUI window; the first window starts the Application.</summary>
        protected override void OnCreate(Bundle? savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            var services = MauiApplication.Current.Services;
            var window = MauiApplication.Current.Application.CreateWindow(new ActivationState(new MauiContext(services)));
            window.Created();
            window.Activated();
        }
    }
}

namespace Microsoft.Maui.Authentication
{
    public class WebAuthenticatorCallbackActivity : global::Android.App.Activity
    {
        /// <summary>Raised with the redirect URI the browser sent back; the web authenticator completes its sign-in with it.</summary>
        public static event Action<System.Uri>? CallbackReceived;

        protected override void OnCreate(Bundle? savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if (Intent?.Data != null)
                CallbackReceived?.Invoke(new System.Uri(Intent.Data.ToString()));
            Finish();
        }
    }
}

namespace Microsoft.Maui.Platform
{
    public static class ColorExtensions
    {
        public static global::Android.Graphics.Color ToPlatform(this Microsoft.Maui.Graphics.Color self) => new(self.ToInt());
    }

    public class MauiPicker : AndroidX.AppCompat.Widget.AppCompatEditText
    {
        public MauiPicker(Context context) : base(context) { }
    }

    public class MauiDatePicker : AndroidX.AppCompat.Widget.AppCompatEditText
    {
        public MauiDatePicker(Context context) : base(context) { }
    }
}

namespace Microsoft.Maui.Controls.Compatibility.Platform.Android
{
    public static class ColorExtensions
    {
        public static global::Android.Graphics.Color ToAndroid(this global::Microsoft.Maui.Graphics.Color self) => Microsoft.Maui.Platform.ColorExtensions.ToPlatform(self);
    }

    public abstract class ViewRenderer<TView, TPlatformView> : global::Android.Views.ViewGroup
        where TView : View where TPlatformView : global::Android.Views.View
    {
        protected ViewRenderer(Context context) : base(context) { }

        public TView? Element { get; private set; }
        public TPlatformView? Control { get; private set; }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TView> e) { }
        protected virtual void OnElementPropertyChanged(object? sender, PropertyChangedEventArgs e) { }
    }

    public class ImageRenderer : ViewRenderer<Image, global::Android.Widget.ImageView>
    {
        public ImageRenderer(Context context) : base(context) { }
    }

    public static class BottomNavigationViewUtils
    {
        /// <summary>The bar here has no shifting animation to turn off.</summary>
        public static void SetShiftMode(BottomNavigationView bottomNavigationView, bool enableShiftMode, bool enableItemShiftMode) { }
    }
}

namespace Microsoft.Maui.Controls.Compatibility.Platform.Android.AppCompat
{
    public class TabbedPageRenderer : global::Android.Views.ViewGroup
    {
        public TabbedPageRenderer(Context context) : base(context) { }

        public TabbedPage? Element { get; private set; }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TabbedPage> e) { }
    }
}
