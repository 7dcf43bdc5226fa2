using ZenvaRen.Core.Factories;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.Services;
using ZenvaRen.Core.Validators;

namespace ZenvaRen.Core.ViewModels.MyProducts;

/// <summary>
/// How a product's questions are being answered.
/// </summary>
public enum ModifyMode
{
    /// <summary>
    /// Adding the product's details for the first time.
    /// </summary>
    None,
    Edit
}

/// <summary>
/// The services a product's view model saves and checks itself with.
/// </summary>
internal class ProductServices
{
    public IRepository<Policy> Policies { get; init; }

    public IPermissionManager PermissionManager { get; init; }

    public IOpenSystemAppSettingsService SystemSettings { get; init; }

    /// <summary>
    /// Looks a registration up.
    /// </summary>
    public IMonitorableFactory<string, Vehicle> VehicleLookup { get; init; }
}

/// <summary>
/// A product the user keeps reminders for, as its pages show it: its questions, in the order they
/// are asked, and how many are answered.
/// </summary>
public abstract class ProductBaseViewModel : BaseViewModel
{
    private readonly List<QuestionOverviewViewModel> overviewQuestions = new();

    internal ProductBaseViewModel(Policy policy, ProductServices services)
    {
        Policy = policy;
        Services = services;
        SystemSettingsNavigationCommand = new BlockingCommand(_ =>
        {
            services.SystemSettings.OpenSystemAppSettings();
            services.PermissionManager.CheckSystemNotificationPermission();
            OnPropertyChanged(nameof(SystemNotificationsDisabled));
            return Task.CompletedTask;
        });
    }

    public PolicyType PolicyType => Policy.PolicyType;

    /// <summary>
    /// The product's name, or what identifies it (e.g. its registration).
    /// </summary>
    public virtual string DisplayValue => ProductName(PolicyType);

    /// <summary>
    /// True once the expiry date has passed: the user is asked whether it renewed.
    /// </summary>
    public bool IsRenewing => ExpiryDate.Value?.Date < DateTime.Today;

    public bool AllDetailsAdded => OverviewQuestions.All(question => question.IsAnswered);

    public ModifyMode ModifyMode { get; set; }

    /// <summary>
    /// Null when the product has nothing to explain before its questions.
    /// </summary>
    public virtual ProductDisclaimer Disclaimer => null;

    public ValidatingValue<DateTime?> ExpiryDate { get; private set; }

    public ValidatingValue<string> Provider { get; private set; }

    public ValidatingValue<string> PolicyNumber { get; private set; }

    /// <summary>
    /// The product's questions, in the order they are asked.
    /// </summary>
    public IList<QuestionOverviewViewModel> OverviewQuestions => overviewQuestions;

    /// <summary>
    /// Opens the system's notification settings for this app.
    /// </summary>
    public BlockingCommand SystemSettingsNavigationCommand { get; }

    public bool SystemNotificationsDisabled => !Services.PermissionManager.HasNotificationsPermission;

    internal string Id => Policy.Id;

    internal ProductServices Services { get; }

    protected Policy Policy { get; }

    /// <summary>
    /// The product as stored.
    /// </summary>
    public Policy ConvertToModel()
    {
        var policy = new Policy { Id = Policy.Id, PolicyType = Policy.PolicyType };
        Fill(policy);
        return policy;
    }

    /// <summary>
    /// True while no detail has been added: the product was only picked from the list.
    /// </summary>
    public bool IsSkeleton() => !OverviewQuestions.Any(question => question.IsAnswered);

    internal Task<bool> Save() => Services.Policies.Upsert(ConvertToModel());

    internal Task<bool> Delete() => Services.Policies.Remove(ConvertToModel());

    /// <summary>
    /// Copies the answers into the model.
    /// </summary>
    protected virtual void Fill(Policy policy)
    {
        policy.ExpiryDate = ExpiryDate.Value;
        policy.Provider = Provider.Value;
        policy.PolicyNumber = PolicyNumber.Value;
    }

    protected void AskExpiryDate(bool optional = false)
        => ExpiryDate = Ask(Policy.ExpiryDate, Strings.RemindersQuestionPolicyExpiryDate, Strings.DatePickerEmptyState, optional, "expiry_date");

    protected void AskProvider(string question = Strings.RemindersQuestionInsurer)
        => Provider = Ask(Policy.Provider, question, question, true, "provider");

    protected void AskPolicyNumber()
        => PolicyNumber = Ask(Policy.PolicyNumber, Strings.RemindersQuestionPolicyNumber, Strings.RemindersQuestionPolicyNumber, true, "policy_number");

    /// <summary>
    /// Adds the next question. An optional question may stay empty; a given answer must pass the
    /// rule.
    /// </summary>
    protected ValidatingValue<T> Ask<T>(T answer, string question, string placeholder, bool optional, string trackingEventField,
        Func<T, bool> rule = null, string errorMessage = null)
    {
        var value = new ValidatingValue<T>(v => IsEmpty(v) ? optional : rule?.Invoke(v) ?? true, errorMessage ?? Strings.AnswerThisQuestion)
        {
            FormLabel = question,
            FormPlaceholder = placeholder,
            Value = answer
        };
        overviewQuestions.Add(new QuestionOverviewViewModel(overviewQuestions.Count + 1, question, optional, trackingEventField, value,
            () => !IsEmpty(value.Value), () => value.IsValid));
        return value;
    }

    internal static string ProductName(PolicyType policyType) => policyType switch
    {
        PolicyType.Car => Strings.RemindersCarInsurancePolicy,
        PolicyType.Van => Strings.RemindersVanInsurancePolicy,
        PolicyType.Motorbike or PolicyType.Bike => Strings.RemindersMotorbikeInsurancePolicy,
        PolicyType.Home => Strings.RemindersHomeInsurancePolicy,
        PolicyType.Pet => Strings.RemindersPetInsurancePolicy,
        PolicyType.Travel => Strings.RemindersTravelInsurancePolicy,
        PolicyType.Mortgage => Strings.RemindersMortgagePolicy,
        PolicyType.Energy => Strings.RemindersEnergyPolicy,
        PolicyType.Broadband => Strings.RemindersBroadbandPolicy,
        PolicyType.Mobile => Strings.RemindersMobilePolicy,
        PolicyType.BreakdownCover or PolicyType.Breakdown => Strings.RemindersBreakdownCover,
        _ => policyType.ToString()
    };

    private static bool IsEmpty<T>(T value) => value is null || value is string text && string.IsNullOrWhiteSpace(text);
}

/// <summary>
/// A note shown before a product's questions, with more behind an expandable title.
/// </summary>
public class ProductDisclaimer
{
    public string DisclaimerTitle { get; init; }

    public string DisclaimerExpandableLabelTitle { get; init; }

    public string DisclaimerExpandableLabelDescription { get; init; }
}

/// <summary>
/// One of a product's questions: its number, text, whether it may stay empty and whether the
/// user has tried to move on from it.
/// </summary>
public class QuestionOverviewViewModel : BaseViewModel
{
    private readonly IValidatingValue answer;
    private readonly Func<bool> isAnswered;
    private readonly Func<bool> isValid;
    private bool hasUserAttemptedFormSubmission;

    internal QuestionOverviewViewModel(int questionNumber, string question, bool isOptional, string trackingEventField,
        IValidatingValue answer, Func<bool> isAnswered, Func<bool> isValid)
    {
        QuestionNumberDisplay = questionNumber;
        Question = question;
        IsOptional = isOptional;
        TrackingEventField = trackingEventField;
        this.answer = answer;
        this.isAnswered = isAnswered;
        this.isValid = isValid;
    }

    public int QuestionNumberDisplay { get; }

    public string Question { get; }

    public bool IsOptional { get; }

    /// <summary>
    /// Names the question in analytics.
    /// </summary>
    public string TrackingEventField { get; }

    public bool HasUserAttemptedFormSubmission
    {
        get => hasUserAttemptedFormSubmission;
        set => SetProperty(ref hasUserAttemptedFormSubmission, value);
    }

    internal bool IsAnswered => isAnswered();

    /// <summary>
    /// Shows the question's error when its answer is not acceptable; true when it is.
    /// </summary>
    internal bool Validate()
    {
        HasUserAttemptedFormSubmission = true;
        answer.Validate();
        return isValid();
    }
}
