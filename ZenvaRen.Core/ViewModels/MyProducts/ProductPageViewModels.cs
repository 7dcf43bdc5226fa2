using System.Reactive;
using System.Reactive.Subjects;
using System.Windows.Input;
using ZenvaRen.Core.Validators;
using ZenvaRen.Core.ViewModels.Dashboard;

namespace ZenvaRen.Core.ViewModels.MyProducts;

/// <summary>
/// A product with no details yet: its questions to come, and adding the details or deleting it.
/// </summary>
public class MyProductsStartScreenViewModel : BaseViewModel
{
    private readonly Subject<Unit> shouldClose = new();
    private readonly Subject<ProductBaseViewModel> shouldNavigateToAddDetails = new();
    private readonly Subject<Action> shouldDeleteProduct = new();

    public MyProductsStartScreenViewModel(ProductBaseViewModel productViewModel)
    {
        ProductViewModel = productViewModel;
        CloseCommand = new BaseCommand(_ => shouldClose.OnNext(Unit.Default));
        AddDetailsCommand = new BaseCommand(_ => shouldNavigateToAddDetails.OnNext(productViewModel));
        ConfirmProductDeletion = new BaseCommand(_ => shouldDeleteProduct.OnNext(() => _ = productViewModel.Delete()));
    }

    public ProductBaseViewModel ProductViewModel { get; }

    public IEnumerable<QuestionOverviewViewModel> QuestionsToShow => ProductViewModel.OverviewQuestions;

    public ICommand CloseCommand { get; }

    public ICommand AddDetailsCommand { get; }

    /// <summary>
    /// Asks to confirm the deletion.
    /// </summary>
    public ICommand ConfirmProductDeletion { get; }

    public IObservable<Unit> ShouldClose => shouldClose;

    public IObservable<ProductBaseViewModel> ShouldNavigateToAddDetails => shouldNavigateToAddDetails;

    /// <summary>
    /// Emits the deletion, to run once confirmed.
    /// </summary>
    public IObservable<Action> ShouldDeleteProduct => shouldDeleteProduct;
}

/// <summary>
/// Asks, after a product's end date, whether it was renewed or should be removed. A renewal moves
/// the end date on by years until it is ahead and offers to check the other details.
/// </summary>
public class MyProductsRenewalPageViewModel : BaseViewModel
{
    private readonly Subject<Unit> shouldClose = new();
    private readonly Subject<Unit> shouldGoToCheckDetailsPage = new();
    private readonly Subject<Action> shouldDeleteProduct = new();
    private readonly ValidatingValue<object> renewOrDelete = new(value => value is bool, Strings.ChooseAnAnswer);
    private bool hasUserAttemptedFormSubmission;

    public MyProductsRenewalPageViewModel()
    {
        CloseCommand = new BaseCommand(_ => shouldClose.OnNext(Unit.Default));
        ContinueCommand = new BlockingCommand(_ => Continue());
    }

    public ProductBaseViewModel ProductViewModel { get; set; }

    public RenewalScreenDetails RenewalScreenDetails { get; set; }

    public bool HasUserAttemptedFormSubmission
    {
        get => hasUserAttemptedFormSubmission;
        set => SetProperty(ref hasUserAttemptedFormSubmission, value);
    }

    /// <summary>
    /// True when renewed, false to remove the product.
    /// </summary>
    public IValidatingValue RenewOrDeleteValidatingValue => renewOrDelete;

    public ICommand CloseCommand { get; }

    public ICommand ContinueCommand { get; }

    public IObservable<Unit> ShouldClose => shouldClose;

    public IObservable<Unit> ShouldGoToCheckDetailsPage => shouldGoToCheckDetailsPage;

    /// <summary>
    /// Emits the removal, to run on the confirmation page.
    /// </summary>
    public IObservable<Action> ShouldDeleteProduct => shouldDeleteProduct;

    private async Task Continue()
    {
        HasUserAttemptedFormSubmission = true;
        renewOrDelete.Validate();
        switch (renewOrDelete.Value)
        {
            case true:
                var expiryDate = ProductViewModel.ExpiryDate;
                do
                {
                    expiryDate.Value = expiryDate.Value?.AddYears(1);
                }
                while (expiryDate.Value?.Date < DateTime.Today);
                await ProductViewModel.Save();
                shouldGoToCheckDetailsPage.OnNext(Unit.Default);
                break;
            case false:
                shouldDeleteProduct.OnNext(() => _ = ProductViewModel.Delete());
                break;
        }
    }
}
