using System.Text.RegularExpressions;

namespace ZenvaRen.Tests;

/// <summary>
/// What the job tests start the host on and read off its screen.
/// </summary>
internal static class HostScreen
{
    /// <summary>Onboarding done as the onboarding service records it (with the version it was done in).</summary>
    public const string OnboardedWithVersion = """{"IsFirstOpenComplete":"True","PreviousOnboardingAppVersion":"1.0.0"}""";

    /// <summary>A new device data folder whose preferences are these (by default onboarding done).</summary>
    public static string Onboarded(string preferences = """{"IsFirstOpenComplete":"True"}""")
    {
        var folder = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllText(Path.Combine(folder, "preferences.json"), preferences);
        return folder;
    }

    /// <summary>The number the screen gives the first element whose line holds text ("" when none does).</summary>
    public static string Element(string screen, string text)
        => Regex.Match(screen, $@"^\s*(\d+)\. .*{Regex.Escape(text)}", RegexOptions.Multiline).Groups[1].Value;
}
