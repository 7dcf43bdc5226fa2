/*
 * Works with the polling factory, which calls IsOfferedFor and then Prepare before listing this
 * question, so the registration and the requested flag carry over from one quote to the next. A
 * yes switches the texts and the promotion on at once. It then values the vehicle and prices
 * finance from that value. On success it schedules a notification with no delay; otherwise it
 * shows the unavailable text. Only after that does the question count as answered.
 */
using System.Reactive.Linq;
using ZenvaRen.Api.SDK.CarFinance;
using ZenvaRen.Api.SDK.QuickQuote;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.Navigation;
using ZenvaRen.Core.Notifications;
using ZenvaRen.Core.Services;

namespace ZenvaRen.Core.ViewModels.Polling;

/// <summary>
/// Offers a finance quote for the vehicle being quoted. A yes values the vehicle, prices the
/// finance and sends the quote as a notification; the question then shows the rewards promotion.
/// One instance serves the app, so a vehicle is offered finance once.
/// </summary>
public class CarFinanceQuestionViewModel : PollingQuestionBaseViewModel
{
    /// <summary>
    /// The deposit is truncated: a vehicle valued at 12,345 gives (int)1234.5, so 1234.
    /// </summary>
    public const int Term = 48;
    public const double DepositShare = 0.1;
    public const double RepresentativeApr = 9.9;

    private readonly IQuickQuoteService quickQuoteService;
    private readonly ICarFinanceService carFinanceService;
    private readonly ILocalNotificationScheduler localNotificationScheduler;
    private string registration;
    private bool hasRequestedFinanceQuote;
    private bool showRewardsPromotion;
    private bool motorbikeRewardsEnabled;

    public CarFinanceQuestionViewModel(IQuickQuoteService quickQuoteService, ICarFinanceService carFinanceService,
        ILocalNotificationScheduler localNotificationScheduler)
    {
        this.quickQuoteService = quickQuoteService;
        this.carFinanceService = carFinanceService;
        this.localNotificationScheduler = localNotificationScheduler;
        Title = Strings.IPNeedAFinanceQuoteTitle;
        Text = Strings.IPNeedAFinanceQuoteDescription;
        // This is not built with Answer, so Answered fires only when RequestFinanceQuote ends. No
        // answers at once and changes nothing.
        PrimaryCommand = new NamedCommand(Strings.YesPlease, async _ => await RequestFinanceQuote());
        SecondaryCommand = Answer(Strings.NoThanks, () => { });
    }

    public bool HasRequestedFinanceQuote
    {
        get => hasRequestedFinanceQuote;
        private set => SetProperty(ref hasRequestedFinanceQuote, value);
    }

    public bool ShowRewardsPromotion
    {
        get => showRewardsPromotion;
        private set => SetProperty(ref showRewardsPromotion, value);
    }

    public bool MotorbikeRewardsEnabled
    {
        get => motorbikeRewardsEnabled;
        private set => SetProperty(ref motorbikeRewardsEnabled, value);
    }

    /// <summary>
    /// False once finance was requested for this vehicle.
    /// </summary>
    public bool IsOfferedFor(PollingQuestionParameters parameters)
        => !(HasRequestedFinanceQuote && string.Equals(registration, parameters.Registration, StringComparison.OrdinalIgnoreCase));

    /// <summary>
    /// Sets the question up for the vehicle being quoted.
    /// </summary>
    public void Prepare(PollingQuestionParameters parameters)
    {
        registration = parameters.Registration;
        // Both Motorbike and Bike count for motorbike rewards.
        MotorbikeRewardsEnabled = parameters.PolicyType is PolicyType.Motorbike or PolicyType.Bike;
        // This clears the flag that IsOfferedFor reads, so Prepare must come after that check, as
        // it does in the factory.
        HasRequestedFinanceQuote = false;
        ShowRewardsPromotion = false;
        Title = Strings.IPNeedAFinanceQuoteTitle;
        Text = Strings.IPNeedAFinanceQuoteDescription;
    }

    private async Task RequestFinanceQuote()
    {
        // Set before any await, so IsOfferedFor already refuses this vehicle while the request
        // runs, and still does if the request fails.
        HasRequestedFinanceQuote = true;
        Title = Strings.CarFinanceRequestedTitle;
        Text = Strings.CarFinanceRequestedText;
        ShowRewardsPromotion = true;
        // Copied so that a Prepare for another vehicle during the awaits does not change which
        // registration is priced or named in the notification.
        var requested = registration;
        try
        {
            var value = await quickQuoteService.GetVehicleValue(requested);
            // A missing response gives a value of 0, and the cast drops any fraction.
            var carValue = (int)(value.Response?.VehicleValue ?? 0);
            var finance = await carFinanceService.GetCarFinanceQuote(new CarFinanceApiRequest
            {
                CarValue = carValue, Term = Term, Deposit = (int)(carValue * DepositShare), Apr = RepresentativeApr
            });
            // Success needs a response that carries no error message.
            if (finance.Response != null && string.IsNullOrEmpty(finance.Response.ErrorMessage))
            {
                // A zero delay schedules it straight away, with the finance result attached.
                localNotificationScheduler.ScheduleLocalNotification(TimeSpan.Zero, new NotificationData
                {
                    Type = NotificationType.MTACarFinanceQuote,
                    Title = Strings.CarFinanceResultTitle,
                    Message = string.Format(Strings.CarFinanceReadyMessage, requested),
                    Registration = requested,
                    DestinationPage = DestinationPage.None
                }, new CarFinanceQuote { Registration = requested, Result = finance.Response });
            }
            else
            {
                Text = Strings.FinanceQuoteUnavailable;
            }
        }
        catch (Exception)
        {
            // A failure in either call ends the same way as an unavailable quote.
            Text = Strings.FinanceQuoteUnavailable;
        }
        // Raised on every path, so the next question follows once the request has ended.
        MarkAnswered();
    }
}
