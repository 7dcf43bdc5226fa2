using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows.Input;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.Monitorable;

namespace ZenvaRen.Core.ViewModels.MyProducts;

/// <summary>
/// A lookup to run before the next question, e.g. of a vehicle's registration. OnComplete moves
/// the questions on, found or not; only its first call counts.
/// </summary>
public class ProductQuestionMonitorableParameters
{
    private readonly Func<IMonitorable<Vehicle>> monitorable;
    private readonly Action<bool> onComplete;
    private bool completed;

    internal ProductQuestionMonitorableParameters(ProductBaseViewModel productViewModel, Func<IMonitorable<Vehicle>> monitorable,
        Action<bool> onComplete)
    {
        ProductViewModel = productViewModel;
        this.monitorable = monitorable;
        this.onComplete = onComplete;
    }

    public ProductBaseViewModel ProductViewModel { get; }

    /// <summary>
    /// The lookup; watching its result completes these parameters with whether it found the
    /// vehicle.
    /// </summary>
    public IMonitorable<Vehicle> GetMonitorable() => new Watched(monitorable(), OnComplete);

    public void OnComplete(bool found)
    {
        if (!completed)
        {
            completed = true;
            onComplete(found);
        }
    }

    private class Watched(IMonitorable<Vehicle> inner, Action<bool> onComplete) : IMonitorable<Vehicle>
    {
        public IObservable<double> Progress => inner.Progress;

        public IObservable<string> Message => inner.Message;

        public IObservable<Vehicle> Result => inner.Result.Do(vehicle => onComplete(vehicle != null), _ => { });
    }
}

/// <summary>
/// What the saving screen says while and after a product is saved.
/// </summary>
public class ProductSaveAnimationParameters
{
    /// <summary>
    /// The text while saving, then once saved.
    /// </summary>
    public Tuple<string, string> LoadingAndCompletedText { get; init; }

    public bool ShouldAnimate { get; init; }
}

/// <summary>
/// Asks a product's questions one at a time; an answer must be acceptable before the next
/// question, a vehicle's registration is looked up first, and after the last question the product
/// is saved.
/// </summary>
public abstract class BaseProductInformationViewModel : NavigationalBaseViewModel
{
    private readonly Subject<Unit> trackScreenView = new();
    private readonly Subject<ProductQuestionMonitorableParameters> shouldPerformMonitorable = new();
    private readonly Subject<ProductSaveAnimationParameters> closeWithSaveAnimation = new();
    private int currentStep;

    protected BaseProductInformationViewModel(ProductBaseViewModel productViewModel, ModifyMode modifyMode, int step)
    {
        ProductViewModel = productViewModel;
        productViewModel.ModifyMode = modifyMode;
        currentStep = Math.Clamp(step, 1, productViewModel.OverviewQuestions.Count);
        NextStepCommand = new BaseCommand(_ => NextStep());
        PreviousStepCommand = new BaseCommand(_ => PreviousStep());
    }

    public ProductBaseViewModel ProductViewModel { get; }

    /// <summary>
    /// The product, as the one item of the question form's list.
    /// </summary>
    public IEnumerable<ProductBaseViewModel> ProductDataTemplateSource => new[] { ProductViewModel };

    /// <summary>
    /// The number of the question on screen, from 1.
    /// </summary>
    public int CurrentStep
    {
        get => currentStep;
        private set
        {
            if (SetProperty(ref currentStep, value))
            {
                OnPropertyChanged(nameof(CurrentQuestion));
                trackScreenView.OnNext(Unit.Default);
            }
        }
    }

    public QuestionOverviewViewModel CurrentQuestion => ProductViewModel.OverviewQuestions[CurrentStep - 1];

    public ICommand NextStepCommand { get; }

    public ICommand PreviousStepCommand { get; }

    /// <summary>
    /// Emits whenever another question shows.
    /// </summary>
    public IObservable<Unit> TrackScreenView => trackScreenView;

    public IObservable<ProductQuestionMonitorableParameters> ShouldPerformMonitorable => shouldPerformMonitorable;

    /// <summary>
    /// Emits once the product is saved.
    /// </summary>
    public IObservable<ProductSaveAnimationParameters> CloseWithSaveAnimation => closeWithSaveAnimation;

    protected abstract bool IsLastStep { get; }

    protected virtual void PreviousStep()
    {
        if (CurrentStep > 1)
        {
            CurrentStep--;
        }
        else
        {
            GoBack();
        }
    }

    private void NextStep()
    {
        if (!CurrentQuestion.Validate())
        {
            return;
        }
        // A vehicle's first question is its registration.
        if (ProductViewModel is VehicleProductBaseViewModel vehicle && CurrentStep == 1)
        {
            shouldPerformMonitorable.OnNext(new ProductQuestionMonitorableParameters(vehicle, vehicle.LookUpVehicle, _ => Advance()));
            return;
        }
        Advance();
    }

    private async void Advance()
    {
        if (!IsLastStep)
        {
            CurrentStep++;
            return;
        }
        await ProductViewModel.Save();
        closeWithSaveAnimation.OnNext(new ProductSaveAnimationParameters
        {
            LoadingAndCompletedText = Tuple.Create(Strings.SavingYourDetails, Strings.DetailsSaved),
            ShouldAnimate = ProductViewModel.ModifyMode == ModifyMode.None
        });
    }
}

/// <summary>
/// Adds a product's details, question by question.
/// </summary>
public class AddProductInformationViewModel : BaseProductInformationViewModel
{
    private readonly Subject<Unit> closeWithConfirmation = new();

    public AddProductInformationViewModel(ProductBaseViewModel productViewModel) : base(productViewModel, ModifyMode.None, 1)
    {
        CloseCommand = new BaseCommand(_ => closeWithConfirmation.OnNext(Unit.Default));
    }

    public ICommand CloseCommand { get; }

    /// <summary>
    /// Emits when the user wants to leave before the details are saved.
    /// </summary>
    public IObservable<Unit> CloseWithConfirmation => closeWithConfirmation;

    protected override bool IsLastStep => CurrentStep == ProductViewModel.OverviewQuestions.Count;
}

/// <summary>
/// Changes one of a product's answers; saving it ends the edit.
/// </summary>
public class EditProductInformationViewModel : BaseProductInformationViewModel
{
    public EditProductInformationViewModel(ProductBaseViewModel stepProduct, int step) : base(stepProduct, ModifyMode.Edit, step)
    {
    }

    protected override bool IsLastStep => true;

    protected override void PreviousStep() => GoBack();
}
