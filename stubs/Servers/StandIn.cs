// Stand-in for the app's back ends (MobileBFF GraphQL, quick quote, indicative price, vehicle value,
// running costs, car finance, Braze JWT, Santa competition) and its OpenID Connect sign-in server, all on
// one 127.0.0.1 address. Answers are computed from each request; per-user data lives in memory, seeded
// from seed.json; given a data folder, the signing key and the issued tokens are kept there across runs.
// This file: start-up, the in-memory state and the shared calculations.
using System.Buffers.Text;
using System.Collections.Concurrent;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;

namespace ZenvaRen.Servers;

public static class StandIn
{
    /// <summary>
    /// Starts every stand-in on url, which must be on 127.0.0.1. Port 0 picks a free port; the bound
    /// address is then in the returned app's Urls. With a dataFolder, tokens issued in one run are good in the next.
    /// </summary>
    public static async Task<WebApplication> StartAsync(string url, string dataFolder = null)
    {
        if (new Uri(url).Host != "127.0.0.1")
        {
            throw new ArgumentException("The stand-in servers bind only to 127.0.0.1.", nameof(url));
        }
        var builder = WebApplication.CreateSlimBuilder();
        builder.WebHost.UseUrls(url);
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        builder.Services.ConfigureHttpJsonOptions(o =>
        {
            o.SerializerOptions.PropertyNamingPolicy = null;
            o.SerializerOptions.DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull;
        });
        var app = builder.Build();
        var state = new State(dataFolder);
        Oidc.Map(app, state);
        Rest.Map(app, state);
        MobileBff.Map(app, state);
        await app.StartAsync();
        return app;
    }
}

/// <summary>One signed-in session's grant: a code, an access token or a refresh token points at one.</summary>
internal sealed record Grant(User User, string ClientId, string Scope, string Sid, DateTimeOffset AuthTime, DateTimeOffset Expires,
    string RedirectUri = null, string Challenge = null, string Nonce = null)
{
    public bool Has(string scope) => (Scope ?? "").Split(' ').Contains(scope);
}

internal sealed class User
{
    public string Sub, Email, Password, Name;
    public List<JsonObject> Claims = new();
    private readonly List<Activity> activities = new();

    /// <summary>The user's quotes of one product, newest first.</summary>
    public List<Activity> Of(string product)
    {
        lock (activities) return activities.Where(a => product == null || a.Product == product).OrderByDescending(a => a.QuoteDate).ToList();
    }

    public void Add(Activity activity)
    {
        lock (activities) activities.Add(activity);
    }
}

/// <summary>A long-running request: the first poll finds it still running, later polls get the result.</summary>
internal sealed class Job(object result, Action completed = null)
{
    private int polls;

    public object Poll()
    {
        var poll = Interlocked.Increment(ref polls);
        if (poll == 2) completed?.Invoke();
        return poll == 1 ? null : result;
    }
}

internal sealed class State
{
    public readonly RSA Key = RSA.Create(2048);
    public readonly string Kid = Guid.NewGuid().ToString("N")[..16];
    public readonly List<User> Users = new();
    public readonly List<JsonObject> Gifts = new();
    public readonly ConcurrentDictionary<string, Grant> Codes = new(), AccessTokens = new(), RefreshTokens = new();
    public readonly ConcurrentDictionary<string, Job> Jobs = new(StringComparer.OrdinalIgnoreCase);
    public readonly ConcurrentDictionary<string, bool> SantaEntries = new();
    private readonly string file;
    private readonly JsonSerializerOptions saving;

    public State(string folder = null)
    {
        using var stream = typeof(State).Assembly.GetManifestResourceStream("seed.json");
        var seed = JsonNode.Parse(stream);
        // Count builds a parsed object's members now, so later concurrent reads only read.
        static JsonObject Built(JsonNode node)
        {
            var o = node.AsObject();
            _ = o.Count;
            return o;
        }
        Gifts.AddRange(seed["gifts"].AsArray().Select(Built));
        foreach (var u in seed["users"].AsArray())
        {
            var user = new User { Sub = (string)u["sub"], Email = (string)u["email"], Password = (string)u["password"], Name = (string)u["name"] };
            user.Claims.AddRange(u["claims"]?.AsArray().Select(Built) ?? []);
            foreach (var product in Activity.Products)
            {
                foreach (var a in u[product]?.AsArray() ?? [])
                {
                    user.Add(new Activity(product, user, Built(a), DateTime.UtcNow.AddDays(-(int)a["days"]), quick: false));
                }
            }
            Users.Add(user);
        }
        if (folder == null) return;
        file = Path.Combine(folder, "servers.json");
        saving = new JsonSerializerOptions { Converters = { new UserBySub(this) } };
        if (!File.Exists(file)) return;
        var saved = JsonSerializer.Deserialize<Saved>(File.ReadAllText(file), saving);
        Key.ImportFromPem(saved.Key);
        foreach (var (token, grant) in saved.AccessTokens) AccessTokens[token] = grant;
        foreach (var (token, grant) in saved.RefreshTokens) RefreshTokens[token] = grant;
    }

    private sealed record Saved(string Key, IDictionary<string, Grant> AccessTokens, IDictionary<string, Grant> RefreshTokens);

    /// <summary>A grant's user is kept as its sub.</summary>
    private sealed class UserBySub(State state) : JsonConverter<User>
    {
        public override User Read(ref Utf8JsonReader reader, Type type, JsonSerializerOptions options)
        {
            var sub = reader.GetString();
            return state.Users.First(u => u.Sub == sub);
        }

        public override void Write(Utf8JsonWriter writer, User user, JsonSerializerOptions options) => writer.WriteStringValue(user.Sub);
    }

    /// <summary>Writes the signing key and the issued access and refresh tokens to the data folder, when there is one.</summary>
    public void Save()
    {
        if (file == null) return;
        lock (file) File.WriteAllText(file, JsonSerializer.Serialize(new Saved(Key.ExportRSAPrivateKeyPem(), AccessTokens, RefreshTokens), saving));
    }

    public User UserByEmail(string email) => Users.FirstOrDefault(u => string.Equals(u.Email, email?.Trim(), StringComparison.OrdinalIgnoreCase));

    /// <summary>The grant behind the request's bearer token, or null when it has none or one not issued here.</summary>
    public Grant Bearer(HttpRequest request)
    {
        var header = request.Headers.Authorization.ToString();
        return header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase)
            && AccessTokens.TryGetValue(header[7..].Trim(), out var grant) && grant.Expires > DateTimeOffset.UtcNow ? grant : null;
    }

    public static string NewToken() => Base64Url.EncodeToString(RandomNumberGenerator.GetBytes(32));

    /// <summary>An RS256 JWT signed with the key published in jwks.</summary>
    public string Jwt(object payload)
    {
        static string Part(object o) => Base64Url.EncodeToString(JsonSerializer.SerializeToUtf8Bytes(o));
        var signed = Part(new { alg = "RS256", typ = "JWT", kid = Kid }) + "." + Part(payload);
        return signed + "." + Base64Url.EncodeToString(Key.SignData(Encoding.ASCII.GetBytes(signed), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));
    }

    /// <summary>The payload of a JWT signed here, or null when the signature does not verify.</summary>
    public JsonNode ReadJwt(string jwt)
    {
        var parts = (jwt ?? "").Split('.');
        try
        {
            return parts.Length == 3 && Key.VerifyData(Encoding.ASCII.GetBytes(parts[0] + "." + parts[1]), Base64Url.DecodeFromChars(parts[2]),
                HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1) ? JsonNode.Parse(Base64Url.DecodeFromChars(parts[1])) : null;
        }
        catch (FormatException)
        {
            return null;
        }
    }
}

/// <summary>A vehicle as the lookups see it, derived from its registration.</summary>
internal sealed record Vehicle(string Reg, string Make, string Model, DateTime FirstRegistered, string Fuel, int EngineCc, int Co2, string Colour, double NewPrice)
{
    public int Age => Math.Max(0, (int)((DateTime.UtcNow - FirstRegistered).TotalDays / 365.25));

    public double Value => Math.Round(NewPrice * Math.Pow(0.85, Age) * (0.9 + 0.2 * Calc.Fraction(Reg + "value")));
}

internal static class Calc
{
    public static readonly CultureInfo UK = CultureInfo.GetCultureInfo("en-GB");

    private static readonly (string Make, string Model, double Price)[] Cars =
        [("Ford", "Focus", 23000), ("Vauxhall", "Corsa", 18500), ("Volkswagen", "Golf", 27000), ("Toyota", "Yaris", 20000), ("BMW", "3 Series", 38000), ("Nissan", "Qashqai", 28000), ("Kia", "Niro", 31000)];
    private static readonly (string Make, string Model, double Price)[] Vans = [("Ford", "Transit Custom", 32000), ("Vauxhall", "Vivaro", 29000), ("Volkswagen", "Transporter", 36000)];
    private static readonly (string Make, string Model, double Price)[] Bikes = [("Honda", "CB500F", 6500), ("Yamaha", "MT-07", 7500), ("Triumph", "Street Triple", 9500)];
    private static readonly string[] Colours = ["Black", "White", "Silver", "Grey", "Blue", "Red"];

    public static uint Hash(string s) => BitConverter.ToUInt32(SHA256.HashData(Encoding.UTF8.GetBytes(s)));

    public static double Fraction(string s) => Hash(s) / (double)uint.MaxValue;

    public static string Money(double value, string format = "C") => value.ToString(format, UK);

    public static bool IsEmail(string email) => Regex.IsMatch(email ?? "", @"^[^@\s]+@[^@\s]+\.[^@\s]+$");

    /// <summary>A UK postcode in "OUT IN" form, or null when it is not one.</summary>
    public static string Postcode(string postcode)
    {
        var p = Regex.Replace(postcode ?? "", @"\s", "").ToUpperInvariant();
        return Regex.IsMatch(p, "^[A-Z]{1,2}[0-9][A-Z0-9]?[0-9][A-Z]{2}$") ? p[..^3] + " " + p[^3..] : null;
    }

    /// <summary>
    /// The vehicle a registration names, or null when it is malformed or not issued yet. Current-style plates
    /// date the vehicle by their age identifier (12 = March 2012, 62 = September 2012); the rest is derived
    /// from a hash of the plate.
    /// </summary>
    public static Vehicle Vehicle(string registration, string kind = "car")
    {
        var reg = Regex.Replace(registration ?? "", @"\s", "").ToUpperInvariant();
        if (!Regex.IsMatch(reg, "^(?=.*[0-9])(?=.*[A-Z])[A-Z0-9]{2,7}$")) return null;
        var h = Hash(reg);
        var age = Regex.Match(reg, "^[A-Z]{2}([0-9]{2})[A-Z]{3}$");
        var n = age.Success ? int.Parse(age.Groups[1].Value) : -1;
        var first = n < 0 ? new DateTime(2004 + (int)(h % 15), 1 + (int)(h / 15 % 12), 1)
            : n < 50 ? new DateTime(2000 + n, 3, 1) : new DateTime(1950 + n, 9, 1);
        if (first > DateTime.UtcNow) return null;
        var table = kind == "van" ? Vans : kind == "motorbike" ? Bikes : Cars;
        var (make, model, price) = table[h % table.Length];
        var fuel = kind == "motorbike" ? "Petrol" : new[] { "Petrol", "Diesel", "Hybrid", "Electric" }[h / 7 % 4];
        var cc = fuel == "Electric" ? 0 : kind == "motorbike" ? 500 + (int)(h / 3 % 8) * 100 : 1000 + (int)(h / 3 % 16) * 100;
        var co2 = fuel == "Electric" ? 0 : 80 + cc / 25 - (fuel == "Diesel" ? 10 : 0) - (fuel == "Hybrid" ? 30 : 0);
        return new Vehicle(reg, make, model, first.AddDays(h % 28), fuel, cc, co2, Colours[h / 11 % (uint)Colours.Length], price);
    }

    /// <summary>An annual motor premium before brand and driver factors.</summary>
    public static double MotorBase(Vehicle v, int miles) => 280 + v.Value * 0.018 + miles * 0.02 + v.EngineCc * 0.05;

    /// <summary>
    /// The level payment that repays pv over n periods at rate r, leaving fv to pay at the end
    /// (type 1: payments in advance), by the standard annuity formula.
    /// </summary>
    public static double Payment(double r, int n, double pv, double fv = 0, int type = 0)
    {
        if (r == 0) return (pv - fv) / n;
        var growth = Math.Pow(1 + r, n);
        return (pv * growth - fv) * r / ((growth - 1) * (1 + r * type));
    }

    /// <summary>The monthly rate of an APR (an annual effective rate, in percent).</summary>
    public static double MonthlyRate(double apr) => Math.Pow(1 + apr / 100, 1 / 12.0) - 1;
}
