/*
 * Holds one van quote read through Newtonsoft.Json. No attributes are used, so each property fills
 * from the camelCase field of the same name through case-insensitive matching. Unlike
 * TravelActivity, ActivityId and CustomerActivityGuid each take their own field, and CoverType
 * keeps its numeric value.
 */
using Newtonsoft.Json;

namespace ZenvaRen.Api.SDK.MobileBFF.Quotes;

public class VanActivity : IVehicleQuoteActivity
{    
    /// <summary>
    /// Filled from activityId, separately from CustomerActivityGuid; renaming either property
    /// breaks its match with the field name.
    /// </summary>
    public string ActivityId { get; set; }
    
    public int CoverType { get; set; }
    
    public string CoverTypeDisplay { get; set; }
    
    public string CustomerActivityGuid { get; set; }
    
    public bool HasPrices { get; set; }
    
    public bool HasThirdPartyNoPricesPartner { get; set; }    
    
    public bool IsAutoQuote { get; set; }
    
    public bool IsExpired { get; set; }
    
    public bool IsPending { get; set; }
    
    public bool IsQuickQuote { get; set; }
    
    public bool IsRecentlyExpired { get; set; }    
    
    public bool MarkedAsFraud { get; set; }

    public Prices[] Prices { get; set; }
    
    public int Product { get; set; }
    
    public DateTime QuoteDate { get; set; }
    
    public string FormattedQuoteDate { get; set; }
    
    public string QuoteText { get; set; }
    
    public string RefreshExpiredPricesUrl { get; set; }
    
    public int RequestingEntityId { get; set; }
    
    public int SiteId { get; set; }
    
    public DateTime StartDate { get; set; }
    
    public string FormattedStartDate { get; set; }
    
    public int Status { get; set; }
    
    public string ViewAllPricesUrl { get; set; }
    
    public string ViewDetailsAndEditUrl { get; set; }
    
    /// <summary>
    /// The numeric mileage; the two Display properties carry the same value as text received from
    /// the response, one with the unit added.
    /// </summary>
    public int AnnualMileage { get; set; }
    
    public string AnnualMileageDisplay { get; set; }
    
    public string AnnualMileageDisplayWithMiles { get; set; }

    public string Make { get; set; }

    public string Model { get; set; }
    
    public string VehicleReg { get; set; }

    /// <summary>
    /// One string per additional driver as received; it is null, not empty, when the response omits
    /// the field.
    /// </summary>
    public string[] AdditionalDrivers { get; set; }
    
    public string MainDriver { get; set; }
    
    public string PolicyHolder { get; set; }
    
    public string TypeOfUse { get; set; }
    
    public string TypeOfUseDisplay { get; set; }
    
    /// <summary>
    /// Numeric excess; the formatted properties are the text forms from the response, and nothing
    /// here derives them from this value.
    /// </summary>
    public int VoluntaryExcess { get; set; }
    
    public string FormattedVoluntaryExcess { get; set; }
    
    public string FormattedVoluntaryExcessDisplay { get; set; }
}
