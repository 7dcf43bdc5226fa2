/*
 * Holds the fixture shared by the page tests, plus a second set of page tests that open app pages
 * over the test servers. PageFixture starts the servers, points MAUI's dispatcher at its UiLoop,
 * puts an in-memory store behind Preferences, and builds an application and window that carry the
 * app's style dictionaries. InitializeContainer then builds the app's container for a single test.
 * PageTests2 opens each page inside a NavigationPage on the loop, and uses Until to poll for work
 * the page finishes in the background, such as loading data or pushing a modal. Nothing supplies
 * do-nothing implementations for the services the tests leave unexercised.
 */
using System.Reactive.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Autofac;
using Autofac.Core;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Storage;
using ZenvaRen.Core;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.Authentication;
using ZenvaRen.Core.Config;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Api.SDK;
using ZenvaRen.Core.Services;
using ZenvaRen.Core.Services.Braze;
using ZenvaRen.Core.Services.FeatureProvider;
using ZenvaRen.Core.Factories;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.ViewModels.IndicativePrice;
using ZenvaRen.Core.ViewModels.MyProducts;
using ZenvaRen.Core.ViewModels.Quotes;
using ZenvaRen.Core.ViewModels.Rewards;
using ZenvaRen.Core.ViewModels.VehicleResearcher;
using ZenvaRen.Mobile;
using ZenvaRen.Mobile.Platforms.Android;
using ZenvaRen.Mobile.Pages;
using ZenvaRen.Mobile.Pages.IndicativePrice;
using ZenvaRen.Mobile.Pages.MyProducts;
using ZenvaRen.Mobile.Pages.QuickQuote.CarQuickQuote;
using ZenvaRen.Mobile.Pages.Quotes;
using ZenvaRen.Mobile.Pages.Rewards;
using ZenvaRen.Mobile.Pages.VehicleResearcher;
using ZenvaRen.Mobile.UIComponents.Buttons;
using ZenvaRen.Mobile.UIComponents.Cards;
using ZenvaRen.Mobile.UIComponents.FormElements;
using ZenvaRen.Mobile.UIComponents.FormElements.MyProducts;
using Sharpnado.Tabs;
using ZenvaRen.Mobile.Droid.Events;
using ZenvaRen.Mobile.Platforms.Android.Services;
using ZenvaRen.Mobile.Services;
using ZenvaRen.Tests.UIComponents;
using Xunit;
using ContainerOf = ZenvaRen.Core.Container.Container;

namespace ZenvaRen.Tests.Pages;

/// <summary>
/// A UI loop, an application holding the app's dictionaries, preferences kept in memory and the
/// stand-in servers with alex signed in.
/// </summary>
public sealed class PageFixture : IAsyncLifetime
{
    public UiLoop Loop { get; } = new();
    public StandInServersFixture Servers { get; } = new();
    /// <summary>
    /// Set once by InitializeAsync; tests replace its Page to show their own.
    /// </summary>
    public Window Window { get; private set; }

    public async Task InitializeAsync()
    {
        // The servers start first, so their URL and token exist before any container is built.
        await Servers.InitializeAsync();
        // MAUI dispatching then runs on Loop, the same thread each test's page work runs on.
        DispatcherProvider.SetCurrent(Loop);
        // SetDefault is reached by reflection and given MemoryPreferences, so the static
        // Preferences calls the app makes go to a dictionary instead of device storage.
        typeof(Preferences).GetMethod("SetDefault", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)!
            .Invoke(null, [new MemoryPreferences()]);
        await Loop.Run(() =>
        {
            // Styles.xaml's http://sharpnado.com names types of an assembly that must be loaded first.
            RuntimeHelpers.RunClassConstructor(typeof(Sharpnado.Tabs.TabHostView).TypeHandle);
            // Merges the Colours, Fonts, Brand and Styles dictionaries from the ZenvaRen.Mobile
            // assembly into the application's resources, so pages built later find the styles and
            // keys they reference.
            var sources = string.Concat(new[] { "Colours", "Fonts", "Brand", "Styles" }.Select(name =>
                $"<ResourceDictionary Source=\"/src/Resources/Styles/{name}.xaml;assembly=ZenvaRen.Mobile\" />"));
            var app = new Application { MainPage = new ContentPage() };
            app.Resources.LoadFromXaml(
                "<ResourceDictionary xmlns=\"http://schemas.microsoft.com/dotnet/2021/maui\"><ResourceDictionary.MergedDictionaries>"
                + sources + "</ResourceDictionary.MergedDictionaries></ResourceDictionary>");
            // The window comes from the application's own CreateWindow with an empty service
            // provider, and Created is then raised on it by hand.
            Window = (Window)((IApplication)app).CreateWindow(new ActivationState(new MauiContext(new ServiceCollection().BuildServiceProvider())));
            ((IWindow)Window).Created();
        });
    }

    public async Task DisposeAsync()
    {
        // The servers are stopped before the loop is disposed.
        await Servers.DisposeAsync();
        Loop.Dispose();
    }

    /// <summary>
    /// The container as App builds it (Registration over the core layer, pointed at the stand-in
    /// servers), with alex's token, and extra for what the Android registration would add.
    /// </summary>
    public void InitializeContainer(Action<ContainerBuilder> extra)
    {
        // The endpoint variable holds the servers' URL only while the container is built, and it
        // is cleared in finally even if Initialize throws, so it does not reach later tests.
        Environment.SetEnvironmentVariable(LocalEndpointProvider.EnvironmentVariable, Servers.Url);
        try
        {
            // Registration runs first, then extra, then the authentication registration, which
            // hands out the servers' access token through TokenlessAuthentication.
            new Core.App().Initialize(new Registration().Register, extra, builder => builder
                .RegisterInstance(new TokenlessAuthentication { Next = TokenlessAuthentication.Result(Servers.AccessToken, 30) })
                .As<IAuthenticationService>());
        }
        finally
        {
            Environment.SetEnvironmentVariable(LocalEndpointProvider.EnvironmentVariable, null);
        }
    }

    /// <summary>
    /// sharedName is ignored, so every shared name reads and writes the one dictionary. Get casts
    /// the stored object to T and returns defaultValue only when the key is absent.
    /// </summary>
    private sealed class MemoryPreferences : IPreferences
    {
        private readonly Dictionary<string, object> values = new();
        public bool ContainsKey(string key, string sharedName = null) => values.ContainsKey(key);
        public void Remove(string key, string sharedName = null) => values.Remove(key);
        public void Clear(string sharedName = null) => values.Clear();
        public void Set<T>(string key, T value, string sharedName = null) => values[key] = value;
        public T Get<T>(string key, T defaultValue, string sharedName = null) => values.TryGetValue(key, out var value) ? (T)value : defaultValue;
    }
}

[Collection("Container.Current")]
public class PageTests2(PageFixture fixture) : IClassFixture<PageFixture>
{
    /// <summary>
    /// The services of the Android registration.
    /// </summary>
    private static void Platform(ContainerBuilder builder) => Nothing.Register(builder,
        typeof(IPropertiesDeserializer), typeof(IKeyboardService), typeof(ISecureStorageService), typeof(IAnalyticsProvider),
        typeof(IAnalyticsService), typeof(IStatusBarConfiguration), typeof(INotificationRuntime), typeof(IOpenSystemAppSettingsService),
        typeof(IAppVersionProvider), typeof(IRatingAlertProvider), typeof(IPermissionManager), typeof(ILocalNotificationScheduler),
        typeof(IProxyInfoProvider), typeof(IRemoteConfigurationService), typeof(INativeEmbeddedBrowserService), typeof(IBrazeUserService),
        typeof(IBrazeAuthErrorEventSubscriber), typeof(IBrazePushDeeplinkHandler));

    /// <summary>
    /// A Nothing proxy would return null for AppVersion, so a fixed version is registered in its
    /// place.
    /// </summary>
    private sealed class Version : IAppVersionProvider
    {
        public string AppVersion => "1.0.0";
    }

    private void Initialize() => fixture.InitializeContainer(builder =>
    {
        Platform(builder);
        // Registered after Platform, so under Autofac's default of the last registration winning,
        // this is the IAppVersionProvider that gets resolved.
        builder.RegisterType<Version>().As<IAppVersionProvider>();
    });

    /// <summary>
    /// Opens the page as the app would: built on the UI thread, then shown in the window.
    /// </summary>
    private async Task<T> Open<T>(Func<T> create) where T : Page
    {
        T page = null;
        await fixture.Loop.Run(() =>
        {
            // Initialize runs before create, so a page, or anything create resolves from
            // ContainerOf.Current, sees this test's container.
            Initialize();
            page = create();
            // Wrapping the page in a NavigationPage gives it Navigation, whose ModalStack the
            // tests inspect.
            fixture.Window.Page = new NavigationPage(page);
        });
        return page;
    }

    private static async Task Until(Func<bool> done)
    {
        // Checks done every 50 ms and fails once 200 checks have come back false, about 10 s in
        // all; done runs on the test thread, not on the loop.
        for (var wait = 0; !done(); wait++)
        {
            Assert.True(wait < 200, "timed out");
            await Task.Delay(50);
        }
    }

    [Fact]
    public async Task Quotes_tab_lists_the_signed_in_users_car_quotes_from_the_bff()
    {
        var page = await Open(() => new QuotesHomePage(PolicyType.Car, FetchType.Quotes));
        var viewModel = (QuotesHomePageViewModel)page.BindingContext;

        // Quotes arrive from the servers in the background, so the test waits for the current tab
        // to fill.
        await Until(() => viewModel.CurrentTab.Quotes.Count > 0);

        // The first view in the tab switcher must be bound to the first quote tab.
        Assert.Same(viewModel.QuoteTabs[0], page.GetVisualTreeDescendants().OfType<ViewSwitcher>().Single().Children.OfType<View>().First().BindingContext);
        Assert.Contains("AB12CDE", viewModel.CurrentTab.Quotes.Select(quote => quote.QuoteOverviewDetails[Strings.QuickQuoteResultPageQuoteOverviewSectionRegistration]));
    }

    [Fact]
    public async Task Car_quick_quote_request_page_refuses_an_empty_registration()
    {
        var page = await Open(() => new CarQQRequestPage("alex@example.com"));

        // Clicked with the registration left empty.
        await fixture.Loop.Run(() => page.GetVisualTreeDescendants().OfType<PrimaryButton>().Single().SendClicked());

        var error = page.GetVisualTreeDescendants().OfType<ErrorMessage>().Single();
        Assert.True(error.IsVisible);
        Assert.Equal(Strings.EnterAValidRegistration, error.ErrorText);
        // Validation fails on the page itself: the error is shown and nothing is pushed modally.
        Assert.Empty(page.Navigation.ModalStack);
    }

    [Fact]
    public async Task Indicative_price_request_page_asks_for_its_answers_before_a_price()
    {
        var page = await Open(() => new IndicativePriceRequestPage(parentPage: null));
        var viewModel = (IndicativePriceRequestViewModel)page.BindingContext;

        // GetQuote runs with every answer left empty.
        await fixture.Loop.Run(() => viewModel.GetQuote.Execute(null));

        Assert.False(viewModel.Registration.IsValid);
        Assert.Contains(page.GetVisualTreeDescendants().OfType<ErrorMessage>(), error => error.IsVisible && error.ErrorText == Strings.EnterYourAge);
        Assert.Empty(page.Navigation.ModalStack);
    }

    [Fact]
    public async Task Vehicle_search_looks_the_registration_up_behind_a_polling_page()
    {
        var page = await Open(() => new VehicleResearcherSearchPage());

        // Given in lower case with a space, as a user might type it.
        await fixture.Loop.Run(() => ((VehicleResearcherSearchPageViewModel)page.BindingContext).SearchCommand.Execute("ab12 cde"));
        await Until(() => page.Navigation.ModalStack.Count > 0);

        // The search pushes a NavigationPage modally, and its root is the polling page.
        Assert.IsType<PollingPage>(((NavigationPage)page.Navigation.ModalStack[0]).RootPage);
    }

    [Fact]
    public async Task Editing_a_car_product_field_opens_its_question()
    {
        // Resolved inside create, after Initialize, so the factory comes from this test's
        // container.
        var page = await Open(() => new ViewProductPage(ContainerOf.Current.Resolve<IFactory<ProductBaseViewModel, Policy>>()
            .Create(new Policy { Id = "1", PolicyType = PolicyType.Car, Registration = "AB12CDE" })));
        var form = page.GetVisualTreeDescendants().OfType<VehicleViewProductForm>().Single();

        // Editing field 3 must open the edit page modally, with its form on step 3.
        await fixture.Loop.Run(() => form.EditFieldCommand.Execute(3));
        await Until(() => page.Navigation.ModalStack.Count > 0);

        var edit = (EditProductInformationPage)((NavigationPage)page.Navigation.ModalStack[0]).RootPage;
        Assert.Equal(3, edit.GetVisualTreeDescendants().OfType<VehicleProductForm>().Single().CurrentStep);
    }

    [Fact]
    public async Task Rewards_list_shows_a_card_for_each_reward_of_the_users_products()
    {
        var page = await Open(() => new RewardsListPage());
        var viewModel = (RewardsListPageViewModel)page.BindingContext;
        // Reward groups load in the background, and RewardClaimGroups may be null until they
        // arrive.
        await Until(() => viewModel.RewardClaimGroups?.Any() == true);

        var group = viewModel.RewardClaimGroups.First();
        List<string> cards = null;
        await fixture.Loop.Run(() =>
        {
            // The item template is built by hand for the first group; parenting it to the page
            // lets it find the page's resources before its binding context is set.
            var view = (View)page.GetVisualTreeDescendants().OfType<CollectionView>().Single().ItemTemplate.CreateContent();
            view.Parent = page;
            view.BindingContext = group;
            cards = view.GetVisualTreeDescendants().OfType<RewardCard>().Select(card => card.RewardTitle).ToList();
        });

        // The cards must show the claims' names, in the same order.
        Assert.Equal(group.RewardClaims.Select(claim => claim.Name), cards);
    }

    [Fact]
    public Task Every_service_Registration_and_AndroidRegistration_register_resolves() => fixture.Loop.Run(() =>
    {
        // This builder is used only to list every service the two registrations declare; the
        // container that resolves them is the one the app builds.
        var registered = new ContainerBuilder();
        new Registration().Register(registered);
        new AndroidRegistration().Register(registered);
        var services = registered.Build().ComponentRegistry.Registrations.SelectMany(registration => registration.Services).ToList();
        // The app builds its container itself: Registration, then AndroidRegistration, over the core layer.
        var application = Application.Current;
        // Constructing the app builds ContainerOf.Current and makes the app Application.Current,
        // which is why the fixture's application is saved above and put back after resolving.
        new ZenvaRen.Mobile.App();
        var scope = ContainerOf.Current.Resolve<ILifetimeScope>();

        // Each service is resolved on its own, and any failure becomes a line with its innermost
        // message, so one broken registration doesn't hide the others.
        var failures = services.Select(service =>
        {
            try { scope.ResolveService(service); return null; }
            catch (Exception e) { return $"{service}: {e.GetBaseException().Message}"; }
        }).Where(failure => failure != null).ToList();
        Application.Current = application;

        // The assertion message lists every failure, one per line.
        Assert.True(failures.Count == 0, string.Join(Environment.NewLine, failures));
    });
}

/// <summary>
/// A service that does nothing: a Task completes at once with a default result, an observable never emits.
/// </summary>
public class Nothing : DispatchProxy
{
    /// <summary>
    /// Registers one proxy per service type as a single instance, so every resolve of that service
    /// gets the same proxy.
    /// </summary>
    public static void Register(ContainerBuilder builder, params Type[] services)
    {
        foreach (var service in services)
        {
            builder.Register(_ => DispatchProxy.Create(service, typeof(Nothing))).As(service).SingleInstance();
        }
    }

    /// <summary>
    /// Property getters come through here too. For Task&lt;T&gt;, Task.FromResult is called by
    /// reflection with null, which reflection passes as the default for a value-type T.
    /// IObservable&lt;T&gt; gets Observable.Never, and other value types get their default
    /// instance. Void, strings and other reference types get null.
    /// </summary>
    protected override object Invoke(MethodInfo method, object[] args) => method.ReturnType switch
    {
        var type when type == typeof(Task) => Task.CompletedTask,
        { IsGenericType: true } type when type.GetGenericTypeDefinition() == typeof(Task<>) =>
            typeof(Task).GetMethod(nameof(Task.FromResult))!.MakeGenericMethod(type.GetGenericArguments()).Invoke(null, [null]),
        { IsGenericType: true } type when type.GetGenericTypeDefinition() == typeof(IObservable<>) =>
            typeof(Observable).GetMethod(nameof(Observable.Never), Type.EmptyTypes)!.MakeGenericMethod(type.GetGenericArguments()).Invoke(null, null),
        { IsValueType: true } type when type != typeof(void) => Activator.CreateInstance(type),
        _ => null
    };
}
