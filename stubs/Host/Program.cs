// Stand-in for the Android device that runs the app; the README's start command (dotnet run --project stubs/Host).
// It starts the stand-in servers on 127.0.0.1 and points the app at them (ZENVAREN_ENDPOINT_BASE), installs the UI
// thread and the Essentials stand-ins, launches the app as the device does, and is its screen: it prints what the
// user sees after each step and reads the user's commands from standard input (Phone.Commands).
using System.Globalization;
using System.Text.Json;
using NotificationManager = Android.App.NotificationManager;
using Android.Content;
using Android.Stubs;
using Firebase.Messaging;
using Microsoft.AspNetCore.Builder;
using Microsoft.Maui.Dispatching;
using ZenvaRen.Servers;

namespace ZenvaRen.Host;

public static class Program
{
    public static async Task Main()
    {
        // What the app tells the SDKs (analytics, Braze, FCM topics) and its App Center provider's trace, as it happens.
        AndroidDevice.Recorded += call => Console.WriteLine($"[sdk] {call}");
        System.Diagnostics.Trace.Listeners.Add(new System.Diagnostics.ConsoleTraceListener());
        await using var phone = await Phone.StartAsync(Environment.GetEnvironmentVariable("ZENVAREN_HOST_DATA") ?? Path.Combine(AppContext.BaseDirectory, "device-data"));
        Console.Write(await phone.Screen.SettledAsync(untilApp: true));
        while (Console.ReadLine() is { } line)
        {
            if (Console.IsInputRedirected) Console.WriteLine($"> {line}");
            var screen = await phone.CommandAsync(line);
            if (screen == null) break;
            Console.Write(screen);
        }
    }
}

public sealed class Phone : IAsyncDisposable
{
    public const string Commands = """
        commands: tap N | type N TEXT | pick N ITEM | toggle N | back | tab NAME | open URI | notifications
                  tapnotification N | push KEY=VALUE... | permission allow|deny | sleep | resume | wait SECONDS | quit
        """;

    WebApplication servers;
    int externalIntents;
    string permissionsFile;

    /// <summary>The process's one UI thread: a restart of the app in the same process (as tests do) keeps it, since
    /// what the libraries captured of it lives as long as the process.</summary>
    static readonly UiLoop MainThread = new();

    public UiLoop Loop => MainThread;
    public Screen Screen { get; private set; }

    /// <summary>Starts the servers, the UI thread and the Essentials stand-ins (the servers' tokens, Preferences, SecureStorage and the phone's granted permissions kept in dataFolder), then the app.</summary>
    public static async Task<Phone> StartAsync(string dataFolder)
    {
        var phone = new Phone();
        phone.servers = await StandIn.StartAsync("http://127.0.0.1:0", dataFolder);
        Environment.SetEnvironmentVariable("ZENVAREN_ENDPOINT_BASE", phone.servers.Urls.Single());
        Console.WriteLine($"[device] stand-in servers on {phone.servers.Urls.Single()}; device data in {dataFolder}");
        DispatcherProvider.SetCurrent(phone.Loop);
        Essentials.Install(dataFolder, phone.Loop);
        // The phone keeps the permissions granted to the app across its starts.
        phone.permissionsFile = Path.Combine(dataFolder, "permissions.json");
        if (File.Exists(phone.permissionsFile))
        {
            AndroidDevice.GrantedPermissions.Clear();
            AndroidDevice.GrantedPermissions.UnionWith(JsonSerializer.Deserialize<string[]>(File.ReadAllText(phone.permissionsFile)));
        }
        phone.Screen = new Screen(phone.Loop);
        await phone.Loop.RunAsync(() =>
        {
            LaunchApp();
            phone.Screen.RouteAlerts();
        });
        return phone;
    }

    /// <summary>
    /// THE APP. The user taps the app icon: the device creates the manifest's Application and calls OnCreate (which
    /// builds the MAUI app), then creates the launcher activity with the launcher intent and calls OnCreate (which
    /// creates the window from App and starts it). The manifest is read from the app's assembly.
    /// </summary>
    static void LaunchApp()
    {
        // The device loads the app's assembly (where it finds the manifest) and every assembly shipped with it,
        // so XAML finds the types its xmlns name.
        foreach (var name in typeof(ZenvaRen.Mobile.MainApplication).Assembly.GetReferencedAssemblies())
            System.Reflection.Assembly.Load(name);
        AndroidDevice.Launch();
    }

    /// <summary>Runs one command line and returns the screen after it settles, or null on quit.</summary>
    public async Task<string> CommandAsync(string line)
    {
        var command = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        var notes = "";
        try
        {
            switch (command.FirstOrDefault())
            {
                case null:
                    return "";
                case "quit":
                    return null;
                case "wait":
                    await Task.Delay(TimeSpan.FromSeconds(double.Parse(command[1], CultureInfo.InvariantCulture)));
                    break;
                case "open":
                    await Loop.RunAsync(() => { AndroidDevice.Start(new Intent(Intent.ActionView, Android.Net.Uri.Parse(command[1]))); Screen.Resume(); });
                    break;
                case "notifications":
                    var posted = NotificationManager.FromContext(Android.App.Application.Context).Posted;
                    notes = string.Concat(posted.Select((p, i) => $"{i + 1,3}. [notification] {p.Notification.Title}: {p.Notification.Text}\n"));
                    notes = posted.Count == 0 ? "no notifications\n" : notes;
                    break;
                case "permission":
                    // The user's answer at the system's notification prompt, and the app's switch in the system settings.
                    var allow = command[1] == "allow";
                    AndroidDevice.PermissionAnswer = _ => allow;
                    _ = allow ? AndroidDevice.GrantedPermissions.Add(Android.Manifest.Permission.PostNotifications) : AndroidDevice.GrantedPermissions.Remove(Android.Manifest.Permission.PostNotifications);
                    break;
                case "tapnotification":
                    var manager = NotificationManager.FromContext(Android.App.Application.Context);
                    await Loop.RunAsync(() => { manager.Tap(manager.Posted[int.Parse(command[1]) - 1]); Screen.Resume(); });
                    break;
                case "push":
                    var data = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Skip(1).Select(p => p.Split('=', 2)).ToDictionary(p => p[0], p => p.ElementAtOrDefault(1) ?? "");
                    await Task.Run(() => FirebaseMessagingService.Deliver(new RemoteMessage(data)));
                    break;
                case "sleep":
                    await Loop.RunAsync(Screen.Sleep);
                    break;
                case "resume":
                    await Loop.RunAsync(Screen.Resume);
                    break;
                default:
                    if (!await Loop.RunAsync(() => Screen.Touch(command)))
                        return Commands + "\n";
                    break;
            }
        }
        catch (Exception e)
        {
            notes = $"[device] {e.GetType().Name}: {e.Message}\n";
        }
        var screen = await Screen.SettledAsync();
        // A prompt's answer or the system settings may have changed the grants.
        File.WriteAllText(permissionsFile, JsonSerializer.Serialize(AndroidDevice.GrantedPermissions));
        var left = AndroidDevice.ExternalIntents;
        notes += string.Concat(left.Skip(externalIntents).Select(i => $"[device] opened outside the app: {i}\n"));
        externalIntents = left.Count;
        return notes + screen;
    }

    public async ValueTask DisposeAsync()
    {
        AndroidDevice.Exit();
        await servers.DisposeAsync();
    }
}
