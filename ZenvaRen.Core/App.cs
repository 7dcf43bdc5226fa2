using System.Net.Http;
using Autofac;
using Autofac.Features.ResolveAnything;
using ZenvaRen.Api.SDK;
using ZenvaRen.Api.SDK.Braze;
using ZenvaRen.Api.SDK.CarFinance;
using ZenvaRen.Api.SDK.EndpointProviders;
using ZenvaRen.Api.SDK.MobileBFF;
using ZenvaRen.Api.SDK.QuickQuote;
using ZenvaRen.Api.SDK.RunningCosts;
using ZenvaRen.Api.SDK.SantaCompetition;
using ZenvaRen.Core.Authentication;
using ZenvaRen.Core.Config;
using ZenvaRen.Core.Services;
using ZenvaRen.Core.Timer;

namespace ZenvaRen.Core;

/// <summary>
/// Builds the app's container.
/// </summary>
public class App
{
    /// <summary>
    /// Registers the SDK services, then runs the given registrations in order (a later
    /// registration of a service wins), builds the container and sets Container.Current. Concrete
    /// types that nothing registers, such as view models, resolve as themselves.
    /// </summary>
    public void Initialize(params Action<ContainerBuilder>[] registrations)
    {
        var builder = new ContainerBuilder();
        builder.RegisterSource(new AnyConcreteTypeNotAlreadyRegisteredSource());
        RegisterEndpointProviders(builder);

        builder.Register(c => new MobileBFFService(ApiKeys.MobileBFFSubscriptionKey, AccessToken(c),
                new MobileBFFApi(new HttpClient(Handler(c), true) { BaseAddress = c.Resolve<IMobileBFFEndpointProvider>().BaseUrl },
                    c.Resolve<IAppVersionProvider>().AppVersion)))
            .As<IMobileBFFService>().SingleInstance();
        builder.Register(c => new QuickQuoteApiService(ApiKeys.QuickQuoteSubscriptionKey,
                Rest<IQuickQuoteApi>(c, c.Resolve<IQuickQuoteEndpointProvider>().BaseUrl),
                Rest<IHomeQuickQuoteApi>(c, c.Resolve<IHomeQuickQuoteEndpointProvider>().BaseUrl)))
            .As<IQuickQuoteService>().SingleInstance();
        builder.Register(c => new RunningCostsApiService(ApiKeys.RunningCostsSubscriptionKey,
                Rest<IRunningCostsApi>(c, c.Resolve<IRunningCostsEndpointProvider>().BaseUrl)))
            .As<IRunningCostsService>().SingleInstance();
        builder.Register(c => new CarFinanceApiService(ApiKeys.CarFinanceSubscriptionKey,
                Rest<ICarFinanceApi>(c, c.Resolve<ICarFinanceEndpointProvider>().BaseUrl)))
            .As<ICarFinanceService>().SingleInstance();
        builder.Register(c => new BrazeAuthService(AccessToken(c),
                Rest<IBrazeAuthApi>(c, c.Resolve<IBrazeAuthEndpointProvider>().BaseUrl)))
            .As<IBrazeAuthService>().SingleInstance();
        builder.Register(c => new SantaCompetitionService(
                Rest<ISantaCompetitionApi>(c, c.Resolve<ISantaCompetitionEndpointProvider>().BaseUrl)))
            .As<ISantaCompetitionService>().SingleInstance();
        builder.RegisterType<ObservableTimerFactory>().As<IObservableTimerFactory>().SingleInstance();

        foreach (var registration in registrations)
        {
            registration(builder);
        }

        Container.Container.Current = new Container.Container(builder.Build());
    }

    /// <summary>
    /// ZENVAREN_ENDPOINT_BASE, when set, points every service at one local base URL.
    /// </summary>
    private static void RegisterEndpointProviders(ContainerBuilder builder)
    {
        if (LocalEndpointProvider.FromEnvironment() is { } local)
        {
            builder.RegisterInstance(local).AsImplementedInterfaces();
            return;
        }
        builder.RegisterType<LiveMobileBFFEndpointProvider>().As<IMobileBFFEndpointProvider>();
        builder.RegisterType<LiveQuickQuoteEndpointProvider>().As<IQuickQuoteEndpointProvider>();
        builder.RegisterType<LiveHomeQuickQuoteEndpointProvider>().As<IHomeQuickQuoteEndpointProvider>();
        builder.RegisterType<LiveRunningCostsEndpointProvider>().As<IRunningCostsEndpointProvider>();
        builder.RegisterType<LiveCarFinanceEndpointProvider>().As<ICarFinanceEndpointProvider>();
        builder.RegisterType<LiveBrazeAuthEndpointProvider>().As<IBrazeAuthEndpointProvider>();
        builder.RegisterType<SantaCompetitionEndpointProvider>().As<ISantaCompetitionEndpointProvider>();
    }

    /// <summary>
    /// The signed-in user's access token, refreshed first when it is about to expire; null when
    /// nobody is signed in.
    /// </summary>
    private static Func<Task<string>> AccessToken(IComponentContext c)
    {
        var context = c.Resolve<IComponentContext>();
        return async () => (await context.Resolve<IAuthenticationService>().RefreshIfNecessary())?.AccessToken;
    }

    /// <summary>
    /// Uses the platform's proxy when one is registered and set.
    /// </summary>
    private static HttpClientHandler Handler(IComponentContext c)
        => new() { Proxy = c.ResolveOptional<IProxyInfoProvider>()?.GetProxySettings() };

    private static RestServiceFactory<T> Rest<T>(IComponentContext c, Uri baseUrl) => new(baseUrl, Handler(c));
}
