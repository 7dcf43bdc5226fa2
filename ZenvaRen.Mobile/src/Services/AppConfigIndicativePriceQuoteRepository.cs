/*
 * Caches indicative price quotes in MAUI Preferences as a JSON list of pairs, each pairing the
 * local time a quote was saved with the quote itself. The list is loaded once at construction.
 * Every Add and Get first drops entries that are 12 hours old or older, then rewrites storage. Add
 * keys entries by registration and mileage only, while Get matches on six request fields.
 */
namespace ZenvaRen.Mobile.Services;

using System;
using System.Collections.Generic;
using System.Linq;
using ZenvaRen.Api.SDK.IndicativePrice;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.Services;
using Microsoft.Maui.Storage;
using Newtonsoft.Json;

public class AppConfigIndicativePriceQuoteRepository : IIndicativePriceQuoteRepository
{
    private List<KeyValuePair<DateTime, IndicativePriceQuote>> indicativePriceQuotesProperty;

    public AppConfigIndicativePriceQuoteRepository()
    {
        // When the key is absent, the cache starts as an empty list.
        this.indicativePriceQuotesProperty = Preferences.ContainsKey(AppConfig.IndicativePriceQuotesProperty) 
            ? JsonConvert.DeserializeObject<List<KeyValuePair<DateTime, IndicativePriceQuote>>>(Preferences.Get(AppConfig.IndicativePriceQuotesProperty, string.Empty))
            : new List<KeyValuePair<DateTime, IndicativePriceQuote>>();
    }

    public void Add(IndicativePriceQuote quoteToSave)
    {
        this.RemoveOutdatedIndicativePriceQuotes();

        // Because only these two fields are compared, a new quote for the same vehicle and mileage
        // replaces an older one, even if its postcode or age differs.
        var existingQuote = this.indicativePriceQuotesProperty.FirstOrDefault(savedQuote => savedQuote.Value.Request.VehicleRegistrationNumber == quoteToSave.Request.VehicleRegistrationNumber
            && savedQuote.Value.Request.AnnualMileage == quoteToSave.Request.AnnualMileage);

        // When nothing matches, FirstOrDefault on a KeyValuePair yields the default pair
        // (DateTime.MinValue, null), so comparing with default detects "not found".
        if (!existingQuote.Equals(default(KeyValuePair<DateTime, IndicativePriceQuote>)))
        {
            this.indicativePriceQuotesProperty.Remove(existingQuote);
        }

        this.indicativePriceQuotesProperty.Add(new KeyValuePair<DateTime, IndicativePriceQuote>(DateTime.Now, quoteToSave));
        this.SaveRecentQuotesToAppProperties();
    }

    public IndicativePriceQuote Get(IndicativePriceApiRequest request)
    {
        this.RemoveOutdatedIndicativePriceQuotes();

        // With no match, the default pair's Value is null, so callers get null.
        return this.indicativePriceQuotesProperty.FirstOrDefault(savedQuote => savedQuote.Value.Request.VehicleRegistrationNumber == request.VehicleRegistrationNumber
            && savedQuote.Value.Request.Age == request.Age
            && savedQuote.Value.Request.Postcode == request.Postcode
            && savedQuote.Value.Request.YearsNoClaimsBonus == request.YearsNoClaimsBonus
            && savedQuote.Value.Request.NcbCurrentlyProtected == request.NcbCurrentlyProtected
            && savedQuote.Value.Request.AnnualMileage == request.AnnualMileage).Value;
    }

    private void RemoveOutdatedIndicativePriceQuotes()
    {
        var dateTimeNow = DateTime.Now;
        // Example: a quote saved at 09:00 is kept at 20:59 (11.98 hours) and dropped at 21:00,
        // because exactly 12.0 hours fails the strict less-than test.
        this.indicativePriceQuotesProperty = this.indicativePriceQuotesProperty
            .Where(savedQuote => (dateTimeNow - savedQuote.Key).TotalHours < 12)
            .ToList();
        // Storage is written even when no entry was removed.
        this.SaveRecentQuotesToAppProperties();
    }

    private void SaveRecentQuotesToAppProperties()
    {
        Preferences.Set(AppConfig.IndicativePriceQuotesProperty, JsonConvert.SerializeObject(this.indicativePriceQuotesProperty));
    }
}
