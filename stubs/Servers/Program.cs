// Stand-in for the app's back ends and sign-in server: starts them all on one 127.0.0.1 address.
// dotnet run --project stubs/Servers -- --urls http://127.0.0.1:5080
var url = new ConfigurationBuilder().AddCommandLine(args).Build()["urls"] ?? "http://127.0.0.1:5080";
var app = await ZenvaRen.Servers.StandIn.StartAsync(url);
Console.WriteLine($"Stand-in servers listening on {string.Join(", ", app.Urls)}");
await app.WaitForShutdownAsync();
