/*
 * Shows a modal error page driven by two view-model streams, which are subscribed on each
 * appearance and handed to the page's disposables. ShouldGoBack and the close button both lead to
 * Close. ShouldContinueToWebsite opens the emitted item on the modal stack. Close pops this modal
 * before it awaits the optional callback, so the callback runs with the error page already gone.
 */
using System.Reactive.Linq;
using ZenvaRen.Core.ViewModels.ErrorPages;
using ZenvaRen.Mobile.Extensions;

namespace ZenvaRen.Mobile.Pages.ErrorPages;

/// <summary>
/// A modal error over the page that failed: "try again" and the close button close it (then run
/// onClose), "contact us" opens the help page.
/// </summary>
public partial class GenericModalErrorPage : BaseContentPage
{
    /// <summary>
    /// Defaults to true, so the dismiss button counts as shown unless a caller sets it to false.
    /// </summary>
    public static readonly BindableProperty ShowDismissButtonProperty = BindableProperty.Create(
        nameof(ShowDismissButton), typeof(bool), typeof(GenericModalErrorPage), true);

    /// <summary>
    /// May be null; Close then only pops the modal.
    /// </summary>
    private readonly Func<Task> onClose;

    public GenericModalErrorPage(BaseErrorPageViewModel viewModel, Func<Task> onClose = null)
        : base(viewModel)
    {
        this.onClose = onClose;
        InitializeComponent();
    }

    public bool ShowDismissButton
    {
        get => (bool)GetValue(ShowDismissButtonProperty);
        set => SetValue(ShowDismissButtonProperty, value);
    }

    private BaseErrorPageViewModel ViewModel => GetViewModel<BaseErrorPageViewModel>();

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // The context is captured when OnAppearing runs, so the handlers run on the UI thread and
        // may touch Navigation.
        AddToDisposables(ViewModel.ShouldGoBack
            .ObserveOn(SynchronizationContext.Current)
            .Subscribe(async _ => await Close()));

        AddToDisposables(ViewModel.ShouldContinueToWebsite
            .ObserveOn(SynchronizationContext.Current)
            .Subscribe(async item => await Navigation.OpenUrl(item, PageNavigationType.ModalStack, true)));
    }

    private async void CloseButton_Clicked(object sender, EventArgs e) => await Close();

    private async Task Close()
    {
        await Navigation.PopModalAsync();
        // The callback is awaited only after the pop finishes, so anything it pushes lands on the
        // page underneath.
        if (onClose != null)
        {
            await onClose();
        }
    }
}
