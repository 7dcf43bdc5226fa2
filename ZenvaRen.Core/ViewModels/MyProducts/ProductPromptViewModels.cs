using System.Reactive;
using System.Reactive.Subjects;
using ZenvaRen.Core.Models.Policies;

namespace ZenvaRen.Core.ViewModels.MyProducts;

/// <summary>
/// Asks, after a renewal, whether the user wants to check the product's details.
/// </summary>
public class ProductCheckDetailsPageViewModel : BaseViewModel
{
    private readonly Subject<Unit> shouldCheckDetails = new();
    private readonly Subject<Unit> shouldCancel = new();

    public ProductCheckDetailsPageViewModel()
    {
        CheckDetailsCommand = new NamedCommand(Strings.CheckMyDetails, _ => shouldCheckDetails.OnNext(Unit.Default));
        CancelCommand = new NamedCommand(Strings.NotNow, _ => shouldCancel.OnNext(Unit.Default));
    }

    public NamedCommand CheckDetailsCommand { get; }

    public NamedCommand CancelCommand { get; }

    public IObservable<Unit> ShouldCheckDetails => shouldCheckDetails;

    public IObservable<Unit> ShouldCancel => shouldCancel;
}

/// <summary>
/// The vehicle of a new product could not be looked up: save it without the lookup or search
/// again.
/// </summary>
public class VehicleProductApiErrorPageViewModel : BaseViewModel
{
    private readonly Subject<Unit> shouldContinueWithSave = new();
    private readonly Subject<Unit> shouldSearchAgain = new();
    private string titleDisplayString;

    public VehicleProductApiErrorPageViewModel()
    {
        ContinueWithSaveCommand = new NamedCommand(Strings.SaveAnyway, _ => shouldContinueWithSave.OnNext(Unit.Default));
        SearchAgainCommand = new NamedCommand(Strings.SearchAgain, _ => shouldSearchAgain.OnNext(Unit.Default));
    }

    public string Registration
    {
        set => TitleDisplayString = string.Format(Strings.VehicleRemindersApiErrorPageTitle, value);
    }

    public string TitleDisplayString
    {
        get => titleDisplayString;
        private set => SetProperty(ref titleDisplayString, value);
    }

    public NamedCommand ContinueWithSaveCommand { get; }

    public NamedCommand SearchAgainCommand { get; }

    public IObservable<Unit> ShouldContinueWithSave => shouldContinueWithSave;

    public IObservable<Unit> ShouldSearchAgain => shouldSearchAgain;
}

/// <summary>
/// The looked-up vehicle is of another type than the product being added (e.g. a van added as a
/// car): keep the chosen type or save it as the type found.
/// </summary>
public class VehicleProductIncorrectTypeErrorPageViewModel : BaseViewModel
{
    private readonly Subject<Unit> shouldSaveAsIncorrectType = new();
    private readonly Subject<Unit> shouldSaveAsCorrectType = new();
    private PolicyType expectedType;
    private PolicyType currentType;
    private string registration;

    public PolicyType ExpectedType
    {
        set
        {
            expectedType = value;
            Refresh();
        }
    }

    public PolicyType CurrentType
    {
        set
        {
            currentType = value;
            Refresh();
        }
    }

    public string Registration
    {
        set
        {
            registration = value;
            Refresh();
        }
    }

    public string TitleDisplayString => string.Format(Strings.VehicleIncorrectTypeTitle, registration, currentType.ToString().ToLowerInvariant());

    public string SubtitleDisplayString => string.Format(Strings.VehicleIncorrectTypeSubtitle, expectedType.ToString().ToLowerInvariant());

    /// <summary>
    /// Keeps the type the user chose.
    /// </summary>
    public NamedCommand SaveAsIncorrectTypeCommand { get; private set; }

    /// <summary>
    /// Saves the product as the type the lookup found.
    /// </summary>
    public NamedCommand SaveAsCorrectTypeCommand { get; private set; }

    public IObservable<Unit> ShouldSaveAsIncorrectType => shouldSaveAsIncorrectType;

    public IObservable<Unit> ShouldSaveAsCorrectType => shouldSaveAsCorrectType;

    private void Refresh()
    {
        SaveAsIncorrectTypeCommand = new NamedCommand(string.Format(Strings.SaveAsType, expectedType.ToString().ToLowerInvariant()),
            _ => shouldSaveAsIncorrectType.OnNext(Unit.Default));
        SaveAsCorrectTypeCommand = new NamedCommand(string.Format(Strings.SaveAsType, currentType.ToString().ToLowerInvariant()),
            _ => shouldSaveAsCorrectType.OnNext(Unit.Default));
        OnPropertyChanged(nameof(TitleDisplayString));
        OnPropertyChanged(nameof(SubtitleDisplayString));
        OnPropertyChanged(nameof(SaveAsIncorrectTypeCommand));
        OnPropertyChanged(nameof(SaveAsCorrectTypeCommand));
    }
}
