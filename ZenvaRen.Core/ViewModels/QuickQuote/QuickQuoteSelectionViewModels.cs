using System.Reactive.Subjects;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.ViewModels.Quotes;
using ZenvaRen.Core.Validators;

namespace ZenvaRen.Core.ViewModels.QuickQuote
{
    /// <summary>
    /// Picks a car or a home quick quote.
    /// </summary>
    public class QuickQuoteSelectionPageViewModel : ModalPageViewModel
    {
        private readonly Subject<PolicyType> shouldGetQuote = new();

        public QuickQuoteSelectionPageViewModel()
        {
            GetCarQuickQuoteCommand = new NamedCommand(Strings.CarQuickQuote, _ => shouldGetQuote.OnNext(PolicyType.Car));
            GetHomeQuickQuoteCommand = new NamedCommand(Strings.HomeQuickQuote, _ => shouldGetQuote.OnNext(PolicyType.Home));
        }

        public NamedCommand GetCarQuickQuoteCommand { get; }

        public NamedCommand GetHomeQuickQuoteCommand { get; }

        public IObservable<PolicyType> ShouldGetQuote => shouldGetQuote;
    }

    /// <summary>
    /// Quick quotes reuse an earlier quote; without one the user is sent to the website.
    /// </summary>
    public abstract class NoPreviousQuotesPageViewModel : ModalPageViewModel
    {
        private readonly Subject<WebAboutItem> openUrl = new();

        protected NoPreviousQuotesPageViewModel(PolicyType policyType)
        {
            GoToWebsiteCommand = new NamedCommand(Strings.GetAQuoteOnOurWebsite, _ => openUrl.OnNext(QuoteLinks.ForProduct(policyType)));
        }

        public NamedCommand GoToWebsiteCommand { get; }

        public IObservable<WebAboutItem> OpenUrl => openUrl;
    }

    /// <summary>
    /// Asks whether the user has had a quote before; a returning user gives the email address of
    /// that quote, a new one is sent to the website.
    /// </summary>
    public abstract class PreExistingOrNewUserSelectionPageViewModel : ModalPageViewModel
    {
        private readonly Subject<WebAboutItem> website = new();
        private readonly Subject<string> shouldGoToExistingUserPage = new();
        private readonly ValidatingValue<object> newOrExistingUser = new(value => value is bool, Strings.ChooseAnAnswer);
        private readonly ValidatingValue<string> emailAddress = new(FormRules.IsEmail, Strings.EnterAValidEmail);
        private bool hasUserAttemptedFormSubmission;

        protected PreExistingOrNewUserSelectionPageViewModel(PolicyType policyType)
        {
            ContinueCommand = new NamedCommand(Strings.ContinueCta, _ => Continue());
            GoToWebsiteCommand = new NamedCommand(Strings.GetAQuoteOnOurWebsite, _ => website.OnNext(QuoteLinks.ForProduct(policyType)));
        }

        public bool BackArrowIsVisible { get; set; }

        public bool HasUserAttemptedFormSubmission
        {
            get => hasUserAttemptedFormSubmission;
            set => SetProperty(ref hasUserAttemptedFormSubmission, value);
        }

        /// <summary>
        /// True for a returning user.
        /// </summary>
        public IValidatingValue NewOrExistingUserValidatingValue => newOrExistingUser;

        public IValidatingValue<string> EmailAddressValidatingValue => emailAddress;

        public NamedCommand ContinueCommand { get; }

        public NamedCommand GoToWebsiteCommand { get; }

        /// <summary>
        /// Emits the email address of a returning user.
        /// </summary>
        public IObservable<string> ShouldGoToExistingUserPage => shouldGoToExistingUserPage;

        protected IObservable<WebAboutItem> Website => website;

        private void Continue()
        {
            HasUserAttemptedFormSubmission = true;
            newOrExistingUser.Validate();
            if (!newOrExistingUser.IsValid)
            {
                return;
            }
            if (newOrExistingUser.Value is false)
            {
                GoToWebsiteCommand.Execute();
                return;
            }
            emailAddress.Validate();
            if (emailAddress.IsValid)
            {
                shouldGoToExistingUserPage.OnNext(emailAddress.Value.Trim());
            }
        }
    }
}

namespace ZenvaRen.Core.ViewModels.QuickQuote.CarQuickQuote
{
    public class CarQQNoPreviousQuotesPageViewModel() : NoPreviousQuotesPageViewModel(PolicyType.Car);

    public class CarQQPreExistingOrNewUserSelectionPageViewModel() : PreExistingOrNewUserSelectionPageViewModel(PolicyType.Car)
    {
        public IObservable<WebAboutItem> OpenUrl => Website;
    }
}

namespace ZenvaRen.Core.ViewModels.QuickQuote.HomeQuickQuote
{
    /// <summary>
    /// The view model of the home quick quote's page for users with no earlier quote.
    /// </summary>
    public class HomeQQNoPreviousQuotesPageViewModel() : NoPreviousQuotesPageViewModel(PolicyType.Home);

    public class HomeQQPreExistingOrNewUserSelectionPageViewModel() : PreExistingOrNewUserSelectionPageViewModel(PolicyType.Home)
    {
        public IObservable<WebAboutItem> ShouldGoToWebsite => Website;
    }
}
