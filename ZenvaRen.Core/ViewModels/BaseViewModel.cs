using System.ComponentModel;
using System.Reactive.Disposables;
using System.Runtime.CompilerServices;

namespace ZenvaRen.Core.ViewModels;

/// <summary>
/// Base of every view model. Pages and views call Activate when they show and Dispose when they
/// hide; a disposed view model can be activated again.
/// </summary>
public class BaseViewModel : INotifyPropertyChanged, IDisposable
{
    private CompositeDisposable activeDisposables = new();
    private bool isActive;

    public event PropertyChangedEventHandler PropertyChanged;

    public bool IsActive
    {
        get => isActive;
        private set => SetProperty(ref isActive, value);
    }

    /// <summary>
    /// Starts the view model's work; does nothing while it is already active.
    /// </summary>
    public void Activate()
    {
        if (IsActive)
        {
            return;
        }
        IsActive = true;
        OnActivated(activeDisposables);
    }

    /// <summary>
    /// Stops what Activate started and clears IsActive.
    /// </summary>
    public void Dispose()
    {
        activeDisposables.Dispose();
        activeDisposables = new CompositeDisposable();
        IsActive = false;
    }

    /// <summary>
    /// Subscriptions added to disposables end on Dispose.
    /// </summary>
    protected virtual void OnActivated(CompositeDisposable disposables)
    {
    }

    protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
    {
        if (EqualityComparer<T>.Default.Equals(field, value))
        {
            return false;
        }
        field = value;
        OnPropertyChanged(propertyName);
        return true;
    }

    protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
}
