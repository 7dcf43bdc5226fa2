/*
 * Holds the request pages of the car and home quick quotes. On submit, each page marks the form as
 * attempted and validates its fields. When every field is valid, it pushes one payload through a
 * subject for its subscribers to act on. The payload holds the API request and a fresh observable
 * of polling questions from the injected factory. The car page can also take a registration from
 * the user's saved car policies, and it lists those registrations three at a time unless expanded.
 */
using System.Reactive.Subjects;
using System.Windows.Input;
using ZenvaRen.Api.SDK.QuickQuote;
using ZenvaRen.Core.Factories;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.Services;
using ZenvaRen.Core.Validators;
using ZenvaRen.Core.ViewModels.Polling;
using ZenvaRen.Core.ViewModels.Polling.PollingResponses;

namespace ZenvaRen.Core.ViewModels.QuickQuote.CarQuickQuote
{
    /// <summary>
    /// Asks for the registration of a car quick quote, typed in or picked from the user's car
    /// products; a valid registration and email address start the quote, with the questions to
    /// ask while it is worked out.
    /// </summary>
    public class CarQQRequestPageViewModel : ModalPageViewModel
    {
        /// <summary>
        /// Saved registrations shown before "show more".
        /// </summary>
        private const int RegistrationsShown = 3;

        /// <summary>
        /// Queried anew on every read of SavedRegistrations, so the list, its count and the button
        /// visibility always reflect the repository's current contents.
        /// </summary>
        private readonly IRepository<Policy> policyRepository;
        private readonly IFactory<IObservable<IEnumerable<PollingQuestionBaseViewModel>>, PollingQuestionParameters> pollingQuestionFactory;
        private readonly IRatingAlertService ratingAlertService;
        private readonly Subject<PollingQuestionRequestPayload<QuickQuoteApiRequest>> shouldFetchANewQuote = new();
        private bool hasUserAttemptedFormSubmission;
        private bool showAllMyProductsVehicles;

        public CarQQRequestPageViewModel(IRepository<Policy> policyRepository,
            IFactory<IObservable<IEnumerable<PollingQuestionBaseViewModel>>, PollingQuestionParameters> pollingQuestionFactory,
            IRatingAlertService ratingAlertService)
        {
            this.policyRepository = policyRepository;
            this.pollingQuestionFactory = pollingQuestionFactory;
            this.ratingAlertService = ratingAlertService;
            // The command parameter goes straight to FetchANewQuote, so a bound saved registration
            // can start a quote in one tap.
            FetchANewQuoteCommand = new BaseCommand(FetchANewQuote);
        }

        public ValidatingValue<string> Email { get; } = new(FormRules.IsEmail, Strings.EnterAValidEmail);

        public ValidatingValue<string> Registration { get; } = new(FormRules.IsRegistration, Strings.EnterAValidRegistration);

        public bool BackArrowIsVisible { get; set; }

        public bool HasUserAttemptedFormSubmission
        {
            get => hasUserAttemptedFormSubmission;
            set => SetProperty(ref hasUserAttemptedFormSubmission, value);
        }

        /// <summary>
        /// Takes a saved registration, or none to use the one typed in.
        /// </summary>
        public BaseCommand FetchANewQuoteCommand { get; }

        /// <summary>
        /// The registrations of the user's car products; the first few unless all are shown.
        /// </summary>
        public IEnumerable<string> MyProductsSavedCarPolicyRegistrations => ShowAllMyProductsVehicles
            ? SavedRegistrations
            : SavedRegistrations.Take(RegistrationsShown);

        public bool ShowAllMyProductsVehicles
        {
            get => showAllMyProductsVehicles;
            set
            {
                // SetProperty returns true only on a real change. The derived registration list
                // has no setter of its own, so its change notification is raised here.
                if (SetProperty(ref showAllMyProductsVehicles, value))
                {
                    OnPropertyChanged(nameof(MyProductsSavedCarPolicyRegistrations));
                }
            }
        }

        /// <summary>
        /// Counts distinct saved registrations: with 4 the button shows, with 3 or fewer it stays
        /// hidden.
        /// </summary>
        public bool ShowMoreOrLessButtonIsVisible => SavedRegistrations.Count() > RegistrationsShown;

        public IObservable<PollingQuestionRequestPayload<QuickQuoteApiRequest>> ShouldFetchANewQuote => shouldFetchANewQuote;

        /// <summary>
        /// Skips non-car policies and empty registrations and removes duplicates. For example, car
        /// "AB1", car "AB1", van "CD2" and car "" give just "AB1".
        /// </summary>
        private IEnumerable<string> SavedRegistrations => policyRepository.GetAll()
            .Where(policy => policy.PolicyType == PolicyType.Car && !string.IsNullOrEmpty(policy.Registration))
            .Select(policy => policy.Registration)
            .Distinct();

        public void ShowRatingAlert() => ratingAlertService.ShowAlert();

        private void FetchANewQuote(object savedRegistration)
        {
            // A string parameter overwrites whatever was typed. Any other parameter, including
            // null, keeps the typed value.
            if (savedRegistration is string registration)
            {
                Registration.Value = registration;
            }
            // Set before validating, so the flag is true even when this submission fails.
            HasUserAttemptedFormSubmission = true;
            // Both fields are validated before either result is checked, so both can show their
            // errors at once.
            Registration.Validate();
            Email.Validate();
            if (!Registration.IsValid || !Email.IsValid)
            {
                return;
            }
            // Trims the email, strips spaces from the registration and upper-cases it: "ab12 cde"
            // becomes "AB12CDE". The polling parameters below reuse this normalised value.
            var request = new QuickQuoteApiRequest { Email = Email.Value.Trim(), Registration = Registration.Value.Replace(" ", "").ToUpperInvariant() };
            // The factory runs once per valid submission, so each request gets its own question
            // stream.
            shouldFetchANewQuote.OnNext(new PollingQuestionRequestPayload<QuickQuoteApiRequest>(request,
                pollingQuestionFactory.Create(new PollingQuestionParameters(PolicyType.Car, request.Registration))));
        }
    }
}

namespace ZenvaRen.Core.ViewModels.QuickQuote.HomeQuickQuote
{
    /// <summary>
    /// Asks which cover a home quick quote is for; with a valid email address it starts the
    /// quote, with the questions to ask while it is worked out.
    /// </summary>
    public class HomeQQRequestPageViewModel : ModalPageViewModel
    {
        private readonly IFactory<IObservable<IEnumerable<PollingQuestionBaseViewModel>>, PollingQuestionParameters> pollingQuestionFactory;
        private readonly IRatingAlertService ratingAlertService;
        private readonly Subject<PollingQuestionRequestPayload<HomeQuickQuoteApiRequest>> shouldFetchANewQuote = new();
        /// <summary>
        /// Only a HomeCoverType value passes, so a null value, meaning no choice made yet, fails
        /// with the choose-an-answer message.
        /// </summary>
        private readonly ValidatingValue<object> homeCoverType = new(value => value is Models.Policies.HomeCoverType, Strings.ChooseAnAnswer);
        private bool hasUserAttemptedFormSubmission;

        public HomeQQRequestPageViewModel(
            IFactory<IObservable<IEnumerable<PollingQuestionBaseViewModel>>, PollingQuestionParameters> pollingQuestionFactory,
            IRatingAlertService ratingAlertService)
        {
            this.pollingQuestionFactory = pollingQuestionFactory;
            this.ratingAlertService = ratingAlertService;
            FetchANewQuoteCommand = new BaseCommand(_ => FetchANewQuote());
        }

        public ValidatingValue<string> Email { get; } = new(FormRules.IsEmail, Strings.EnterAValidEmail);

        public bool BackArrowIsVisible { get; set; }

        public bool HasUserAttemptedFormSubmission
        {
            get => hasUserAttemptedFormSubmission;
            set => SetProperty(ref hasUserAttemptedFormSubmission, value);
        }

        /// <summary>
        /// A Models.Policies.HomeCoverType.
        /// </summary>
        public IValidatingValue HomeCoverType => homeCoverType;

        public ICommand FetchANewQuoteCommand { get; }

        public IObservable<PollingQuestionRequestPayload<HomeQuickQuoteApiRequest>> ShouldFetchANewQuote => shouldFetchANewQuote;

        public void ShowRatingAlert() => ratingAlertService.ShowAlert();

        private void FetchANewQuote()
        {
            HasUserAttemptedFormSubmission = true;
            // Both values are validated before either is checked, so missing cover and a bad email
            // are reported together.
            homeCoverType.Validate();
            Email.Validate();
            if (!homeCoverType.IsValid || !Email.IsValid)
            {
                return;
            }
            // The back end counts covers from 1: buildings, contents, both.
            var request = new HomeQuickQuoteApiRequest { Email = Email.Value.Trim(), CoverType = (int)homeCoverType.Value + 1 };
            // Home questions are keyed by policy type alone, with no registration.
            shouldFetchANewQuote.OnNext(new PollingQuestionRequestPayload<HomeQuickQuoteApiRequest>(request,
                pollingQuestionFactory.Create(new PollingQuestionParameters(PolicyType.Home))));
        }
    }
}
