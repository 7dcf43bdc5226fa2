namespace ZenvaRen.Core.Notifications;

/// <summary>
/// Push payloads carry the number, so the order of the values must not change.
/// </summary>
public enum NotificationType
{
    Unknown,
    Unspecified,
    GeneralAlert,
    QuoteMatch,
    MembershipActivated,
    CampaignOffer,
    MTAInsuranceOffer,
    MTAPetQuote,
    MTAHomeQuote,
    MTAMoveandInsureQuote,
    MTAHomeAndAutoQuote,
    MTAVanQuote,
    MTACarQuickQuote,
    MTAHomeQuickQuote,
    MTAVanQuickQuote,
    MTAPetQuickQuote,
    MTABikeQuickQuote,
    MTACarFinanceQuote,
    GenericMessage,
    PageRedirect
}
