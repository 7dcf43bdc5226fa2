/*
 * A reusable card view holds five bindable values: a policy type, two detail flags, and a current
 * and total detail count, which a parent can set or bind. No property keeps its own field; each
 * getter and setter goes through the BindableObject value store, so data binding and change
 * notification work on them.
 */
using ZenvaRen.Core.Models.Policies;

namespace ZenvaRen.Mobile.UIComponents.Cards;

public partial class DetailsCounter : ContentView
{
    /// <summary>
    /// Each property is registered with no default value and no change callback, so an unset flag
    /// reads false, an unset count reads 0, and setting a value runs no code here.
    /// </summary>
    public static readonly BindableProperty PolicyTypeProperty = BindableProperty.Create(nameof(PolicyType), typeof(PolicyType), typeof(DetailsCounter));
    public static readonly BindableProperty AllDetailsAddedProperty = BindableProperty.Create(nameof(AllDetailsAdded), typeof(bool), typeof(DetailsCounter));
    public static readonly BindableProperty DetailsNeedCheckingProperty = BindableProperty.Create(nameof(DetailsNeedChecking), typeof(bool), typeof(DetailsCounter));
    public static readonly BindableProperty DetailsCurrentCountProperty = BindableProperty.Create(nameof(DetailsCurrentCount), typeof(int), typeof(DetailsCounter));
    public static readonly BindableProperty TotalDetailsCountProperty = BindableProperty.Create(nameof(TotalDetailsCount), typeof(int), typeof(DetailsCounter));

    public DetailsCounter()
    {
        // InitializeComponent builds the view's visual tree from its paired XAML and must run
        // before the view is shown.
        InitializeComponent();
    }

    public PolicyType PolicyType
    {
        get => (PolicyType)GetValue(PolicyTypeProperty);
        set => SetValue(PolicyTypeProperty, value);
    }

    public bool AllDetailsAdded
    {
        get => (bool)GetValue(AllDetailsAddedProperty);
        set => SetValue(AllDetailsAddedProperty, value);
    }

    public bool DetailsNeedChecking
    {
        get => (bool)GetValue(DetailsNeedCheckingProperty);
        set => SetValue(DetailsNeedCheckingProperty, value);
    }

    public int DetailsCurrentCount
    {
        get => (int)GetValue(DetailsCurrentCountProperty);
        set => SetValue(DetailsCurrentCountProperty, value);
    }

    /// <summary>
    /// No check ties DetailsCurrentCount to this total, so a current count above the total is never
    /// corrected here.
    /// </summary>
    public int TotalDetailsCount
    {
        get => (int)GetValue(TotalDetailsCountProperty);
        set => SetValue(TotalDetailsCountProperty, value);
    }
}
