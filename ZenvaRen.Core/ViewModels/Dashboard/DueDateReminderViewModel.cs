using System.Reactive.Subjects;
using ZenvaRen.Core.Extensions;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.Models.QuickQuote.CarQuickQuote;
using ZenvaRen.Core.ViewModels.MyProducts;

namespace ZenvaRen.Core.ViewModels.Dashboard;

/// <summary>
/// One date a product is due on, or, with Urgency Loading, a product whose date is still to be
/// added.
/// </summary>
public class DueDateReminderViewModel : BaseViewModel
{
    private readonly Subject<WebAboutItem> openUrl = new();
    private readonly Subject<ProductBaseViewModel> shouldEditItem = new();
    private readonly WebAboutItem link;

    /// <summary>
    /// link is what the call to action opens; editItem builds the product's view model when the
    /// user edits it.
    /// </summary>
    public DueDateReminderViewModel(WebAboutItem link, string callToAction, string editItem, Func<ProductBaseViewModel> product)
    {
        this.link = link;
        CallToActionCommand = new NamedCommand(callToAction, _ => openUrl.OnNext(link));
        EditItemCommand = new NamedCommand(editItem, _ => shouldEditItem.OnNext(product()));
    }

    public DueDateReminderType Type { get; init; }

    public Urgency Urgency { get; init; }

    public string ReminderTitle { get; init; }

    /// <summary>
    /// The product named while no date is known ("car insurance"); the card puts it after "Add details for your".
    /// </summary>
    public string SkeletonTitle { get; init; }

    /// <summary>
    /// What the product is known by: the registration or the provider.
    /// </summary>
    public string Value { get; init; }

    public DateTime DueDate { get; init; }

    public bool IsExpired => Urgency != Urgency.Loading && DueDate.Date < DateTime.Today;

    public string DueDatePrefix => IsExpired ? Strings.Expired : Strings.DueIn;

    public string TimeRemaining => IsExpired ? string.Empty : DueDate.GetDateCountdownLeftString();

    /// <summary>
    /// The best annual price of a quick quote for the product, when there is one.
    /// </summary>
    public double? CheapestAnnualPrice { get; init; }

    public string Url => link?.Url;

    public bool UserIsAuthenticated { get; init; }

    public NamedCommand EditItemCommand { get; }

    public NamedCommand CallToActionCommand { get; }

    public IObservable<WebAboutItem> OpenUrl => openUrl;

    public IObservable<ProductBaseViewModel> ShouldEditItem => shouldEditItem;
}

/// <summary>
/// A vehicle's insurance reminder that comes with the vehicle's latest quick quote.
/// </summary>
public class VehicleDueDateReminderViewModel(WebAboutItem link, string callToAction, string editItem, Func<ProductBaseViewModel> product)
    : DueDateReminderViewModel(link, callToAction, editItem, product)
{
    public TopThreeCarQuickQuotes TopThreeQuickQuotes { get; init; }
}
