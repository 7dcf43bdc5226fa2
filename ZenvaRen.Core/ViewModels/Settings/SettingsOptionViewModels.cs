using System.Windows.Input;

namespace ZenvaRen.Core.ViewModels.Settings;

/// <summary>
/// A settings entry that does something when tapped, e.g. opens a web page.
/// </summary>
public class TappableSettingsOptionViewModel
{
    public TappableSettingsOptionViewModel(string title, string description, ICommand tap)
    {
        Title = title;
        Description = description;
        Tap = tap;
    }

    public string Title { get; }

    public string Description { get; }

    public ICommand Tap { get; }

    /// <summary>
    /// The same command as Tap.
    /// </summary>
    public ICommand TappedCommand => Tap;
}

/// <summary>
/// A setting that is on or off, read from and written to where it is kept. Tap flips it.
/// </summary>
public class TogglableSettingsOptionViewModel : BaseViewModel
{
    private readonly Func<bool> read;
    private readonly Action<bool> write;

    public TogglableSettingsOptionViewModel(string title, string description, Func<bool> read, Action<bool> write)
    {
        Title = title;
        Description = description;
        this.read = read;
        this.write = write;
        Tap = new BaseCommand(_ => IsToggled = !IsToggled);
    }

    public string Title { get; }

    public string Description { get; }

    public bool IsToggled
    {
        get => read();
        set
        {
            if (value == read())
            {
                return;
            }
            write(value);
            Refresh();
        }
    }

    /// <summary>
    /// The current choice, shown as On or Off.
    /// </summary>
    public SettingsOptionValueViewModel SelectedValue => new(IsToggled ? Strings.On : Strings.Off);

    /// <summary>
    /// The text of the link that changes the setting.
    /// </summary>
    public string SelectionHandler => Strings.Change;

    public ICommand Tap { get; }

    /// <summary>
    /// Announces the stored value again, when it may have been written elsewhere.
    /// </summary>
    public void Refresh()
    {
        OnPropertyChanged(nameof(IsToggled));
        OnPropertyChanged(nameof(SelectedValue));
    }
}

public class SettingsOptionValueViewModel(string title)
{
    public string Title { get; } = title;
}
