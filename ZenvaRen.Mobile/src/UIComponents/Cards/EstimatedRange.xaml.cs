/*
 * A card view that exposes a registration string and a minimum and maximum price as bindable
 * properties for its markup to bind to. Each CLR property only reads and writes its backing
 * bindable property.
 */
using ZenvaRen.Core;

namespace ZenvaRen.Mobile.UIComponents.Cards;

public partial class EstimatedRange : ContentView
{
    /// <summary>
    /// Registered as attached with TwoWay as the default binding mode, so a bound source receives
    /// changes made on the view. It starts as an empty string, not null.
    /// </summary>
    public static readonly BindableProperty RegistrationProperty = BindableProperty.CreateAttached(nameof(Registration), 
        typeof(string),typeof(EstimatedRange),defaultValue: string.Empty,BindingMode.TwoWay,default,default,default,default,default);
    /// <summary>
    /// Both prices default to 0 until a value is set or bound.
    /// </summary>
    public static readonly BindableProperty MinimumPriceProperty = BindableProperty.CreateAttached(nameof(MinimumPrice), 
        typeof(double),typeof(EstimatedRange),default(double),BindingMode.TwoWay,default,default,default,default,default);
    public static readonly BindableProperty MaximumPriceProperty = BindableProperty.CreateAttached(nameof(MaximumPrice), 
        typeof(double),typeof(EstimatedRange),default(double),BindingMode.TwoWay,default,default,default,default,default);
    
    public EstimatedRange()
	{
		// Builds the view from its XAML, so the markup's elements exist only after this call.
		InitializeComponent();
	}
    
    public string Registration 
    { 
        get => (string)GetValue(RegistrationProperty);
        set => SetValue(RegistrationProperty, value); 
    }
    
    public double MinimumPrice 
    { 
        get => (double)GetValue(MinimumPriceProperty);
        set => SetValue(MinimumPriceProperty, value); 
    }
    
    public double MaximumPrice 
    { 
        get => (double)GetValue(MaximumPriceProperty);
        set => SetValue(MaximumPriceProperty, value); 
    }
}
