using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace ZenvaRen.Core.Services.FeatureProvider;

/// <summary>
/// The app's switchable features.
/// </summary>
public interface IFeatureProvider
{
    /// <summary>
    /// Whether the car finance quote is offered with an indicative price.
    /// </summary>
    FeatureFlag<bool> CarFinanceEnabled { get; }

    /// <summary>
    /// True when this version is too old to use and the user must update.
    /// </summary>
    FeatureFlag<bool> UpdateAppEntireApp { get; }

    Task InitializeAsync();

    Task ReloadAsync();
}

/// <summary>
/// A feature's value, starting with its default.
/// </summary>
public class FeatureFlag<T>
{
    private readonly BehaviorSubject<T> value;

    public FeatureFlag(T defaultValue)
    {
        value = new BehaviorSubject<T>(defaultValue);
    }

    /// <summary>
    /// The current value now and each time it changes.
    /// </summary>
    public IObservable<T> ObservableValue => value.DistinctUntilChanged();

    internal void Set(T newValue) => value.OnNext(newValue);
}
