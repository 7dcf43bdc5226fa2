/*
 * Reads and clears a stored list of DeprecatedQuote kept under its own Preferences key. The JSON
 * is loaded once at construction into a BehaviorSubject, whose Value holds the current list. Only
 * GetAll and Clear work; every other member throws NotSupportedException. Clear goes through
 * UpdateRecentQuotes, which publishes the new list and then serializes that same Value back to
 * Preferences.
 */
namespace ZenvaRen.Mobile.Services;

using System;
using System.Collections.Generic;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.Services;
using ZenvaRen.Core.ViewModels;
using Microsoft.Maui.Storage;
using Newtonsoft.Json;

[Obsolete("This repository is no longer in use except for migration purposes. Please use the AppConfigTopThreeQuickQuotesRepository")]
public class AppConfigQuoteRepository : IRepository<DeprecatedQuote>
{
    /// <summary>
    /// The key is a literal here, not an AppConfig constant, so it must keep matching the key under
    /// which earlier data was stored.
    /// </summary>
    private static readonly string RecentQuotesProperty = "RecentQuotes";
    /// <summary>
    /// Holds the current list; GetAll and the save step both read its Value synchronously.
    /// </summary>
    private readonly BehaviorSubject<IList<DeprecatedQuote>> recentQuotes;

    public AppConfigQuoteRepository()
    {
        // A missing key gives an empty list, so GetAll has a list to return even on first run.
        this.recentQuotes = new BehaviorSubject<IList<DeprecatedQuote>>(
            Preferences.ContainsKey(RecentQuotesProperty)
                ? JsonConvert.DeserializeObject<IList<DeprecatedQuote>>(Preferences.Get(RecentQuotesProperty, string.Empty))
                : new List<DeprecatedQuote>());
    }

    [Obsolete("This repository is no longer in use except for migration purposes. Please use the AppConfigTopThreeQuickQuotesRepository")]
    public async Task<bool> Add(DeprecatedQuote quote)
    {
        // Because the method is async, the exception is placed in the returned Task and surfaces
        // when awaited, not at the call itself.
        throw new NotSupportedException();
    }

    [Obsolete("This repository is no longer in use except for migration purposes. Please use the AppConfigTopThreeQuickQuotesRepository")]
    public async Task<bool> AddAtIndex(DeprecatedQuote quote, int index)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Replaces the list with a new empty one and persists it; the result is true only if the
    /// Preferences write succeeded.
    /// </summary>
    public async Task<bool> Clear() => await this.UpdateRecentQuotes(new List<DeprecatedQuote>());

    [Obsolete("This repository is no longer in use except for migration purposes. Please use the AppConfigTopThreeQuickQuotesRepository")]
    public async Task<bool> Update(DeprecatedQuote searchedQuote)
    {
        throw new NotSupportedException();
    }

    [Obsolete("This repository is no longer in use except for migration purposes. Please use the AppConfigTopThreeQuickQuotesRepository")]
    public async Task<bool> Upsert(DeprecatedQuote quote)
    {
        throw new NotSupportedException();
    }

    [Obsolete("This repository is no longer in use except for migration purposes. Please use the AppConfigTopThreeQuickQuotesRepository")]
    public IObservable<IList<DeprecatedQuote>> GetAllObservable()
    {
        // Non-async members like this one throw at the call itself.
        throw new NotSupportedException();
    }

    [Obsolete("This repository is no longer in use except for migration purposes. Please use the AppConfigTopThreeQuickQuotesRepository")]
    public int GetCapacity()
    {
        throw new NotSupportedException();
    }

    [Obsolete("This repository is no longer in use except for migration purposes. Please use the AppConfigTopThreeQuickQuotesRepository")]
    public int GetRemainingCapacity()
    {
        throw new NotSupportedException();
    }

    [Obsolete("This repository is no longer in use except for migration purposes. Please use the AppConfigTopThreeQuickQuotesRepository")]
    public IObservable<DeprecatedQuote> ItemAddedObservable()
    {
        throw new NotSupportedException();
    }

    [Obsolete("This repository is no longer in use except for migration purposes. Please use the AppConfigTopThreeQuickQuotesRepository")]
    public IObservable<ValueChangedEventArgs<DeprecatedQuote>> ItemUpdatedObservable()
    {
        throw new NotSupportedException();
    }

    [Obsolete("This repository is no longer in use except for migration purposes. Please use the AppConfigTopThreeQuickQuotesRepository")]
    public IObservable<DeprecatedQuote> ItemRemovedObservable()
    {
        throw new NotSupportedException();
    }

    public IList<DeprecatedQuote> GetAll()
    {
        // Returns the list instance held by the subject, not a copy, so a caller that edits it
        // changes the in-memory list without writing it to storage.
        return this.recentQuotes.Value;
    }

    [Obsolete("This repository is no longer in use except for migration purposes. Please use the AppConfigTopThreeQuickQuotesRepository")]
    public IObservable<DeprecatedQuote> GetFirstOrDefaultObservable()
    {
        throw new NotSupportedException();
    }

    [Obsolete("This repository is no longer in use except for migration purposes. Please use the AppConfigTopThreeQuickQuotesRepository")]
    public DeprecatedQuote GetFirstOrDefault()
    {
        throw new NotSupportedException();
    }

    [Obsolete("This repository is no longer in use except for migration purposes. Please use the AppConfigTopThreeQuickQuotesRepository")]
    public DeprecatedQuote GetById(string id)
    {
        throw new NotSupportedException();
    }

    [Obsolete("This repository is no longer in use except for migration purposes. Please use the AppConfigTopThreeQuickQuotesRepository")]
    public IObservable<DeprecatedQuote> GetByIdObservable(string id)
    {
        throw new NotSupportedException();
    }

    [Obsolete("This repository is no longer in use except for migration purposes. Please use the AppConfigTopThreeQuickQuotesRepository")]
    public async Task<bool> Remove(DeprecatedQuote removedQuote)
    {
        throw new NotSupportedException();
    }

    private async Task<bool> UpdateRecentQuotes(IList<DeprecatedQuote> quotes)
    {
        if (!this.recentQuotes.Equals(quotes))
        {
            // The subject is updated before saving because the save serializes recentQuotes.Value;
            // saving first would write the old list.
            this.recentQuotes.OnNext(quotes);
            return await this.SaveRecentQuotesToAppProperties();
        }

        return false;
    }

    /// <summary>
    /// No await occurs, so the method runs synchronously and returns an already completed task.
    /// </summary>
    private async Task<bool> SaveRecentQuotesToAppProperties()
    {
        // Any exception from serialization or Preferences.Set becomes a false result instead of
        // propagating to Clear's caller.
        try
        {
            Preferences.Set(RecentQuotesProperty, JsonConvert.SerializeObject(this.recentQuotes.Value));
            return true;
        }
        catch
        {
            return false;
        }
    }
}
