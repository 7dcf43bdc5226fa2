/*
 * Configures the app's Autofac container and supplies the expiry rule for the daily quote caches.
 * Register records services, file-backed repositories and caches, view models, view model and page
 * factories, and monitorable operation factories on the given ContainerBuilder.
 * GetTimeUntilMidnight computes how long each cached quote page stays valid. Registration lambdas
 * run only when the built container first resolves their service, so their order in Register does
 * not matter. Where a service is registered more than once, Autofac hands out the last
 * registration. Monitorable factories are stacked through named registrations: wrapping factories
 * build their operations around ones obtained from a named inner factory, and consumers choose a
 * layer by constructor parameter name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reactive;
using Autofac;
using ZenvaRen.Api.SDK;
using ZenvaRen.Api.SDK.Common;
using ZenvaRen.Api.SDK.IndicativePrice;
using ZenvaRen.Api.SDK.MobileBFF;
using ZenvaRen.Api.SDK.MobileBFF.Quotes;
using ZenvaRen.Api.SDK.MobileBFF.Rewards;
using ZenvaRen.Api.SDK.MobileBFF.User;
using ZenvaRen.Api.SDK.QuickQuote;
using ZenvaRen.Api.SDK.VehicleDetails;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.Authentication;
using ZenvaRen.Core.Factories;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.Models.QuickQuote;
using ZenvaRen.Core.Models.QuickQuote.CarQuickQuote;
using ZenvaRen.Core.Models.QuickQuote.HomeQuickQuote;
using ZenvaRen.Core.Models.Rewards;
using ZenvaRen.Core.Models.RunningCostsCalculator;
using ZenvaRen.Core.Models.VehicleResearcher;
using ZenvaRen.Core.Monitorable;
using ZenvaRen.Core.Notifications;
using ZenvaRen.Core.Services;
using ZenvaRen.Core.Services.FeatureProvider;
using ZenvaRen.Core.Services.Repositories;
using ZenvaRen.Core.Timer;
using ZenvaRen.Core.ViewModels;
using ZenvaRen.Core.ViewModels.Dashboard;
using ZenvaRen.Core.ViewModels.IndicativePrice;
using ZenvaRen.Core.ViewModels.MyProducts;
using ZenvaRen.Core.ViewModels.Onboarding;
using ZenvaRen.Core.ViewModels.Onboarding.Factories;
using ZenvaRen.Core.ViewModels.Onboarding.OnboardingProductCardViewModels;
using ZenvaRen.Core.ViewModels.Polling;
using ZenvaRen.Core.ViewModels.Quotes;
using ZenvaRen.Core.ViewModels.Quotes.Factories;
using ZenvaRen.Core.ViewModels.Quotes.QuoteCardViewModels;
using ZenvaRen.Core.ViewModels.QuickQuote.CarQuickQuote;
using ZenvaRen.Core.ViewModels.QuickQuote.CarQuickQuote.Factories;
using ZenvaRen.Core.ViewModels.QuickQuote.HomeQuickQuote;
using ZenvaRen.Core.ViewModels.Rewards;
using ZenvaRen.Core.ViewModels.RunningCosts;
using ZenvaRen.Core.ViewModels.Settings;
using ZenvaRen.Core.ViewModels.VehicleResearcher;
using ZenvaRen.Mobile.Analytics;
using ZenvaRen.Mobile.Authentication;
using ZenvaRen.Mobile.Pages;
using ZenvaRen.Mobile.Pages.CarQuickQuote.Factories;
using ZenvaRen.Mobile.Pages.HomeQuickQuote.Factories;
using ZenvaRen.Mobile.Pages.IndicativePrice.Factories;
using ZenvaRen.Mobile.Pages.VehicleResearcher.Factories;
using ZenvaRen.Mobile.Services;
using ZenvaRen.Mobile.Strategies;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Storage;
using FileSystem = Microsoft.Maui.Storage.FileSystem;
using Environment = System.Environment;
using Application = Microsoft.Maui.Controls.Application;

namespace ZenvaRen.Mobile;

/// <summary>
/// Has no fields; its methods are instance methods, and the quote cache lambdas capture this so
/// they can call GetTimeUntilMidnight whenever a cache asks for an expiry.
/// </summary>
public class Registration
{
    /// <summary>
    /// Only records registrations on a builder that has not been built yet. Nothing is constructed
    /// here, so the device, file system and Application calls inside the lambdas run at resolve
    /// time, not during this call.
    /// </summary>
    public void Register(ContainerBuilder builder)
    {
        // Begin Autofac Registration
        // Analytics
        builder.RegisterType<AppCenterAnalyticsProvider>().SingleInstance();
        // FeatureProviders
        builder.RegisterType<RemoteConfigurationFeatureProvider>().As<IFeatureProvider>().SingleInstance();
        // Services

        builder.RegisterType<AppLifecycleActivityService>().AsSelf().As<IAppLifecycleActivityService>().SingleInstance();
        
        // These two view models are SingleInstance, so any state they hold lasts for the whole
        // container lifetime and is shared by every page that resolves them.
        builder.RegisterType<CarFinanceQuestionViewModel>().SingleInstance();
        builder.RegisterType<SplashScreenViewModel>().SingleInstance();
        // Has no SingleInstance, so Autofac's default applies and each resolve builds a new view
        // model.
        builder.RegisterType<IndicativePriceRequestViewModel>();
        builder.RegisterType<AppConfig>().As<IAppConfig>().SingleInstance();
        builder.RegisterType<AppConfigQuoteRepository>().As<IRepository<DeprecatedQuote>>().SingleInstance();
        builder.RegisterType<AppConfigIndicativePriceQuoteRepository>().As<IIndicativePriceQuoteRepository>().SingleInstance();
        builder.RegisterType<AppConfigUserRepository>().As<IUserRepository>().SingleInstance();

        // Reads and writes through the ITextFileService registered under the name
        // "AppConfigTextFileService". The string must match that Named registration exactly, or
        // resolution throws. Each vehicle is mapped to its Registration, and 50 and false are
        // passed as the remaining constructor arguments.
        builder.Register(cc =>
                new TextFileServiceRepository<Vehicle>(
                    cc.ResolveNamed<ITextFileService>("AppConfigTextFileService"),
                    AppConfig.SavedVehiclesProperty, 50, (vehicle) => vehicle.Registration, false))
            .As<IRepository<Vehicle>>().SingleInstance();

        // Passes the same property name and the same named text file service as the Vehicle
        // repository, so it is a second typed view over the same stored value.
        builder.Register(cc =>
                new TextFileServiceRepository<PreMyProductsMigrationVehicle>(
                    cc.ResolveNamed<ITextFileService>("AppConfigTextFileService"),
                    AppConfig.SavedVehiclesProperty, 50, (vehicle) => vehicle.Registration, false))
            .As<IRepository<PreMyProductsMigrationVehicle>>().SingleInstance();

        // Uses its own property for recently researched vehicles and passes 3 in place of the 50
        // used by the saved vehicle repositories. Items are mapped by Registration.
        builder.Register(cc =>
                new TextFileServiceRepository<VehicleResearcherItem>(
                    cc.ResolveNamed<ITextFileService>("AppConfigTextFileService"),
                    AppConfig.VehicleResearcherRecentVehiclesProperty, 3, (item) => item.Registration, false))
            .As<IRepository<VehicleResearcherItem>>().SingleInstance();

        builder.Register(cc =>
            {
                // On iOS the file goes in the app data directory; on every other platform it goes
                // in the user's Documents folder. The same choice is repeated for each cache and
                // repository file below except saved addresses.
                var filePath = Path.Combine(
                    cc.Resolve<IDeviceService>().GetRuntimePlatform() == Core.Services.RuntimePlatform.iOS
                        ? FileSystem.AppDataDirectory
                        : Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
                    "rewardClaimsAndGifts.json");
            // The expiry lambda ignores its argument, so reward claims and gifts always get a
            // fixed 24-hour lifetime, unlike the quote caches, which expire at midnight.
            return new TextFileServiceCacheRepository<RewardClaimsAndGifts>(cc.Resolve<ITextFileService>(),
                filePath, timeToReturn => TimeSpan.FromHours(24));
            })
            .As<ICacheRepository<RewardClaimsAndGifts>>().SingleInstance();

        builder.Register(cc =>
            {
                var filePath = Path.Combine(
                    cc.Resolve<IDeviceService>().GetRuntimePlatform() == Core.Services.RuntimePlatform.iOS
                        ? FileSystem.AppDataDirectory
                        : Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
                    "rewardClaimCodes.json");
                // Unlike the other caches, this one is given only a service and a path, with no
                // expiry function.
                return new TextFileServiceMonthlyActivatedCacheRepository<RewardCode>(cc.Resolve<ITextFileService>(),
                    filePath);
            })
            .As<IMonthlyActivatedCacheRepository<RewardCode>>().SingleInstance();
        
        builder.Register(cc =>
            {
                var filePath = Path.Combine(
                    cc.Resolve<IDeviceService>().GetRuntimePlatform() == Core.Services.RuntimePlatform.iOS
                        ? FileSystem.AppDataDirectory
                        : Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
                    "carQuotes.json");
                // The expiry depends on the quote's date through GetTimeUntilMidnight. For
                // example, a quote dated 21:30 on an Android device whose offset matches the GMT
                // zone gets 2h30m.
                return new TextFileServiceCacheRepository<ActivityPageResult<MotorActivity>>(cc.Resolve<ITextFileService>(),
                    filePath,dayOfQuote => GetTimeUntilMidnight(dayOfQuote));
            })
            .As<ICacheRepository<ActivityPageResult<MotorActivity>>>().SingleInstance();
        
        // The home, van, travel, pet and motorbike caches repeat the car cache's shape. Only the
        // file name keeps their stored data apart, so each activity type needs its own distinct
        // name.
        builder.Register(cc =>
            {
                var filePath = Path.Combine(
                    cc.Resolve<IDeviceService>().GetRuntimePlatform() == Core.Services.RuntimePlatform.iOS
                        ? FileSystem.AppDataDirectory
                        : Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
                    "homeQuotes.json");
                return new TextFileServiceCacheRepository<ActivityPageResult<HomeActivity>>(cc.Resolve<ITextFileService>(),
                    filePath,dayOfQuote => GetTimeUntilMidnight(dayOfQuote));
            })
            .As<ICacheRepository<ActivityPageResult<HomeActivity>>>().SingleInstance();
 
         builder.Register(cc =>
             {
                 var filePath = Path.Combine(
                     cc.Resolve<IDeviceService>().GetRuntimePlatform() == Core.Services.RuntimePlatform.iOS
                         ? FileSystem.AppDataDirectory
                         : Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
                     "vanQuotes.json");
                 return new TextFileServiceCacheRepository<ActivityPageResult<VanActivity>>(cc.Resolve<ITextFileService>(),
                     filePath,dayOfQuote => GetTimeUntilMidnight(dayOfQuote));
             })
             .As<ICacheRepository<ActivityPageResult<VanActivity>>>().SingleInstance();
         
        builder.Register(cc =>
             {
                 var filePath = Path.Combine(
                     cc.Resolve<IDeviceService>().GetRuntimePlatform() == Core.Services.RuntimePlatform.iOS
                         ? FileSystem.AppDataDirectory
                         : Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
                     "travelQuotes.json");
                 return new TextFileServiceCacheRepository<ActivityPageResult<TravelActivity>>(cc.Resolve<ITextFileService>(),
                     filePath,dayOfQuote => GetTimeUntilMidnight(dayOfQuote));
             })
             .As<ICacheRepository<ActivityPageResult<TravelActivity>>>().SingleInstance();

        builder.Register(cc =>
             {
                 var filePath = Path.Combine(
                     cc.Resolve<IDeviceService>().GetRuntimePlatform() == Core.Services.RuntimePlatform.iOS
                         ? FileSystem.AppDataDirectory
                         : Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
                     "petQuotes.json");
                 return new TextFileServiceCacheRepository<ActivityPageResult<PetActivity>>(cc.Resolve<ITextFileService>(),
                     filePath,dayOfQuote => GetTimeUntilMidnight(dayOfQuote));
             })
             .As<ICacheRepository<ActivityPageResult<PetActivity>>>().SingleInstance();

        builder.Register(cc =>
             {
                 var filePath = Path.Combine(
                     cc.Resolve<IDeviceService>().GetRuntimePlatform() == Core.Services.RuntimePlatform.iOS
                         ? FileSystem.AppDataDirectory
                         : Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
                     "motorbikeQuotes.json");
                 return new TextFileServiceCacheRepository<ActivityPageResult<MotorbikeActivity>>(cc.Resolve<ITextFileService>(),
                     filePath,dayOfQuote => GetTimeUntilMidnight(dayOfQuote));
             })
             .As<ICacheRepository<ActivityPageResult<MotorbikeActivity>>>().SingleInstance();

        // Registered only by name, so a plain IRepository<Vehicle> still resolves to the text-file
        // repository above. This combined repository wraps both the recent researcher items and
        // the saved vehicles.
        builder.Register(cc => new AppConfigVehicleResearcherRepository(cc.Resolve<IRepository<VehicleResearcherItem>>(), cc.Resolve<IRepository<Vehicle>>()))
            .Named<IRepository<Vehicle>>("VehicleResearcherRepository")
            .SingleInstance();

        builder.Register(cc =>
            {
                var filePath = Path.Combine(cc.Resolve<IDeviceService>().GetRuntimePlatform() == Core.Services.RuntimePlatform.iOS ? 
                    FileSystem.AppDataDirectory :
                    Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), 
                    "topThreeQuickQuotes.json");
                // Unlike the saved vehicle repositories, it uses the default ITextFileService and
                // a full file path. Entries are mapped by InstanceId, and 5 and true are passed.
                return new TextFileServiceRepository<TopThreeCarQuickQuotes>(cc.Resolve<ITextFileService>(),
                    filePath, 5, (quote) => quote.InstanceId, true);
            })
            .As<IRepository<TopThreeCarQuickQuotes>>().SingleInstance();

        builder.Register(cc =>
            {
                var filePath = Path.Combine(cc.Resolve<IDeviceService>().GetRuntimePlatform() == Core.Services.RuntimePlatform.iOS ? 
                    FileSystem.AppDataDirectory :
                    Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), 
                    "topThreeHomeQuickQuotes.json");
                return new TextFileServiceRepository<TopThreeHomeQuickQuotes>(cc.Resolve<ITextFileService>(),
                    filePath, 5, (quote) => quote.InstanceId, true);
            })
            .As<IRepository<TopThreeHomeQuickQuotes>>().SingleInstance();

        builder.Register(cc =>
            {
                var filePath = Path.Combine(cc.Resolve<IDeviceService>().GetRuntimePlatform() == Core.Services.RuntimePlatform.iOS ? 
                    FileSystem.AppDataDirectory :
                    Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), 
                    "policies.json");
                // Policies use a dedicated repository type that takes only the text file service
                // and the path.
                return new PolicyRepository(cc.Resolve<ITextFileService>(), filePath);
            })
            .As<IRepository<Policy>>()
            .SingleInstance();

        builder.Register(cc =>
            {
                // No platform check here: the path is always built from the Documents folder, on
                // iOS as well as on other platforms.
                var filePath = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), 
                    "savedAddresses.json");
                // An address with a null Address or a null UDPRN maps to "0", so every such entry
                // ends up with the same key.
                return new TextFileServiceRepository<SavedAddress>(cc.Resolve<ITextFileService>(),
                    filePath, 50, (address) => address.Address?.UDPRN ?? "0", true);
            })
            .As<IRepository<SavedAddress>>().SingleInstance();

        // Registered only by name, so resolving a plain ITextFileService returns TextFileService,
        // not this type. Consumers must use ResolveNamed with this exact string.
        builder.RegisterType<AppConfigTextFileService>().Named<ITextFileService>("AppConfigTextFileService").SingleInstance();

        // One NotificationService instance serves as itself, as the topic provider and as the
        // handler, so state it keeps is seen through all three services.
        builder.RegisterType<NotificationService>().AsSelf().As<INotificationTopicProvider>().As<INotificationHandler>().SingleInstance();

        builder.RegisterType<NotificationSyncService>().SingleInstance();

        builder.RegisterType<MyProductsMigrationService>().SingleInstance();

        builder.RegisterType<SavedAddressMigrationService>().SingleInstance();

        builder.RegisterType<NotificationPermissionManager>().As<INotificationPermissionManager>().SingleInstance();

        // Not SingleInstance, so Application.Current is read again on each resolve and must
        // already be set by then.
        builder.Register(c => Application.Current.Resources).AsSelf();

        // Exposed under its concrete type so the decorator chain below can resolve it directly.
        // The IAuthenticationService mapping here is later replaced by the chain, because Autofac
        // returns the last registration.
        builder.Register(c => new OidcClientAuthenticationService(null, c.Resolve<IAnalyticsService>(),
            c.Resolve<IFeatureProvider>())).As<IAuthenticationService>().AsSelf().SingleInstance();
        // Builds the outer authentication service by nesting: the OIDC service is wrapped by
        // secure-storage caching, then by profile tracking, then by the user profile service.
        // Analytics is resolved separately for each layer. Resolving IAuthenticationService
        // anywhere returns this chain.
        builder.Register(c =>
                new UserProfileAuthenticationService(
                    new UserProfileTrackingAuthenticationService(
                    new SecureStorageCachingAuthenticationService(
                        c.Resolve<OidcClientAuthenticationService>(),
                        c.Resolve<ISecureStorageService>(), 
                        c.Resolve<IAnalyticsService>()),
                    c.Resolve<IAnalyticsService>()),
                    c.Resolve<IAnalyticsService>(),
                    c.Resolve<IUserRepository>(), 
                    c.Resolve<IMonitorableFactory<Unit,UserProfileLookupResponse>>()))
            .As<IAuthenticationService>().SingleInstance();
        // Not SingleInstance, so each page or caller that resolves these gets a fresh instance.
        builder.RegisterType<SettingsViewModel>();
        builder.RegisterType<CommonResourceService>();
        // ImportantVehicleDatesService is registered again further down with a named factory
        // parameter. That later registration is the one returned for
        // IImportantVehicleDatesService.
        builder.RegisterType<ImportantVehicleDatesService>().As<IImportantVehicleDatesService>().SingleInstance();
        builder.RegisterType<OnboardingService>().As<IOnboardingService>().SingleInstance();
        // These supply the platform check and the file access used by the repository lambdas
        // above. This works even though they are listed later, because those lambdas run only at
        // resolve time.
        builder.RegisterType<DeviceService>().As<IDeviceService>().SingleInstance();
        builder.RegisterType<TextFileService>().As<ITextFileService>().SingleInstance();

        // The indexed factory takes an operation builder plus a selector that maps each payload to
        // a string index. Car top-three requests are indexed by Registration, and single-quote
        // test mode is switched off.
        builder.Register(c => new IndexedConcurrentMonitorableFactory<QuickQuoteApiRequest,string,TopThreeCarQuickQuotes>(payload => new QuoteRequestMonitorableOperation(payload,fillTestModeForSingleQuote:false),payload => payload.Registration))
            .As<IMonitorableFactory<QuickQuoteApiRequest, string, TopThreeCarQuickQuotes>>()
            .SingleInstance();

        // Initial car requests and both home factories below use Email as the index instead of
        // Registration.
        builder.Register(c => new IndexedConcurrentMonitorableFactory<QuickQuoteApiRequest,string,string>(payload => new QuoteInitialRequestMonitorableOperation(payload),payload => payload.Email))
            .As<IMonitorableFactory<QuickQuoteApiRequest, string, string>>()
            .SingleInstance();

        builder.Register(c => new IndexedConcurrentMonitorableFactory<HomeQuickQuoteApiRequest,string,TopThreeHomeQuickQuotes>(payload => new HomeQuoteRequestMonitorableOperation(payload,fillTestModeForSingleQuote:false),payload => payload.Email))
            .As<IMonitorableFactory<HomeQuickQuoteApiRequest, string, TopThreeHomeQuickQuotes>>()
            .SingleInstance();

        builder.Register(c => new IndexedConcurrentMonitorableFactory<HomeQuickQuoteApiRequest,string,string>(payload => new HomeQuoteInitialRequestMonitorableOperation(payload),payload => payload.Email))
            .As<IMonitorableFactory<HomeQuickQuoteApiRequest, string, string>>()
            .SingleInstance();

        // The c passed to a Register lambda is only valid while that lambda runs. Resolving
        // IComponentContext gives a context that can be kept and used later inside the
        // per-registration lambda, which calls the BFF service only when an operation is built.
        builder.Register(c =>
            {
                var cc = c.Resolve<IComponentContext>();
                return new ConcurrentMonitorableFactory<string,Vehicle>(registration =>
                    new VehicleDetailsMonitorableOperation(registration, cc.Resolve<IMobileBFFService>()));
            })
            .Named<IMonitorableFactory<string, Vehicle>>("VehicleDetailsMonitorableFactory")
            .SingleInstance();
        
        // Running-cost operations need nothing from the container, so no context is captured.
        builder.Register(c => new ConcurrentMonitorableFactory<RunningCostsMonitorableOperationPayload,RunningCosts>(payload => new RunningCostsMonitorableOperation(payload)))
            .Named<IMonitorableFactory<RunningCostsMonitorableOperationPayload, RunningCosts>>("VehicleRunningCostsMonitorableFactory")
            .SingleInstance();

        // For each registration it builds an aggregate operation around the operation that the
        // named vehicle details factory returns from GetOrCreate for the same registration. That
        // ties the aggregate layer to the details layer.
        builder.Register(c => 
                {
                    var cc = c.Resolve<IComponentContext>();
                    return new ConcurrentMonitorableFactory<string, Vehicle>(registration =>
                        new RunningCostsAndVehicleDetailsAggregateMonitorableOperation(registration,
                            cc.ResolveNamed<IMonitorableFactory<string,Vehicle>>("VehicleDetailsMonitorableFactory").GetOrCreate(registration)));
                })
            .Named<IMonitorableFactory<string, Vehicle>>(
                "RunningCostsAndVehicleDetailsSequentialAggregateMonitorableFactory").SingleInstance();
        
        // The predicate matches the constructor parameter by name. If the parameter is renamed,
        // Autofac falls back to the default IMonitorableFactory<string, Vehicle>, which is the
        // pending-write details factory, not this aggregate.
        builder.RegisterType<VehicleResearcherStrategy>()
            .WithParameter((pi, ctx) => pi.Name == "vehicleMonitorableFactory",
                (pi, ctx) => ctx.ResolveNamed(
                    "RunningCostsAndVehicleDetailsSequentialAggregateMonitorableFactory",
                    typeof(IMonitorableFactory<string, Vehicle>)));
        // Swaps in the named researcher repository for the parameter with this name. Without the
        // match, the default text-file IRepository<Vehicle> would be injected.
        builder.RegisterType<VehicleResearcherSearchPageViewModel>()
            .WithParameter((pi, ctx) => pi.Name == "vehicleResearcherRepository",
                (pi, ctx) => ctx.ResolveNamed(
                    "VehicleResearcherRepository",
                    typeof(IRepository<Vehicle>)));

        // Each annual mileage update operation wraps the running-cost operation for the same
        // payload, and is indexed by VehicleRegistration.
        builder.Register(c => 
                {
                    var cc = c.Resolve<IComponentContext>();
                    return new IndexedConcurrentMonitorableFactory<RunningCostsMonitorableOperationPayload, string, RunningCostsAnnualMileageUpdateResult>(payload => 
                        new RunningCostsAnnualMileageUpdateMonitorableOperation(payload, 
                            cc.ResolveNamed<IMonitorableFactory<RunningCostsMonitorableOperationPayload, RunningCosts>>("VehicleRunningCostsMonitorableFactory")
                                .GetOrCreate(payload)),payload => payload.VehicleRegistration);
                }
            )
            .Named<IMonitorableFactory<RunningCostsMonitorableOperationPayload, string, RunningCostsAnnualMileageUpdateResult>>("RunningCostsAnnualMileageUpdateMonitorableFactory")
            .SingleInstance();
        
        // Takes the pending-write layer over the running-cost and vehicle-details aggregate,
        // whereas the researcher strategy takes the aggregate without that layer.
        builder.RegisterType<ViewProductVehicleSearchStrategy>()
            .WithParameter((pi, ctx) => pi.Name == "vehicleMonitorableFactory",
                (pi, ctx) => ctx.ResolveNamed(
                    "PendingWrite_RunningCostsAndVehicleDetailsSequentialAggregateMonitorableFactory",
                    typeof(IMonitorableFactory<string, Vehicle>)));

        // Both factory types are registered only by name. If either parameter name stops matching,
        // Autofac has no default to fall back on and resolving this view model throws.
        builder.RegisterType<RunningCostsVehicleResearcherViewModel>()
            .WithParameter((pi, ctx) => pi.Name == "runningCostsAnnualMileageUpdateMonitorableFactory",
                (pi, ctx) => ctx.ResolveNamed(
                    "RunningCostsAnnualMileageUpdateMonitorableFactory",
                    typeof(IMonitorableFactory<RunningCostsMonitorableOperationPayload, string, RunningCostsAnnualMileageUpdateResult>)))
            .WithParameter((pi, ctx) => pi.Name == "writeRunningCostsAnnualMileageUpdateMonitorableFactory",
                (pi, ctx) => ctx.ResolveNamed(
                    "WriteRunningCostsAnnualMileageUpdateMonitorableFactory",
                    typeof(IMonitorableFactory<RunningCostsMonitorableOperationPayload, string, RunningCostsAnnualMileageUpdateResult>)));
        
        // Gives the service the pending-write details factory through the parameter named
        // pendingWriteVehicleMonitorableFactory. As the later registration, it is the one returned
        // for IImportantVehicleDatesService.
        builder.RegisterType<ImportantVehicleDatesService>()
            .WithParameter((pi, ctx) => pi.Name == "pendingWriteVehicleMonitorableFactory",
                (pi, ctx) => ctx.ResolveNamed(
                    "PendingWrite_VehicleDetailsMonitorableFactory",
                    typeof(IMonitorableFactory<string, Vehicle>)))
            .As<IImportantVehicleDatesService>().SingleInstance();
        
        builder.RegisterType<OrphanedVehicleDeletionService>().SingleInstance();
        
        // This and the factory registrations after it that lack SingleInstance produce a new
        // factory object on each resolve.
        builder.RegisterType<VehicleViewModelFactory>()
            .As<IFactory<VehicleViewModel, Vehicle>>();

        // Uses the base vehicle details factory, with no pending-write layer. As a SingleInstance,
        // it keeps that one factory for the container lifetime.
        builder.RegisterType<ProductViewModelFactory>()
            .WithParameter((pi, ctx) => pi.Name == "vehicleMonitorableFactory",
                (pi, ctx) => ctx.ResolveNamed(
                    "VehicleDetailsMonitorableFactory",
                    typeof(IMonitorableFactory<string, Vehicle>)))
            .As<IFactory<ProductBaseViewModel, Policy>>().SingleInstance();

        builder.RegisterType<RunningCostsViewModelFactory>().As<IFactory<RunningCostsViewModel, RunningCosts>>();
        builder.RegisterType<InsuranceRunningCostViewModelFactory>().As<IFactory<InsuranceRunningCostViewModel, InsuranceRunningCost>>();
        builder.RegisterType<MotViewModelFactory>().As<IFactory<MotViewModel, Mot>>();
        builder.RegisterType<RunningCostViewModelFactory>().As<IFactory<RunningCostViewModel, RunningCost>>();
        // The produced value is an observable of question view models rather than a direct list,
        // so callers subscribe to get the questions.
        builder.RegisterType<PollingQuestionViewModelFactory>().As<IFactory<IObservable<IEnumerable<PollingQuestionBaseViewModel>>, PollingQuestionParameters>>();
        // Error page factories are told apart only by the payload type inside ErrorPageRequest:
        // string for the researcher, and the API request types for indicative price, car and home
        // quick quotes.
        builder.RegisterType<VehicleResearcherErrorPageFactory>()
            .As<IFactory<Page, ErrorPageRequest<string>>>();
        builder.RegisterType<IndicativePriceErrorPageFactory>()
            .As<IFactory<Page, ErrorPageRequest<IndicativePriceApiRequest>>>();
        builder.RegisterType<CarQQErrorPageFactory>()
            .As<IFactory<Page, ErrorPageRequest<QuickQuoteApiRequest>>>();
        builder.RegisterType<HomeQQErrorPageFactory>()
            .As<IFactory<Page, ErrorPageRequest<HomeQuickQuoteApiRequest>>>();
        builder.RegisterType<TopThreeCarQQViewModelFactory>()
            .As<IFactory<TopThreeCarQQViewModel, TopThreeCarQuickQuotes>>();
        builder.RegisterType<TopThreeHomeQuickQuotesViewModelFactory>()
            .As<IFactory<TopThreeHomeQQViewModel, TopThreeHomeQuickQuotes>>();
        builder.RegisterType<VehicleResearcherPageFactory>()
            .As<IFactory<Page, Vehicle>>();
        builder.RegisterType<RewardClaimGroupViewModelFactory>()
            .As<IFactory<RewardClaimGroupViewModel, IEnumerable<RewardClaim>>>();
        builder.RegisterType<RewardClaimViewModelFactory>()
            .As<IFactory<RewardClaimViewModel, IRewardClaim>>();
        builder.RegisterType<MonthlyRewardViewModelFactory>()
            .As<IFactory<IEnumerable<MonthlyRewardViewModel>, RewardClaimViewModel>>();
        builder.RegisterType<RewardCodeViewModelFactory>()
            .As<IFactory<RewardCodeViewModel, MonthlyActivatedCachedValue<RewardCode>>>();
        // IUserService gets a new instance per resolve, unlike most services here.
        builder.RegisterType<UserService>().As<IUserService>();
        builder.RegisterType<QuoteCardViewModelFactory>()
            .As<IFactory<QuoteCardViewModel, QuoteCardViewModelParameters>>();
        builder.RegisterType<OnboardingProductCardViewModelFactory>()
            .As<IFactory<OnboardingProductCardViewModel, IQuoteActivity>>();
        builder.RegisterType<DueDateReminderFactory>().As<IFactory<List<DueDateReminderViewModel>, List<Policy>>>();
        builder.RegisterType<HttpHtmlDecoder>().As<IHtmlDecoder>();

        builder.RegisterType<RatingAlertService>().As<IRatingAlertService>().SingleInstance();

        // Registered as its concrete type, with no interface, and shared as one instance.
        builder.RegisterType<SantaCompetitionMonitorableOperation>().SingleInstance();
        
        // Wraps the base vehicle details operation for the same registration in a pending-write
        // operation. This is the factory injected as pendingWriteVehicleMonitorableFactory.
        builder.Register(c =>
        {
            var cc = c.Resolve<IComponentContext>();
            return new ConcurrentMonitorableFactory<string, Vehicle>(vehicleRegistration => new PendingWriteVehicleMonitorableOperation(vehicleRegistration,cc.ResolveNamed<IMonitorableFactory<string,Vehicle>>("VehicleDetailsMonitorableFactory").GetOrCreate(vehicleRegistration)));
        })
            .Named<IMonitorableFactory<string, Vehicle>>("PendingWrite_VehicleDetailsMonitorableFactory")
            .SingleInstance();
        
        // The same pending-write wrapper, placed over the running-cost and vehicle-details
        // aggregate. This gives three stacked layers for a single registration.
        builder.Register(c =>
        {
            var cc = c.Resolve<IComponentContext>();
            return new ConcurrentMonitorableFactory<string, Vehicle>(vehicleRegistration => new PendingWriteVehicleMonitorableOperation(vehicleRegistration,cc.ResolveNamed<IMonitorableFactory<string,Vehicle>>("RunningCostsAndVehicleDetailsSequentialAggregateMonitorableFactory").GetOrCreate(vehicleRegistration)));
        })
            .Named<IMonitorableFactory<string, Vehicle>>("PendingWrite_RunningCostsAndVehicleDetailsSequentialAggregateMonitorableFactory")
            .SingleInstance();
        
        // Pending-write wrapper over the annual mileage update factory, indexed by
        // VehicleRegistration. The view model reaches it through the parameter named
        // writeRunningCostsAnnualMileageUpdateMonitorableFactory.
        builder.Register(c =>
        {
            var cc = c.Resolve<IComponentContext>();
            return new IndexedConcurrentMonitorableFactory<RunningCostsMonitorableOperationPayload,string,RunningCostsAnnualMileageUpdateResult>(payload => 
                new PendingWriteRunningCostsAnnualMileageUpdateResultMonitorableOperation(payload,
                    cc.ResolveNamed<IMonitorableFactory<RunningCostsMonitorableOperationPayload, string, RunningCostsAnnualMileageUpdateResult>>("RunningCostsAnnualMileageUpdateMonitorableFactory")
                        .GetOrCreate(payload)),payload => payload.VehicleRegistration);
        })
            .Named<IMonitorableFactory<RunningCostsMonitorableOperationPayload, string, RunningCostsAnnualMileageUpdateResult>>("WriteRunningCostsAnnualMileageUpdateMonitorableFactory")
            .SingleInstance();

        // Each claim code request gets an operation that holds the BFF, authentication and
        // analytics services, resolved when the operation is built.
        builder.Register(c =>
        {
            var cc = c.Resolve<IComponentContext>();
            return new ConcurrentMonitorableFactory<ClaimCodeRequest, ClaimCode>(payload => new RewardClaimCodeMonitorableOperation(payload,
                cc.Resolve<IMobileBFFService>(), cc.Resolve<IAuthenticationService>(), cc.Resolve<IAnalyticsService>()));
        }).As<IMonitorableFactory<ClaimCodeRequest, ClaimCode>>().SingleInstance();
        
        // The Unit payload carries no data and is not passed to the operation, so every operation
        // this factory builds is constructed the same way.
        builder.Register(c =>
        {
            var cc = c.Resolve<IComponentContext>();
            return new ConcurrentMonitorableFactory<Unit, RewardClaimsAndGifts>(payload => new RewardsQuoteStatusAndGiftsMonitorableOperation(cc.Resolve<IMobileBFFService>(), cc.Resolve<IAuthenticationService>(), cc.Resolve<IAnalyticsService>()));
        }).As<IMonitorableFactory<Unit, RewardClaimsAndGifts>>().SingleInstance();
        
        builder.Register(c =>
        {
            var cc = c.Resolve<IComponentContext>();
            return new ConcurrentMonitorableFactory<int,MotorMultiQuoteResponse>(payload => new MultiQuotesMonitorableOperation<int,MotorMultiQuoteResponse>(payload, (bffService,skip) => bffService.GetMotorQuotes(skip), 
                cc.Resolve<IAuthenticationService>(), cc.Resolve<IMobileBFFService>(), cc.Resolve<IAnalyticsService>()));
        }).As<IMonitorableFactory<int,MotorMultiQuoteResponse>>().SingleInstance();
        
        // Makes the unnamed IMonitorableFactory<string, Vehicle> forward to the pending-write
        // details factory. Any constructor that asks for that type without a name-matched
        // parameter gets that layer.
        builder.Register(c => c.ResolveNamed<IMonitorableFactory<string,Vehicle>>("PendingWrite_VehicleDetailsMonitorableFactory"))
            .As<IMonitorableFactory<string,Vehicle>>().SingleInstance();
        
        // Single-quote operations take their services in the order authentication, analytics, BFF,
        // timer factory. The multi-quote ones take authentication, BFF, analytics. Keep the
        // argument order when adding new quote types.
        builder.Register(c =>
        {
            var cc = c.Resolve<IComponentContext>();
            return new ConcurrentMonitorableFactory<string, MotorSingleQuoteResponse>(payload => 
                new SingleQuoteMonitorableOperation<string,MotorActivity,MotorSingleQuoteResponse>(payload, (bffService,identifier) => bffService.GetMotorQuoteById(identifier), cc.Resolve<IAuthenticationService>(),
                    cc.Resolve<IAnalyticsService>(), cc.Resolve<IMobileBFFService>(), cc.Resolve<IObservableTimerFactory>()));
        }).As<IMonitorableFactory<string, MotorSingleQuoteResponse>>().SingleInstance();
        // The authentication service is resolved inside the inner lambda, not when this factory is
        // built. That lets the user profile authentication service depend on this factory without
        // resolving itself during construction.
        builder.Register(c =>
        {
            var cc = c.Resolve<IComponentContext>();
            return new ConcurrentMonitorableFactory<Unit, UserProfileLookupResponse>(payload => new UserProfileLookupMonitorableOperation(cc.Resolve<IMobileBFFService>(), cc.Resolve<IAuthenticationService>(), cc.Resolve<IAnalyticsService>()));
        }).As<IMonitorableFactory<Unit, UserProfileLookupResponse>>().SingleInstance();
        builder.Register(c =>
        {
            var cc = c.Resolve<IComponentContext>();
            return new ConcurrentMonitorableFactory<int, HomeMultiQuoteResponse>(payload => new MultiQuotesMonitorableOperation<int, HomeMultiQuoteResponse>(payload,
                (bffService, skip) => bffService.GetHomeQuotes(skip), cc.Resolve<IAuthenticationService>(),
                cc.Resolve<IMobileBFFService>(), cc.Resolve<IAnalyticsService>()));
        }).As<IMonitorableFactory<int, HomeMultiQuoteResponse>>().SingleInstance();
        builder.Register(c =>
        {
            var cc = c.Resolve<IComponentContext>();
            return new ConcurrentMonitorableFactory<string, HomeSingleQuoteResponse>(payload => 
                new SingleQuoteMonitorableOperation<string,HomeActivity,HomeSingleQuoteResponse>(payload, (bffService,identifier) => bffService.GetHomeQuoteById(identifier), cc.Resolve<IAuthenticationService>(),
                    cc.Resolve<IAnalyticsService>(), cc.Resolve<IMobileBFFService>(), cc.Resolve<IObservableTimerFactory>()));
        }).As<IMonitorableFactory<string, HomeSingleQuoteResponse>>().SingleInstance();
        
        // Travel, pet, van and motorbike multi-quote factories take a string payload, passed to
        // the BFF call as after. Motor and home take an int, passed as skip.
        builder.Register(c =>
        {
            var cc = c.Resolve<IComponentContext>();
            return new ConcurrentMonitorableFactory<string, TravelMultiQuoteResponse>(payload => 
                new MultiQuotesMonitorableOperation<string,TravelMultiQuoteResponse>(payload, (bffService,after) => bffService.GetTravelQuotes(after), cc.Resolve<IAuthenticationService>(),
                    cc.Resolve<IMobileBFFService>(), cc.Resolve<IAnalyticsService>()));
        }).As<IMonitorableFactory<string,TravelMultiQuoteResponse>>().SingleInstance();
        
        builder.Register(c =>
        {
            var cc = c.Resolve<IComponentContext>();
            return new ConcurrentMonitorableFactory<string, PetMultiQuoteResponse>(payload => 
                new MultiQuotesMonitorableOperation<string,PetMultiQuoteResponse>(payload, (bffService,after) => bffService.GetPetQuotes(after), cc.Resolve<IAuthenticationService>(),
                    cc.Resolve<IMobileBFFService>(), cc.Resolve<IAnalyticsService>()));
        }).As<IMonitorableFactory<string,PetMultiQuoteResponse>>().SingleInstance();

        builder.Register(c =>
        {
            var cc = c.Resolve<IComponentContext>();
            return new ConcurrentMonitorableFactory<string,AddressLookupResponse>(payload => new AddressLookupMonitorableOperation(payload,cc.Resolve<IMobileBFFService>(),cc.Resolve<IAuthenticationService>(),cc.Resolve<IAnalyticsService>()));
        }).As<IMonitorableFactory<string,AddressLookupResponse>>().SingleInstance();

        builder.Register(c =>
        {
            var cc = c.Resolve<IComponentContext>();
            return new ConcurrentMonitorableFactory<string,VanMultiQuoteResponse>(payload =>
                new MultiQuotesMonitorableOperation<string, VanMultiQuoteResponse>(payload,
                    (bffService, after) => bffService.GetVanQuotes(after), cc.Resolve<IAuthenticationService>(),
                    cc.Resolve<IMobileBFFService>(), cc.Resolve<IAnalyticsService>()));
        }).As<IMonitorableFactory<string,VanMultiQuoteResponse>>().SingleInstance();
        
        builder.Register(c =>
        {
            var cc = c.Resolve<IComponentContext>();
            return new ConcurrentMonitorableFactory<string,MotorbikeMultiQuoteResponse>(payload =>
                new MultiQuotesMonitorableOperation<string, MotorbikeMultiQuoteResponse>(payload,
                    (bffService, after) => bffService.GetMotorbikeQuotes(after), cc.Resolve<IAuthenticationService>(),
                    cc.Resolve<IMobileBFFService>(), cc.Resolve<IAnalyticsService>()));
        }).As<IMonitorableFactory<string,MotorbikeMultiQuoteResponse>>().SingleInstance();
        
        

        // Builds a combined quote results operation from the motor and home (int) and van (string)
        // multi-quote factories, plus feature, authentication and analytics services. The int
        // payload goes only to the aggregate.
        builder.Register(c =>
        {
            var cc = c.Resolve<IComponentContext>();
            return new ConcurrentMonitorableFactory<int,QuoteResults>(payload => new MotorHomeAndVanQuoteResultsAggregateMonitorableOperation(payload, 
                cc.Resolve<IMonitorableFactory<int,MotorMultiQuoteResponse>>(),
                cc.Resolve<IMonitorableFactory<int, HomeMultiQuoteResponse>>(),
                cc.Resolve<IMonitorableFactory<string, VanMultiQuoteResponse>>(),
                cc.Resolve<IFeatureProvider>(),cc.Resolve<IAuthenticationService>(),cc.Resolve<IAnalyticsService>()));
        }).As<IMonitorableFactory<int, QuoteResults>>().SingleInstance();

        // All recent quotes also receive the feature provider, resolved when each operation is
        // built.
        builder.Register(c =>
        {
            var cc = c.Resolve<IComponentContext>();
            return new ConcurrentMonitorableFactory<int,AllRecentQuoteResponse>(payload => 
                new AllRecentQuotesMonitorableOperation(payload, cc.Resolve<IMobileBFFService>(),
                    cc.Resolve<IAuthenticationService>(), cc.Resolve<IAnalyticsService>(), cc.Resolve<IFeatureProvider>()));
        }).As<IMonitorableFactory<int, AllRecentQuoteResponse>>().SingleInstance();
        
        builder.RegisterType<AuthRelatedRepositoriesService>().As<IAuthRelatedRepositoriesService>().SingleInstance();
        builder.RegisterType<ExcessVehicleResearcherDeletionService>().SingleInstance();

        // The parameter must match on both type and name. Its value is the car finance feature's
        // ObservableValue, so the view model can react to later changes rather than receiving a
        // fixed bool.
        builder.RegisterType<IndicativePriceResultViewModel>()
            .WithParameter((pi, ctx) => 
                    pi.ParameterType == typeof(IObservable<bool>) && pi.Name=="carFinanceEnabled",
                (pi, ctx) => ctx.Resolve<IFeatureProvider>().CarFinanceEnabled.ObservableValue);
        
        // Built by hand with source set to AddNewProductsSource.None. Callers that need another
        // source cannot get it through this registration, and each resolve creates a new view
        // model.
        builder.Register(cc => new AddNewProductsViewModel(cc.Resolve<IRepository<Policy>>(),
            cc.Resolve<IAnalyticsService>(), source:AddNewProductsSource.None));

        builder.RegisterType<WeldarenSchemeUrlService>().As<IWeldarenSchemeUrlService>().SingleInstance();
        //End Autofac Registration
    }
    
    /// <summary>
    /// Returns the span from dayOfQuote to the next midnight and is used as the expiry of the quote
    /// caches. On iOS it is corrected by an hour during local daylight saving time. On other
    /// platforms it is recomputed against the GMT Standard Time zone. A negative result is pushed
    /// forward by a day.
    /// </summary>
    private TimeSpan GetTimeUntilMidnight(DateTime dayOfQuote)
    {
        // Plain span to the next calendar midnight. For example, 21:30 gives 2h30m, and exactly
        // 00:00 gives a full 24h. Only iOS keeps this value; other platforms replace it below.
        var timeToReturn = dayOfQuote.Date.AddDays(1) - dayOfQuote;
        //need to be aware of daylight savings for time difference between the user and UTC as the server uses UTC time
        //iOS doesn't handle daylight savings in moving the calander date on by a day below, as it considers
        //the date in daylight savings time, so if we have clocks time shifting right now we need to remove this shift for the correct reliable timespan.
        if (DeviceInfo.Platform == DevicePlatform.iOS)
        {
            // Checks daylight saving at the current device time, not at dayOfQuote, so a quote
            // from before a clock change is adjusted by the rule in force now.
            if (TimeZoneInfo.Local.IsDaylightSavingTime(DateTime.Now))
            {
                // During daylight saving time the 21:30 example becomes 1h30m.
                timeToReturn = timeToReturn.Subtract(TimeSpan.FromHours(1));
            }
        }
        else
        {
            // If this zone ID is not found on the device, FindSystemTimeZoneById throws
            // TimeZoneNotFoundException, and that exception leaves this method and the cache call
            // that invoked it.
            var timezoneShownInAndroidDotNetReferenceLink = "GMT Standard Time";
            var timezone = TimeZoneInfo.FindSystemTimeZoneById(timezoneShownInAndroidDotNetReferenceLink);
            // The DateTimeOffset constructor throws ArgumentException if dayOfQuote has Kind Utc
            // and the offset is not zero, or Kind Local and the offset differs from the device's
            // own.
            var dateTimeAndTimezone = new DateTimeOffset(dayOfQuote, timezone.GetUtcOffset(dayOfQuote));
            // Date returns an Unspecified-kind DateTime, which converts implicitly to a
            // DateTimeOffset at the device's local offset before the subtraction, and the
            // difference is taken in UTC. If the device is at +2 and the zone at +1, 21:30 gives
            // 1h30m, not 2h30m.
            timeToReturn = dateTimeAndTimezone.Date.AddDays(1) - dateTimeAndTimezone;
        }

        // The iOS hour correction can drive the span below zero. A 23:30 quote gives 30m, minus 1h
        // is -30m, and adding a day turns it into 23h30m.
        if (timeToReturn.TotalMilliseconds < 0)
        {
            timeToReturn = timeToReturn.Add(TimeSpan.FromDays(1));
        }
        // Any negative span has had one day added, so once that single adjustment brings it to
        // zero or above, the caller gets a non-negative expiry.
        return timeToReturn;
    }
    
    
}
