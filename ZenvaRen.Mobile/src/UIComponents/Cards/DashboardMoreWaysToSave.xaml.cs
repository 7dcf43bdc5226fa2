/*
 * Reusable .NET MAUI card view whose content is supplied through five bindable properties: a
 * product variant, title, subcopy, disclaimer and a call-to-action command. Each CLR property only
 * reads or writes its BindableProperty through GetValue and SetValue, so values set in XAML, by
 * bindings or by styles all land in the same store.
 */
using ZenvaRen.Mobile.UIComponents.Brand;
using ZenvaRen.Core.ViewModels;

namespace ZenvaRen.Mobile.UIComponents.Cards;

public partial class DashboardMoreWaysToSave : ContentView

{
    /// <summary>
    /// Defaults to ProductVariants.Car and binds one-way by default, so source values flow into the
    /// card but changes never flow back.
    /// </summary>
    public static readonly BindableProperty ProductVariantProperty = BindableProperty.Create(nameof(ProductVariant),
       typeof(ProductVariants),

       typeof(DashboardMoreWaysToSave),
       ProductVariants.Car,
       BindingMode.OneWay);
    /// <summary>
    /// Defines the Title property.
    /// </summary>
    public static readonly BindableProperty TitleProperty = BindableProperty.Create(
        nameof(Title),
        typeof(string),
        typeof(DashboardMoreWaysToSave));

    /// <summary>
    /// Defines the Subcopy property.
    /// </summary>
    public static readonly BindableProperty SubcopyProperty = BindableProperty.Create(
        nameof(Subcopy),
        typeof(string),
        typeof(DashboardMoreWaysToSave));
    /// <summary>
    /// Defines the Disclaimer property.
    /// </summary>
    public static readonly BindableProperty DisclaimerProperty = BindableProperty.Create(
       nameof(Disclaimer),
       typeof(string),
       typeof(DashboardMoreWaysToSave));
    
    /// <summary>
    /// Defines the Command property.
    /// </summary>
    public static readonly BindableProperty CTACommandProperty = BindableProperty.Create(
        nameof(CTACommand),
        typeof(NamedCommand),
        typeof(DashboardMoreWaysToSave));
    /// <summary>
    /// Reads Car when nothing has been set, because of the registered default.
    /// </summary>
    public ProductVariants ProductVariant
    {
        get => (ProductVariants)GetValue(ProductVariantProperty);
        set => SetValue(ProductVariantProperty, value);
    }

    /// <summary>
    /// The string properties register no default, so an unset value reads back as null.
    /// </summary>
    public string Title
    {
        get => (string)GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }

    public string Subcopy
    {
        get => (string)GetValue(SubcopyProperty);
        set => SetValue(SubcopyProperty, value);
    }

    public string Disclaimer
    {
        get => (string)GetValue(DisclaimerProperty);
        set => SetValue(DisclaimerProperty, value);
    }
    /// <summary>
    /// Null until a command is bound or assigned.
    /// </summary>
    public NamedCommand CTACommand
    {
        get => (NamedCommand)GetValue(CTACommandProperty);
        set => SetValue(CTACommandProperty, value);
    }

    /// <summary>
    /// Builds the layout declared in the paired XAML file.
    /// </summary>
    public DashboardMoreWaysToSave() =>
        InitializeComponent();}
