// Stand-in for the MobileBFF GraphQL back end (POST /mobile). It recognises each operation the app
// sends by its root fields and their arguments (no full GraphQL parser) and answers from the signed-in
// user's in-memory quotes and rewards: offset and cursor paging with totals, single quotes, recent
// quotes, address lookup, the user profile, vehicle tax and MOT (no sign-in needed), gifts, claims,
// claim codes and links. A missing or foreign bearer token gets HTTP 401.
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace ZenvaRen.Servers;

/// <summary>
/// Resolves each root field to a whole object and returns every property it has, whatever the
/// query's selection set asks for, unlike a GraphQL server, which returns only the selected fields.
/// </summary>
internal static class MobileBff
{
    private const int PageSize = 5;

    private record GraphQLRequest(string Query, JsonObject Variables);

    private sealed class GraphQLError(string message, string code) : Exception(message)
    {
        public string Code => code;
    }

    public static void Map(WebApplication app, State state) =>
        app.MapPost("/mobile", (GraphQLRequest body, HttpRequest request) => Answer(state, request, body));

    private static readonly Regex FieldPattern = new(@"\G(\w+)\s*(?:\(([^)]*)\))?"), ArgumentPattern = new(@"(\w+)\s*:\s*(\$\w+|""[^""]*""|[-\w.]+)");

    /// <summary>The operation's root fields with their arguments, variables filled in.</summary>
    private static List<(string Name, Dictionary<string, string> Args)> RootFields(string query, JsonObject variables)
    {
        var fields = new List<(string, Dictionary<string, string>)>();
        var depth = 0;
        // Reading stops where the first operation closes, so in a document with several operations
        // only the first runs and any operationName in the request body is ignored, unlike
        // GraphQL, where operationName chooses the operation to run.
        for (var i = 0; i < query.Length; i++)
        {
            var c = query[i];
            if (c == '{') depth++;
            else if (c == '}' && --depth == 0) break; // the operation ends; only fragments follow
            else if (depth == 1 && (char.IsLetter(c) || c == '_'))
            {
                var field = FieldPattern.Match(query, i);
                fields.Add((field.Groups[1].Value, ArgumentPattern.Matches(field.Groups[2].Value).ToDictionary(a => a.Groups[1].Value, a =>
                {
                    var value = a.Groups[2].Value;
                    return value[0] == '$' ? variables[value[1..]]?.ToString() : value.Trim('"');
                })));
                i += field.Length - 1;
            }
        }
        return fields;
    }

    private static IResult Answer(State state, HttpRequest request, GraphQLRequest body)
    {
        var fields = RootFields(body?.Query ?? "", body?.Variables ?? new JsonObject());
        var grant = state.Bearer(request);
        if (grant == null && fields.Any(f => f.Name is not ("vehicleTax" or "vehicleMot")))
        {
            return Results.Json(new { errors = new[] { new { message = "Unauthorized: a bearer token from the sign-in server is required." } } }, statusCode: 401);
        }
        if (fields.Count == 0)
        {
            return Results.Json(new { errors = new[] { new { message = "Syntax Error: the operation selects no fields." } } }, statusCode: 400);
        }
        var data = new Dictionary<string, object>();
        var errors = new List<object>();
        foreach (var (name, args) in fields)
        {
            try
            {
                data[name] = Resolve(name, args.GetValueOrDefault, grant?.User, Oidc.Base(request), state);
            }
            catch (Exception e) when (e is GraphQLError or FormatException)
            {
                data[name] = null;
                errors.Add(new { message = e.Message, path = new[] { name }, extensions = new { code = (e as GraphQLError)?.Code ?? "BAD_USER_INPUT" } });
            }
        }
        return Results.Json(new { data, errors = errors.Count > 0 ? errors : null });
    }

    private static object Resolve(string name, Func<string, string> arg, User user, string b, State state)
    {
        var product = Regex.Replace(name, "Activit(y|ies)2?$", "");
        switch (name)
        {
            case "motorActivities" or "homeActivities":
                var all = user.Of(product);
                var skip = Math.Max(0, int.Parse(arg("skip") ?? "0"));
                return new { totalResults = all.Count, activities = all.Skip(skip).Take(PageSize).Select(a => a.Render(b)) };
            case "vanActivities2" or "travelActivities2" or "petActivities2" or "motorbikeActivities":
                return Connection(user.Of(product), arg("after"), b);
            case "motorActivity" or "homeActivity":
                return user.Of(product).FirstOrDefault(a => a.Id == arg("activityIdentifier"))?.Render(b) ?? throw new GraphQLError("No quote has that activity identifier.", "NOT_FOUND");
            case "addressLookup":
                return Addresses(arg("postcode")) ?? throw new GraphQLError($"No properties were found for postcode '{arg("postcode")}'.", "1");
            case "me":
                return new { displayName = user.Name, email = user.Email };
            case "vehicleTax" or "vehicleMot":
                var v = Calc.Vehicle(arg("regNumber")) ?? throw new GraphQLError($"INVALID_REF: no vehicle was found for registration '{arg("regNumber")}'.", "INVALID_REF");
                return name == "vehicleTax" ? VehicleTax(v) : new
                {
                    manufacturerBrandName = v.Make, registration = v.Reg, make = v.Make, model = v.Model, firstUsedDate = v.FirstRegistered,
                    fuelType = v.Fuel, primaryColour = v.Colour, motTests = MotTests(v),
                };
            case "hasCurrentValidQuote":
                return user.Of(null).Any(a => !a.Expired);
            case "hasPreviousValidQuote":
                return user.Of(null).Any(a => a.Expired);
            case "rewardsLink":
                return $"{b}/rewards/{arg("actionType") ?? "view"}";
            case "claimLink":
                return new { link = b + "/rewards/claim" };
            case "gifts":
                return state.Gifts.Select(g => Gift(g, b));
            case "gift":
                return Gift(state.Gifts.FirstOrDefault(g => (string)g["uid"] == arg("key")) ?? throw new GraphQLError("No gift has that key.", "NOT_FOUND"), b);
            case "account":
                return new { claims = user.Claims.Select(c => Claim(c, state, b)), link = b + "/rewards/account" };
            case "claim":
                return Claim(FindClaim(user, arg("claimId")), state, b);
            case "claimCode":
                return ClaimCode(user, FindClaim(user, arg("claimId")), DateTime.Parse(arg("claimCodeDate") ?? "", CultureInfo.InvariantCulture).Date, state, b);
            // Root __typename also lands here and gets this error, unlike GraphQL, which answers
            // __typename on every object type, including Query.
            default:
                throw new GraphQLError($"Cannot query field '{name}' on type 'Query'.", "GRAPHQL_VALIDATION_FAILED");
        }
    }

    private static object Connection(List<Activity> all, string after, string b)
    {
        static string Cursor(int index) => Convert.ToBase64String(Encoding.UTF8.GetBytes($"cursor:{index}"));
        var start = 0;
        if (!string.IsNullOrEmpty(after))
        {
            start = Enumerable.Range(0, all.Count).FirstOrDefault(i => Cursor(i) == after, -2) + 1;
            if (start < 0) throw new GraphQLError("The after cursor is not one this server issued.", "BAD_USER_INPUT");
        }
        var edges = all.Skip(start).Take(PageSize).Select((a, i) => new { cursor = Cursor(start + i), node = a.Render(b) }).ToList();
        return new
        {
            totalCount = all.Count, edges,
            pageInfo = new { hasNextPage = start + edges.Count < all.Count, hasPreviousPage = start > 0, startCursor = edges.FirstOrDefault()?.cursor, endCursor = edges.LastOrDefault()?.cursor },
        };
    }

    internal sealed record Address(string addressLine1, string addressLine2, string county, string flatNumber, string houseName, string houseNumber,
        string organisation, string postcode, string preview, string road, string town, string udprn);

    private static readonly string[] Roads = ["Station Road", "High Street", "Church Lane", "Park Avenue", "Mill Lane", "Victoria Road"];
    private static readonly (string Town, string County)[] Towns =
        [("Leeds", "West Yorkshire"), ("Manchester", "Greater Manchester"), ("Bristol", "Avon"), ("Norwich", "Norfolk"), ("York", "North Yorkshire"), ("Cardiff", "South Glamorgan")];

    /// <summary>The addresses of a postcode (one road, consecutive odd numbers), or null when it is not a UK postcode.</summary>
    public static List<Address> Addresses(string postcode)
    {
        var pc = Calc.Postcode(postcode);
        if (pc == null) return null;
        var h = Calc.Hash(pc);
        var road = Roads[h % Roads.Length];
        var (town, county) = Towns[Calc.Hash(pc.Split(' ')[0]) % Towns.Length];
        return Enumerable.Range(0, 4 + (int)(h % 6)).Select(i =>
        {
            var number = (1 + h / 7 % 40 * 2 + 2 * i).ToString();
            return new Address($"{number} {road}", null, county, null, null, number, null, pc, $"{number} {road}, {town}, {pc}", road, town, (10000000 + Calc.Hash(pc + i) % 89999999).ToString());
        }).ToList();
    }

    private sealed record MotTest(DateTime completedDate, string testResult, DateTime? expiryDate, int odometerValue, string odometerUnit, string motTestNumber, object[] rfrAndComments);

    /// <summary>One test a year from the third anniversary, newest first; a pass within a month before the due date keeps the anniversary.</summary>
    private static List<MotTest> MotTests(Vehicle v)
    {
        var tests = new List<MotTest>();
        var yearly = 5000 + (int)(Calc.Hash(v.Reg + "miles") % 10) * 1000;
        for (var due = v.FirstRegistered.AddYears(3); due <= DateTime.UtcNow; due = due.AddYears(1))
        {
            var h = Calc.Hash(v.Reg + due.Year);
            var date = due.AddDays(-(int)(h % 25));
            var miles = (int)((date - v.FirstRegistered).TotalDays / 365.25 * yearly);
            if (h % 5 == 0)
            {
                tests.Add(new(date.AddDays(-2), "FAILED", null, miles, "mi", $"{h:D12}", [new { text = "Nearside front tyre tread depth below requirements", type = "FAIL" }]));
            }
            tests.Add(new(date, "PASSED", due.AddYears(1).AddDays(-1), miles, "mi", $"{h + 1:D12}", h % 3 == 0 ? [new { text = "Brake pads wearing thin", type = "ADVISORY" }] : []));
        }
        tests.Reverse();
        return tests;
    }

    private static object VehicleTax(Vehicle v)
    {
        var today = DateTime.UtcNow.Date;
        var h = Calc.Hash(v.Reg + "tax");
        var status = (h % 10) switch { 0 => "SORN", 1 => "Untaxed", _ => "Taxed" };
        var due = new DateTime(today.Year, v.FirstRegistered.Month, 1);
        if (due <= today) due = due.AddYears(1);
        var motExpiry = MotTests(v).FirstOrDefault(t => t.testResult == "PASSED")?.expiryDate ?? v.FirstRegistered.AddYears(3).AddDays(-1);
        return new
        {
            registrationNumber = v.Reg, taxStatus = status, taxDueDate = status == "SORN" ? (DateTime?)null : status == "Untaxed" ? due.AddYears(-1) : due,
            motStatus = v.Age < 3 ? "No details held by DVLA" : motExpiry >= today ? "Valid" : "Not valid", make = v.Make.ToUpperInvariant(),
            yearOfManufacture = v.FirstRegistered.Year, engineCapacity = v.EngineCc, co2Emissions = v.Co2, fuelType = v.Fuel.ToUpperInvariant(),
            markedForExport = false, colour = v.Colour.ToUpperInvariant(), typeApproval = "M1", motExpiryDate = motExpiry,
            dateOfLastV5CIssued = new[] { v.FirstRegistered.AddDays(h % 3000), today }.Min(), wheelPlan = "2 AXLE RIGID BODY",
            monthOfFirstRegistration = v.FirstRegistered.ToString("yyyy-MM"),
        };
    }

    private sealed record Images(string logo, string main);
    private sealed record Settings(string redemptionType, bool showQr, bool showDisclaimer, bool showNearestLocation, string nearestLocationsLink);
    private sealed record GiftView(string uid, string name, string shortName, string shortDescription, Images images, Settings settings);

    private static GiftView Gift(JsonObject g, string b)
    {
        var (uid, redemption) = ((string)g["uid"], (string)g["redemption"]);
        // Gifts redeemed in person (by QR code) show where to go.
        return new(uid, (string)g["name"], (string)g["shortName"], (string)g["shortDescription"], new($"{b}/rewards/{uid}/logo.png", $"{b}/rewards/{uid}/main.png"),
            new(redemption, redemption == "QR", true, redemption == "QR", redemption == "QR" ? $"{b}/rewards/{uid}/locations" : null));
    }

    private static GiftView GiftOf(JsonObject claim, State state, string b) => Gift(state.Gifts.First(g => (string)g["uid"] == (string)claim["gift"]), b);

    private static JsonObject FindClaim(User user, string id) =>
        user.Claims.FirstOrDefault(c => c["id"].ToString() == id) ?? throw new GraphQLError("No claim has that id.", "NOT_FOUND");

    /// <summary>A claim lasts a year from when it was made.</summary>
    private static (DateTime Created, DateTime Expires) Life(JsonObject claim)
    {
        var created = DateTime.UtcNow.Date.AddDays(-(int)claim["days"]);
        return (created, created.AddYears(1));
    }

    private static object Claim(JsonObject c, State state, string b, bool withBonus = true)
    {
        var gift = GiftOf(c, state, b);
        var (created, expires) = Life(c);
        var status = expires <= DateTime.UtcNow ? "Expired" : (int)c["days"] < 2 ? "Pending" : "Active";
        return new
        {
            id = (int)c["id"], uid = $"{gift.uid}-{c["id"]}", gift.name, gift.shortName, gift.shortDescription, source = "Rewards", created, expires,
            orderCompletedAt = status == "Pending" ? (DateTime?)null : created.AddDays(1), status, statusLabel = status,
            statusTooltip = status switch { "Pending" => "Your reward is being set up.", "Expired" => "This reward has ended.", _ => "Your reward is ready to use." },
            statusTooltipLink = b + "/rewards/help", policyType = c["reg"] != null ? "Motor" : "Home", regNumber = (string)c["reg"], gift.settings, gift.images,
            bonus = withBonus && c["bonus"] != null ? Claim(new JsonObject { ["id"] = (int)c["id"] * 10, ["gift"] = (string)c["bonus"], ["days"] = (int)c["days"] }, state, b, false) : null,
        };
    }

    /// <summary>A claim's code for one day (none outside the claim's life), the same all that day.</summary>
    private static object ClaimCode(User user, JsonObject claim, DateTime date, State state, string b)
    {
        var (created, expires) = Life(claim);
        if (date < created || date >= expires) return null;
        var gift = GiftOf(claim, state, b);
        const string alphabet = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
        var value = string.Concat(SHA256.HashData(Encoding.UTF8.GetBytes($"{user.Sub}|{claim["id"]}|{date:yyyy-MM-dd}")).Take(8).Select(x => alphabet[x % 32]));
        return new
        {
            codes = new[] { new { claimedAt = (DateTime?)null, starts = date, expires = date.AddDays(1), expiryDate = expires, type = gift.settings.redemptionType, value, qrCode = value } },
            id = (int)claim["id"], gift.images, gift.name, gift.settings, source = "Rewards", uid = $"{gift.uid}-{claim["id"]}", warning = (expires - date).TotalDays <= 30,
        };
    }
}

/// <summary>One quote of a user, rendered with the fields of its product's GraphQL type.</summary>
internal sealed class Activity(string product, User user, JsonObject seed, DateTime quoteDate, bool quick)
{
    public static readonly string[] Products = ["motor", "home", "van", "travel", "pet", "motorbike"];
    private static readonly (int Id, string Name)[] Brands = [(101, "Harbour Insure"), (102, "Northgate Cover"), (103, "Bluebell Direct"), (104, "Kestrel Insurance"), (105, "Meadow Mutual")];

    public readonly string Product = product, Id = Guid.NewGuid().ToString();
    public readonly User User = user;
    public readonly JsonObject Seed = seed;
    public readonly DateTime QuoteDate = quoteDate;

    /// <summary>Quotes are valid for 30 days.</summary>
    public bool Expired => (DateTime.UtcNow - QuoteDate).TotalDays > 30;

    private Vehicle Vehicle => Calc.Vehicle((string)Seed["reg"], Product);
    private int Miles => (int?)Seed["miles"] ?? 0;
    private int Cover => (int?)Seed["cover"] ?? 3;
    private double Rebuild => Math.Round((int)Seed["value"] * 0.6 / 1000) * 1000;
    private IEnumerable<string[]> Pets => ((string)Seed["pets"]).Split(';').Select(p => p.Split('/'));

    private double AnnualBase() => Product switch
    {
        "motor" => Calc.MotorBase(Vehicle, Miles),
        "van" => 1.25 * Calc.MotorBase(Vehicle, Miles),
        "motorbike" => 110 + Vehicle.Value * 0.03 + Miles * 0.01,
        "home" => 40 + (Cover != 2 ? Rebuild * 0.0009 : 0) + (Cover != 1 ? 110 : 0),
        "travel" => ((string)Seed["cover"] switch { "Annual Multi Trip" => 55, "Backpacker" => 95, _ => 22 })
            * ((string)Seed["country"] switch { "Worldwide" => 2.1, "Europe" => 1.0, _ => 0.6 }),
        _ => Pets.Sum(p => p[1] switch { "Dog" => 310, "Cat" => 190, _ => 110 }),
    };

    /// <summary>Three to five brands' annual premiums, cheapest first; an expired quote has none.</summary>
    public List<(int BrandId, string BrandName, double Premium)> Prices() => Expired ? [] : Brands.Take(3 + (int)(Calc.Hash(Id) % 3))
        .Select(b => (b.Id, b.Name, Math.Round(AnnualBase() * (0.8 + 0.5 * Calc.Fraction(Id + b.Name)), 2))).OrderBy(p => p.Item3).ToList();

    private static string Day(DateTime d) => d.ToString("d MMMM yyyy", Calc.UK);

    public Dictionary<string, object> Render(string b)
    {
        var prices = Prices();
        var start = QuoteDate.Date.AddDays(14);
        var link = $"{b}/quotes/{Product}/{Id}";
        var d = new Dictionary<string, object>
        {
            ["activityId"] = Id, ["customerActivityGuid"] = Id, ["product"] = Array.IndexOf(Products, Product) + 1, ["status"] = Expired ? 2 : 1,
            ["quoteDate"] = QuoteDate, ["formattedQuoteDate"] = Day(QuoteDate), ["startDate"] = start, ["formattedStartDate"] = Day(start),
            ["isQuickQuote"] = quick, ["isAutoQuote"] = false, ["isPending"] = false, ["isExpired"] = Expired, ["isHomeFromMotorQuote"] = false,
            ["isRecentlyExpired"] = Expired && (DateTime.UtcNow - QuoteDate).TotalDays <= 37, ["markedAsFraud"] = false, ["hasPrices"] = prices.Count > 0,
            ["hasThirdPartyNoPricesPartner"] = false, ["requestingEntityId"] = 1, ["siteId"] = 1,
            ["viewAllPricesUrl"] = link + "/prices", ["viewDetailsAndEditUrl"] = link + "/edit", ["refreshExpiredPricesUrl"] = link + "/refresh",
            ["prices"] = prices.Select(p => new
            {
                brandId = p.BrandId.ToString(), brandLogoIdentifier = p.BrandName.ToLowerInvariant().Replace(' ', '-'), brandName = p.BrandName,
                premium = p.Premium, formattedPremium = Calc.Money(p.Premium),
            }),
        };
        var names = User.Name.Split(' ', 2);
        switch (Product)
        {
            case "motor" or "van" or "motorbike":
                var v = Vehicle;
                foreach (var (key, value) in new (string, object)[]
                {
                    ("make", v.Make), ("model", v.Model), ("annualMileage", Miles), ("annualMileageDisplay", Miles.ToString("N0", Calc.UK)),
                    ("annualMileageDisplayWithMiles", Miles.ToString("N0", Calc.UK) + " miles"), ("mainDriver", User.Name), ("policyHolder", User.Name),
                    ("additionalDrivers", Array.Empty<string>()), ("formattedAdditionalDrivers", "None"), ("voluntaryExcess", 250),
                    ("voluntaryExcessDisplay", "£250"), ("formattedVoluntaryExcessDisplay", "£250"), ("formattedVoluntaryExcess", "£250"),
                    ("coverType", 1), ("coverTypeDisplay", "Comprehensive"), ("quoteText", $"{v.Make} {v.Model} ({v.Reg})"),
                })
                {
                    d[key] = value;
                }
                d[Product == "motorbike" ? "vehicleRegistration" : "vehicleReg"] = v.Reg;
                if (Product == "van")
                {
                    d["typeOfUse"] = "SDP";
                    d["typeOfUseDisplay"] = "Social, domestic and pleasure";
                }
                if (Product == "motorbike")
                {
                    d["quoteCoverType"] = "1";
                    d["quoteCoverTypeDisplay"] = "Comprehensive";
                    d["yearOfManufacture"] = v.FirstRegistered.Year.ToString();
                    d["pillionCover"] = false;
                    d["pillionCoverDisplay"] = "No";
                    (d["forename"], d["surname"], d["email"], d["nameIdentifier"]) = (names[0], names.ElementAtOrDefault(1), User.Email, User.Sub);
                    d["quoteReference"] = $"MB{Calc.Hash(Id) % 10000000:D7}";
                    d["activityCreatedDate"] = QuoteDate;
                    d["inceptionDate"] = start;
                    if (prices.Count > 0) (d["bestPremium"], d["formattedBestPremium"], d["bestPartner"]) = (prices[0].Premium, Calc.Money(prices[0].Premium), prices[0].BrandName);
                }
                break;
            case "home":
                var address = MobileBff.Addresses((string)Seed["postcode"])[0];
                (d["postcode"], d["propertyAddress"], d["udprn"], d["quoteText"]) = (address.postcode, address.preview, address.udprn, address.preview);
                (d["propertyType"], d["propertyValue"], d["rebuildCost"]) = ("House", (int)Seed["value"], (int)Rebuild);
                d["rebuildCostDisplay"] = d["formattedRebuildCost"] = Calc.Money(Rebuild, "C0");
                (d["coverType"], d["coverTypeDisplay"]) = (Cover, Cover switch { 1 => "Buildings", 2 => "Contents", _ => "Buildings and contents" });
                (d["contentsCover"], d["contentsCoverDisplay"], d["formattedContentsCoverDisplay"]) = Cover == 1 ? (0, "None", "None") : (50000, "£50,000", "£50,000");
                (d["buildingsVoluntaryExcess"], d["formattedBuildingsVoluntaryExcess"]) = (250, "£250");
                (d["contentsVoluntaryExcess"], d["formattedContentsVoluntaryExcess"]) = (100, "£100");
                d["accidentalDamage"] = "Not included";
                break;
            case "travel":
                var cover = (string)Seed["cover"];
                var end = cover == "Single Trip" ? start.AddDays(13) : start.AddYears(1).AddDays(-1);
                var h = Calc.Hash(Id);
                (d["countryOrRegionCovered"], d["coverType"], d["coverTypeDisplay"], d["quoteText"]) = ((string)Seed["country"], cover == "Single Trip" ? 1 : 2, cover, $"{cover}, {Seed["country"]}");
                (d["endDate"], d["formattedEndDate"], d["mainTravellerFirstName"], d["mainTravellerSurname"]) = (end, Day(end), names[0], names.ElementAtOrDefault(1));
                (d["airportCoverIncluded"], d["businessCoverIncluded"], d["cruiseCoverIncluded"]) = ((h & 1) == 1, (h & 2) == 2, (h & 4) == 4);
                (d["gadgetCoverIncluded"], d["winterSportsCoverIncluded"]) = ((h & 8) == 8, (h & 16) == 16);
                break;
            case "pet":
                d["coverType"] = "Lifetime";
                d["pets"] = Pets.Select(p => new { name = p[0], type = p[1], breed = p[2] });
                d["quoteText"] = string.Join(", ", Pets.Select(p => p[0]));
                break;
        }
        return d;
    }
}
