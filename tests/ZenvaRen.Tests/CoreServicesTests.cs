/*
 * Unit tests for the core services, run against in-memory collaborators. MemoryFiles holds the
 * JSON that the file-backed repositories and caches write. Settings turns any settings interface
 * into a property bag, so one IAppConfig instance carries state from one service to the next
 * within a test. Repository and cache tests reopen a second instance over the same files to show
 * that state came from the file. The cache tests also seed the file directly to set an entry's
 * age. The remaining tests build real services over these fakes and assert on what they write back
 * to the config, the recorded topics or the repositories.
 */
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reflection;
using Newtonsoft.Json;
using ZenvaRen.Api.SDK.MobileBFF.Rewards;
using ZenvaRen.Core.Factories;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.Models.VehicleResearcher;
using ZenvaRen.Core.Monitorable;
using ZenvaRen.Core.Notifications;
using ZenvaRen.Core.Services;
using ZenvaRen.Core.Services.FeatureProvider;
using ZenvaRen.Core.Services.Repositories;
using Xunit;

namespace ZenvaRen.Tests;

/// <summary>Keeps each "file" in memory.</summary>
internal class MemoryFiles : ITextFileService
{
    /// <summary>
    /// Public so tests can seed raw JSON under a path or read back what a repository wrote.
    /// </summary>
    public readonly Dictionary<string, string> Files = new();
    /// <summary>
    /// The assignment expression yields newText, so the result is true for any non-null text and
    /// false for null; the text is stored either way, replacing whatever the path held.
    /// </summary>
    public Task<bool> OverwriteFileAsync(string fullFilePath, string newText) => Task.FromResult((Files[fullFilePath] = newText) != null);
    /// <summary>
    /// A path never written reads as null instead of throwing.
    /// </summary>
    public string ReadFile(string fullFilePath) => Files.GetValueOrDefault(fullFilePath);
    public Task<string> ReadFileAsync(string fullFilePath) => Task.FromResult(ReadFile(fullFilePath));
}

/// <summary>Any settings interface as a bag of properties that start at their defaults.</summary>
public class Settings : DispatchProxy
{
    /// <summary>
    /// Keyed by the property name without its four-character accessor prefix, so a setter and its
    /// getter meet at the same key.
    /// </summary>
    private readonly Dictionary<string, object> values = new();

    /// <summary>
    /// Each call creates a new proxy with its own empty bag; services see each other's writes only
    /// when they are handed the same instance.
    /// </summary>
    public static T Of<T>() => DispatchProxy.Create<T, Settings>();

    /// <summary>
    /// Every call is treated as a property accessor. A setter stores args[0] under the name after
    /// "set_". A getter returns the stored value; if there is none, or it is null, a value type
    /// gets its default through Activator.CreateInstance and any other type gets null. Example: an
    /// unset bool property reads false and an unset DateTime reads DateTime.MinValue.
    /// </summary>
    protected override object Invoke(MethodInfo method, object[] args) => method.Name[..4] == "set_"
        ? values[method.Name[4..]] = args[0]
        : values.GetValueOrDefault(method.Name[4..]) ?? (method.ReturnType.IsValueType ? Activator.CreateInstance(method.ReturnType) : null);
}

/// <summary>
/// xUnit creates a new instance per test, so each test gets its own MemoryFiles and shares
/// "vehicles.json" only between the stores it builds itself.
/// </summary>
public class RepositoryTests
{
    private readonly MemoryFiles files = new();

    /// <summary>
    /// Limit of 2, keyed by Registration; removeLastWhenFull chooses between evicting an item and
    /// refusing the add when the store is full.
    /// </summary>
    private TextFileServiceRepository<Vehicle> Store(bool removeLastWhenFull)
        => new(files, "vehicles.json", 2, vehicle => vehicle.Registration, removeLastWhenFull);

    private static Vehicle Car(string registration, string make = null) => new() { Registration = registration, Make = make };

    [Fact]
    public async Task KeepsItsLimitNewestFirstByKeyAndPersistsThroughTheFileService()
    {
        var store = Store(removeLastWhenFull: true);
        var removed = new List<string>();
        // Subscribed before any add so that the eviction triggered by C3 is captured.
        store.ItemRemovedObservable().Subscribe(vehicle => removed.Add(vehicle.Registration));

        // Trace: A1 and B2 fill the limit of 2, a second B2 is refused as a duplicate key, C3
        // evicts A1 (the oldest), and Upsert replaces B2's Make without moving it.
        Assert.True(await store.Add(Car("A1")));
        Assert.True(await store.Add(Car("B2")));
        Assert.False(await store.Add(Car("B2")));
        Assert.True(await store.Add(Car("C3")));
        Assert.True(await store.Upsert(Car("B2", "Ford")));

        // A second store over the same MemoryFiles can only know these items through what the
        // first one wrote to the file.
        var reopened = Store(removeLastWhenFull: true);
        Assert.Equal(new[] { "C3", "B2" }, reopened.GetAll().Select(vehicle => vehicle.Registration));
        Assert.Equal("Ford", reopened.GetById("B2").Make);
        Assert.Equal(new[] { "A1" }, removed);
        // Two items at a limit of two leave no capacity.
        Assert.Equal(0, reopened.GetRemainingCapacity());
    }

    [Fact]
    public async Task AFullStoreThatDoesNotDropItemsRefusesTheNextOne()
    {
        var store = Store(removeLastWhenFull: false);
        await store.Add(Car("A1"));
        await store.Add(Car("B2"));

        // With eviction off, the third add returns false and both earlier items stay, newest
        // first.
        Assert.False(await store.Add(Car("C3")));
        Assert.Equal(new[] { "B2", "A1" }, store.GetAll().Select(vehicle => vehicle.Registration));
    }
}

public class CacheRepositoryTests
{
    private readonly MemoryFiles files = new();

    /// <summary>The quote caches' rule in Registration.cs: a quote stays until the midnight after it.</summary>
    private static TimeSpan UntilMidnight(DateTime dayOfQuote) => dayOfQuote.Date.AddDays(1) - dayOfQuote;

    /// <summary>
    /// Writes the raw {AddedAt, Value} JSON itself so an entry's age can be set freely, then reads
    /// it through a fresh cache with the given time-to-live. Marking the time Unspecified makes
    /// Json.NET write it without a zone offset.
    /// </summary>
    private string Cached(Func<DateTime, TimeSpan> timeToLive, DateTime addedAt)
    {
        files.Files["cache.json"] = JsonConvert.SerializeObject(new { AddedAt = DateTime.SpecifyKind(addedAt, DateTimeKind.Unspecified), Value = "quotes" });
        return new TextFileServiceCacheRepository<string>(files, "cache.json", timeToLive).Get();
    }

    [Fact]
    public void AnEntryIsReturnedBeforeItsExpiryAndNotAfter()
    {
        // An entry at one second past today's midnight gets a life of 23:59:59, ending at
        // tonight's midnight, so it is still valid. An entry at 23:00 yesterday gets one hour,
        // ending at this morning's midnight, so it has expired.
        Assert.Equal("quotes", Cached(UntilMidnight, DateTime.Today.AddSeconds(1)));
        Assert.Null(Cached(UntilMidnight, DateTime.Today.AddHours(-1)));
        // With a flat 24 hours, an entry 23 hours old is still returned and one 25 hours old is
        // not.
        Assert.Equal("quotes", Cached(_ => TimeSpan.FromHours(24), DateTime.Now.AddHours(-23)));
        Assert.Null(Cached(_ => TimeSpan.FromHours(24), DateTime.Now.AddHours(-25)));
    }

    [Fact]
    public async Task AnAddedEntryIsReturnedUntilCleared()
    {
        // Add writes the file; the second instance over the same path proves the value was
        // persisted, and Clear then empties it for the first instance too.
        var cache = new TextFileServiceCacheRepository<string>(files, "cache.json", _ => TimeSpan.FromHours(24));
        await cache.Add("rewards");
        Assert.Equal("rewards", new TextFileServiceCacheRepository<string>(files, "cache.json", _ => TimeSpan.FromHours(24)).Get());

        await cache.Clear();
        Assert.Null(cache.Get());
    }

    [Fact]
    public async Task AMonthlyActivatedValueIsReturnedOnlyInTheMonthItWasActivated()
    {
        // Entries are keyed by a string ID, and Get returns the MonthlyActivatedCachedValue
        // wrapper, hence the double .Value.
        var codes = new TextFileServiceMonthlyActivatedCacheRepository<RewardCode>(files, "codes.json");
        await codes.Add("7", new RewardCode { Value = "SAVE10" });
        Assert.Equal("SAVE10", new TextFileServiceMonthlyActivatedCacheRepository<RewardCode>(files, "codes.json").Get("7").Value.Value);

        // AddMonths(-1) always lands in the previous calendar month, so this entry is out of date
        // whatever today is.
        var lastMonth = new MonthlyActivatedCachedValue<RewardCode> { Value = new RewardCode { Value = "OLD" }, ActivatedAt = DateTime.Now.AddMonths(-1) };
        files.Files["codes.json"] = JsonConvert.SerializeObject(new Dictionary<string, MonthlyActivatedCachedValue<RewardCode>> { ["7"] = lastMonth });
        // The same instance that added SAVE10 is expected to read the rewritten file and reject
        // last month's entry.
        Assert.Null(codes.Get("7"));
    }
}

public class FeatureProviderTests
{
    /// <summary>
    /// Reports only the UpdateAppEntireApp flag as enabled, and every Fetch method throws, so only
    /// IsFeatureEnabled can answer. When unreachable, InitializeAsync fails with an
    /// HttpRequestException.
    /// </summary>
    private class Remote(bool reachable) : IRemoteConfigurationService
    {
        public Task<bool> IsFeatureEnabled(string featureFlag) => Task.FromResult(featureFlag == RemoteConfigurationDefaultValues.UpdateAppEntireApp);
        public Task<bool> FetchBooleanPropertyValue(string propertyName) => throw new NotSupportedException();
        public Task<double> FetchDoublePropertyValue(string propertyName) => throw new NotSupportedException();
        public Task<long> FetchLongPropertyValue(string propertyName) => throw new NotSupportedException();
        public Task<string> FetchStringPropertyValue(string propertyName) => throw new NotSupportedException();
        public Task InitializeAsync() => reachable ? Task.CompletedTask : throw new HttpRequestException("offline");
        public Task Reload() => InitializeAsync();
    }

    /// <summary>
    /// Takes the first value each flag's observable yields once InitializeAsync has finished.
    /// </summary>
    private static async Task<(bool CarFinance, bool UpdateApp)> FlagsAfterStart(bool reachable)
    {
        var provider = new RemoteConfigurationFeatureProvider(new Remote(reachable));
        await provider.InitializeAsync();
        return (await provider.CarFinanceEnabled.ObservableValue.FirstAsync(), await provider.UpdateAppEntireApp.ObservableValue.FirstAsync());
    }

    [Fact]
    public async Task FlagsKeepTheirDefaultsUntilTheRemoteValuesArrive()
    {
        // Offline, the failed initialization does not surface, and the flags read their defaults:
        // car finance on, app update off. Online, the remote answer flips both, because car
        // finance is not the one flag the fake reports as enabled.
        Assert.Equal((true, false), await FlagsAfterStart(reachable: false));
        Assert.Equal((false, true), await FlagsAfterStart(reachable: true));
    }
}

/// <summary>
/// The config is a single Settings proxy per test, shared by every service the test builds, so one
/// service's writes are what the next one reads.
/// </summary>
public class AppServiceRuleTests
{
    private readonly IAppConfig config = Settings.Of<IAppConfig>();

    private class Version : IAppVersionProvider
    {
        /// <summary>
        /// A fixed version, so the version recorded at onboarding can be asserted.
        /// </summary>
        public string AppVersion => "4.2.1";
    }

    [Fact]
    public void OnboardingShowsUntilItIsCompleted()
    {
        var onboarding = new OnboardingService(config, new Version());
        var completed = new List<OnboardingOptions>();
        // Subscribed before CompleteOnboarding so the emitted options are captured.
        onboarding.OnboardingComplete.Subscribe(completed.Add);
        Assert.True(onboarding.ShouldShowOnboarding());

        onboarding.CompleteOnboarding(new OnboardingOptions { DidAddProducts = true });

        // A new service over the same config stops offering onboarding, which shows that
        // completion is kept in the config rather than in the first service.
        Assert.False(new OnboardingService(config, new Version()).ShouldShowOnboarding());
        Assert.True(completed.Single().DidAddProducts);
        Assert.Equal("4.2.1", config.PreviousOnboardingAppVersion);
    }

    private class Prompt : IRatingAlertProvider
    {
        public int Shown;
        public void ShowRatingAlert() => Shown++;
    }

    [Fact]
    public void TheRatingAlertShowsOnlyWhenWantedAndDue()
    {
        var prompt = new Prompt();
        var alerts = new RatingAlertService(config, prompt);

        // The first call runs with ShouldShowRatingAlert at its default false, and the second is
        // wanted but due tomorrow, so neither shows the prompt.
        alerts.ShowAlert();
        config.ShouldShowRatingAlert = true;
        config.WhenToShowRatingAlert = DateTime.Now.AddDays(1);
        alerts.ShowAlert();
        Assert.Equal(0, prompt.Shown);

        // Moving the due time a minute into the past is the only change that lets the next call
        // show it.
        config.WhenToShowRatingAlert = DateTime.Now.AddMinutes(-1);
        alerts.ShowAlert();
        Assert.Equal(1, prompt.Shown);
    }

    private class Permission : IPermissionManager
    {
        /// <summary>
        /// A BehaviorSubject gives each subscriber the current status at once, and OnNext pushes
        /// later changes.
        /// </summary>
        public readonly BehaviorSubject<AuthorizationStatus> Status = new(AuthorizationStatus.Allowed);
        public IObservable<AuthorizationStatus> NotificationPermissionChanged => Status;
        public bool HasNotificationsPermission => Status.Value == AuthorizationStatus.Allowed;
        public Task<AuthorizationStatus> GetNotificationsPermission() => Task.FromResult(Status.Value);
        public Task<bool> RequestNotificationsPermission() => Task.FromResult(HasNotificationsPermission);
        public void CheckSystemNotificationPermission() { }
    }

    /// <summary>
    /// Runs the real NotificationRuntime but records topic changes in a set the test can read.
    /// </summary>
    private class Runtime(IAppConfig config, IPermissionManager permission)
        : NotificationRuntime(new NotificationService(config), config, new RecordingAnalytics(), permission)
    {
        public readonly HashSet<string> Subscribed = new();
        protected override void SubscribeToTopic(string topic) => Subscribed.Add(topic);
        protected override void UnsubscribeFromTopic(string topic) => Subscribed.Remove(topic);
    }

    [Fact]
    public void TopicsFollowTheSettingsAndTheSystemPermission()
    {
        var permission = new Permission();
        var runtime = new Runtime(config, permission);
        // The settings are set before NotificationSyncService is built; the test expects its
        // constructor alone to subscribe the allowed topics.
        config.AllNotificationsAllowed = true;
        config.MotNotificationsAllowed = config.TaxNotificationsAllowed = true;
        new NotificationSyncService(runtime, permission);
        // Order() sorts the set, since HashSet enumeration order is not defined.
        Assert.Equal(new[] { "mot", "tax" }, runtime.Subscribed.Order());

        // Revoking the system permission is expected to unsubscribe every topic without any
        // settings change.
        permission.Status.OnNext(AuthorizationStatus.Denied);
        Assert.Empty(runtime.Subscribed);
    }

    [Fact]
    public async Task SavedVehiclesBecomeProductsAndVehiclesNothingRefersToAreDeleted()
    {
        var files = new MemoryFiles();
        // The Vehicle and PreMyProductsMigrationVehicle repositories share the "GarageVehicles"
        // path, so the migration reads the vehicle saved through the Vehicle store.
        var vehicles = new TextFileServiceRepository<Vehicle>(files, "GarageVehicles", 50, vehicle => vehicle.Registration, false);
        var preMyProducts = new TextFileServiceRepository<PreMyProductsMigrationVehicle>(files, "GarageVehicles", 50, vehicle => vehicle.Registration, false);
        var researched = new TextFileServiceRepository<VehicleResearcherItem>(files, "VehicleResearcher", 3, item => item.Registration, false);
        var policies = new PolicyRepository(files, "policies.json");
        await vehicles.Add(new Vehicle { Registration = "SAVED1" });

        // Only SAVED1 exists when the migration runs, so it alone is expected to become a car
        // policy.
        new MyProductsMigrationService(config, preMyProducts, policies);
        await vehicles.Add(new Vehicle { Registration = "LOOKED2" });
        await vehicles.Add(new Vehicle { Registration = "GONE3" });
        await researched.Add(new VehicleResearcherItem("LOOKED2"));
        // LOOKED2 is kept because the researcher list refers to it, and SAVED1 because a policy
        // does; GONE3 is referred to by nothing and is expected to be deleted.
        new OrphanedVehicleDeletionService(config, vehicles, researched, policies);

        Assert.Equal((PolicyType.Car, "SAVED1"), policies.GetAll().Select(policy => (policy.PolicyType, policy.Registration)).Single());
        Assert.Equal(new[] { "LOOKED2", "SAVED1" }, vehicles.GetAll().Select(vehicle => vehicle.Registration));
    }

    private class Refresher : IMonitorableFactory<string, Vehicle>
    {
        public readonly List<string> Fetched = new();
        /// <summary>
        /// Records each registration asked for and returns null, so only the number of requests is
        /// observed.
        /// </summary>
        public IMonitorable<Vehicle> GetOrCreate(string payload)
        {
            Fetched.Add(payload);
            return null;
        }
    }

    [Fact]
    public async Task SavedVehicleDatesAreFetchedAgainAtMostOnceADay()
    {
        var vehicles = new TextFileServiceRepository<Vehicle>(new MemoryFiles(), "GarageVehicles", 50, vehicle => vehicle.Registration, false);
        await vehicles.Add(new Vehicle { Registration = "AB12CDE" });
        var refresher = new Refresher();
        var service = new ImportantVehicleDatesService(vehicles, refresher, config);

        // Two refreshes in a row are expected to fetch the saved vehicle once.
        service.RefreshGarageVehicles();
        service.RefreshGarageVehicles();

        Assert.Equal(new[] { "AB12CDE" }, refresher.Fetched);
    }
}
