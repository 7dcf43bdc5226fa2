namespace ZenvaRen.Core.Models;

/// <summary>
/// The app's single user; stored as JSON.
/// </summary>
public class User : ICloneable
{
    public string Email { get; set; }

    public string FirstName { get; set; }

    /// <summary>
    /// Dropped once it is a year old.
    /// </summary>
    public InsuranceProfile Profile { get; set; }

    public bool HasEmail() => !string.IsNullOrWhiteSpace(Email);

    public object Clone() => MemberwiseClone();
}

public class InsuranceProfile
{
    /// <summary>
    /// When the profile was last changed, in UTC.
    /// </summary>
    public DateTime? Modified { get; set; }
}
