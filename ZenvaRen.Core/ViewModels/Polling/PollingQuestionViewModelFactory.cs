using System.Reactive.Linq;
using ZenvaRen.Core.Factories;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.Services;
using ZenvaRen.Core.Services.FeatureProvider;

namespace ZenvaRen.Core.ViewModels.Polling;

/// <summary>
/// The quote being waited for.
/// </summary>
public record PollingQuestionParameters(PolicyType PolicyType, string Registration = null);

/// <summary>
/// Picks the questions to ask while a quote is worked out: whether the insurance renews by itself
/// (until answered once), an MOT reminder for a vehicle without one, and a finance quote for a car
/// or motorbike when finance is switched on.
/// </summary>
public class PollingQuestionViewModelFactory : IFactory<IObservable<IEnumerable<PollingQuestionBaseViewModel>>, PollingQuestionParameters>
{
    private readonly IAppConfig appConfig;
    private readonly INotificationRuntime notificationRuntime;
    private readonly IFeatureProvider featureProvider;
    private readonly CarFinanceQuestionViewModel carFinanceQuestion;

    public PollingQuestionViewModelFactory(IAppConfig appConfig, INotificationRuntime notificationRuntime, IFeatureProvider featureProvider,
        CarFinanceQuestionViewModel carFinanceQuestion)
    {
        this.appConfig = appConfig;
        this.notificationRuntime = notificationRuntime;
        this.featureProvider = featureProvider;
        this.carFinanceQuestion = carFinanceQuestion;
    }

    public IObservable<IEnumerable<PollingQuestionBaseViewModel>> Create(PollingQuestionParameters param)
        => featureProvider.CarFinanceEnabled.ObservableValue.Take(1).Select(financeEnabled =>
        {
            var remindersOn = appConfig.AllNotificationsAllowed && appConfig.RemindersNotificationsAllowed;
            var questions = new List<PollingQuestionBaseViewModel>();
            if (!appConfig.HasAnsweredAutoRenewalQuestion)
            {
                questions.Add(remindersOn
                    ? new AutoRenewalQuestionV2ViewModel(appConfig, notificationRuntime)
                    : new AutoRenewalQuestionV3ViewModel(appConfig, notificationRuntime));
            }
            if (param.Registration != null && !(appConfig.AllNotificationsAllowed && appConfig.MotNotificationsAllowed))
            {
                questions.Add(new MotQuestionViewModel(param.Registration, appConfig, notificationRuntime));
            }
            if (financeEnabled && param.Registration != null && param.PolicyType is PolicyType.Car or PolicyType.Motorbike or PolicyType.Bike
                && carFinanceQuestion.IsOfferedFor(param))
            {
                carFinanceQuestion.Prepare(param);
                questions.Add(carFinanceQuestion);
            }
            return (IEnumerable<PollingQuestionBaseViewModel>)questions;
        });
}
