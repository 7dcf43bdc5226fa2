using System.Reactive;
using System.Reactive.Subjects;
using ZenvaRen.Api.SDK.IndicativePrice;
using ZenvaRen.Core.Factories;
using ZenvaRen.Core.Models;

namespace ZenvaRen.Core.Services;

public interface IRatingAlertService
{
    /// <summary>
    /// Shows the rating prompt if it is wanted and due.
    /// </summary>
    void ShowAlert();
}

public class RatingAlertService : IRatingAlertService
{
    private readonly IAppConfig appConfig;
    private readonly IRatingAlertProvider ratingAlertProvider;

    public RatingAlertService(IAppConfig appConfig, IRatingAlertProvider ratingAlertProvider)
    {
        this.appConfig = appConfig;
        this.ratingAlertProvider = ratingAlertProvider;
    }

    /// <summary>
    /// Shown when ShouldShowRatingAlert is set and WhenToShowRatingAlert has passed; showing it
    /// puts the next one 30 days away.
    /// </summary>
    public void ShowAlert()
    {
        if (appConfig.ShouldShowRatingAlert && DateTime.Now >= appConfig.WhenToShowRatingAlert)
        {
            ratingAlertProvider.ShowRatingAlert();
        }
    }
}

public interface IOnboardingService
{
    bool ShouldShowOnboarding();

    /// <summary>
    /// Signals each time the user finishes onboarding.
    /// </summary>
    IObservable<OnboardingOptions> OnboardingComplete { get; }

    /// <summary>
    /// Records that the user finished onboarding and signals OnboardingComplete.
    /// </summary>
    void CompleteOnboarding(OnboardingOptions options);
}

/// <summary>
/// How the user left onboarding.
/// </summary>
public class OnboardingOptions
{
    public bool DidAddProducts { get; init; }
}

/// <summary>
/// Onboarding shows until the user has finished it once.
/// </summary>
public class OnboardingService : IOnboardingService
{
    private readonly IAppConfig appConfig;
    private readonly IAppVersionProvider appVersionProvider;
    private readonly Subject<OnboardingOptions> onboardingComplete = new();

    public OnboardingService(IAppConfig appConfig, IAppVersionProvider appVersionProvider)
    {
        this.appConfig = appConfig;
        this.appVersionProvider = appVersionProvider;
    }

    public IObservable<OnboardingOptions> OnboardingComplete => onboardingComplete;

    public bool ShouldShowOnboarding() => !appConfig.IsFirstOpenComplete;

    public void CompleteOnboarding(OnboardingOptions options)
    {
        appConfig.IsFirstOpenComplete = true;
        appConfig.PreviousOnboardingAppVersion = appVersionProvider.AppVersion;
        onboardingComplete.OnNext(options);
    }
}

public interface IAppLifecycleActivityService
{
    IObservable<Unit> OnAppStart { get; }

    IObservable<Unit> OnAppSleep { get; }

    IObservable<Unit> OnAppResume { get; }
}

/// <summary>
/// Lets services and view models follow the app going to sleep and coming back.
/// </summary>
public class AppLifecycleActivityService : IAppLifecycleActivityService
{
    private readonly Subject<Unit> onAppStart = new();
    private readonly Subject<Unit> onAppSleep = new();
    private readonly Subject<Unit> onAppResume = new();

    public IObservable<Unit> OnAppStart => onAppStart;

    public IObservable<Unit> OnAppSleep => onAppSleep;

    public IObservable<Unit> OnAppResume => onAppResume;

    public void PulseOnAppStartSubject() => onAppStart.OnNext(Unit.Default);

    public void PulseOnAppSleepSubject() => onAppSleep.OnNext(Unit.Default);

    public void PulseOnAppResumeSubject() => onAppResume.OnNext(Unit.Default);
}

public interface IImportantVehicleDatesService
{
    /// <summary>
    /// Fetches the saved vehicles' tax and MOT details again, at most once a day.
    /// </summary>
    void RefreshGarageVehicles();
}

public class ImportantVehicleDatesService : IImportantVehicleDatesService
{
    private readonly IRepository<Vehicle> vehicleRepository;
    private readonly IMonitorableFactory<string, Vehicle> pendingWriteVehicleMonitorableFactory;
    private readonly IAppConfig appConfig;

    /// <summary>
    /// The factory's operations write each fetched vehicle over its saved copy.
    /// </summary>
    public ImportantVehicleDatesService(IRepository<Vehicle> vehicleRepository,
        IMonitorableFactory<string, Vehicle> pendingWriteVehicleMonitorableFactory, IAppConfig appConfig)
    {
        this.vehicleRepository = vehicleRepository;
        this.pendingWriteVehicleMonitorableFactory = pendingWriteVehicleMonitorableFactory;
        this.appConfig = appConfig;
    }

    public void RefreshGarageVehicles()
    {
        if (appConfig.LastVehicleListRefresh.Date == DateTime.Now.Date)
        {
            return;
        }

        appConfig.LastVehicleListRefresh = DateTime.Now;
        foreach (var vehicle in vehicleRepository.GetAll())
        {
            // A failed fetch leaves the saved details as they were.
            pendingWriteVehicleMonitorableFactory.GetOrCreate(vehicle.Registration);
        }
    }
}

public interface IIndicativePriceQuoteRepository
{
    void Add(IndicativePriceQuote quoteToSave);

    /// <summary>
    /// A recent quote for the same request, or null.
    /// </summary>
    IndicativePriceQuote Get(IndicativePriceApiRequest request);
}

/// <summary>
/// Makes text read from the web displayable.
/// </summary>
public interface IHtmlDecoder
{
}

public class HttpHtmlDecoder : IHtmlDecoder
{
}

public interface IUserService
{
}

public class UserService : IUserService
{
}

/// <summary>
/// The stores whose content belongs to the signed-in user.
/// </summary>
public interface IAuthRelatedRepositoriesService
{
}

public class AuthRelatedRepositoriesService : IAuthRelatedRepositoriesService
{
}

/// <summary>
/// Resources shared by the app's screens.
/// </summary>
public class CommonResourceService
{
}
