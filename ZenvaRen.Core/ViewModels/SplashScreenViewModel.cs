namespace ZenvaRen.Core.ViewModels;

/// <summary>
/// The splash screen's view model; the screen only shows the brand.
/// </summary>
public class SplashScreenViewModel : BaseViewModel
{
}
