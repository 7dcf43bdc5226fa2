/*
 * Collects a driver's answers for an indicative car insurance price and, once every answer passes
 * its rule, emits a normalised request for the polling page. Setting Request fills in the
 * registration and annual mileage from an existing request. Age, postcode, years of no claims
 * bonus and whether that bonus is protected are asked on the page. GetQuote runs RequestQuote,
 * which validates every answer and then either signals ScrollToTop so the errors show, or emits
 * the request on GotoPollingPage. The protection question only counts while a bonus above zero is
 * chosen.
 */
using System.Reactive;
using System.Reactive.Subjects;
using System.Windows.Input;
using ZenvaRen.Api.SDK.IndicativePrice;
using ZenvaRen.Core.Services;
using ZenvaRen.Core.Validators;
using ZenvaRen.Core.ViewModels.QuickQuote;

namespace ZenvaRen.Core.ViewModels.IndicativePrice;

/// <summary>
/// The questions of an indicative insurance price. Opened from running costs, the vehicle and
/// its mileage are known already and only the driver's details are asked.
/// </summary>
public class IndicativePriceRequestViewModel : ModalPageViewModel
{
    private readonly IRatingAlertService ratingAlertService;
    private readonly Subject<IndicativePriceApiRequest> gotoPollingPage = new();
    private readonly Subject<Unit> scrollToTop = new();
    /// <summary>
    /// Holds the int picked from YearsNCBOptions as an object; null or any non-int value fails with
    /// the "choose" message.
    /// </summary>
    private readonly ValidatingValue<object> yearsNoClaimsBonus = new(value => value is int, Strings.ChooseYourNoClaimsBonus)
    {
        FormPlaceholder = Strings.NoClaimsBonus
    };
    /// <summary>
    /// Any bool passes, so "no" (false) is a valid answer; the question is only checked and sent
    /// while NcbVisible is true.
    /// </summary>
    private readonly ValidatingValue<object> ncbCurrentlyProtected = new(value => value is bool, Strings.ChooseAnAnswer);
    private readonly ValidatingValue<object> annualMileage = new(value => value is int, Strings.ChooseYourMileage)
    {
        FormPlaceholder = Strings.RCAnnualMileage
    };
    private IndicativePriceApiRequest request;
    private bool hasUserAttemptedFormSubmission;

    public IndicativePriceRequestViewModel(IRatingAlertService ratingAlertService)
    {
        this.ratingAlertService = ratingAlertService;
        // NcbVisible is computed from the bonus value, so each change to that value re-raises
        // NcbVisible and the protection question shows or hides.
        yearsNoClaimsBonus.PropertyChanged += (_, _) => OnPropertyChanged(nameof(NcbVisible));
        GetQuote = new BaseCommand(_ => RequestQuote());
    }

    /// <summary>
    /// The request the page was opened with; its vehicle and mileage are used.
    /// </summary>
    public IndicativePriceApiRequest Request
    {
        get => request;
        set
        {
            // A null request clears both the registration and the mileage, so they must then be
            // given again before the form passes.
            SetProperty(ref request, value);
            Registration.Value = value?.VehicleRegistrationNumber;
            annualMileage.Value = value?.AnnualMileage;
        }
    }

    public ValidatingValue<string> Registration { get; } = new(FormRules.IsRegistration, Strings.EnterAValidRegistration);

    public ValidatingValue<string> Age { get; } = new(FormRules.IsDriverAge, Strings.EnterYourAge);

    public ValidatingValue<string> Postcode { get; } = new(FormRules.IsPostcode, Strings.EnterAValidPostcode);

    /// <summary>
    /// The number of years, from YearsNCBOptions.
    /// </summary>
    public ValidatingValue<object> YearsNoClaimsBonus => yearsNoClaimsBonus;

    /// <summary>
    /// Values 0 to 9, keyed by their label, e.g. 3 is listed as "3 years".
    /// </summary>
    public IDictionary<string, object> YearsNCBOptions { get; } = Enumerable.Range(0, 10)
        .ToDictionary(years => string.Format(Strings.YearsFormat, years), years => (object)years);

    /// <summary>
    /// A bonus can only be protected when there is one.
    /// </summary>
    public bool NcbVisible => yearsNoClaimsBonus.Value is > 0;

    public IValidatingValue<object> NcbCurrentlyProtected => ncbCurrentlyProtected;

    /// <summary>
    /// Miles a year, from AnnualMileageOptions.
    /// </summary>
    public ValidatingValue<object> AnnualMileage => annualMileage;

    /// <summary>
    /// Steps 1 to 10 give 2000 to 20000 miles in 2000s, e.g. step 3 is 6000, labelled with group
    /// separators through the N0 format.
    /// </summary>
    public IDictionary<string, object> AnnualMileageOptions { get; } = Enumerable.Range(1, 10)
        .ToDictionary(step => string.Format(Strings.MilesFormat, step * 2000), step => (object)(step * 2000));

    public bool HasUserAttemptedFormSubmission
    {
        get => hasUserAttemptedFormSubmission;
        set => SetProperty(ref hasUserAttemptedFormSubmission, value);
    }

    public ICommand GetQuote { get; }

    /// <summary>
    /// Emits a complete request.
    /// </summary>
    public IObservable<IndicativePriceApiRequest> GotoPollingPage => gotoPollingPage;

    /// <summary>
    /// Emits when an answer is missing or wrong, so its error shows.
    /// </summary>
    public IObservable<Unit> ScrollToTop => scrollToTop;

    public void ShowRatingAlert() => ratingAlertService.ShowAlert();

    private void RequestQuote()
    {
        // Set before validating so the form shows errors from this attempt on.
        HasUserAttemptedFormSubmission = true;
        // With no bonus picked, or 0 years, the protection answer is left out and neither
        // validated nor required.
        var answers = new IValidatingValue[] { Registration, Age, Postcode, yearsNoClaimsBonus, annualMileage }
            .Concat(NcbVisible ? new[] { ncbCurrentlyProtected } : Array.Empty<IValidatingValue>());
        foreach (var answer in answers)
        {
            // Every answer is validated, not just up to the first failure, so all errors appear at
            // once.
            answer.Validate();
        }
        if (!Registration.IsValid || !Age.IsValid || !Postcode.IsValid || !yearsNoClaimsBonus.IsValid || !annualMileage.IsValid
            || NcbVisible && !ncbCurrentlyProtected.IsValid)
        {
            scrollToTop.OnNext(Unit.Default);
            return;
        }
        // The registration loses all spaces and is upper-cased ("ab12 cde" becomes "AB12CDE"),
        // while the postcode is only trimmed and upper-cased, keeping inner spaces ("sw1a 1aa"
        // becomes "SW1A 1AA"). Age has already passed IsDriverAge's TryParse, and protection is
        // false whenever no bonus was picked.
        gotoPollingPage.OnNext(new IndicativePriceApiRequest
        {
            VehicleRegistrationNumber = Registration.Value.Replace(" ", "").ToUpperInvariant(),
            Age = int.Parse(Age.Value),
            Postcode = Postcode.Value.Trim().ToUpperInvariant(),
            YearsNoClaimsBonus = (int)yearsNoClaimsBonus.Value,
            NcbCurrentlyProtected = NcbVisible && (bool)ncbCurrentlyProtected.Value,
            AnnualMileage = (int)annualMileage.Value
        });
    }
}
