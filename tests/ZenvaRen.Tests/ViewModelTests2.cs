/*
 * Drives the app's view models through whole user flows and checks what they show, store and
 * signal. Eventually.True polls for results that the view models produce in the background.
 * ProductViewModelTests takes one product through adding, editing, renewing and deleting over
 * in-memory files. The indicative price and running costs tests check validation and totals with
 * no network. ServerViewModelTests builds the app's container against the fixture's HTTP
 * endpoints, so Initialize must run before any view model that resolves services from it; its
 * fields are created anew for each test, because xUnit builds one class instance per test.
 */
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Autofac;
using ZenvaRen.Api.SDK.IndicativePrice;
using ZenvaRen.Api.SDK.MobileBFF;
using ZenvaRen.Api.SDK.MobileBFF.Quotes;
using ZenvaRen.Api.SDK.MobileBFF.Rewards;
using ZenvaRen.Api.SDK.QuickQuote;
using ZenvaRen.Core;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.Authentication;
using ZenvaRen.Core.Config;
using ZenvaRen.Core.Factories;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.Models.QuickQuote.CarQuickQuote;
using ZenvaRen.Core.Models.Rewards;
using ZenvaRen.Core.Models.RunningCostsCalculator;
using ZenvaRen.Core.Monitorable;
using ZenvaRen.Core.Services;
using ZenvaRen.Core.Services.FeatureProvider;
using ZenvaRen.Core.Services.Repositories;
using ZenvaRen.Core.Validators;
using ZenvaRen.Core.ViewModels;
using ZenvaRen.Core.ViewModels.IndicativePrice;
using ZenvaRen.Core.ViewModels.MyProducts;
using ZenvaRen.Core.ViewModels.Polling;
using ZenvaRen.Core.ViewModels.QuickQuote.CarQuickQuote;
using ZenvaRen.Core.ViewModels.QuickQuote.CarQuickQuote.Factories;
using ZenvaRen.Core.ViewModels.Quotes;
using ZenvaRen.Core.ViewModels.Quotes.Factories;
using ZenvaRen.Core.ViewModels.Quotes.QuoteCardViewModels;
using ZenvaRen.Core.ViewModels.Rewards;
using ZenvaRen.Core.ViewModels.RunningCosts;
using ZenvaRen.Core.ViewModels.VehicleResearcher;
using Xunit;

namespace ZenvaRen.Tests;

/// <summary>Waits for what view models do in the background.</summary>
internal static class Eventually
{
    /// <summary>
    /// Checks the condition before each wait and returns at once if it already holds. Otherwise it
    /// waits 50 ms between checks and fails after 200 waits, which is about ten seconds.
    /// </summary>
    public static async Task True(Func<bool> condition)
    {
        for (var tries = 0; !condition(); tries++)
        {
            // The assertion comes before the delay, so the 201st false check fails the test
            // instead of waiting again.
            Assert.True(tries < 200, "timed out");
            await Task.Delay(50);
        }
    }
}

/// <summary>
/// Counts ShowAlert calls so that no rating prompt is shown during a test.
/// </summary>
internal class NoRatingAlert : IRatingAlertService
{
    public int Shown;
    public void ShowAlert() => Shown++;
}

public class ProductViewModelTests
{
    /// <summary>
    /// Records every registration it is asked for and answers with a vehicle carrying that
    /// registration, so the test can see the exact text that reached the lookup.
    /// </summary>
    private class Lookup : IMonitorableFactory<string, Vehicle>
    {
        public readonly List<string> Looked = new();
        public IMonitorable<Vehicle> GetOrCreate(string payload)
        {
            Looked.Add(payload);
            return new Found(new Vehicle { Registration = payload });
        }
    }

    /// <summary>
    /// Has no progress and no messages; Observable.Return emits the vehicle once and completes as
    /// soon as it is subscribed.
    /// </summary>
    private class Found(Vehicle vehicle) : IMonitorable<Vehicle>
    {
        public IObservable<double> Progress => Observable.Empty<double>();
        public IObservable<string> Message => Observable.Empty<string>();
        public IObservable<Vehicle> Result => Observable.Return(vehicle);
    }

    [Fact]
    public async Task AProductIsAddedWithItsAnswersCheckedThenEditedRenewedAndDeleted()
    {
        // All storage is in memory, and the policy and vehicle repositories later in this test
        // share this one store.
        var files = new MemoryFiles();
        var policies = new PolicyRepository(files, "policies.json");
        var device = new Device();
        var lookup = new Lookup();
        var products = new ProductViewModelFactory(lookup, policies, device, device);
        var analytics = new RecordingAnalytics();

        // Home is passed in the last argument, and the assertion below checks that it is then left
        // out of the offered product types.
        var add = new AddNewProductsViewModel(policies, analytics, AddNewProductsSource.Onboarding, [PolicyType.Home]);
        var loading = 0;
        // Creating the selected products finishes in the background, so the test counts the
        // loading screen signals and waits for the first one.
        add.ShouldShowFakeLoadingScreen.Subscribe(_ => loading++);
        Assert.DoesNotContain(add.ProductTypes.SelectMany(group => group), type => type.PolicyType == PolicyType.Home);
        add.SelectedProductTypes.Add(add.ProductTypes.SelectMany(group => group).Single(type => type.PolicyType == PolicyType.Car));
        add.CreateSelectedProductsCommand.Execute(null);
        await Eventually.True(() => loading == 1);
        // The single stored policy has no answers yet, so the product built from it is a skeleton.
        var product = products.Create(policies.GetAll().Single());
        Assert.True(product.IsSkeleton());
        Assert.Equal("reminders_added", analytics.Events.Single().Name);

        // Adding: the registration must be valid, and it is looked up before the next question.
        var information = new AddProductInformationViewModel(product);
        var lookups = new List<ProductQuestionMonitorableParameters>();
        var saved = new List<ProductSaveAnimationParameters>();
        information.ShouldPerformMonitorable.Subscribe(lookups.Add);
        information.CloseWithSaveAnimation.Subscribe(saved.Add);
        var car = (CarProductViewModel)information.ProductViewModel;
        // A malformed registration keeps the flow on step 1 and turns on the field's error.
        car.Registration.Value = "not a reg";
        information.NextStepCommand.Execute(null);
        Assert.Equal(1, information.CurrentStep);
        Assert.True(car.Registration.ShowError);
        // A valid registration does not move on by itself: it emits a lookup on
        // ShouldPerformMonitorable, and the flow reaches step 2 only once that lookup's Result is
        // subscribed.
        car.Registration.Value = "ab12 cde";
        information.NextStepCommand.Execute(null);
        Assert.Equal(1, information.CurrentStep);
        lookups.Single().GetMonitorable().Result.Subscribe();
        // The lookup receives the registration upper-cased with its space removed: "ab12 cde"
        // becomes "AB12CDE".
        Assert.Equal(["AB12CDE"], lookup.Looked);
        Assert.Equal(2, information.CurrentStep);
        // An expiry three days in the past is what later puts the product into renewal.
        car.ExpiryDate.Value = DateTime.Today.AddDays(-3);
        information.NextStepCommand.Execute(null);
        car.Provider.Value = "Harbour Insure";
        // The remaining steps run with whatever answers they hold, and the last one ends the flow
        // and saves the product.
        for (var step = 3; step <= 5; step++)
        {
            information.NextStepCommand.Execute(null);
        }
        // Saving happens in the background; the save animation signal is the sign that it has
        // finished.
        await Eventually.True(() => saved.Count == 1);
        var stored = policies.GetAll().Single();
        Assert.Equal(("AB12CDE", "Harbour Insure"), (stored.Registration, stored.Provider));
        Assert.True(saved.Single().ShouldAnimate);

        // Editing one answer from the product's page; the page follows the stored product.
        var vehicles = new TextFileServiceRepository<Vehicle>(files, "GarageVehicles", 50, v => v.Registration, false);
        var view = new ViewProductViewModel(products.Create(stored), policies, vehicles, products, new VehicleViewModelFactory(new MotViewModelFactory()));
        var edits = new List<int>();
        view.EditField.Subscribe(edits.Add);
        view.Activate();
        view.EditFieldCommand.Execute(3);
        // The field index emitted by EditField opens the edit flow on a fresh copy of the product,
        // not on the page's own view model.
        var edit = new EditProductInformationViewModel(products.Create(view.ProductViewModel.ConvertToModel()), edits.Single());
        edit.ProductViewModel.Provider.Value = "Northgate Cover";
        edit.NextStepCommand.Execute(null);
        // The page does not share the edited object, so its provider changes only once the page
        // picks up the stored product.
        await Eventually.True(() => view.ProductViewModel.Provider.Value == "Northgate Cover");

        // Renewing: an answer is needed; a renewal moves the expired date on a year.
        Assert.True(view.ProductViewModel.IsRenewing);
        var renewal = new MyProductsRenewalPageViewModel { ProductViewModel = view.ProductViewModel };
        var checkDetails = 0;
        renewal.ShouldGoToCheckDetailsPage.Subscribe(_ => checkDetails++);
        // Continuing with no renew-or-delete answer only marks the attempt so that the form can
        // show its error.
        renewal.ContinueCommand.Execute(null);
        Assert.True(renewal.HasUserAttemptedFormSubmission);
        ((IValidatingValue<object>)renewal.RenewOrDeleteValidatingValue).Value = true;
        renewal.ContinueCommand.Execute(null);
        await Eventually.True(() => checkDetails == 1);
        // Renewal moves the expiry on by exactly one year: today minus three days becomes that
        // same day next year.
        Assert.Equal(DateTime.Today.AddDays(-3).AddYears(1), policies.GetAll().Single().ExpiryDate);

        // Deleting, once confirmed.
        Action delete = null;
        view.ConfirmProductDeletion.Subscribe(action => delete = action);
        view.DeleteProductCommand.Execute(null);
        Assert.Single(policies.GetAll());
        delete();
        await Eventually.True(() => policies.GetAll().Count == 0);
    }
}

public class IndicativePriceViewModelTests
{
    [Fact]
    public void TheResultOffersCarFinanceOnlyWhileTheFlagIsOnAndNoneWasAskedFor()
    {
        // The BehaviorSubject starts false and passes each new value to the view model straight
        // away, so each assertion below sees the change without waiting.
        var flag = new BehaviorSubject<bool>(false);
        var result = new IndicativePriceResultViewModel(flag);
        result.Activate();
        Assert.False(result.IsFinanceQuestionVisible);

        flag.OnNext(true);
        Assert.True(result.IsFinanceQuestionVisible);

        // Asking for a finance quote hides the question even while the flag is still on.
        result.FinanceQuoteRequested = true;
        Assert.False(result.IsFinanceQuestionVisible);
    }

    [Fact]
    public void TheRequestShowsWhatIsMissingUntilEveryAnswerIsValid()
    {
        // The request is filled with an age that fails validation, to check both failing
        // submissions and the one that passes.
        var request = new IndicativePriceRequestViewModel(new NoRatingAlert());
        var scrolls = 0;
        var sent = new List<IndicativePriceApiRequest>();
        request.ScrollToTop.Subscribe(_ => scrolls++);
        request.GotoPollingPage.Subscribe(sent.Add);
        request.Request = new IndicativePriceApiRequest { VehicleRegistrationNumber = "AB12 CDE", AnnualMileage = 8000 };
        request.Age.Value = "16";
        request.Postcode.Value = "ls1 4ap";
        request.YearsNoClaimsBonus.Value = 3;

        // Age 16 fails validation, so nothing is sent and the page scrolls to the top.
        request.GetQuote.Execute(null);
        Assert.True(request.Age.ShowError);
        request.Age.Value = "35";
        // With three years of no-claims bonus the protection question becomes visible and
        // required, so this second attempt also fails and scrolls.
        request.GetQuote.Execute(null);
        Assert.True(request.NcbVisible);
        Assert.True(request.NcbCurrentlyProtected is ValidatingValue<object> { ShowError: true });
        request.NcbCurrentlyProtected.Value = true;
        request.GetQuote.Execute(null);

        // Two failed attempts gave two scrolls, and only the third attempt emitted a request.
        Assert.Equal(2, scrolls);
        // The sent request has the registration's space removed, the postcode upper-cased with its
        // space kept and the age parsed from text to a number.
        Assert.Equal(new IndicativePriceApiRequest
        {
            VehicleRegistrationNumber = "AB12CDE", AnnualMileage = 8000, Age = 35, Postcode = "LS1 4AP", YearsNoClaimsBonus = 3, NcbCurrentlyProtected = true
        }, sent.Single());
    }
}

public class RunningCostsViewModelTests
{
    [Fact]
    public void TheTotalCountsTheTickedItemsAMonthOrAYearAtATimeAndTheChoiceIsRemembered()
    {
        // The view models read and write these settings, so both factories below share the
        // remembered choices through them.
        var settings = Settings.Of<IAppConfig>();
        RunningCost Monthly(double cost) => new() { Cost = cost };
        var costs = new RunningCostsViewModelFactory(settings, new RunningCostViewModelFactory()).Create(new RunningCosts
        {
            Fuel = Monthly(100), Mot = Monthly(5), Tax = Monthly(10), Service = Monthly(20), DropInValue = Monthly(50), Finance = Monthly(200)
        });
        // All six monthly items are ticked to begin with: 100 + 5 + 10 + 20 + 50 + 200 = 385.
        Assert.Equal(385, costs.TotalRunningCosts);

        costs.Finance.IsSelected = false;
        costs.IsElectricVehicle = true;
        // Unticking finance leaves 185, and marking the car electric leaves 85, which is 100 less,
        // the same as the fuel cost.
        Assert.Equal(85, costs.TotalRunningCosts);
        costs.RunningCostsCalculationType = RunningCostsCalculationType.Annual;
        Assert.Equal(85 * 12, costs.TotalRunningCosts);
        // In the annual view the total is 85 × 12 = 1020, and each item is shown yearly too, so
        // tax reads 10 × 12 = 120.
        Assert.Equal(120, costs.Tax.Cost);

        // A new view model built with the same settings starts with finance unticked and the
        // annual view, because both choices were stored in them.
        var again = new RunningCostsViewModelFactory(settings, new RunningCostViewModelFactory()).Create(new RunningCosts { Finance = Monthly(200) });
        Assert.False(again.Finance.IsSelected);
        Assert.Equal(RunningCostsCalculationType.Annual, again.RunningCostsCalculationType);
    }
}

[Collection("Container.Current")]
public class ServerViewModelTests : IClassFixture<StandInServersFixture>
{
    /// <summary>
    /// Supplies the base URL and access token of the servers that every call in this class goes to.
    /// </summary>
    private readonly StandInServersFixture fixture;
    private readonly TokenlessAuthentication authentication = new();
    private readonly RecordingAnalytics analytics = new();
    private readonly MemoryFiles files = new();

    public ServerViewModelTests(StandInServersFixture fixture)
    {
        this.fixture = fixture;
        // Each sign-in check returns the fixture's token, until a test replaces this delegate.
        authentication.GetAuthenticationResultDelegate = () => TokenlessAuthentication.Result(fixture.AccessToken, 30);
    }

    /// <summary>
    /// Each call builds a new BFF client whose base address is the fixture's URL with "/mobile"
    /// appended, and which fetches its token from the fixture.
    /// </summary>
    private MobileBFFService Bff() => new("key", () => Task.FromResult(fixture.AccessToken),
        new MobileBFFApi(new HttpClient { BaseAddress = new Uri(fixture.Url + "/mobile") }, "1.0"));

    /// <summary>The app's container on the stand-in servers; the operations take their services from it.</summary>
    private void Initialize(Action<ContainerBuilder> registrations = null) => new App().Initialize(builder =>
    {
        // Points the app's endpoints at the fixture and uses the test's own authentication
        // service.
        builder.RegisterInstance(new LocalEndpointProvider(new Uri(fixture.Url + "/"))).AsImplementedInterfaces();
        builder.RegisterInstance(authentication).As<IAuthenticationService>();
        // Autofac resolves the last registration made for a service, so registrations passed in
        // here take precedence over the two above.
        registrations?.Invoke(builder);
    });

    /// <summary>
    /// Records the parameters of every question request and answers with no questions, so the quick
    /// quote flow goes on without waiting for input.
    /// </summary>
    private class Questions : IFactory<IObservable<IEnumerable<PollingQuestionBaseViewModel>>, PollingQuestionParameters>
    {
        public readonly List<PollingQuestionParameters> Asked = new();
        public IObservable<IEnumerable<PollingQuestionBaseViewModel>> Create(PollingQuestionParameters param)
        {
            Asked.Add(param);
            return Observable.Return(Enumerable.Empty<PollingQuestionBaseViewModel>());
        }
    }

    [Fact]
    public async Task ACarQuickQuoteChecksItsRegistrationAndEmailThenEndsWithThreeQuotes()
    {
        Initialize();
        var questions = new Questions();
        var request = new CarQQRequestPageViewModel(new PolicyRepository(files, "policies.json"), questions, new NoRatingAlert());
        var payloads = new List<QuickQuoteApiRequest>();
        request.ShouldFetchANewQuote.Subscribe(payload => payloads.Add(payload.RequestPayload));

        // An email with no domain ending fails, even though the registration passed to the command
        // is valid.
        request.Email.Value = "sam@example";
        request.FetchANewQuoteCommand.Execute("KT17 LMN");
        Assert.True(request.Email.ShowError);
        request.Email.Value = "sam@example.com";
        // A registration that is too long fails too, and no payload is emitted for either attempt.
        request.Registration.Value = "KT17 LMNOPQ";
        request.FetchANewQuoteCommand.Execute();
        Assert.True(request.Registration.ShowError);
        Assert.Empty(payloads);
        // A lower-case registration passed as the command parameter is accepted and is normalized
        // the same way as the email's partner fields, to "KT17LMN".
        request.FetchANewQuoteCommand.Execute("kt17 lmn");

        var payload = payloads.Single();
        Assert.Equal(("sam@example.com", "KT17LMN"), (payload.Email, payload.Registration));
        Assert.Equal(new PollingQuestionParameters(PolicyType.Car, "KT17LMN"), questions.Asked.Single());
        // The factory is indexed by registration, so a second request for the same car would reuse
        // the running operation.
        var factory = new IndexedConcurrentMonitorableFactory<QuickQuoteApiRequest, string, TopThreeCarQuickQuotes>(
            quote => new QuoteRequestMonitorableOperation(quote, fillTestModeForSingleQuote: false), quote => quote.Registration);
        var result = new TopThreeCarQQViewModelFactory().Create(await factory.GetOrCreate(payload).Result);
        Assert.Equal(3, result.Quotes.Count);
        // The three quotes must already be sorted by annual premium, lowest first.
        Assert.Equal(result.Quotes.OrderBy(quote => quote.AnnualPremium), result.Quotes);
        Assert.Equal("KT17LMN", result.Registration);
    }

    private void RegisterQuotes(ContainerBuilder builder, Func<IMonitorable<MotorMultiQuoteResponse>> motor = null)
    {
        // Registers, for one policy type, a factory that fetches quote pages through the given BFF
        // call and a cache of activity pages that lasts one hour.
        void Pages<TPage, TResponse, TActivity>(Func<IMobileBFFService, TPage, IObservable<Api.SDK.Common.ApiResponse<TResponse, Api.SDK.Common.ApiMultiErrorResponse>>> call)
        {
            builder.RegisterInstance(new ConcurrentMonitorableFactory<TPage, TResponse>(page =>
                new MultiQuotesMonitorableOperation<TPage, TResponse>(page, call, authentication, Bff(), analytics))).As<IMonitorableFactory<TPage, TResponse>>();
            builder.RegisterInstance(new TextFileServiceCacheRepository<ActivityPageResult<TActivity>>(files, typeof(TActivity).Name, _ => TimeSpan.FromHours(1)))
                .As<ICacheRepository<ActivityPageResult<TActivity>>>();
        }
        // Motor and home quotes are paged by an integer skip count; the other types take a string
        // cursor.
        Pages<int, MotorMultiQuoteResponse, MotorActivity>((bff, skip) => bff.GetMotorQuotes(skip));
        Pages<int, HomeMultiQuoteResponse, HomeActivity>((bff, skip) => bff.GetHomeQuotes(skip));
        Pages<string, VanMultiQuoteResponse, VanActivity>((bff, after) => bff.GetVanQuotes(after));
        Pages<string, TravelMultiQuoteResponse, TravelActivity>((bff, after) => bff.GetTravelQuotes(after));
        Pages<string, PetMultiQuoteResponse, PetActivity>((bff, after) => bff.GetPetQuotes(after));
        Pages<string, MotorbikeMultiQuoteResponse, MotorbikeActivity>((bff, after) => bff.GetMotorbikeQuotes(after));
        // A given motor operation is registered after the normal one and, being the last
        // registration, replaces it for car quotes.
        if (motor != null)
        {
            builder.RegisterInstance(new ConcurrentMonitorableFactory<int, MotorMultiQuoteResponse>(_ => motor())).As<IMonitorableFactory<int, MotorMultiQuoteResponse>>();
        }
        builder.RegisterType<QuoteCardViewModelFactory>().As<IFactory<QuoteCardViewModel, QuoteCardViewModelParameters>>();
        builder.RegisterInstance(new Device()).As<IFeatureProvider>();
    }

    [Fact]
    public async Task TheQuotesTabLoadsAPageAtATimeAndRefreshesFromTheBackEnd()
    {
        Initialize(builder => RegisterQuotes(builder));
        var quotes = new QuotesHomePageViewModel(PolicyType.Car, FetchType.Remote);
        var car = quotes.CurrentTab;
        quotes.Activate();
        await Eventually.True(() => car.HasLoadedInitialData);
        // The first page holds five car quotes, and each card shows the labels of at most three
        // prices.
        Assert.Equal(5, car.Quotes.Count);
        Assert.True(car.CanGetQuickQuote);
        Assert.All(car.Quotes, card => Assert.Equal(card.Prices.Select(p => p.SecondaryLabel).Take(3), card.Prices.Select(p => p.SecondaryLabel)));

        // Showing more adds the next page, which here brings the total to six.
        car.ShowMoreQuotesCommand.Execute();
        await Eventually.True(() => car.Quotes.Count == 6 && !car.IsLoadingMoreQuotes);
        car.IsRefreshing = true;
        // Refreshing reloads from the back end and goes back to the first page of five.
        car.RefreshCommand.Execute();
        await Eventually.True(() => !car.IsRefreshing);
        Assert.Equal(5, car.Quotes.Count);

        // Tab index 2 is vans, which the assertion shows has one quote and offers no quick quote.
        quotes.SelectedIndex = 2;
        await Eventually.True(() => quotes.CurrentTab.HasLoadedInitialData);
        Assert.Equal((PolicyType.Van, 1, false), (quotes.CurrentTab.PolicyType, quotes.CurrentTab.Quotes.Count, quotes.CurrentTab.CanGetQuickQuote));
    }

    /// <summary>
    /// Its Result fails with InvalidOperationException as soon as it is subscribed, so every car
    /// quote load fails.
    /// </summary>
    private class Failing : IMonitorable<MotorMultiQuoteResponse>
    {
        public IObservable<double> Progress => Observable.Empty<double>();
        public IObservable<string> Message => Observable.Empty<string>();
        public IObservable<MotorMultiQuoteResponse> Result => Observable.Throw<MotorMultiQuoteResponse>(new InvalidOperationException());
    }

    [Fact]
    public async Task AFailedLoadShowsTheInlineErrorOrTheLandingPageOnceTheSignInHasEnded()
    {
        Initialize(builder => RegisterQuotes(builder, () => new Failing()));
        var signals = new List<string>();
        var quotes = new QuotesHomePageViewModel(PolicyType.Car, FetchType.Remote);
        quotes.ShouldShowInlineError.Subscribe(_ => signals.Add("error"));
        quotes.ShouldShowLandingPage.Subscribe(_ => signals.Add("landing"));

        // The first load fails while signed in, so the inline error is shown.
        quotes.Activate();
        // From here on the sign-in check returns null, so the failed refresh after this shows the
        // landing page instead.
        authentication.GetAuthenticationResultDelegate = () => null;
        quotes.CurrentTab.RefreshCommand.Execute();

        await Eventually.True(() => signals.Count == 2);
        // The signals must come in this order: the error from activation first, then the landing
        // page after the refresh.
        Assert.Equal(["error", "landing"], signals);
    }

    [Fact]
    public async Task RunningCostsAreCalculatedAgainForANewMileage()
    {
        Initialize();
        var settings = Settings.Of<IAppConfig>();
        // The mileage picker starts at 8000, and the first calculation uses that value.
        settings.RunningCostsMileagePickerSelectedOption = 8000;
        // Each call makes a new factory indexed by registration, so the researcher gets two
        // separate factories.
        IMonitorableFactory<RunningCostsMonitorableOperationPayload, string, RunningCostsAnnualMileageUpdateResult> Factory() =>
            new IndexedConcurrentMonitorableFactory<RunningCostsMonitorableOperationPayload, string, RunningCostsAnnualMileageUpdateResult>(payload =>
                new RunningCostsAnnualMileageUpdateMonitorableOperation(payload, new RunningCostsMonitorableOperation(payload)), payload => payload.VehicleRegistration);
        var researcher = new RunningCostsVehicleResearcherViewModel(Factory(), Factory(),
            new TextFileServiceRepository<Vehicle>(files, "GarageVehicles", 50, v => v.Registration, false), settings,
            new VehicleViewModelFactory(new MotViewModelFactory()));
        researcher.CreateVehicleViewModel(new Vehicle { Registration = "AB12CDE" });
        var calculations = new List<RunningCostsRetryParameters>();
        researcher.IsRetrying.Subscribe(calculations.Add);

        // Each calculation emits its parameters on IsRetrying; the test awaits the latest one's
        // result before reading the costs.
        researcher.RetryCommand.Execute();
        await calculations.Last().Monitorable.Result;
        var before = researcher.VehicleViewModel.ConvertToModel().RunningCosts;
        // Changing the mileage starts a new calculation without another retry command.
        researcher.CurrentlySelectedAnnualMileage = 16000;
        await calculations.Last().Monitorable.Result;
        var after = researcher.VehicleViewModel.ConvertToModel().RunningCosts;

        // The retry's calculation is marked to show the error page on failure; the one started by
        // the mileage change is not.
        Assert.Equal([true, false], calculations.Select(calculation => calculation.ShouldShowErrorPage));
        Assert.Equal((8000, 16000, 16000), (before.AnnualMileage, after.AnnualMileage, settings.RunningCostsMileagePickerSelectedOption));
        // Doubling the mileage from 8000 to 16000 doubles the fuel cost, within 0.02, while tax
        // stays the same.
        Assert.Equal(2 * before.Fuel.Cost, after.Fuel.Cost, 0.02);
        Assert.Equal(before.Tax.Cost, after.Tax.Cost);
    }

    [Fact]
    public async Task ARewardClaimShowsItsMonthsAndActivatingThisMonthFetchesAndKeepsItsCode()
    {
        var bff = Bff();
        // Activated reward codes are stored per month, so a code fetched once can be read again
        // without fetching.
        var codes = new TextFileServiceMonthlyActivatedCacheRepository<RewardCode>(files, "rewardClaimCodes.json");
        var months = new MonthlyRewardViewModelFactory(codes);
        var claims = new RewardClaimViewModelFactory(months);
        var list = new RewardsListPageViewModel(authentication,
            new ConcurrentMonitorableFactory<Unit, RewardClaimsAndGifts>(_ => new RewardsQuoteStatusAndGiftsMonitorableOperation(bff, authentication, analytics)),
            new TextFileServiceCacheRepository<RewardClaimsAndGifts>(files, "rewardClaimsAndGifts.json", _ => TimeSpan.FromHours(24)),
            new RewardClaimGroupViewModelFactory(claims));
        list.Activate();
        // The list loads in the background; RewardClaimGroups stays null until it has finished.
        await Eventually.True(() => list.RewardClaimGroups != null);

        Assert.Equal(["AB12CDE", "LM09UVW"], list.RewardClaimGroups.Select(group => group.ProductIdentifier));
        var claim = list.RewardClaimGroups.First().RewardClaims.First();
        // The first group has two claims, the first one ordinary and the second a bonus.
        Assert.Equal([false, true], list.RewardClaimGroups.First().RewardClaims.Select(c => c.IsBonus));
        Assert.Equal(MonthlyRewardStatus.ReadyToActivate, claim.CurrentMonthlyRewardStatus);
        var calendar = new RewardsCalendarPageViewModel(claim, authentication, months);
        calendar.Activate();
        var thisMonth = calendar.CalendarDates.Single(month => month.Status == MonthlyRewardStatus.ReadyToActivate);
        // Exactly one month is ready to activate; every month before it is expired and every month
        // after it is upcoming.
        Assert.All(calendar.CalendarDates.TakeWhile(month => month != thisMonth), month => Assert.Equal(MonthlyRewardStatus.Expired, month.Status));
        Assert.All(calendar.CalendarDates.SkipWhile(month => month != thisMonth).Skip(1), month => Assert.Equal(MonthlyRewardStatus.Upcoming, month.Status));

        IMonitorableFactory<ClaimCodeRequest, ClaimCode> Codes() => new ConcurrentMonitorableFactory<ClaimCodeRequest, ClaimCode>(request =>
            new RewardClaimCodeMonitorableOperation(request, bff, authentication, analytics));
        var redemption = new RewardsRedemptionPageViewModel(claim, thisMonth, authentication, Codes(), codes, new RewardCodeViewModelFactory());
        redemption.Activate();
        // Activating fetches a new code for this month and keeps it in the code cache.
        await Eventually.True(() => redemption.RewardCodeViewModel != null);
        Assert.Matches("^[A-Z2-9]{8}$", redemption.RewardCodeViewModel.Code);
        // Months are rebuilt from the cache, and this month now reads as redeemed.
        Assert.Equal(MonthlyRewardStatus.Redeemed, months.Create(claim).Single(month => month.Date == thisMonth.Date).Status);
        // This page has no code factory at all, so the matching code can only have come from the
        // cache.
        var again = new RewardsRedemptionPageViewModel(claim, thisMonth, authentication, null, codes, new RewardCodeViewModelFactory());
        again.Activate();
        Assert.Equal(redemption.RewardCodeViewModel.Code, again.RewardCodeViewModel.Code);

        // A reward that has ended has no code to give.
        var ended = list.RewardClaimGroups.Last().RewardClaims.Single();
        var errors = new List<WebAboutItem>();
        var unavailable = new RewardsRedemptionPageViewModel(ended, thisMonth, authentication, Codes(), codes, new RewardCodeViewModelFactory());
        unavailable.ShouldShowError.Subscribe(errors.Add);
        unavailable.Activate();
        // The ended claim produces one error and no code.
        await Eventually.True(() => errors.Count == 1);
        Assert.True(ended.IsExpired);

        // The BFF failing leaves the list empty, so the page shows its empty view.
        var failing = new RewardsListPageViewModel(authentication,
            new ConcurrentMonitorableFactory<Unit, RewardClaimsAndGifts>(_ => new RewardsQuoteStatusAndGiftsMonitorableOperation(new MobileBFFService("key",
                () => Task.FromResult(fixture.AccessToken), new MobileBFFApi(new HttpClient { BaseAddress = new Uri(fixture.Url + "/none") }, "1.0")), authentication, analytics)),
            new TextFileServiceCacheRepository<RewardClaimsAndGifts>(new MemoryFiles(), "rewardClaimsAndGifts.json", _ => TimeSpan.FromHours(24)),
            new RewardClaimGroupViewModelFactory(claims));
        failing.Activate();
        await Eventually.True(() => failing.RewardClaimGroups != null);
        // The failed load still sets an empty list rather than leaving it null, which is why the
        // wait above ends.
        Assert.Empty(failing.RewardClaimGroups);
    }
}
