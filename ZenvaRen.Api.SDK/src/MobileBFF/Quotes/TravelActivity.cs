/*
 * Holds one travel quote as read by Newtonsoft.Json, whose case-insensitive name matching maps
 * camelCase fields onto these properties. Two properties are excluded from JSON, and the
 * identifier is remapped, so the JSON activityId ends up in CustomerActivityGuid.
 */
using Newtonsoft.Json;

namespace ZenvaRen.Api.SDK.MobileBFF.Quotes;

public class TravelActivity : IQuoteActivity
{    
    /// <summary>
    /// Ignored in both directions, so this is never filled from the response and is left out when
    /// serializing; it stays at whatever the code assigns.
    /// </summary>
    [JsonIgnore]
    public string ActivityId { get; set; }
    
    /// <summary>
    /// Ignored by JSON, so the numeric coverType the fragment requests is dropped and only
    /// CoverTypeDisplay is filled.
    /// </summary>
    [JsonIgnore]
    public int CoverType { get; set; }
    
    public string CoverTypeDisplay { get; set; }
    
    /// <summary>
    /// Reads the JSON activityId rather than customerActivityGuid. Because this property takes the
    /// name activityId, a customerActivityGuid field finds no matching member.
    /// </summary>
    [JsonProperty("activityId")]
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
    
    public bool AirportCoverIncluded { get; set; }
    
    public bool BusinessCoverIncluded { get; set; }

    public string CountryOrRegionCovered { get; set; }
    
    public bool CruiseCoverIncluded { get; set; }
    
    public DateTime EndDate { get; set; }
    
    public string FormattedEndDate { get; set; }
    
    public bool GadgetCoverIncluded { get; set; }

    public string MainTravellerFirstName { get; set; }
    
    public string MainTravellerSurname { get; set; }
    
    public bool WinterSportsCoverIncluded { get; set; }

    /// <summary>
    /// Fixed display texts in the same form as CoverTypeDisplay; as constants they take no part in
    /// serialization.
    /// </summary>
    public const string BackpackerCoverTypeDisplay = "Backpacker";
    
    public const string AnnualCoverTypeDisplay = "Annual Multi Trip";
}
