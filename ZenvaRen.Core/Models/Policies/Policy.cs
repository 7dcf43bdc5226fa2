using System.ComponentModel;

namespace ZenvaRen.Core.Models.Policies;

/// <summary>
/// A product the user keeps reminders for; stored as JSON.
/// </summary>
public class Policy
{
    /// <summary>
    /// The store's key, given when the product is added.
    /// </summary>
    public string Id { get; set; }

    public PolicyType PolicyType { get; set; }

    /// <summary>
    /// The vehicle's, for vehicle products and breakdown cover.
    /// </summary>
    public string Registration { get; set; }

    /// <summary>
    /// When the policy or contract ends.
    /// </summary>
    public DateTime? ExpiryDate { get; set; }

    public string Provider { get; set; }

    public string PolicyNumber { get; set; }

    /// <summary>
    /// When the vehicle's next service is due, for vehicle products.
    /// </summary>
    public DateTime? ServiceExpiryDate { get; set; }

    /// <summary>
    /// The pets a pet policy covers, separated by commas.
    /// </summary>
    public string PetNames { get; set; }

    public MobileContractType? MobileContractType { get; set; }

    public string DataAllowance { get; set; }
}

public enum MobileContractType
{
    [Description("Pay monthly")]
    PayMonthly,
    [Description("SIM only")]
    SimOnly
}
