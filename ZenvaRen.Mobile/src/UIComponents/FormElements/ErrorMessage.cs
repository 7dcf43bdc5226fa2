/*
 * Lays out a small red exclamation icon and a label side by side, 8 apart, with the label bound to
 * ErrorText.
 */
using ZenvaRen.Core.Models;
using ZenvaRen.Mobile.UIComponents.Icons;

namespace ZenvaRen.Mobile.UIComponents.FormElements;

/// <summary>
/// A form field's error: a red exclamation box followed by ErrorText in the error colour.
/// </summary>
public class ErrorMessage : ContentView
{
    public static readonly BindableProperty ErrorTextProperty =
        BindableProperty.Create(nameof(ErrorText), typeof(string), typeof(ErrorMessage));

    public ErrorMessage()
    {
        var icon = new SystemIcon { IconVariant = SystemIconVariant.Red_Box_Small, ImageVariant = IconImageVariant.Exclamation };
        // The text colour is fixed at construction from the SemanticError brand colour. Only the
        // text changes through the binding, and a null ErrorText leaves the label empty while the
        // icon still shows.
        var text = new Label { StyleClass = ["MobileSmallSemibold"], TextColor = Buttons.PrimaryButton.BrandColour("SemanticError") };
        text.SetBinding(Label.TextProperty, new Binding(nameof(ErrorText), source: this));
        Content = new HorizontalStackLayout { Spacing = 8, Children = { icon, text } };
    }

    public string ErrorText
    {
        get => (string)GetValue(ErrorTextProperty);
        set => SetValue(ErrorTextProperty, value);
    }
}
