namespace ZenvaRen.Core.Models.Policies;

/// <summary>
/// Where a list of quotes or policies is loaded from.
/// </summary>
public enum FetchType
{
    CacheFirst,
    Quotes,
    Policies,
    Remote
}

public enum HomeCoverType
{
    Building,
    Contents,
    BuildingAndContents
}
