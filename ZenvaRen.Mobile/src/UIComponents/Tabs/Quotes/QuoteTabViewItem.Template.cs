namespace ZenvaRen.Mobile.UIComponents.Tabs.Quotes;

public partial class QuoteTabViewItem
{
    /// <summary>
    /// The card each quote shows as, built by QuoteCardTemplateLoader, which finds the policy-type converter in
    /// this view's resources before the app's.
    /// </summary>
    public DataTemplate QuoteCardTemplate => new(new QuoteCardTemplateLoader { parentValues = [this] }.LoadDataTemplate);

    private sealed partial class QuoteCardTemplateLoader
    {
        internal object[] parentValues;
    }
}
