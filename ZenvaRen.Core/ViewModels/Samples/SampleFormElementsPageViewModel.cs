/*
 * Gallery of validated form questions. Each question is a ValidatingValue that pairs a rule with
 * its error text. Age, email, postcode and registration use FormRules checks, while the dates,
 * radio buttons, picker, pet count and pet names share the AnswerIsRequired message through
 * Required. The check command marks the form as submitted and validates the pet count, then only
 * as many name fields as that count, and shows Valid or Invalid.
 */
using System.Windows.Input;
using ZenvaRen.Core.Models.Policies;

namespace ZenvaRen.Core.ViewModels.Samples;

/// <summary>
/// Every kind of form question with the rules the app's forms use.
/// </summary>
public class SampleFormElementsPageViewModel : NavigationalBaseViewModel
{
    private readonly ValidatingValue<string>[] petNames;
    private bool hasUserAttemptedFormSubmission;
    private string isValidText;

    public SampleFormElementsPageViewModel()
    {
        // Each of the six gets its own ValidatingValue; empty or whitespace-only names fail.
        petNames = Enumerable.Range(0, 6).Select(_ => Required<string>(name => !string.IsNullOrWhiteSpace(name))).ToArray();
        CheckNumberBoxValidityCommand = new BaseCommand(_ => CheckNumberBoxValidity());
    }

    public ValidatingValue<DateTime?> BusinessExpiryDate { get; } = Date();
    public ValidatingValue<DateTime?> CarCareExpiryDate { get; } = Date();
    public ValidatingValue<DateTime?> FinanceExpiryDate { get; } = Date();
    public ValidatingValue<DateTime?> HomeExpiryDate { get; } = Date();
    public ValidatingValue<DateTime?> LifeExpiryDate { get; } = Date();
    public ValidatingValue<DateTime?> MotorExpiryDate { get; } = Date();
    public ValidatingValue<DateTime?> PetExpiryDate { get; } = Date();
    public ValidatingValue<DateTime?> TravelExpiryDate { get; } = Date();
    public ValidatingValue<DateTime?> UtilitiesExpiryDate { get; } = Date();

    /// <summary>
    /// Age is held as text, so IsDriverAge receives the answer as typed.
    /// </summary>
    public ValidatingValue<string> Age { get; } = new(FormRules.IsDriverAge, Strings.ValidAgeIsRequired);
    public ValidatingValue<string> Email { get; } = new(FormRules.IsEmail, Strings.ValidEmailIsRequired);
    public ValidatingValue<string> Postcode { get; } = new(FormRules.IsPostcode, Strings.ValidPostcodeIsRequired);
    public ValidatingValue<string> Registration { get; } = new(FormRules.IsRegistration, Strings.ValidRegistrationNumberIsRequired);

    /// <summary>
    /// Holds a SampleRadioButtonChoice.
    /// </summary>
    public ValidatingValue<object> RadioButtonFormQuestionValidatingValue { get; } = Required<object>(value => value != null);

    /// <summary>
    /// Holds a bool.
    /// </summary>
    public ValidatingValue<object> RadioButtonFormQuestion2ValidatingValue { get; } = Required<object>(value => value != null);

    /// <summary>
    /// The number of pets: one to six.
    /// </summary>
    public ValidatingValue<int?> NumberBoxQuestionValidatingValue { get; } = Required<int?>(count => count is >= 1 and <= 6);

    /// <summary>
    /// Entries One to Six are indexes 0 to 5, the order CheckNumberBoxValidity relies on when it
    /// takes the first names.
    /// </summary>
    public ValidatingValue<string> NumberBoxQuestionEntryOneValidatingValue => petNames[0];
    public ValidatingValue<string> NumberBoxQuestionEntryTwoValidatingValue => petNames[1];
    public ValidatingValue<string> NumberBoxQuestionEntryThreeValidatingValue => petNames[2];
    public ValidatingValue<string> NumberBoxQuestionEntryFourValidatingValue => petNames[3];
    public ValidatingValue<string> NumberBoxQuestionEntryFiveValidatingValue => petNames[4];
    public ValidatingValue<string> NumberBoxQuestionEntrySixValidatingValue => petNames[5];

    /// <summary>
    /// Maps each label to the PolicyType it stands for.
    /// </summary>
    public IDictionary<string, object> PickerOptions { get; } = new Dictionary<string, object>
    {
        { Strings.RemindersCarInsurancePolicy, PolicyType.Car },
        { Strings.RemindersHomeInsurancePolicy, PolicyType.Home },
        { Strings.RemindersPetInsurancePolicy, PolicyType.Pet }
    };

    public ValidatingValue<object> PickerAnswer { get; } = Required<object>(value => value != null);

    /// <summary>
    /// Set to true by CheckNumberBoxValidity; nothing here sets it back.
    /// </summary>
    public bool HasUserAttemptedFormSubmission
    {
        get => hasUserAttemptedFormSubmission;
        set => SetProperty(ref hasUserAttemptedFormSubmission, value);
    }

    public ICommand CheckNumberBoxValidityCommand { get; }

    public string IsValidText
    {
        get => isValidText;
        private set => SetProperty(ref isValidText, value);
    }

    /// <summary>
    /// The number of pets and a name for each of them must be valid.
    /// </summary>
    private void CheckNumberBoxValidity()
    {
        HasUserAttemptedFormSubmission = true;
        NumberBoxQuestionValidatingValue.Validate();
        // A count of 3 checks names one to three only, and a null count checks none. A count above
        // 6 checks all six, though the count then fails its own rule.
        var names = petNames.Take(NumberBoxQuestionValidatingValue.Value ?? 0).ToList();
        names.ForEach(name => name.Validate());
        // Both the count and every checked name must pass: a count of 2 with name two blank gives
        // Invalid.
        IsValidText = NumberBoxQuestionValidatingValue.IsValid && names.All(name => name.IsValid) ? Strings.Valid : Strings.Invalid;
    }

    /// <summary>
    /// Any non-null date passes; its value is not checked.
    /// </summary>
    private static ValidatingValue<DateTime?> Date() => Required<DateTime?>(date => date.HasValue);

    /// <summary>
    /// Gives any rule the shared AnswerIsRequired message.
    /// </summary>
    private static ValidatingValue<T> Required<T>(Func<T, bool> rule) => new(rule, Strings.AnswerIsRequired);
}
