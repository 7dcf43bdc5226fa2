using GraphQL;
using Newtonsoft.Json;
using System;
using System.Linq;

namespace ZenvaRen.Api.SDK.MobileBFF.Quotes
{
    /// <summary>
    /// Holds one page of GraphQL connection results. The write-only Edges and TotalCount members
    /// let the serializer fill Activities and TotalResults straight from the connection shape.
    /// </summary>
    public class ActivityPageResult<T>
    {
        public T[] Activities { get; set; }
        public int TotalResults { get; set; }
        /// <summary>
        /// Do we have a Premium Quick quote quota available
        /// False if there is no quota available
        /// TRUE if there IS a quota available OR we don't know as an account does not exist
        /// </summary>
        public bool CanGetQuickQuote { get; set; }
        /// <summary>
        /// Graphql edges, unwrapped into the activities
        /// Will overwrite the activities
        /// </summary>
        public Edge<T>[] Edges { set => Activities = value.Select(edge => edge.Activity).ToArray(); }
        /// <summary>
        /// Graphql result for total items within result set
        /// </summary>
        [JsonProperty("totalCount")]
        private int TotalCount { set => TotalResults = value; }
        /// <summary>
        /// Graphql result for next results page
        /// </summary>
        public PageInfo PageInfo { get; set; }
    }

    public class Address : IComparable<Address>
    {
        public string Organisation { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string FlatNumber { get; set; }
        public string HouseName { get; set; }
        public string HouseNumber { get; set; }
        public string Road { get; set; }
        public string Town { get; set; }
        public string County { get; set; }
        public string Postcode { get; set; }
        public string Preview { get; set; }
        public string UDPRN { get; set; }

        /// <summary>
        /// Orders by UDPRN when either address has one. Otherwise it falls back to hash codes, which
        /// gives a stable but meaningless order within a single process. A null other throws.
        /// </summary>
        public int CompareTo(Address? other)
        {
            if (this.UDPRN != null || other.UDPRN != null)
            {
                // string.Compare sorts a null UDPRN before any non-null value.
                return string.Compare(this.UDPRN, other.UDPRN);
            }
            return GetHashCode().CompareTo(other.GetHashCode());
        }

        /// <summary>
        /// Every field takes part, so two addresses with the same UDPRN but different Preview text
        /// are not equal.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (!(obj is Address other))
            {
                return false;
            }
            return this.Organisation == other.Organisation &&
                this.AddressLine1 == other.AddressLine1 &&
                this.AddressLine2 == other.AddressLine2 &&
                this.FlatNumber == other.FlatNumber &&
                this.HouseName == other.HouseName &&
                this.HouseNumber == other.HouseNumber &&
                this.Road == other.Road &&
                this.Town == other.Town &&
                this.County == other.County &&
                this.Postcode == other.Postcode &&
                this.Preview == other.Preview &&
                this.UDPRN == other.UDPRN;
        }

        /// <summary>
        /// Uses the same fields as Equals, so equal addresses always hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(this.Organisation);
            hashCode.Add(this.AddressLine1);
            hashCode.Add(this.AddressLine2);
            hashCode.Add(this.FlatNumber);
            hashCode.Add(this.HouseName);
            hashCode.Add(this.HouseNumber);
            hashCode.Add(this.Road);
            hashCode.Add(this.Town);
            hashCode.Add(this.County);
            hashCode.Add(this.Postcode);
            hashCode.Add(this.Preview);
            hashCode.Add(this.UDPRN);
            return hashCode.ToHashCode();
        }
    }

    public static class AddressExtensions
    {
        /// <summary>
        /// Picks the most specific short label. Flat plus house name wins, then flat plus number
        /// and road, then number and road, then house name, then organisation, and finally Preview.
        /// For example, flat "2", number "10" and road "High St" gives "2, 10 High St".
        /// </summary>
        public static string GetDescription(this Address address)
        {
            if (!string.IsNullOrEmpty(address.FlatNumber) && !string.IsNullOrEmpty(address.HouseName))
            {
                return $"{address.FlatNumber} {address.HouseName}";
            }
            if (!string.IsNullOrEmpty(address.FlatNumber) && !string.IsNullOrEmpty(address.HouseNumber) && !string.IsNullOrEmpty(address.Road))
            {
                return $"{address.FlatNumber}, {address.HouseNumber} {address.Road}";
            }
            if (!string.IsNullOrEmpty(address.HouseNumber) && !string.IsNullOrEmpty(address.Road))
            {
                return $"{address.HouseNumber} {address.Road}";
            }
            if (!string.IsNullOrEmpty(address.HouseName))
            {
                return address.HouseName;
            }
            if (!string.IsNullOrEmpty(address.Organisation))
            {
                return address.Organisation;
            }
            return address.Preview;
        }
    }

    public class AddressLookupResponse
    {
        public Address[] AddressLookup { get; set; }
    }

    /// <summary>
    /// Each JSON name must match the alias used in the GraphQL query. The van, pet and travel names
    /// carry a "2" suffix and the others do not.
    /// </summary>
    public class AllRecentQuoteResponse
    {
        [JsonProperty("motorActivities")]
        public ActivityPageResult<MotorActivity> MotorMultiQuoteResponse { get; set; }
        [JsonProperty("homeActivities")]
        public ActivityPageResult<HomeActivity> HomeMultiQuoteResponse { get; set; }
        [JsonProperty("vanActivities2")]
        public ActivityPageResult<VanActivity> VanMultiQuoteResponse { get; set; }
        [JsonProperty("motorbikeActivities")]
        public ActivityPageResult<MotorbikeActivity> MotorbikeMultiQuoteResponse { get; set; }
        [JsonProperty("petActivities2")]
        public ActivityPageResult<PetActivity> PetMultiQuoteResponse { get; set; }
        [JsonProperty("travelActivities2")]
        public ActivityPageResult<TravelActivity> TravelMultiQuoteResponse { get; set; }
    }

    public class Edge<T>
    {
        public string Cursor { get; set; }
        /// <summary>
        /// GraphQL edges expose each item as "node". It is mapped here to Activity so
        /// ActivityPageResult can unwrap it.
        /// </summary>
        [JsonProperty("node")]
        public T Activity { get; set; }
    }

    public class HomeActivity : IQuoteActivity
    {
        public string ActivityId { get; set; }
        /// <summary>
        /// EnumHomeCoverType
        /// </summary>
        public int CoverType { get; set; }
        public string CoverTypeDisplay { get; set; }
        public string CustomerActivityGuid { get; set; }
        public bool HasPrices { get; set; }
        public bool HasThirdPartyNoPricesPartner { get; set; }
        public bool IsAutoQuote { get; set; }
        /// <summary>
        /// Identifier is 24 hours after it's expired
        /// </summary>
        public bool IsExpired { get; set; }
        public bool IsPending { get; set; }
        public bool IsQuickQuote { get; set; }
        /// <summary>
        /// Identifies if a quote has expired but as still within the time window for refreshing
        /// </summary>
        public bool IsRecentlyExpired { get; set; }
        public bool MarkedAsFraud { get; set; }
        public Prices[] Prices { get; set; }
        /// <summary>
        /// EnumProducts
        /// </summary>
        public int Product { get; set; }
        public DateTime QuoteDate { get; set; }
        public string FormattedQuoteDate { get; set; }
        public string QuoteText { get; set; }
        /// <summary>
        /// Go to the quote page to refresh the expired prices
        /// </summary>
        public string RefreshExpiredPricesUrl { get; set; }
        /// <summary>
        /// Enumerations.EnumRequestingEntity
        /// </summary>
        public int RequestingEntityId { get; set; }
        public int SiteId { get; set; }
        public DateTime StartDate { get; set; }
        public string FormattedStartDate { get; set; }
        /// <summary>
        /// Enumerations.EnumQuoteStatus
        /// </summary>
        public int Status { get; set; }
        /// <summary>
        /// Take the customer to the full results page for quote
        /// </summary>
        public string ViewAllPricesUrl { get; set; }
        public string ViewDetailsAndEditUrl { get; set; }
        /// <summary>
        /// true corresponds with upgrade your accidental damage
        /// </summary>
        public string AccidentalDamage { get; set; }
        /// <summary>
        /// Building/Structures benefit voluntary excess
        /// </summary>
        public int BuildingsVoluntaryExcess { get; set; }
        public string FormattedBuildingsVoluntaryExcess { get; set; }
        /// <summary>
        /// HomeCoverTypes
        /// </summary>
        public int ContentsCover { get; set; }
        public string ContentsCoverDisplay { get; set; }
        public string FormattedContentsCoverDisplay { get; set; }
        public int ContentsVoluntaryExcess { get; set; }
        /// <summary>
        /// The home activity is a cross sell from a motor activity
        /// Can help understand the custom data needed
        /// </summary>
        public bool IsHomeFromMotorQuote { get; set; }
        public string FormattedContentsVoluntaryExcess { get; set; }
        public string JointPolicyHolder { get; set; }
        public string Postcode { get; set; }
        public string PropertyAddress { get; set; }
        public string PropertyType { get; set; }
        public int PropertyValue { get; set; }
        public int RebuildCost { get; set; }
        public string RebuildCostDisplay { get; set; }
        public string FormattedRebuildCost { get; set; }
        public string UDPRN { get; set; }
    }

    public class HomeMultiQuoteResponse : IMultiQuoteResponse<HomeActivity>
    {
        [JsonProperty("homeActivities")]
        public ActivityPageResult<HomeActivity> PageResult { get; set; }
    }

    public class HomeSingleQuoteResponse : ISingleQuoteResponse<HomeActivity>
    {
        [JsonProperty("homeActivity")]
        public HomeActivity Activity { get; set; }
    }

    public static class IVehicleQuoteActivityExtensions
    {
        /// <summary>
        /// makeAndModel, registration and quoteStartDate are used as dictionary keys, so they must
        /// be distinct and non-null or Add throws. The registration is preferred, with make and
        /// model used only when there is no registration.
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, string> GetOverviewDetails(this IVehicleQuoteActivity vehiclequote, string makeAndModel, string registration, string quoteStartDate)
        {
            var dictionary = new System.Collections.Generic.Dictionary<string, string>();
            if (string.IsNullOrEmpty(vehiclequote.VehicleReg))
            {
                // A null Make or Model is joined as empty text, so the value can be a lone space.
                dictionary.Add(makeAndModel, vehiclequote.Make + " " + vehiclequote.Model);
            }
            else
            {
                dictionary.Add(registration, vehiclequote.VehicleReg);
            }
            dictionary.Add(quoteStartDate, vehiclequote.FormattedStartDate);
            return dictionary;
        }
    }

    public class MotorActivity : IVehicleQuoteActivity
    {
        public string ActivityId { get; set; }
        /// <summary>
        /// EnumProductCoverType
        /// </summary>
        public int CoverType { get; set; }
        public string CoverTypeDisplay { get; set; }
        public string CustomerActivityGuid { get; set; }
        public bool HasPrices { get; set; }
        public bool HasThirdPartyNoPricesPartner { get; set; }
        public bool IsAutoQuote { get; set; }
        /// <summary>
        /// Identifier is 24 hours after it's expired
        /// </summary>
        public bool IsExpired { get; set; }
        /// <summary>
        /// Identifies if a quote has started but hasn't finished
        /// </summary>
        public bool IsPending { get; set; }
        public bool IsQuickQuote { get; set; }
        /// <summary>
        /// Identifies if a quote has expired but as still within the time window for refreshing
        /// </summary>
        public bool IsRecentlyExpired { get; set; }
        public bool MarkedAsFraud { get; set; }
        public Prices[] Prices { get; set; }
        /// <summary>
        /// EnumProducts
        /// </summary>
        public int Product { get; set; }
        /// <summary>
        /// Date the quote as activity was created
        /// </summary>
        public DateTime QuoteDate { get; set; }
        public string FormattedQuoteDate { get; set; }
        public string QuoteText { get; set; }
        /// <summary>
        /// Go to the quote page to refresh the expired prices
        /// </summary>
        public string RefreshExpiredPricesUrl { get; set; }
        /// <summary>
        /// Enumerations.EnumRequestingEntity
        /// </summary>
        public int RequestingEntityId { get; set; }
        public int SiteId { get; set; }
        /// <summary>
        /// Covered from date
        /// </summary>
        public DateTime StartDate { get; set; }
        public string FormattedStartDate { get; set; }
        /// <summary>
        /// Enumerations.EnumQuoteStatus
        /// </summary>
        public int Status { get; set; }
        /// <summary>
        /// Take the customer to the full results page for quote
        /// </summary>
        public string ViewAllPricesUrl { get; set; }
        public string ViewDetailsAndEditUrl { get; set; }
        public int AnnualMileage { get; set; }
        public string AnnualMileageDisplay { get; set; }
        public string AnnualMileageDisplayWithMiles { get; set; }
        /// <summary>
        /// Vehicle make
        /// </summary>
        public string Make { get; set; }
        /// <summary>
        /// Vehicle model
        /// </summary>
        public string Model { get; set; }
        /// <summary>
        /// vehicle registration
        /// </summary>
        public string VehicleReg { get; set; }
        public string[] AdditionalDrivers { get; set; }
        /// <summary>
        /// Added for graphql to display as prettier
        /// </summary>
        public string FormattedAdditionalDrivers { get; set; }
        public string MainDriver { get; set; }
        public string PolicyHolder { get; set; }
        public int VoluntaryExcess { get; set; }
        public string VoluntaryExcessDisplay { get; set; }
        public string FormattedVoluntaryExcessDisplay { get; set; }
    }

    public class MotorbikeActivity : IVehicleQuoteActivity
    {
        public string ActivityId { get; set; }
        /// <summary>
        /// EnumProductCoverType
        /// </summary>
        [JsonIgnore]
        public int CoverType { get; set; }
        [JsonProperty("quoteCoverTypeDisplay")]
        public string CoverTypeDisplay { get; set; }
        public string CustomerActivityGuid { get; set; }
        public bool HasPrices { get; set; }
        public bool HasThirdPartyNoPricesPartner { get; set; }
        public bool IsAutoQuote { get; set; }
        /// <summary>
        /// Identifier is 24 hours after it's expired
        /// </summary>
        public bool IsExpired { get; set; }
        /// <summary>
        /// Identifies if a quote has started but hasn't finished
        /// </summary>
        public bool IsPending { get; set; }
        public bool IsQuickQuote { get; set; }
        public bool IsRecentlyExpired { get; set; }
        public bool MarkedAsFraud { get; set; }
        public Prices[] Prices { get; set; }
        /// <summary>
        /// EnumProducts
        /// </summary>
        public int Product { get; set; }
        /// <summary>
        /// Date the quote as activity was created
        /// </summary>
        public DateTime QuoteDate { get; set; }
        public string FormattedQuoteDate { get; set; }
        public string QuoteText { get; set; }
        public string RefreshExpiredPricesUrl { get; set; }
        /// <summary>
        /// Enumerations.EnumRequestingEntity
        /// </summary>
        public int RequestingEntityId { get; set; }
        public int SiteId { get; set; }
        /// <summary>
        /// Covered from date
        /// </summary>
        public DateTime StartDate { get; set; }
        public string FormattedStartDate { get; set; }
        /// <summary>
        /// Enumerations.EnumQuoteStatus
        /// </summary>
        public int Status { get; set; }
        public string ViewAllPricesUrl { get; set; }
        public string ViewDetailsAndEditUrl { get; set; }
        public int AnnualMileage { get; set; }
        public string AnnualMileageDisplay { get; set; }
        public string AnnualMileageDisplayWithMiles { get; set; }
        public string Make { get; set; }
        public string Model { get; set; }
        /// <summary>
        /// The payload names the registration differently for motorbikes. It is mapped here so
        /// GetOverviewDetails can read VehicleReg the same way for every vehicle type.
        /// </summary>
        [JsonProperty("VehicleRegistration")]
        public string VehicleReg { get; set; }
        /// <summary>
        /// `activePartner` formerly
        /// </summary>
        public string AbiCode { get; set; }
        /// <summary>
        /// Defines who the quote comes from, typically `quote.single` or `quickQuote`
        /// </summary>
        public string BestPartner { get; set; }
        public string DateOfBirth { get; set; }
        public string Email { get; set; }
        public string Forename { get; set; }
        public string FormattedBestPremium { get; set; }
        public string FormattedVoluntaryExcessDisplay { get; set; }
        public bool IsHomeFromMotorQuote { get; set; }
        public string MainDriver { get; set; }
        public string NameIdentifier { get; set; }
        public bool PillionCover { get; set; }
        public string PillionCoverDisplay { get; set; }
        public string QuoteReference { get; set; }
        public string SerializedActivity { get; set; }
        public string Surname { get; set; }
        public string Title { get; set; }
        public int VoluntaryExcess { get; set; }
        public string VoluntaryExcessDisplay { get; set; }
        public string YearOfManufacture { get; set; }
    }

    public class MotorbikeMultiQuoteResponse : IMultiQuoteResponse<MotorbikeActivity>
    {
        [JsonProperty("motorbikeActivities")]
        public ActivityPageResult<MotorbikeActivity> PageResult { get; set; }
    }

    public class MotorMultiQuoteResponse : IMultiQuoteResponse<MotorActivity>
    {
        [JsonProperty("motorActivities")]
        public ActivityPageResult<MotorActivity> PageResult { get; set; }
    }

    public class MotorSingleQuoteResponse : ISingleQuoteResponse<MotorActivity>
    {
        [JsonProperty("motorActivity")]
        public MotorActivity Activity { get; set; }
    }

    public class PageInfo
    {
        public bool HasNextPage { get; set; }
        public bool HasPreviousPage { get; set; }
        public string? StartCursor { get; set; }
        public string? EndCursor { get; set; }
    }

    public class Pet : IEquatable<Pet>
    {
        public string Type { get; set; }

        public string Name { get; set; }

        public string Breed { get; set; }

        /// <summary>
        /// Compares Type, Name and Breed. Passing null throws.
        /// </summary>
        public bool Equals(Pet? pet)
        {
            return
                this.Type == pet.Type &&
                this.Name == pet.Name &&
                this.Breed == pet.Breed;
        }

        /// <summary>
        /// Uses the same three fields as Equals, so equal pets always hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(this.Breed, this.Name, this.Type);
        }
    }

    public class PetActivity : IQuoteActivity
    {
        /// <summary>
        /// The payload's activityId feeds CustomerActivityGuid instead, so ActivityId is left unset
        /// for pets.
        /// </summary>
        [JsonIgnore]
        public string ActivityId { get; set; }
        [JsonIgnore]
        public int CoverType { get; set; }
        /// <summary>
        /// Pet payloads send cover type only as text, so it maps onto CoverTypeDisplay and the int
        /// CoverType is ignored.
        /// </summary>
        [JsonProperty("coverType")]
        public string CoverTypeDisplay { get; set; }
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
        /// <summary>
        /// Take the customer to the full results page for quote
        /// </summary>
        public string ViewAllPricesUrl { get; set; }
        public string ViewDetailsAndEditUrl { get; set; }
        public Pet[] Pets { get; set; }
    }

    public static class PetActivityExtensions
    {
        /// <summary>
        /// Returns the plural label when there is more than one pet and the singular label
        /// otherwise, paired with the comma-joined names. For example, Rex and Milo give (petNames,
        /// "Rex, Milo"). A null Pets array throws, and an empty one gives (petName, "").
        /// </summary>
        public static Tuple<string, string> GetPetNames(this PetActivity petActivity, string petNames, string petName)
        {
            string petNamesValue = string.Join(", ", petActivity.Pets.Select(pet => pet.Name));
            return Tuple.Create(petActivity.Pets.Count() > 1 ? petNames : petName, petNamesValue);
        }
    }
}
