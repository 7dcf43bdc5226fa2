// Stand-in for MAUI's Android-only Platform members (AppContext, CurrentActivity, OnRequestPermissionsResult) and the
// Android Permissions (BasePlatformPermission.RequiredPermissions, requests answered through the activity).
// Linked into the app project, where these shadow the member-less net10.0 types of the same names (warning CS0436).
#nullable enable
using System.Collections.Concurrent;
using Android.App;
using Android.Content;
using Android.Content.PM;

namespace Microsoft.Maui.ApplicationModel;

internal static class Platform
{
    public static Context AppContext => global::Android.App.Application.Context;

    public static Activity? CurrentActivity => global::Android.Stubs.AndroidDevice.CurrentActivity;

    public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) =>
        Permissions.Completed(requestCode, grantResults);
}

internal static class Permissions
{
    static readonly ConcurrentDictionary<int, TaskCompletionSource<PermissionStatus>> requests = new();
    static int lastRequestCode = 24000;

    public static Task<PermissionStatus> CheckStatusAsync<TPermission>() where TPermission : BasePermission, new() => new TPermission().CheckStatusAsync();

    public static Task<PermissionStatus> RequestAsync<TPermission>() where TPermission : BasePermission, new() => new TPermission().RequestAsync();

    internal static void Completed(int requestCode, Permission[] grantResults)
    {
        if (requests.TryRemove(requestCode, out var request))
            request.TrySetResult(grantResults.All(r => r == Permission.Granted) ? PermissionStatus.Granted : PermissionStatus.Denied);
    }

    public abstract class BasePermission
    {
        public abstract Task<PermissionStatus> CheckStatusAsync();
        public abstract Task<PermissionStatus> RequestAsync();
    }

    public class BasePlatformPermission : BasePermission
    {
        public virtual (string androidPermission, bool isRuntime)[] RequiredPermissions => [];

        /// <summary>
        /// Unlike MAUI, which throws a PermissionException when a required permission is not
        /// declared in the manifest, this stub checks only whether each runtime permission is
        /// currently granted.
        /// </summary>
        public override Task<PermissionStatus> CheckStatusAsync() =>
            Task.FromResult(Missing().Length == 0 ? PermissionStatus.Granted : PermissionStatus.Denied);

        /// <summary>Asks for the runtime permissions not yet granted through the current activity; the answer comes back in Platform.OnRequestPermissionsResult.</summary>
        public override Task<PermissionStatus> RequestAsync()
        {
            var missing = Missing();
            if (missing.Length == 0)
                return Task.FromResult(PermissionStatus.Granted);
            var requestCode = Interlocked.Increment(ref lastRequestCode);
            var request = requests[requestCode] = new TaskCompletionSource<PermissionStatus>(TaskCreationOptions.RunContinuationsAsynchronously);
            Platform.CurrentActivity!.RequestPermissions(missing, requestCode);
            return request.Task;
        }

        string[] Missing() => RequiredPermissions
            .Where(p => p.isRuntime && Platform.AppContext.CheckSelfPermission(p.androidPermission) != Permission.Granted)
            .Select(p => p.androidPermission)
            .ToArray();
    }
}
