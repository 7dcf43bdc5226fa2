/*
 * Runs the SDK clients end to end against the servers StandIn starts in-process. The class fixture
 * starts them once on a loopback port the operating system picks. It then signs a seeded user in
 * through an OIDC login whose browser step is a plain form post, and keeps the access token that
 * all tests in the class share. Tests call the quote, price, finance, competition and BFF
 * endpoints and check both the payloads returned and the error kinds failures are classified into.
 * The asynchronous quote and running-cost jobs are driven through Poll.
 */
using System.Reactive.Linq;
using IdentityModel.OidcClient;
using IdentityModel.OidcClient.Browser;
using Microsoft.AspNetCore.Builder;
using ZenvaRen.Api.SDK;
using ZenvaRen.Api.SDK.Braze;
using ZenvaRen.Api.SDK.CarFinance;
using ZenvaRen.Api.SDK.Common;
using ZenvaRen.Api.SDK.IndicativePrice;
using ZenvaRen.Api.SDK.MobileBFF;
using ZenvaRen.Api.SDK.MobileBFF.Quotes;
using ZenvaRen.Api.SDK.QuickQuote;
using ZenvaRen.Api.SDK.RunningCosts;
using ZenvaRen.Api.SDK.SantaCompetition;
using ZenvaRen.Servers;
using Xunit;

namespace ZenvaRen.Tests;

/// <summary>The stand-in servers on a free loopback port, with a seeded user signed in through OIDC.</summary>
public sealed class StandInServersFixture : IAsyncLifetime
{
    public WebApplication App { get; private set; }
    public string Url { get; private set; }
    public string AccessToken { get; private set; }

    public async Task InitializeAsync()
    {
        // Port 0 lets the OS pick a free port; App.Urls then holds the address actually bound, and
        // Single requires there to be exactly one.
        App = await StandIn.StartAsync("http://127.0.0.1:0");
        Url = App.Urls.Single();
        // Authority is the started server itself, so OidcClient reads its discovery document and
        // endpoints from there. FormBrowser answers the browser step without any interaction.
        var login = await new OidcClient(new OidcClientOptions
        {
            Authority = Url, ClientId = "tests", Scope = "openid profile email offline_access", RedirectUri = "zenvaren.tests://auth",
            Browser = new FormBrowser("alex@example.com", "test"),
        }).LoginAsync(new LoginRequest());
        // Throwing here fails the fixture, and with it every test in the class, instead of letting
        // tests run with a null token.
        AccessToken = login.AccessToken ?? throw new InvalidOperationException(login.Error);
    }

    public Task DisposeAsync() => App.DisposeAsync().AsTask();

    /// <summary>Plays the browser: posts the sign-in form and hands back where it redirects.</summary>
    private sealed class FormBrowser(string email, string password) : IBrowser
    {
        public async Task<BrowserResult> InvokeAsync(BrowserOptions options, CancellationToken cancellationToken = default)
        {
            // Redirects are turned off so the sign-in reply's redirect is not followed; its
            // Location header is the callback URL the OIDC client needs to finish the login.
            using var http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
            var form = new FormUrlEncodedContent(new Dictionary<string, string> { ["username"] = email, ["password"] = password });
            var reply = await http.PostAsync(options.StartUrl, form, cancellationToken);
            // Success is reported whatever the reply was; when there was no redirect, Response is
            // null and judging the outcome is left to the login result checked in InitializeAsync.
            return new BrowserResult { ResultType = BrowserResultType.Success, Response = reply.Headers.Location?.OriginalString };
        }
    }
}

public class StandInServerTests(StandInServersFixture fixture) : IClassFixture<StandInServersFixture>
{
    private Uri Root => new(fixture.Url + "/");

    /// <summary>A BFF client; with no token, asking for one fails, as when nobody is signed in.</summary>
    private MobileBFFService Bff(string token) => new("key", () => token == null ? throw new InvalidOperationException("not signed in") : Task.FromResult(token),
        new MobileBFFApi(new HttpClient { BaseAddress = new Uri(fixture.Url + "/mobile") }, "1.0"));

    private QuickQuoteApiService QuickQuote() => new("key", new RestServiceFactory<IQuickQuoteApi>(Root), new RestServiceFactory<IHomeQuickQuoteApi>(Root));

    /// <summary>Polls until a result comes back; also returns how many polls found the job still running.</summary>
    private static async Task<(int Pending, T Result)> Poll<T, TError>(Func<IObservable<ApiResponse<T, TError>>> poll)
    {
        // Polls at most five times with no delay between polls. A reply with a null Response
        // counts as pending, any Error fails the test at once, and five pending replies end in
        // TimeoutException. For example, a result on the second poll returns (1, result).
        for (var pending = 0; pending < 5; pending++)
        {
            var reply = await poll();
            Assert.Null(reply.Error);
            if (reply.Response != null) return (pending, reply.Response);
        }
        throw new TimeoutException();
    }

    [Fact]
    public async Task MotorQuickQuoteStartsThenPollsPastProcessingToResults()
    {
        var service = QuickQuote();
        var start = await service.GetQuote(new QuickQuoteApiRequest { Email = "sam@example.com", Registration = "KT17 LMN" });

        var (pending, quote) = await Poll(() => service.GetQuoteRequestStatus(start.Response.InstanceId));

        // Exactly one poll is expected to find the job still processing before the results appear.
        Assert.Equal(1, pending);
        Assert.Equal(start.Response.InstanceId, quote.InstanceId);
        // CheapestAnnualResult must carry the lowest annual premium among all results.
        Assert.Equal(quote.Results.Min(r => r.AnnualPremium), quote.CheapestAnnualResult.AnnualPremium);
        // An email with no account is expected to come back as an account-email error rather than
        // as a quote.
        Assert.True((await service.GetQuote(new QuickQuoteApiRequest { Email = "nobody@example.com", Registration = "KT17LMN" })).Error.IsAccountEmailError());
    }

    [Fact]
    public async Task HomeQuickQuotePollsPastAcceptedToResults()
    {
        var service = QuickQuote();
        var start = await service.GetHomeQuote(new HomeQuickQuoteApiRequest { Email = "sam@example.com", CoverType = 3 });

        var (pending, quote) = await Poll(() => service.GetHomeQuoteRequestStatus(start.Response.InstanceId));

        // The start reply's message is expected to end with the status path for this instance.
        Assert.EndsWith("/homequickquote/v1/status/" + start.Response.InstanceId, start.Response.Message);
        Assert.Equal(1, pending);
        Assert.Equal(start.Response.InstanceId, quote.InstanceId);
        Assert.NotEmpty(quote.Results);
    }

    [Fact]
    public async Task IndicativePriceIsARangeAndAYoungDriverNeedsMoreDetails()
    {
        var service = QuickQuote();
        var request = new IndicativePriceApiRequest { VehicleRegistrationNumber = "AB12CDE", Age = 40, AnnualMileage = 8000, YearsNoClaimsBonus = 5, Postcode = "LS1 4AP" };

        var price = (await service.GetIndicativePrice(request)).Response;

        // The range 1 to MaximumPremium - 1 requires a minimum of at least 1 that is strictly
        // below the maximum.
        Assert.InRange(price.MinimumPremium, 1, price.MaximumPremium - 1);
        // with copies the request record, changing only the age and the no-claims years; that
        // young driver is expected to get a more-details-required error instead of a price.
        Assert.True((await service.GetIndicativePrice(request with { Age = 18, YearsNoClaimsBonus = 0 })).Error.IsMoreDetailsRequiredError());
    }

    [Fact]
    public async Task VehicleValueComesBackAndAMalformedRegistrationIsAVehicleLookupError()
    {
        var service = QuickQuote();

        Assert.True((await service.GetVehicleValue("AB12CDE")).Response.VehicleValue > 0);
        // The malformed registration is expected to be classed as a registration error, not a
        // failed lookup of some other kind.
        Assert.True((await service.GetVehicleValue("NOPLATE")).Error.IsRegistrationError());
    }

    [Fact]
    public async Task RunningCostsStartWithRetryAfterThenPollToMonthlyCosts()
    {
        var service = new RunningCostsApiService("key", new RestServiceFactory<IRunningCostsApi>(Root));
        var start = await service.GetRunningCosts(new RunningCostsApiRequest { Registration = "AB12CDE", AnnualMileage = 10000 });

        var (pending, result) = await Poll(() => service.GetRunningCostsRequestStatus(start.Response.InstanceId));

        // The start reply's RetryAfter is checked but not honoured, since Poll queries again
        // immediately.
        Assert.Equal(1, start.Response.RetryAfter);
        Assert.Equal(1, pending);
        Assert.True(result.RunningCostApiResultValue.Fuel > 0);
        Assert.True((await service.GetRunningCosts(new RunningCostsApiRequest { Registration = "NOPLATE", AnnualMileage = 10000 })).Error.IsRegistrationError());
    }

    [Fact]
    public async Task CarFinanceQuoteComesBackForTheTermsAsked()
    {
        var service = new CarFinanceApiService("key", new RestServiceFactory<ICarFinanceApi>(Root));

        var quote = (await service.GetCarFinanceQuote(new CarFinanceApiRequest { CarValue = 20000, Deposit = 2000, Term = 48, Apr = 9.9, FutureValue = 5000 })).Response;

        Assert.Null(quote.ErrorMessage);
        Assert.Equal(48, quote.Term);
        Assert.True(quote.MonthlyTotalRepayment > quote.MonthlyWithoutInterest);
    }

    [Fact]
    public async Task BrazeTokenNeedsABearerTheSignInServerIssued()
    {
        BrazeAuthService Braze(string token) => new(() => Task.FromResult(token), new RestServiceFactory<IBrazeAuthApi>(Root));

        // A JWT has three dot-separated parts, so a split into three shows that a signed token
        // came back for a bearer the sign-in server issued.
        Assert.Equal(3, (await Braze(fixture.AccessToken).GetAuthToken()).Response.Token.Split('.').Length);
        Assert.Equal("Unauthorized", (await Braze("forged").GetAuthToken()).Error.Error);
    }

    [Fact]
    public async Task SantaFormIsAcceptedAndAnInvalidEmailIsAValidationError()
    {
        var service = new SantaCompetitionService(new RestServiceFactory<ISantaCompetitionApi>(Root));

        Assert.Null((await service.PostSantaCompetitionForm(new SantaCompetitionRequest { AppID = "app", Email = "alex@example.com", Date = DateTime.Today })).Error);
        Assert.True((await service.PostSantaCompetitionForm(new SantaCompetitionRequest { AppID = "app", Email = "not-an-email", Date = DateTime.Today })).Error.IsValidationError());
    }

    [Fact]
    public async Task BffQuotePagesAndOneQuoteById()
    {
        var bff = Bff(fixture.AccessToken);

        var motor = (await bff.GetMotorQuotes(0)).Response.PageResult;
        var single = (await bff.GetMotorQuoteById(motor.Activities[0].ActivityId)).Response.Activity;
        var pets = (await bff.GetPetQuotes("")).Response.PageResult;

        // Six results exist but the first page carries five, so the listing is paged.
        Assert.Equal(6, motor.TotalResults);
        Assert.Equal(5, motor.Activities.Length);
        Assert.Equal(motor.Activities[0].VehicleReg, single.VehicleReg);
        Assert.Equal(new[] { "Rex", "Tom" }, pets.Activities.Single().Pets.Select(p => p.Name));
    }

    [Fact]
    public async Task RecentQuotesLeaveOutProductsFlaggedForUpdate()
    {
        // Only Van is flagged as needing updates, so the van response is expected to be left out
        // while the motor and motorbike responses still arrive.
        var recent = (await Bff(fixture.AccessToken).GetRecentVehicleQuotes(0, new QuotesNeedsUpdates { Van = true })).Response;

        Assert.Equal(6, recent.MotorMultiQuoteResponse.TotalResults);
        Assert.NotEmpty(recent.MotorbikeMultiQuoteResponse.Activities);
        Assert.Null(recent.VanMultiQuoteResponse);
    }

    [Fact]
    public async Task AddressLookupFindsThePostcodeAndAnInvalidOneIsPropertyNotFound()
    {
        var bff = Bff(fixture.AccessToken);

        // The postcode is sent lower-case and without a space; every address is expected to carry
        // it in its formatted, spaced form.
        Assert.All((await bff.GetAddressesByPostcode("ls14ap")).Response.AddressLookup, a => Assert.Equal("LS1 4AP", a.Postcode));
        Assert.True((await bff.GetAddressesByPostcode("nowhere")).Error.IsAddressLookupPropertyNotFoundError());
    }

    [Fact]
    public async Task UserProfileIsTheSignedInUserAndAForeignTokenIsAnAuthenticationError()
    {
        Assert.Equal("alex@example.com", (await Bff(fixture.AccessToken).GetUserProfile()).Response.Me.Email);
        // A token the sign-in server did not issue must map to an authentication error, not to an
        // empty profile.
        Assert.True((await Bff("not-issued-here").GetUserProfile()).Error.IsAuthenticationError());
    }

    [Fact]
    public async Task VehicleTaxAndMotNeedNoSignIn()
    {
        // With a null token the client's token provider throws, so a successful call shows these
        // endpoints never ask for a token.
        var bff = Bff(null);

        var vehicle = (await bff.GetVehicleTaxAndMotInformation("AB12 CDE")).Response;

        Assert.Equal("AB12CDE", vehicle.VehicleTax.RegistrationNumber);
        Assert.NotEmpty(vehicle.VehicleMot.MotTests);
        Assert.True((await bff.GetVehicleTaxAndMotInformation("NOPLATE")).Error.IsRegistrationError());
    }

    [Fact]
    public async Task RewardsListClaimsAndAClaimGetsTodaysCode()
    {
        var bff = Bff(fixture.AccessToken);
        // First throws if no claim is Active, so the seeded account must hold at least one.
        var claim = (await bff.GetAccountStatusRewardsAndGifts()).Response.Account.Claims.First(c => c.Status == "Active");

        var code = (await bff.GetClaimCode(claim.Id, DateTime.Today)).Response.ClaimCode;

        Assert.NotNull(claim.Bonus);
        Assert.Equal(claim.Name, code.Name);
        Assert.NotNull(code.GetNullableCodeValue().Value);
    }
}
