/*
 * Edits one step of a product in a modal. Every way out runs through the view model: both its
 * save-close signal and its go-back signal pop the modal.
 */
using ZenvaRen.Core.ViewModels.MyProducts;

namespace ZenvaRen.Mobile.Pages.MyProducts;

/// <summary>
/// Changes one answer of a product; saving or going back closes the page's modal.
/// </summary>
public class EditProductInformationPage : BaseProductInformationPage
{
    public EditProductInformationPage(EditProductInformationViewModel viewModel) : base(viewModel)
    {
        // The title is set once from the product's display value and does not follow later
        // changes.
        NavigationBarTitle = viewModel.ProductViewModel.DisplayValue;
    }

    private EditProductInformationViewModel ViewModel => GetViewModel<EditProductInformationViewModel>();

    protected override void OnAppearing()
    {
        base.OnAppearing();

        AddToDisposables(ViewModel.CloseWithSaveAnimation.Subscribe(_ => Navigation.PopModalAsync()));
        AddToDisposables(ViewModel.ShouldGoBack.Subscribe(_ => Navigation.PopModalAsync()));
    }

    protected override bool OnBackButtonPressed()
    {
        // The hardware back button becomes the view model's previous-step command, and returning
        // true blocks the default pop. The modal closes only when the view model emits
        // ShouldGoBack.
        ViewModel.PreviousStepCommand.Execute(null);
        return true;
    }
}
