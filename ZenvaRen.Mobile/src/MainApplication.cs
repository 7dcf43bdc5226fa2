/*
 * Builds the MAUI app through MauiProgram. After base startup, it gives Braze a deep-link handler
 * from the container and registers a Braze activity lifecycle listener.
 */
using Android.App;
using Android.Runtime;
using Com.Braze;
using Com.Braze.UI;
using ZenvaRen.Core.Container;
using ZenvaRen.Mobile.Platforms.Android.Services;

namespace ZenvaRen.Mobile;

[Application]
public class MainApplication : MauiApplication
{
    public MainApplication(IntPtr handle, JniHandleOwnership ownership)
        : base(handle, ownership)
	{
	}

	public override void OnCreate()
	{
		base.OnCreate();

        // Runs after base.OnCreate, which in MAUI creates the app through CreateMauiApp below.
        Com.Braze.UI.BrazeDeeplinkHandler.SetBrazeDeeplinkHandler(Container.Current.Resolve<IBrazePushDeeplinkHandler>());

        RegisterActivityLifecycleCallbacks(new BrazeActivityLifecycleCallbackListener());
	}

    protected override Microsoft.Maui.Hosting.MauiApp CreateMauiApp() => MauiProgram.CreateMauiApp();
}
