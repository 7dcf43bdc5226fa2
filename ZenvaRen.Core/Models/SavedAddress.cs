using ZenvaRen.Api.SDK.MobileBFF.Quotes;

namespace ZenvaRen.Core.Models;

/// <summary>
/// An address the user picked before, kept to offer again.
/// </summary>
public class SavedAddress
{
    public Address Address { get; set; }
}
