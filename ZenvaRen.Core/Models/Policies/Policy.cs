namespace ZenvaRen.Core.Models.Policies;

/// <summary>
/// A product the user keeps reminders for; stored as JSON.
/// </summary>
public class Policy
{
}
