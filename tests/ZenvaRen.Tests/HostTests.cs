/*
 * Starts the app through the host's Phone on an empty data folder and waits until the screen
 * settles in the app. On the app's loop it then checks that the window's NavigationPage shows a
 * TabbedPage, with the splash page gone.
 */
using Microsoft.Maui.Controls;
using ZenvaRen.Host;
using Xunit;

namespace ZenvaRen.Tests;

[Collection("Container.Current")]
public class HostTests
{
    [Fact]
    public async Task The_app_starts_as_the_host_starts_it_and_leaves_the_splash_for_the_bottom_tabs()
    {
        await using var phone = await Phone.StartAsync(Directory.CreateTempSubdirectory().FullName);

        var screen = await phone.Screen.SettledAsync(untilApp: true);

        Assert.DoesNotContain("SplashScreenPage", screen);
        var shown = await phone.Loop.RunAsync(() => ((NavigationPage)Application.Current!.Windows[0].Page!).CurrentPage);
        Assert.IsAssignableFrom<TabbedPage>(shown);
    }
}
