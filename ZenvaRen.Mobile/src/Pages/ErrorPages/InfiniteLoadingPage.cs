using ZenvaRen.Core.ViewModels;

namespace ZenvaRen.Mobile.Pages.ErrorPages;

/// <summary>
/// A modal spinner that blocks the app until the work behind it removes it.
/// </summary>
public class InfiniteLoadingPage : BaseContentPage
{
    public InfiniteLoadingPage()
        : base(new BaseViewModel())
    {
        Content = new ActivityIndicator { IsRunning = true, Color = Colors.White, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
    }

    /// <summary>
    /// The back button cannot remove it.
    /// </summary>
    protected override bool OnBackButtonPressed() => true;
}
