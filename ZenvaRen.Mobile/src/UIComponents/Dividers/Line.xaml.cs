/*
 * Code-behind for a ContentView divider that exposes a bindable Variant property, so markup can
 * set or bind it.
 */
using Microsoft.Maui.Controls;
namespace ZenvaRen.Mobile.UIComponents.Dividers;
public partial class Line : ContentView
{
	/// <summary>
	/// No default value is passed, so Variant starts as the default of LineVariants.
	/// </summary>
	public static readonly BindableProperty VariantProperty =
		BindableProperty.Create(propertyName: "Variant",
		                        returnType: typeof(LineVariants),
		                        declaringType: typeof(Line));

	public LineVariants Variant
	{
		get => (LineVariants)GetValue(VariantProperty);
		set => SetValue(VariantProperty, value);
	}
	public Line()
	{
		InitializeComponent();
	}
}
