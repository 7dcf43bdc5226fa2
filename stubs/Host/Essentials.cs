// Stand-in for the Android device's side of MAUI Essentials, installed by the host before the app starts
// (their setters are internal in MAUI 10, hence reflection): Preferences and SecureStorage kept in files of
// the host's data folder (a second start sees the first one's data), FileSystem, DeviceInfo as an Android 14
// phone, DeviceDisplay, AppInfo, Connectivity, and Launcher/Browser/Share that print what they open.
// WebAuthenticator is in SignInBrowser.cs.
using System.Globalization;
using System.Reflection;
using System.Text.Json;
using Android.Content;
using Android.Stubs;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Authentication;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Networking;
using Microsoft.Maui.Storage;

namespace ZenvaRen.Host;

public static class Essentials
{
    /// <summary>Installs every stand-in; call before anything touches an Essentials static (a failed type initializer stays failed).</summary>
    public static void Install(string dataFolder, UiLoop loop)
    {
        Directory.CreateDirectory(dataFolder);
        Set(typeof(Preferences), new PreferencesStandIn(dataFolder));
        Set(typeof(SecureStorage), new SecureStorageStandIn(new Store(Path.Combine(dataFolder, "secure-storage.json"))));
        Set(typeof(FileSystem), new FileSystemStandIn(dataFolder));
        // Android's MyDocuments is the app's files folder; .NET on Linux reads this variable for it.
        Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", Directory.CreateDirectory(Path.Combine(dataFolder, "files")).FullName);
        Set(typeof(DeviceInfo), new DeviceInfoStandIn());
        Set(typeof(DeviceDisplay), new DeviceDisplayStandIn());
        Set(typeof(AppInfo), new AppInfoStandIn());
        Set(typeof(Connectivity), new ConnectivityStandIn());
        Set(typeof(Launcher), new LauncherStandIn(loop));
        Set(typeof(Browser), new BrowserStandIn());
        Set(typeof(Share), new ShareStandIn());
        Set(typeof(WebAuthenticator), new WebAuthenticatorStandIn(loop));
    }

    static void Set(Type type, object standIn)
    {
        const BindingFlags flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        (type.GetMethod("SetDefault", flags) ?? type.GetMethod("SetCurrent", flags))!.Invoke(null, [standIn]);
    }
}

/// <summary>A key-value file: each change is written through, so the next start reads it back.</summary>
sealed class Store(string path)
{
    readonly Dictionary<string, string> values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new();

    public string Get(string key)
    {
        lock (values) return values.GetValueOrDefault(key);
    }

    /// <summary>Sets the value (null removes the key); true when the key was there before.</summary>
    public bool Set(string key, string value)
    {
        lock (values)
        {
            var had = values.Remove(key);
            if (value != null) values[key] = value;
            File.WriteAllText(path, JsonSerializer.Serialize(values));
            return had;
        }
    }

    public void Clear()
    {
        lock (values)
        {
            values.Clear();
            File.WriteAllText(path, "{}");
        }
    }
}

sealed class PreferencesStandIn(string folder) : IPreferences
{
    readonly Dictionary<string, Store> stores = new();

    Store Of(string sharedName)
    {
        lock (stores)
        {
            var name = sharedName ?? "";
            return stores.TryGetValue(name, out var store) ? store
                : stores[name] = new Store(Path.Combine(folder, $"preferences{(name == "" ? "" : "-" + name)}.json"));
        }
    }

    public bool ContainsKey(string key, string sharedName) => Of(sharedName).Get(key) != null;

    public void Remove(string key, string sharedName) => Of(sharedName).Set(key, null);

    public void Clear(string sharedName) => Of(sharedName).Clear();

    public void Set<T>(string key, T value, string sharedName) => Of(sharedName).Set(key, value switch
    {
        DateTime d => d.ToBinary().ToString(CultureInfo.InvariantCulture),
        DateTimeOffset o => o.ToString("O", CultureInfo.InvariantCulture),
        IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
        _ => value?.ToString(),
    });

    public T Get<T>(string key, T defaultValue, string sharedName)
    {
        var text = Of(sharedName).Get(key);
        var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
        return text == null ? defaultValue
            : type == typeof(DateTime) ? (T)(object)DateTime.FromBinary(long.Parse(text, CultureInfo.InvariantCulture))
            : type == typeof(DateTimeOffset) ? (T)(object)DateTimeOffset.Parse(text, CultureInfo.InvariantCulture)
            : (T)Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }
}

sealed class SecureStorageStandIn(Store store) : ISecureStorage
{
    public Task<string> GetAsync(string key) => Task.FromResult(store.Get(key));

    public Task SetAsync(string key, string value)
    {
        store.Set(key, value);
        return Task.CompletedTask;
    }

    public bool Remove(string key) => store.Set(key, null);

    public void RemoveAll() => store.Clear();
}

sealed class FileSystemStandIn(string folder) : IFileSystem
{
    public string AppDataDirectory => Directory.CreateDirectory(Path.Combine(folder, "files")).FullName;
    public string CacheDirectory => Directory.CreateDirectory(Path.Combine(folder, "cache")).FullName;

    /// <summary>The app package holds no raw assets here.</summary>
    public Task<Stream> OpenAppPackageFileAsync(string filename) => Task.FromException<Stream>(new FileNotFoundException(filename));

    public Task<bool> AppPackageFileExistsAsync(string filename) => Task.FromResult(false);
}

sealed class DeviceInfoStandIn : IDeviceInfo
{
    public string Model => "Pixel 7";
    public string Manufacturer => "Google";
    public string Name => "Pixel 7";
    public string VersionString => "14";
    public Version Version => new(14, 0);
    public DevicePlatform Platform => DevicePlatform.Android;
    public DeviceIdiom Idiom => DeviceIdiom.Phone;
    public DeviceType DeviceType => DeviceType.Virtual;
}

sealed class DeviceDisplayStandIn : IDeviceDisplay
{
    public bool KeepScreenOn { get; set; }
    public DisplayInfo MainDisplayInfo => new(1080, 2400, 2.625, DisplayOrientation.Portrait, DisplayRotation.Rotation0, 60);

    /// <summary>The app is portrait-only, so the display never changes.</summary>
    public event EventHandler<DisplayInfoChangedEventArgs> MainDisplayInfoChanged { add { } remove { } }
}

sealed class AppInfoStandIn : IAppInfo
{
    public string PackageName => AndroidDevice.PackageName;
    public string Name => "ZenvaRen";

    /// <summary>The installed version is the app assembly's, as the device's PackageManager reports it.</summary>
    public Version Version => Microsoft.Maui.Controls.Application.Current?.GetType().Assembly.GetName().Version ?? new(1, 0, 0);
    public string VersionString => Version.ToString(3);
    public string BuildString => Math.Max(Version.Revision, 0).ToString(CultureInfo.InvariantCulture);
    public AppTheme RequestedTheme => AppTheme.Light;
    public AppPackagingModel PackagingModel => AppPackagingModel.Packaged;
    public LayoutDirection RequestedLayoutDirection => LayoutDirection.LeftToRight;

    public void ShowSettingsUI() => Console.WriteLine($"[device] opens the system settings of {PackageName}");
}

sealed class ConnectivityStandIn : IConnectivity
{
    public IEnumerable<ConnectionProfile> ConnectionProfiles => [ConnectionProfile.WiFi];
    public NetworkAccess NetworkAccess => NetworkAccess.Internet;

    /// <summary>The device stays on Wi-Fi.</summary>
    public event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged { add { } remove { } }
}

/// <summary>Opens a URI as Android does: a VIEW intent, which reaches the app's own activity when one of its filters matches.</summary>
sealed class LauncherStandIn(UiLoop loop) : ILauncher
{
    public Task<bool> CanOpenAsync(Uri uri) => Task.FromResult(true);

    public async Task<bool> OpenAsync(Uri uri)
    {
        Console.WriteLine($"[device] launcher opens {uri}");
        await loop.RunAsync(() => AndroidDevice.Start(new Intent(Intent.ActionView, Android.Net.Uri.Parse(uri.ToString()))));
        return true;
    }

    public Task<bool> OpenAsync(OpenFileRequest request)
    {
        Console.WriteLine($"[device] launcher opens file {request.File?.FullPath} ({request.Title})");
        return Task.FromResult(true);
    }

    public Task<bool> TryOpenAsync(Uri uri) => OpenAsync(uri);
}

sealed class BrowserStandIn : IBrowser
{
    public Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options)
    {
        Console.WriteLine($"[device] browser opens {uri} ({options?.LaunchMode})");
        return Task.FromResult(true);
    }
}

sealed class ShareStandIn : IShare
{
    public Task RequestAsync(ShareTextRequest request) => Print($"{request.Title}: {request.Text} {request.Uri}");

    public Task RequestAsync(ShareFileRequest request) => Print($"{request.Title}: {request.File?.FullPath}");

    public Task RequestAsync(ShareMultipleFilesRequest request) => Print($"{request.Title}: {string.Join(", ", request.Files.Select(f => f.FullPath))}");

    static Task Print(string what)
    {
        Console.WriteLine($"[device] share sheet: {what}");
        return Task.CompletedTask;
    }
}
