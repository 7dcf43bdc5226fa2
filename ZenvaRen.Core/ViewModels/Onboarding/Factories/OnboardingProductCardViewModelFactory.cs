/*
 * Turns a quote activity into an onboarding card by matching its runtime type. Vehicle quotes keep
 * their registration and become Van, Motorbike or, for any other vehicle type, Car. Home, travel
 * and pet quotes each get a title and two detail rows. Every matched quote goes through Card,
 * which copies the quote date and sets HasQuote; anything unmatched gets only PolicyType Unknown.
 */
using ZenvaRen.Api.SDK.MobileBFF.Quotes;
using ZenvaRen.Core.Factories;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.ViewModels.Onboarding.OnboardingProductCardViewModels;

namespace ZenvaRen.Core.ViewModels.Onboarding.Factories;

/// <summary>
/// Describes a quote by its product: the vehicle, the property, the trip or the pets. A null quote
/// gives a card without a quote.
/// </summary>
public class OnboardingProductCardViewModelFactory : IFactory<OnboardingProductCardViewModel, IQuoteActivity>
{
    /// <summary>
    /// The arms are tried in order, so any IVehicleQuoteActivity is caught by the first one. The
    /// vehicle title trims the joined make and model, so a null make with model Golf gives Golf. A
    /// pet quote with no pets list gives an empty title and a count of 0.
    /// </summary>
    public OnboardingProductCardViewModel Create(IQuoteActivity param) => param switch
    {
        IVehicleQuoteActivity vehicle => Card(param, vehicle switch
            {
                VanActivity => PolicyType.Van,
                MotorbikeActivity => PolicyType.Motorbike,
                _ => PolicyType.Car
            }, $"{vehicle.Make} {vehicle.Model}".Trim(),
            vehicle.GetOverviewDetails(Strings.MakeAndModel, Strings.RemindersFormTitleRegistration, Strings.StartDate), vehicle.VehicleReg),
        HomeActivity home => Card(param, PolicyType.Home, home.PropertyAddress, new Dictionary<string, string>
        {
            { Strings.PostcodeLabel, home.Postcode },
            { Strings.StartDate, home.FormattedStartDate }
        }),
        TravelActivity travel => Card(param, PolicyType.Travel, travel.CoverTypeDisplay, new Dictionary<string, string>
        {
            { Strings.Destination, travel.CountryOrRegionCovered },
            { Strings.StartDate, travel.FormattedStartDate }
        }),
        PetActivity pet => Card(param, PolicyType.Pet, string.Join(", ", pet.Pets?.Select(p => p.Name) ?? []), new Dictionary<string, string>
        {
            { Strings.PetReminderLabelNumberOfPets, (pet.Pets?.Length ?? 0).ToString() },
            { Strings.StartDate, pet.FormattedStartDate }
        }),
        _ => new OnboardingProductCardViewModel { PolicyType = PolicyType.Unknown }
    };

    /// <summary>
    /// Only reached with a non-null quote: a null never matches a type pattern, so it falls to the
    /// default arm.
    /// </summary>
    private static OnboardingProductCardViewModel Card(IQuoteActivity quote, PolicyType policyType, string title,
        IDictionary<string, string> details, string registration = null) => new()
    {
        PolicyType = policyType,
        ProductTitle = title,
        Registration = registration,
        QuoteOverviewDetails = details,
        QuoteDate = quote.QuoteDate,
        HasQuote = true
    };
}
