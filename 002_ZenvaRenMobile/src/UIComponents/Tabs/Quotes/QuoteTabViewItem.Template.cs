namespace ZenvaRen.Mobile.UIComponents.Tabs.Quotes;

public partial class QuoteTabViewItem
{
    /// <summary>
    /// The card each quote shows as, built by the loader da; da finds the policy-type converter in
    /// this view's resources before the app's.
    /// </summary>
    public DataTemplate QuoteCardTemplate => new(new da { parentValues = [this] }.LoadDataTemplate);

    private sealed partial class da
    {
        internal object[] parentValues;
    }
}
