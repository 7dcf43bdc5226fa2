/*
 * Handles the aggregated recent-quote response once the modal step finishes, and decides the next
 * onboarding page. It sets the quick-quote flags, then replaces each product's quote cache with
 * the new response. From each product it gathers one representative quote per distinct item. If
 * any of those quotes is under a year old, it shows them as onboarding product cards. Otherwise it
 * opens the generic add-products page.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Microsoft.Extensions.Logging;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

using ZenvaRen.Core.Managers.Api;
using ZenvaRen.Mobile.Managers;
using ZenvaRen.Api.SDK.MobileBFF.Quotes;
using ZenvaRen.Core.ViewModels.Onboarding.OnboardingProductCardViewModels;
using Microsoft.Extensions.Options;
using ZenvaRen.Core.Configuration;
using ZenvaRen.Mobile.Pages.MyProducts;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.ViewModels.MyProducts;
using ZenvaRen.Api.SDK;

namespace ZenvaRen.Mobile.Pages.Onboarding
{
    public partial class OnboardingPage : BaseContentPage
    {
        /// <summary>
        /// The modal is popped before any page is pushed, so the next page lands on the underlying
        /// navigation stack. Every product section is independent and skipped when its response or
        /// Activities is null.
        /// </summary>
        private async void AddProductsOnFinished(AllRecentQuoteResponse result)
        {
            await Navigation.PopModalAsync();

            // A null Activities gives a null length, and a null compared with 0 is false, so the
            // flag is set to false rather than throwing.
            if (result.MotorMultiQuoteResponse != null)
                result.MotorMultiQuoteResponse.CanGetQuickQuote = result.MotorMultiQuoteResponse?.Activities?.Length > 0;
            // Home quick quote is enabled if motor, van or home has at least one activity. For
            // example, 0 motor and 2 van activities gives true.
            if (result.HomeMultiQuoteResponse != null)
                result.HomeMultiQuoteResponse.CanGetQuickQuote = result.MotorMultiQuoteResponse?.Activities?.Length > 0
                || result.VanMultiQuoteResponse?.Activities?.Length > 0
                || result.HomeMultiQuoteResponse?.Activities?.Length > 0;

            // Holds one quote per distinct vehicle, property, trip or pet set across all product
            // types.
            var retrievedQuotes = new List<IQuoteActivity>();

            if (result.MotorMultiQuoteResponse?.Activities != null)
            {
                // Clearing before adding leaves the cache holding only this response's motor data.
                await carQuoteCache.Clear();
                await carQuoteCache.Add(result.MotorMultiQuoteResponse);
                // Quick quotes and blank registrations are dropped, and only the first quote per
                // registration is kept. Two quotes for the same reg yield one card.
                retrievedQuotes.AddRange(result.MotorMultiQuoteResponse?.Activities
                    .Where((MotorActivity quote) => !string.IsNullOrEmpty(quote.VehicleReg) && !quote.IsQuickQuote)
                    .GroupBy((MotorActivity quote) => quote.VehicleReg)
                    .Select((IGrouping<string, MotorActivity> quote) => quote.First()));
            }


            if (result.HomeMultiQuoteResponse?.Activities != null)
            {
                await homeQuoteCache.Clear();
                await homeQuoteCache.Add(result.HomeMultiQuoteResponse);
                // Home quotes are deduplicated by UDPRN, and quick quotes are excluded.
                retrievedQuotes.AddRange(result.HomeMultiQuoteResponse?.Activities
                    .Where((HomeActivity quote) => !quote.IsQuickQuote)
                    .GroupBy((HomeActivity quote) => quote.UDPRN)
                    .Select((IGrouping<string, HomeActivity> quote) => quote.First()));


            }

            if (result.VanMultiQuoteResponse?.Activities != null)
            {
                await vanQuoteCache.Clear();
                await vanQuoteCache.Add(result.VanMultiQuoteResponse);
                retrievedQuotes.AddRange(result.VanMultiQuoteResponse?.Activities
                 .Where((VanActivity quote) => !string.IsNullOrEmpty(quote.VehicleReg))
                 .GroupBy((VanActivity quote) => quote.VehicleReg)
                 .Select((IGrouping<string, VanActivity> quote) => quote.First()));


            }
            if (result.TravelMultiQuoteResponse?.Activities != null)
            {
                await travelQuoteCache.Clear();
                await travelQuoteCache.Add(result.TravelMultiQuoteResponse);
                // Only the two listed cover types pass. The anonymous-type key compares by value,
                // so one quote is kept per cover type and region pair.
                retrievedQuotes.AddRange(result.TravelMultiQuoteResponse?.Activities
                    .Where((TravelActivity quote) => quote.CoverTypeDisplay == "Backpacker" || quote.CoverTypeDisplay == "Annual Multi Trip")
                    .GroupBy((TravelActivity quote) => new { quote.CoverTypeDisplay, quote.CountryOrRegionCovered })
                    .Select(quote => quote.First()));


            }

            if (result.PetMultiQuoteResponse?.Activities !=null)
            {             
                await petQuoteCache.Add(result.PetMultiQuoteResponse);
                // Arrays compare by reference by default, so PetArrayComparer is what lets quotes
                // for the same pets share a group.
                retrievedQuotes.AddRange(result.PetMultiQuoteResponse?.Activities
                    .GroupBy((PetActivity quote) => quote.Pets, new PetArrayComparer())
                    .Select((IGrouping<Pet[], PetActivity> quote) => quote.First()));
            }

            if (result.MotorbikeMultiQuoteResponse?.Activities != null)
            {
                await bikeQuoteCache.Clear();
                await bikeQuoteCache.Add(result.MotorbikeMultiQuoteResponse);
                retrievedQuotes.AddRange(result.MotorbikeMultiQuoteResponse?.Activities
                    .Where((MotorbikeActivity quote) => !string.IsNullOrEmpty(quote.VehicleReg))
                    .GroupBy((MotorbikeActivity quote) => quote.VehicleReg)
                    .Select((IGrouping<string, MotorbikeActivity> quote) => quote.First()));

            }

            // Only quotes dated after UTC now minus 365 days are kept. A quote from 400 days ago
            // is excluded.
            var lstMaxYears = retrievedQuotes.Where((IQuoteActivity quote) => quote.QuoteDate > DateTime.UtcNow.Subtract(TimeSpan.FromDays(365))).ToList();
            // With no recent quotes, onboarding falls through to the add-products page with the
            // Onboarding source.
            if (lstMaxYears.Count > 0)
            {
                var quotes = lstMaxYears.Select((IQuoteActivity quote) => onboardingProductCardFactory.Create(quote)).ToList();
                await Navigation.PushAsync(new AddOnboardingProductPage(quotes, addProductsOnFinished));
            }
            else
            {
                await Navigation.PushAsync(new AddNewProductsPage(AddNewProductsSource.Onboarding, addProductsOnFinished, null));
            }
        }
    }
}
