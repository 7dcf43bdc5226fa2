using System.Reactive.Subjects;
using System.Windows.Input;
using ZenvaRen.Core.Factories;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.Monitorable;
using ZenvaRen.Core.Services;
using ZenvaRen.Core.ViewModels.Onboarding.OnboardingProductCardViewModels;

namespace ZenvaRen.Core.ViewModels.Onboarding;

/// <summary>
/// Goes through the user's recent quotes one at a time, asking whether to add a reminder for each.
/// A vehicle the user says yes to is looked up first, so its MOT and tax dates are known.
/// </summary>
public class AddOnboardingProductViewModel : BaseViewModel
{
    private readonly List<OnboardingProductCardViewModel> productCards;
    private readonly IRepository<Policy> policyRepository;
    private readonly IMonitorableFactory<string, Vehicle> vehicleMonitorableFactory;
    private readonly List<OnboardingProductCardViewModel> accepted = new();
    private readonly Subject<OnboardingProductsResult> shouldShowAddProductsPage = new();
    private readonly Subject<OnboardingMonitorableParameters> shouldPerformMonitorable = new();
    private int currentStep = 1;

    public AddOnboardingProductViewModel(List<OnboardingProductCardViewModel> productCards)
        : this(productCards, Container.Container.Current.Resolve<IRepository<Policy>>(),
            Container.Container.Current.Resolve<IMonitorableFactory<string, Vehicle>>())
    {
    }

    public AddOnboardingProductViewModel(List<OnboardingProductCardViewModel> productCards, IRepository<Policy> policyRepository,
        IMonitorableFactory<string, Vehicle> vehicleMonitorableFactory)
    {
        this.productCards = productCards;
        this.policyRepository = policyRepository;
        this.vehicleMonitorableFactory = vehicleMonitorableFactory;
        YesCommand = new NamedCommand(Strings.AddAReminderForThisToYourApp, _ => Accept());
        NoCommand = new NamedCommand(Strings.NotNow, _ => NextStep());
        SkipCommand = new BaseCommand(_ => Finish(true));
    }

    /// <summary>
    /// Emits once the user has answered for every quote or skipped the rest.
    /// </summary>
    public IObservable<OnboardingProductsResult> ShouldShowAddProductsPage => shouldShowAddProductsPage;

    /// <summary>
    /// Emits a vehicle lookup to show progress for; OnComplete moves on to the next quote.
    /// </summary>
    public IObservable<OnboardingMonitorableParameters> ShouldPerformMonitorable => shouldPerformMonitorable;

    public int TotalSteps => productCards.Count;

    public int CurrentStep
    {
        get => currentStep;
        private set
        {
            SetProperty(ref currentStep, value);
            OnPropertyChanged(nameof(CurrentProductCard));
        }
    }

    public OnboardingProductCardViewModel CurrentProductCard => productCards.ElementAtOrDefault(CurrentStep - 1);

    public NamedCommand YesCommand { get; }

    public NamedCommand NoCommand { get; }

    /// <summary>
    /// Adds the reminders said yes to so far and leaves the rest.
    /// </summary>
    public ICommand SkipCommand { get; }

    private void Accept()
    {
        var card = CurrentProductCard;
        accepted.Add(card);
        if (string.IsNullOrEmpty(card.Registration))
        {
            NextStep();
            return;
        }
        shouldPerformMonitorable.OnNext(new OnboardingMonitorableParameters(vehicleMonitorableFactory.GetOrCreate(card.Registration),
            NextStep, Strings.VehicleResearcherSuccessMessage));
    }

    private void NextStep()
    {
        if (CurrentStep < TotalSteps)
        {
            CurrentStep++;
        }
        else
        {
            Finish(false);
        }
    }

    private void Finish(bool skipped)
    {
        var cards = accepted.ToList();
        shouldShowAddProductsPage.OnNext(new OnboardingProductsResult(cards.Select(c => c.PolicyType).ToList(), skipped, async () =>
        {
            var stored = true;
            foreach (var card in cards)
            {
                stored &= await policyRepository.Add(new Policy
                {
                    Id = Guid.NewGuid().ToString(),
                    PolicyType = card.PolicyType,
                    Registration = card.Registration
                });
            }
            return stored;
        }));
    }
}

/// <summary>
/// The products the user chose during onboarding; CreatePoliciesFunction stores them.
/// </summary>
public record OnboardingProductsResult(List<PolicyType> PolicyTypesAdded, bool UserSkippedRemainingProducts,
    Func<Task<bool>> CreatePoliciesFunction);

/// <summary>
/// An operation to show the progress of, what to do once it ended and the message for success.
/// </summary>
public record OnboardingMonitorableParameters(IMonitorable<Vehicle> Monitorable, Action OnComplete, string SuccessMessage);
