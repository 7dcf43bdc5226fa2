namespace ZenvaRen.Mobile.UIComponents.Core;

/// <summary>
/// How often a CountdownLabel refreshes, and the smallest unit it shows.
/// </summary>
public enum CountdownFrequency
{
    Seconds,
    Minutes,
    Hours
}
