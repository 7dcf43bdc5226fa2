/*
 * Exercises the monitorable operations and their factories against the HTTP servers of
 * StandInServersFixture, with no UI. The constructor rebuilds the app's container with a
 * LocalEndpointProvider at the fixture's URL, and the quick quote, indicative price and running
 * costs operations resolve their services from it. The vehicle details and user profile operations
 * are instead handed a MobileBFFService built by Bff. Each test awaits an operation's Result and
 * checks its value, its progress, its timing or the exception it fails with.
 */
using System.Diagnostics;
using System.Reactive;
using System.Reactive.Linq;
using Autofac;
using ZenvaRen.Api.SDK.IndicativePrice;
using ZenvaRen.Api.SDK.MobileBFF;
using ZenvaRen.Api.SDK.QuickQuote;
using ZenvaRen.Core;
using ZenvaRen.Core.Authentication;
using ZenvaRen.Core.Config;
using ZenvaRen.Core.Errors;
using ZenvaRen.Core.Factories;
using ZenvaRen.Core.Models.QuickQuote.CarQuickQuote;
using ZenvaRen.Core.Monitorable;
using Xunit;

namespace ZenvaRen.Tests;

/// <summary>Shares Container.Current with the other tests that set it, so they run one at a time.</summary>
[Collection("Container.Current")]
public class MonitorableTests : IClassFixture<StandInServersFixture>
{
    private readonly StandInServersFixture fixture;

    /// <summary>
    /// xUnit makes a new instance for each test, so Container.Current is rebuilt before every test
    /// while the servers are shared by the whole class.
    /// </summary>
    public MonitorableTests(StandInServersFixture fixture)
    {
        this.fixture = fixture;
        // The quick quote, indicative price and running costs operations take their services from the container.
        new App().Initialize(builder => builder.RegisterInstance(new LocalEndpointProvider(new Uri(fixture.Url + "/"))).AsImplementedInterfaces());
    }

    /// <summary>
    /// The token factory returns the given token on every call; the tests pass either null or a
    /// token the servers refuse.
    /// </summary>
    private MobileBFFService Bff(string token) => new("key", () => Task.FromResult(token),
        new MobileBFFApi(new HttpClient { BaseAddress = new Uri(fixture.Url + "/mobile") }, "1.0"));

    [Fact]
    public async Task CarQuickQuotePollsPastProcessingToTheCheapestQuotes()
    {
        // Operations are keyed by the payload's registration.
        var factory = new IndexedConcurrentMonitorableFactory<QuickQuoteApiRequest, string, TopThreeCarQuickQuotes>(
            payload => new QuoteRequestMonitorableOperation(payload, fillTestModeForSingleQuote: false), payload => payload.Registration);
        var operation = factory.GetOrCreate(new QuickQuoteApiRequest { Email = "sam@example.com", Registration = "KT17LMN" });
        var progress = new List<double>();
        operation.Progress.Subscribe(progress.Add);

        var quotes = await operation.Result;

        // Only progress values strictly between 0 and 1 are counted, and there must be exactly two
        // of them.
        Assert.Equal(2, progress.Count(step => step is > 0 and < 1));
        // The first isolated quote must carry the lowest annual premium of all the quotes
        // returned.
        Assert.Equal(quotes.QuickQuotes.Min(quote => quote.AnnualPremium), quotes.FirstIsolatedQuickQuote.AnnualPremium);
        Assert.True(quotes.ResponseReceivedTime > quotes.RequestStartTime);
    }

    [Fact]
    public async Task RunningCostsWaitTheRetryAfterBeforeEachPollAndComplete()
    {
        var watch = Stopwatch.StartNew();

        var costs = await new RunningCostsMonitorableOperation(
            new RunningCostsMonitorableOperationPayload { VehicleRegistration = "AB12CDE", AnnualMileage = 10000 }).Result;

        // Retry-After is 1 s, and the first poll finds the calculation still running.
        Assert.InRange(watch.Elapsed, TimeSpan.FromSeconds(1.9), TimeSpan.FromSeconds(10));
        Assert.True(costs.Fuel.Cost > 0);
        Assert.Equal(10000, costs.AnnualMileage);
    }

    [Fact]
    public async Task RequestsForTheSamePayloadShareOneOperationUntilItEnds()
    {
        var factory = new ConcurrentMonitorableFactory<string, Core.Models.Vehicle>(
            registration => new VehicleDetailsMonitorableOperation(registration, Bff(null)));

        var first = factory.GetOrCreate("AB12CDE");
        // While the first lookup is still running, the same registration yields the same instance
        // and another registration yields a new one.
        Assert.Same(first, factory.GetOrCreate("AB12CDE"));
        Assert.NotSame(first, factory.GetOrCreate("KT17LMN"));

        Assert.Equal("AB12CDE", (await first.Result).Registration);
        // Once Result has completed, the factory no longer hands out that operation, so the same
        // registration starts a fresh one.
        Assert.NotSame(first, factory.GetOrCreate("AB12CDE"));
    }

    [Fact]
    public async Task AnUnknownRegistrationFailsTheVehicleLookup()
    {
        var operation = new VehicleDetailsMonitorableOperation("NOPLATE", Bff(null));

        // The lookup for this registration fails, and the failure surfaces as
        // VehicleRegistrationException<string> when Result is awaited.
        await Assert.ThrowsAsync<VehicleRegistrationException<string>>(async () => await operation.Result);
    }

    [Fact]
    public async Task AnIndicativePriceNeedingMoreDetailsFailsWithItsRequestForAnEmptyQuote()
    {
        var request = new IndicativePriceApiRequest { VehicleRegistrationNumber = "AB12CDE", Age = 18, AnnualMileage = 8000, Postcode = "LS1 4AP" };
        var operation = new IndicativePriceMonitorableOperation(request);
        // This operation is started explicitly before its result is awaited, unlike the others
        // here, whose Result is awaited straight after construction.
        operation.Start();

        var failure = await Assert.ThrowsAsync<MonitorableException<IndicativePriceApiRequest>>(async () => await operation.Result.Result);

        // The exception can turn itself into an empty quote result that is flagged as an error and
        // holds the request that failed.
        Assert.True(failure.GenerateEmptyQuoteResult() is { HasError: true } quote && quote.Request == request);
    }

    [Fact]
    public async Task ARefusedTokenClearsTheSignInAndFailsTheOperation()
    {
        var analytics = new RecordingAnalytics();
        // The tracking layer tells analytics "nobody" when the sign-in is cleared.
        var authentication = new UserProfileTrackingAuthenticationService(new TokenlessAuthentication(), analytics);

        // The servers refuse this token, so the lookup fails and the sign-in is cleared.
        var operation = new UserProfileLookupMonitorableOperation(Bff("not-issued-here"), authentication, analytics);

        await Assert.ThrowsAsync<MonitorableException<Unit>>(async () => await operation.Result);
        // Exactly one user id reaches analytics, and it is null: the one reported when the sign-in
        // is cleared.
        Assert.Equal(new string[] { null }, analytics.UserIds);
    }
}
