// Stand-in for the app's REST back ends: motor and home quick quote (start, then poll), indicative
// price, vehicle value, running costs (start, then poll), car finance, the Braze JWT provider and the
// Santa competition form. Every answer is computed from the request and the in-memory users.
using System.Globalization;
using System.Text.Json.Nodes;

namespace ZenvaRen.Servers;

internal static class Rest
{
    private record QuickQuoteRequest(string EmailAddress, string VehicleRegistrationNumber);
    private record HomeQuickQuoteRequest(string EmailAddress, int CoverType);
    private record IndicativePriceRequest(string VehicleRegistrationNumber, int Age, int Mileage, int YearsNoClaimsBonus, bool NcbCurrentlyProtected, string Postcode);
    private record CarFinanceRequest(int CarValue, int Term, int Deposit, double APR, int Type, int Fv);
    private record SantaRequest(string AppID, string Email, string Date);

    private static readonly string[] KeyedPaths = ["/qq/", "/homequickquote/", "/vehicle/", "/carownershipcost/", "/carfinance/"];

    private static IResult Error(int status, string error, string message, string code = null) =>
        Results.Json(new { Error = error, Message = message, Code = code }, statusCode: status);

    private static IResult Errors(int status, string error, string message, string code = null) =>
        Results.Json(new { Errors = new[] { new { Error = error, Message = message, Code = code } } }, statusCode: status);

    private static IResult NoVehicle(string registration) => Error(400, "Vehicle Lookup Error", $"No vehicle was found for registration '{registration}'.", "2");

    private static double Round(double value) => Math.Round(value, 2);

    /// <summary>Registers a long-running job at path and answers 202 with its absolute Location.</summary>
    private static IResult Start(State state, HttpRequest request, string path, Job job, Func<string, object> body)
    {
        state.Jobs[path] = job;
        var location = Oidc.Base(request) + path;
        return Results.Accepted(location, body(location));
    }

    private static IResult Status(State state, HttpRequest request, IResult pending, IResult unknown) =>
        !state.Jobs.TryGetValue(request.Path, out var job) ? unknown : job.Poll() is { } result ? Results.Json(result) : pending;

    public static void Map(WebApplication app, State state)
    {
        // As the API gateway does: keyed routes need their subscription key header.
        app.Use(async (context, next) =>
        {
            var path = context.Request.Path.Value ?? "";
            var header = path.StartsWith("/mobile", StringComparison.OrdinalIgnoreCase) ? "Con-Subscription-Key"
                : KeyedPaths.Any(p => path.StartsWith(p, StringComparison.OrdinalIgnoreCase)) ? "Ocp-Apim-Subscription-Key" : null;
            // Any non-empty key value passes this check, whereas Azure API Management, whose
            // Ocp-Apim-Subscription-Key header is checked here, also answers 401 when a key is
            // present but is not a valid subscription key.
            if (header != null && string.IsNullOrEmpty(context.Request.Headers[header]))
            {
                await Error(401, "Unauthorized", $"Access denied: the {header} header is missing.", "401").ExecuteAsync(context);
                return;
            }
            await next();
        });

        app.MapPost("/qq/v3/api/QuickQuote", (QuickQuoteRequest body, HttpRequest request) =>
        {
            if (!Calc.IsEmail(body.EmailAddress)) return Error(400, "Validation Error", "Enter a valid email address.");
            var vehicle = Calc.Vehicle(body.VehicleRegistrationNumber);
            if (vehicle == null) return NoVehicle(body.VehicleRegistrationNumber);
            var user = state.UserByEmail(body.EmailAddress);
            if (user == null) return Error(404, "Quote Lookup Error", "No previous quote was found for this email address.");
            // The quote reuses the user's last motor quote, on this vehicle when there is one.
            var previous = user.Of("motor").OrderByDescending(a => (string)a.Seed["reg"] == vehicle.Reg).FirstOrDefault();
            var activity = new Activity("motor", user, new JsonObject { ["reg"] = vehicle.Reg, ["miles"] = (int?)previous?.Seed["miles"] ?? 8000 }, DateTime.UtcNow, quick: true);
            var results = activity.Prices().Select(p =>
            {
                var deposit = Round(p.Premium * 0.1);
                var monthly = Round(Calc.Payment(Calc.MonthlyRate(21.9), 10, p.Premium - deposit));
                var h = Calc.Hash(vehicle.Reg + p.BrandId);
                string Cover(int bit) => (h >> bit & 1) == 0 ? "Included" : "Optional";
                return new
                {
                    BrandName = p.BrandName, BrandId = p.BrandId, AnnualPremium = p.Premium, InceptionLimit = DateTime.UtcNow.Date.AddDays(30),
                    Installments = new { Deposit = deposit, MonthlyPremium = monthly, NumberOfPayments = 10, TotalRepayable = Round(deposit + 10 * monthly) },
                    TotalExcees = 250 + 50 * (int)(h % 6), LegalCover = Cover(3), BreakdownCover = Cover(4), CourtesyCar = Cover(5), WindscreenCover = Cover(6),
                    DefactoStarRating = 2 + (int)(h % 4),
                };
            }).ToArray();
            var id = Guid.NewGuid().ToString("N");
            var result = new { OrchestrationInstanceId = id, ActivityID = activity.Id, VehicleMake = vehicle.Make, VehicleModel = vehicle.Model, CheapestAnnualResult = results[0], Results = results };
            return Start(state, request, $"/qq/v3/api/status/{id}", new Job(result, () => user.Add(activity)), location => new { id, statusQueryGetUri = location });
        });
        app.MapGet("/qq/v3/api/status/{id}", (HttpRequest request) => Status(state, request,
            Results.Json("Your submission is being processed"), Error(404, "Quote Lookup Error", "No quick quote has that instance id.")));

        app.MapPost("/homequickquote/v1/SubmitQuickQuote", (HomeQuickQuoteRequest body, HttpRequest request) =>
        {
            if (!Calc.IsEmail(body.EmailAddress)) return Error(400, "Validation Error", "Enter a valid email address.");
            if (body.CoverType is < 1 or > 3) return Error(400, "Validation Error", "CoverType must be 1 (buildings), 2 (contents) or 3 (both).");
            // A home quick quote re-prices the user's last home quote with the cover asked for.
            var previous = state.UserByEmail(body.EmailAddress)?.Of("home").FirstOrDefault();
            if (previous == null) return Error(404, "Quote Lookup Error", "No previous home quote was found for this email address.");
            var seed = previous.Seed.DeepClone().AsObject();
            seed["cover"] = body.CoverType;
            var activity = new Activity("home", previous.User, seed, DateTime.UtcNow, quick: true);
            var id = Guid.NewGuid().ToString("N");
            var result = new
            {
                OrchestrationInstanceId = id, CustomerActivityGuid = activity.Id,
                Results = activity.Prices().Select(p => new { p.BrandName, p.BrandId, AnnualPremium = p.Premium, InceptionLimit = DateTime.UtcNow.Date.AddDays(30) }),
            };
            return Start(state, request, $"/homequickquote/v1/status/{id}", new Job(result, () => previous.User.Add(activity)), location => new { checkStatusUrl = location });
        });
        app.MapGet("/homequickquote/v1/status/{id}", (HttpRequest request) => Status(state, request,
            Results.StatusCode(202), Error(404, "Quote Lookup Error", "No home quick quote has that instance id.")));

        app.MapPost("/qq/v2/api/IndicativePrice", (IndicativePriceRequest body) =>
        {
            var vehicle = Calc.Vehicle(body.VehicleRegistrationNumber);
            if (vehicle == null) return NoVehicle(body.VehicleRegistrationNumber);
            var postcode = Calc.Postcode(body.Postcode);
            if (postcode == null) return Error(400, "Postcode Lookup Error", $"'{body.Postcode}' is not a UK postcode.");
            if (body.Age is < 17 or > 99 || body.Mileage is <= 0 or > 100000 || body.YearsNoClaimsBonus < 0 || body.YearsNoClaimsBonus > body.Age - 17)
            {
                return Error(400, "Validation Error", "Age must be 17 to 99, mileage 1 to 100,000 and no-claims years at most the years since 17.");
            }
            // Drivers under 21 and cars worth over £60,000 need a full quote.
            if (body.Age < 21 || vehicle.Value > 60000) return Error(422, "Indicative Price Error", "More details are needed to price this driver and vehicle.");
            var ageFactor = body.Age < 25 ? 1.8 - (body.Age - 21) * 0.15 : body.Age > 70 ? 1.25 : 1.0;
            var premium = Calc.MotorBase(vehicle, body.Mileage) * ageFactor * (1 - Math.Min(body.YearsNoClaimsBonus, 9) * 0.06)
                * (body.NcbCurrentlyProtected ? 1.1 : 1) * (0.85 + 0.3 * Calc.Fraction(postcode.Split(' ')[0]));
            return Results.Json(new
            {
                MinimumPremium = Round(premium * 0.85), MaximumPremium = Round(premium * 1.2),
                ConfidenceLevel = 1 + Math.Min(body.YearsNoClaimsBonus, 5) * 3 / 5 + (body.Age >= 25 ? 1 : 0), // 1 (low) to 5 (high)
            });
        });

        app.MapGet("/vehicle/v1/vehiclevalue/{registration}", (string registration) =>
            Calc.Vehicle(registration) is { } vehicle ? Results.Json(new { VehicleValue = vehicle.Value }) : NoVehicle(registration));

        app.MapGet("/carownershipcost/calculate/{registration}", (string registration, int? milesPerYear, HttpRequest request) =>
        {
            var v = Calc.Vehicle(registration);
            if (v == null) return Errors(400, "INVALID_REF", $"No vehicle was found for registration '{registration}'.", "2");
            if (milesPerYear is not (> 0 and <= 100000)) return Errors(400, "Validation Error", "MilesPerYear must be 1 to 100,000.");
            var miles = milesPerYear.Value / 12.0;
            var fuel = v.Fuel == "Electric" ? miles * 0.3 * 0.28
                : miles / ((v.Fuel == "Diesel" ? 58 : v.Fuel == "Hybrid" ? 62 : 48) - (v.EngineCc - 1000) / 100.0) * 4.546 * (v.Fuel == "Diesel" ? 1.48 : 1.40);
            var financed = Math.Round(v.Value * 0.9);
            var costs = new
            {
                DropinValue = Round(v.Value * 0.15 / 12), EstimatedFinanceAmount = financed, FinanceCost = Round(Calc.Payment(Calc.MonthlyRate(9.9), 48, financed)),
                FuelCost = Round(fuel), MOTCost = Round(v.Age >= 3 ? 54.85 / 12 : 0), ServiceCost = Round((150 + v.EngineCc * 0.08 + (v.NewPrice > 35000 ? 120 : 0)) / 12),
                Tax = Round((v.Co2 == 0 ? 0 : v.Co2 <= 100 ? 20 : v.Co2 <= 150 ? 195 : 410) / 12.0),
            };
            request.HttpContext.Response.Headers.RetryAfter = "1";
            return Start(state, request, $"/carownershipcost/{Guid.NewGuid():N}", new Job(new { Success = true, MonthlyRunningCost = costs }), _ => null);
        });
        app.MapGet("/carownershipcost/{id}", (HttpRequest request) => Status(state, request,
            Results.StatusCode(202), Errors(404, "PROCESSING_ERROR", "No running-cost calculation has that id.")));

        app.MapPost("/carfinance/getmonthlyrepayment", (CarFinanceRequest body) =>
        {
            var borrowed = body.CarValue - body.Deposit;
            var problem = body.CarValue <= 0 ? "The car value must be more than zero."
                : body.Deposit < 0 || borrowed <= 0 ? "The deposit must be less than the car value."
                : body.Term <= 0 ? "The term must be at least one month."
                : body.APR < 0 ? "The APR cannot be negative."
                : body.Fv < 0 || body.Fv >= borrowed ? "The final payment must be less than the amount borrowed."
                : body.Type is not (0 or 1) ? "Type must be 0 (payments in arrears) or 1 (in advance)." : null;
            double monthly = 0, total = 0;
            if (problem == null)
            {
                monthly = Round(Calc.Payment(Calc.MonthlyRate(body.APR), body.Term, borrowed, body.Fv, body.Type));
                total = Round(monthly * body.Term + body.Fv);
            }
            return Results.Json(new
            {
                MonthlyTotalRepayment = monthly, MonthlyWithoutInterest = problem == null ? Round((double)(borrowed - body.Fv) / body.Term) : 0,
                TotalAmountRepayment = total, TotalInterest = problem == null ? Round(total - borrowed) : 0,
                body.CarValue, body.Term, body.Deposit, body.APR, body.Type, body.Fv, ERROR = problem,
            });
        });

        app.MapGet("/api/jwtprovider/brazejwt", (HttpRequest request) =>
        {
            if (state.Bearer(request) is not { } grant) return Error(401, "Unauthorized", "A bearer token from the sign-in server is required.");
            var now = DateTimeOffset.UtcNow;
            return Results.Json(new { token = state.Jwt(new { sub = grant.User.Sub, aud = "braze", iss = Oidc.Base(request), iat = now.ToUnixTimeSeconds(), exp = now.AddHours(1).ToUnixTimeSeconds() }) });
        });

        app.MapPost("/findsanta", (SantaRequest body) =>
        {
            if (string.IsNullOrWhiteSpace(body.AppID) || !Calc.IsEmail(body.Email)
                || !DateTime.TryParseExact(body.Date, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
            {
                return Error(400, "Validation Error", "AppID, a valid Email and a Date (yyyy-MM-dd) are required.");
            }
            // One entry per email address a day.
            return state.SantaEntries.TryAdd($"{body.Email.Trim().ToLowerInvariant()}|{date:yyyy-MM-dd}", true)
                ? Results.Ok() : Error(409, "Validation Error", "This email address has already entered today.");
        });
    }
}
