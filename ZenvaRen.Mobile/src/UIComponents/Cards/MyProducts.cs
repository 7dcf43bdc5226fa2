/*
 * Builds a product card as a vertical stack of title, details counter, one detail row and an
 * extra-details line. The counter's five inputs are forwarded by bindings from this view's own
 * properties. The detail row is not bound; ShowDetail sets it directly each time
 * DetailsDisplayValues is given a new value. The row starts hidden and shows only once a non-empty
 * sequence arrives.
 */
using ZenvaRen.Core.Models.Policies;

namespace ZenvaRen.Mobile.UIComponents.Cards;

/// <summary>
/// A product of the user's: its title, how many of its details are added (DetailsCounter), the
/// first detail given (DetailsDisplayValues holds its label, then its value) and a line of extra
/// details.
/// </summary>
public class MyProducts : ContentView
{
    public static readonly BindableProperty TitleProperty =
        BindableProperty.Create(nameof(Title), typeof(string), typeof(MyProducts));

    public static readonly BindableProperty PolicyTypeProperty =
        BindableProperty.Create(nameof(PolicyType), typeof(PolicyType), typeof(MyProducts));

    public static readonly BindableProperty AllDetailsAddedProperty =
        BindableProperty.Create(nameof(AllDetailsAdded), typeof(bool), typeof(MyProducts));

    public static readonly BindableProperty DetailsNeedCheckingProperty =
        BindableProperty.Create(nameof(DetailsNeedChecking), typeof(bool), typeof(MyProducts));

    public static readonly BindableProperty DetailsCurrentCountProperty =
        BindableProperty.Create(nameof(DetailsCurrentCount), typeof(int), typeof(MyProducts));

    public static readonly BindableProperty TotalDetailsCountProperty =
        BindableProperty.Create(nameof(TotalDetailsCount), typeof(int), typeof(MyProducts));

    /// <summary>
    /// The callback runs on each new value, including null, so clearing the property hides the row
    /// again. Edits made to the same sequence without setting the property again are not shown.
    /// </summary>
    public static readonly BindableProperty DetailsDisplayValuesProperty =
        BindableProperty.Create(nameof(DetailsDisplayValues), typeof(IEnumerable<string>), typeof(MyProducts),
            propertyChanged: (bindable, _, values) => ((MyProducts)bindable).ShowDetail((IEnumerable<string>)values));

    public static readonly BindableProperty ExtraDetailsProperty =
        BindableProperty.Create(nameof(ExtraDetails), typeof(string), typeof(MyProducts));

    /// <summary>
    /// Held as a field so ShowDetail can update it after construction. It starts hidden because no
    /// values have been supplied yet.
    /// </summary>
    private readonly DetailLinks detail = new() { IsVisible = false };

    public MyProducts()
    {
        var title = new Label { StyleClass = ["MobileLargeSemibold"] };
        title.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: this));
        // The counter gets no values of its own; all five of its properties track the matching
        // properties of this view.
        var counter = new DetailsCounter();
        counter.SetBinding(DetailsCounter.PolicyTypeProperty, new Binding(nameof(PolicyType), source: this));
        counter.SetBinding(DetailsCounter.AllDetailsAddedProperty, new Binding(nameof(AllDetailsAdded), source: this));
        counter.SetBinding(DetailsCounter.DetailsNeedCheckingProperty, new Binding(nameof(DetailsNeedChecking), source: this));
        counter.SetBinding(DetailsCounter.DetailsCurrentCountProperty, new Binding(nameof(DetailsCurrentCount), source: this));
        counter.SetBinding(DetailsCounter.TotalDetailsCountProperty, new Binding(nameof(TotalDetailsCount), source: this));
        var extra = new Label { StyleClass = ["MobileSmallRegular"] };
        extra.SetBinding(Label.TextProperty, new Binding(nameof(ExtraDetails), source: this));
        // Children appear top to bottom in this order, with 16 between each and 16 of padding
        // around the stack.
        Content = new VerticalStackLayout { Padding = 16, Spacing = 16, Children = { title, counter, detail, extra } };
    }

    public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }

    public PolicyType PolicyType { get => (PolicyType)GetValue(PolicyTypeProperty); set => SetValue(PolicyTypeProperty, value); }

    public bool AllDetailsAdded { get => (bool)GetValue(AllDetailsAddedProperty); set => SetValue(AllDetailsAddedProperty, value); }

    public bool DetailsNeedChecking { get => (bool)GetValue(DetailsNeedCheckingProperty); set => SetValue(DetailsNeedCheckingProperty, value); }

    public int DetailsCurrentCount { get => (int)GetValue(DetailsCurrentCountProperty); set => SetValue(DetailsCurrentCountProperty, value); }

    public int TotalDetailsCount { get => (int)GetValue(TotalDetailsCountProperty); set => SetValue(TotalDetailsCountProperty, value); }

    public IEnumerable<string> DetailsDisplayValues
    {
        get => (IEnumerable<string>)GetValue(DetailsDisplayValuesProperty);
        set => SetValue(DetailsDisplayValuesProperty, value);
    }

    public string ExtraDetails { get => (string)GetValue(ExtraDetailsProperty); set => SetValue(ExtraDetailsProperty, value); }

    /// <summary>
    /// Materialises the sequence once, so a lazy query is enumerated a single time, then reads the
    /// label and value by position.
    /// </summary>
    private void ShowDetail(IEnumerable<string> values)
    {
        // Null becomes an empty array, which hides the row and sets both Label and Detail to null.
        var labelAndValue = values?.ToArray() ?? [];
        detail.IsVisible = labelAndValue.Length > 0;
        // ElementAtOrDefault gives null past the end. For example, ["Registration", "AB12 CDE"]
        // shows Label "Registration" and Detail "AB12 CDE". ["Registration"] shows the label with
        // a null Detail. Any items after the second are ignored.
        detail.Label = labelAndValue.ElementAtOrDefault(0);
        detail.Detail = labelAndValue.ElementAtOrDefault(1);
    }
}
