/*
 * Lays out a title, a subtitle and a white primary button in a vertical stack, each bound to this
 * view's own properties rather than to its BindingContext. The button takes its text and command
 * from ButtonText and ButtonCommand. It is shown only while ButtonText holds text, so a message
 * set up without a button label offers no action at all.
 */
using System.Windows.Input;
using CommunityToolkit.Maui.Converters;
using ZenvaRen.Mobile.UIComponents.Buttons;

namespace ZenvaRen.Mobile.UIComponents.Messages;

/// <summary>
/// Stands in for a list with nothing to show: a title, a subtitle and a button leading to where
/// the user can add something.
/// </summary>
public class EmptyStateMessage : ContentView
{
    public static readonly BindableProperty TitleProperty =
        BindableProperty.Create(nameof(Title), typeof(string), typeof(EmptyStateMessage));

    public static readonly BindableProperty SubtitleProperty =
        BindableProperty.Create(nameof(Subtitle), typeof(string), typeof(EmptyStateMessage));

    public static readonly BindableProperty ButtonTextProperty =
        BindableProperty.Create(nameof(ButtonText), typeof(string), typeof(EmptyStateMessage));

    public static readonly BindableProperty ButtonCommandProperty =
        BindableProperty.Create(nameof(ButtonCommand), typeof(ICommand), typeof(EmptyStateMessage));

    public EmptyStateMessage()
    {
        var title = new Label { StyleClass = ["MobileMediumSemibold", "WhiteText"] };
        title.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: this));
        var subtitle = new Label { StyleClass = ["MobileDefaultRegular", "WhiteText"] };
        subtitle.SetBinding(Label.TextProperty, new Binding(nameof(Subtitle), source: this));
        var button = new PrimaryButton { Variant = PrimaryButtonVariants.WhiteWithIcon };
        button.SetBinding(Button.TextProperty, new Binding(nameof(ButtonText), source: this));
        // With no ButtonCommand bound, tapping the button runs nothing.
        button.SetBinding(Button.CommandProperty, new Binding(nameof(ButtonCommand), source: this));
        // The converter yields true only for a string that is neither null nor empty, so a
        // ButtonText of "" hides the button just as null does.
        button.SetBinding(IsVisibleProperty, new Binding(nameof(ButtonText), source: this, converter: new IsStringNotNullOrEmptyConverter()));
        // A spacing of 16 separates the three children, which run top to bottom in the order
        // listed.
        Content = new VerticalStackLayout { Spacing = 16, Children = { title, subtitle, button } };
    }

    public string Title
    {
        get => (string)GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }

    public string Subtitle
    {
        get => (string)GetValue(SubtitleProperty);
        set => SetValue(SubtitleProperty, value);
    }

    public string ButtonText
    {
        get => (string)GetValue(ButtonTextProperty);
        set => SetValue(ButtonTextProperty, value);
    }

    public ICommand ButtonCommand
    {
        get => (ICommand)GetValue(ButtonCommandProperty);
        set => SetValue(ButtonCommandProperty, value);
    }
}
