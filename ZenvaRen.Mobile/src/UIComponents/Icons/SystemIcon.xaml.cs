/*
 * Code-behind for a MAUI icon control whose XAML is loaded at construction, exposing two variant
 * settings stored as bindable property values so bindings and styles can set them.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using ZenvaRen.Core.Models;
using ZenvaRen.Mobile.UIComponents.Core;

namespace ZenvaRen.Mobile.UIComponents.Icons;

[XamlFilePath("UIComponents\\Icons\\SystemIcon.xaml")]
public partial class SystemIcon: BaseIcon
{
	public SystemIcon()
	{
		// Builds the visual tree from the paired XAML file.
		InitializeComponent();
	}

    public SystemIconVariant IconVariant
    {
        // Reads through GetValue so bound or styled values are returned.
        get => (SystemIconVariant)GetValue(IconVariantProperty);
        set => SetValue(IconVariantProperty, value);
    }

    public IconImageVariant ImageVariant
    {
        get => (IconImageVariant)GetValue(ImageVariantProperty);
        set => SetValue(ImageVariantProperty, value);
    }
}
