/*
 * Registers Android-specific implementations in the Autofac container, each as a single instance
 * that is built on first resolve and then shared. Most lines map a concrete type to one interface.
 * A few use factory lambdas to compose services from other registrations, such as the analytics
 * fan-out and the permission manager wrapper. Register must run on the builder before Build, and
 * the lambdas only run when their service is first resolved.
 */
using Autofac;
using ZenvaRen.Api.SDK;
using ZenvaRen.Api.SDK.Braze;
using ZenvaRen.Core;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.Services;
using ZenvaRen.Core.Services.Braze;
using ZenvaRen.Core.Services.FeatureProvider;
using ZenvaRen.Mobile;
using ZenvaRen.Mobile.Analytics;
using ZenvaRen.Mobile.Droid.Analytics;
using ZenvaRen.Mobile.Droid.Events;
using ZenvaRen.Mobile.Droid.Services;
using ZenvaRen.Mobile.Extensions;
using ZenvaRen.Mobile.Platforms.Analytics;
using ZenvaRen.Mobile.Platforms.Android.Services;
using ZenvaRen.Mobile.Platforms.Services;
using ZenvaRen.Mobile.Services;
using Microsoft.Maui.Graphics;

namespace ZenvaRen.Mobile.Platforms.Android
{
    public class AndroidRegistration
    {
        public void Register(ContainerBuilder builder)
        {
            builder.RegisterType<PropertiesDeserializer>().As<IPropertiesDeserializer>().SingleInstance();
            builder.RegisterType<KeyboardService>().As<IKeyboardService>().SingleInstance();
            builder.RegisterType<SecureStorageService>().As<ISecureStorageService>().SingleInstance();
            // These two are registered as their concrete types, without an interface, so the
            // analytics factory below can resolve them by class.
            builder.RegisterType<FirebaseAnalyticsProvider>().SingleInstance();
            builder.RegisterType<QuantumMetricAnalyticsProvider>().SingleInstance();
            // One AnalyticsService wraps the three providers in this order and is exposed under
            // both interfaces, so both resolve to the same shared instance.
            builder.Register(c => new AnalyticsService(new IAnalyticsService[] { c.Resolve<AppCenterAnalyticsProvider>(), c.Resolve<FirebaseAnalyticsProvider>(), c.Resolve<QuantumMetricAnalyticsProvider>() }))
                .As<IAnalyticsProvider>()
                .As<IAnalyticsService>()
                .SingleInstance();
            builder.RegisterType<StatusBarConfiguration>().As<IStatusBarConfiguration>().SingleInstance();
            builder.RegisterType<AndroidNotificationRuntime>().As<INotificationRuntime>().SingleInstance();
            builder.RegisterType<OpenSettingsService>().As<IOpenSystemAppSettingsService>().SingleInstance();
            builder.RegisterType<AppVersionProvider>().As<IAppVersionProvider>().SingleInstance();
            builder.RegisterType<RatingAlertProvider>().As<IRatingAlertProvider>().SingleInstance();
            builder.RegisterType<PermissionManager>().As<IPermissionManager>().SingleInstance();
            builder.RegisterType<LocalNotificationScheduler>().As<ILocalNotificationScheduler>().SingleInstance();
            builder.RegisterType<ProxyInfoProvider>().As<IProxyInfoProvider>().SingleInstance();
            builder.RegisterType<FirebaseRemoteConfigurationService>().As<IRemoteConfigurationService>().SingleInstance();
            // Colors are read from the app's resource dictionary when the service is first
            // resolved, so App.Instance and its MonoBlack and MonoWhite entries must exist by
            // then; a value of another type makes the cast throw.
            builder.Register(c => new AndroidNativeBrowserService((Color)App.Instance.Resources.GetResourceValue("MonoBlack"),
                (Color)App.Instance.Resources.GetResourceValue("MonoWhite")))
                .As<INativeEmbeddedBrowserService>()
                .SingleInstance();

            // Autofac uses the last registration for a service, so IPermissionManager resolves to
            // this wrapper rather than to the plain PermissionManager registered earlier; its
            // inner PermissionManager is created directly, not taken from the container.
            builder.Register(c => new UserAnalyticsPermissionManager(new PermissionManager(), c.Resolve<IAnalyticsService>()))
                .As<IPermissionManager>()
                .SingleInstance();

            builder.RegisterType<BrazeUserService>().As<IBrazeUserService>().SingleInstance();
            builder.Register(c => new BrazeAuthErrorEventSubscriber(c.Resolve<IBrazeAuthService>(), c.Resolve<IBrazeUserService>()))
                .As<IBrazeAuthErrorEventSubscriber>()
                .SingleInstance();
            builder.Register(c => new BrazeDeeplinkHandler(
                    c.Resolve<IWeldarenSchemeUrlService>()))
                .As<IBrazePushDeeplinkHandler>()
                .SingleInstance();
        }
    }
}
