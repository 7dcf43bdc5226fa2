using System.Text.RegularExpressions;

namespace ZenvaRen.Core.ViewModels;

/// <summary>
/// The rules form values are checked against. Spaces and letter case do not matter.
/// </summary>
public static partial class FormRules
{
    public static bool IsRegistration(string value) => value != null && Registration().IsMatch(value.Replace(" ", ""));

    public static bool IsPostcode(string value) => value != null && Postcode().IsMatch(value.Replace(" ", ""));

    public static bool IsEmail(string value) => value != null && Email().IsMatch(value.Trim());

    /// <summary>
    /// A driver's age: 17 to 99.
    /// </summary>
    public static bool IsDriverAge(string value) => int.TryParse(value, out var age) && age is >= 17 and <= 99;

    /// <summary>
    /// Current, prefix, suffix and dateless formats: 2 to 7 letters and digits mixed as the DVLA
    /// issues them.
    /// </summary>
    [GeneratedRegex("^([A-Z]{2}[0-9]{2}[A-Z]{3}|[A-Z][0-9]{1,3}[A-Z]{3}|[A-Z]{3}[0-9]{1,3}[A-Z]|[0-9]{1,4}[A-Z]{1,3}|[A-Z]{1,3}[0-9]{1,4})$", RegexOptions.IgnoreCase)]
    private static partial Regex Registration();

    [GeneratedRegex("^[A-Z]{1,2}[0-9][A-Z0-9]?[0-9][A-Z]{2}$", RegexOptions.IgnoreCase)]
    private static partial Regex Postcode();

    [GeneratedRegex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$")]
    private static partial Regex Email();
}
