namespace ZenvaRen.Mobile.Views.MyProducts;

public partial class AddProductsView : BaseContentView
{
	// Create a bindable property for ShowSkipButton
	public static readonly BindableProperty ShowSkipButtonProperty = BindableProperty.Create(
		nameof(ShowSkipButton),
		typeof(bool),
		typeof(AddProductsView),
		default(bool),
		BindingMode.OneWay);

	// Create a property for ShowSkipButton
	public bool ShowSkipButton
	{
		// Defaults to false, so the footer stays hidden until something is selected unless the
		// host sets this.
		get => (bool)GetValue(ShowSkipButtonProperty);
		set => SetValue(ShowSkipButtonProperty, value);
	}

	public AddProductsView()
	{
		InitializeComponent();
	}
}
