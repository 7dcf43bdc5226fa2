/*
 * Keeps the current User in a BehaviorSubject. The User is loaded from JSON in Preferences or, on
 * first use, built from a separate stored email entry. Every change is written straight back.
 * GetCurrent first clears an insurance profile older than 365 days, then hands out a clone.
 */
using Newtonsoft.Json;

namespace ZenvaRen.Mobile.Services;

using System;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.Services;
using Microsoft.Maui.Storage;
using System.Reactive.Subjects;

public class AppConfigUserRepository : IUserRepository
{
    private const int UserInsuranceProfileCacheExpiryLengthInDays = 365;

    private BehaviorSubject<User> user;

    public AppConfigUserRepository()
    {
        var user = Preferences.ContainsKey(AppConfig.UserProperty) ? JsonConvert.DeserializeObject<User>(Preferences.Get(AppConfig.UserProperty, string.Empty)) : this.CreateNewUserFromAppConfigEmail();

        // An email containing any space is trimmed and saved at once; Trim removes only leading
        // and trailing spaces, so inner ones stay.
        if (user.Email?.Contains(" ") ?? false)
        {
            user.Email = user.Email.Trim();
            this.SaveUserToAppProperties(user);
        }

        this.user = new BehaviorSubject<User>(user);
    }

    public User GetCurrent()
    {
        this.CheckIfUserInsuranceProfileHasExpired();
        // A clone is returned so edits by the caller reach the cache and storage only through
        // UpdateCurrent.
        return this.user.Value.Clone() as User;
    }

    public void UpdateCurrent(User user)
    {
        // Subscribers are notified before the write to storage.
        this.user.OnNext(user);
        this.SaveUserToAppProperties(this.user.Value);
    }

    public IObservable<User> GetCurrentObservable()
    {
        return this.user;
    }

    private void CheckIfUserInsuranceProfileHasExpired()
    {
        // A null Profile makes the lifted comparison false, so nothing is cleared. Example: a
        // profile modified 400 days ago is older than the 365-day cutoff and is removed and saved.
        if (this.user.Value.Profile?.Modified < DateTime.UtcNow.Subtract(TimeSpan.FromDays(AppConfigUserRepository.UserInsuranceProfileCacheExpiryLengthInDays)))
        {
            this.user.Value.Profile = null;
            this.SaveUserToAppProperties(this.user.Value);
        }
    }

    private void SaveUserToAppProperties(User user)
    {
        Preferences.Set(AppConfig.UserProperty, JsonConvert.SerializeObject(user));
    }

    private User CreateNewUserFromAppConfigEmail()
    {
        var user = new User();
        var email = Preferences.Get(AppConfig.EmailProperty, default(string));

        if (!string.IsNullOrWhiteSpace(email))
        {
            user.Email = email;
        }

        // The separate email entry is removed after being copied, so later starts read the saved
        // User instead.
        Preferences.Remove(AppConfig.EmailProperty);

        this.SaveUserToAppProperties(user);

        return user;
    }
}
