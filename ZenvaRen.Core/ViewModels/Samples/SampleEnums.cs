namespace ZenvaRen.Core.ViewModels.Samples;

/// <summary>
/// The pages and cards of the component gallery.
/// </summary>
public enum ComponentType
{
    Buttons,
    Cards,
    Dividers,
    FormElements,
    Headers,
    Icons,
    Selection,
    Tabs,
    QR,
    QuickQuoteCard,
    AllProductsCard,
    RewardCard,
    QuoteCard,
    BigQuoteCard,
    OnboardingSwappableCard,
    Cars,
    Homes,
    Vans,
    Pets,
    AnnualTravel,
    Motorbikes
}

public enum SampleRadioButtonChoice
{
    Option1,
    Option2,
    Option3
}
