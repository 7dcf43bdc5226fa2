/*
 * Dashboard tab page that turns view model signals into app actions: moving between pages, opening
 * links, refreshing reminders and choosing where a quick quote starts. When the page appears, it
 * subscribes to several view model streams and hands every subscription to AddToDisposables in one
 * batch. The quick quote handler picks a route from shared quote state.
 */
using ZenvaRen.Core.Constants;
using ZenvaRen.Core.ViewModels.Dashboard;
using ZenvaRen.Mobile.UIComponents.Helpers;
using ZenvaRen.Mobile.Pages.uccpersauto;

namespace ZenvaRen.Mobile.Pages;

public partial class DashboardPage : ScrollingPage, IMainTabbedPage
{
    public DashboardPage() : base(typeof(DashboardViewModel))
    {
        InitializeComponent();
        NavigationPage.SetHasNavigationBar(this, false);
    }

    private string pageName = "Quotes Page";
    protected override string PageName => pageName;

    private DashboardViewModel ViewModel => GetViewModel<DashboardViewModel>();

    #region OnAppearing

    protected override void OnAppearing()
    {
        base.OnAppearing();

        // Subscriptions are made on each appearance, not in the constructor.
        AddToDisposables([
            ViewModel.ShouldGoToAddNewProductsPage.Subscribe(_ =>
            {
                ScreenManager.GoToAddProductsPage();
            }),
            ViewModel.ShouldGoToMyProductsPage.Subscribe(_ =>
            {
                ScreenManager.GoToMyProductsPage();
            }),
            ViewModel.OpenUrl.Subscribe(webAboutItem =>
            {
                UrlLinkingHelper.OpenUrl(webAboutItem.Url);
            }),
            ViewModel.ReminderUpdateAttempted.Subscribe(_ =>
            {
                // A prompt that is null counts as hidden, because "?.IsVisible == true" gives
                // false for null.
                ViewModel.UpdateReminders(
                    addProductsPrompt?.IsVisible == true,
                    addDetailsPrompt?.IsVisible == true,
                    goToMyProductsPrompt?.IsVisible == true);
            }),
            ViewModel.GoToVehicleResearcherPage.Subscribe(_ => GoToVehicleResearcherPage()),
            ViewModel.GoToQuickQuote.Subscribe(_ =>
            {
                // A signed agreement skips the Uccpages flow and goes straight to the Mpppages
                // root.
                if (QuoteStateSingleton.IsUccAgreementSigned)
                {
                    ScreenManager.ChangeRoute(Mpppages.Personal_Auto_Root);
                }
                else
                {
                    // The flag defaults to false when the key is missing, so a user without a
                    // stored value is routed through Uccpages with FromMyAccount set.
                    if (QuoteStateSingleton.QuoteMetaData.GetValue<bool>(StoreKeys.HasSeenUCCRoad, false) == false)
                        ScreenManager.ChangeRoute(Uccpages.Personal_Auto_Root, new Dictionary<string, object>
                        {
                            { "FromMyAccount", true }
                        });
                    else ScreenManager.ChangeRoute(Mpppages.Personal_Auto_Root);
                }
            })
        ]);
    }
    #endregion


}
