using System.ComponentModel;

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
    [Description("Buildings cover")]
    Building,
    [Description("Contents cover")]
    Contents,
    [Description("Buildings and contents cover")]
    BuildingAndContents
}
