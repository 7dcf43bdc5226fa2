/*
 * Exposes loading and completion text and awaits an optional async load when the loading view
 * raises its load event. It invokes the finish callback when that view reports it has finished,
 * and it blocks hardware back navigation meanwhile.
 */
using ZenvaRen.Mobile.UIComponents.Pages;
using ZenvaRen.Core.ViewModels;

namespace ZenvaRen.Mobile.Pages;

public partial class BaseFakeLoadingPage : BaseContentPage
{
    private readonly Action onFinished;
    private readonly Func<Task<bool>> functionToLoad;

    public BaseFakeLoadingPage(Action onFinished, string loadingText, string completionText, Func<Task<bool>>? functionToLoad = null)
        : base(typeof(BaseViewModel))
    {
        this.onFinished = onFinished;
        this.LoadingText = loadingText;
        this.CompletionText = completionText;
        this.functionToLoad = functionToLoad;

        this.InitializeComponent();
    }

    public string LoadingText { get; }
    public string CompletionText { get; }

    /// <summary>
    /// Returning true marks the back press as handled, so the user cannot leave mid-load.
    /// </summary>
    protected override bool OnBackButtonPressed()
    {
        // disable back button.
        return true;
    }

    private void FakeLoadingScreenView_OnFinished(object sender, EventArgs e)
        => this.onFinished?.Invoke();

    private async void FakeLoadingScreenView_OnLoad(object sender, EventArgs e)
        => await (this.functionToLoad?.Invoke() ?? Task.FromResult(true));
}
