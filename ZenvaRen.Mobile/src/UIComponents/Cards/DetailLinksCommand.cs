/*
 * Turns a detail row into a tappable link. A tap gesture runs the bound Command with
 * CommandParameter, and an underlined label bound to CommandName is appended to the layout
 * inherited as Content.
 */
using System.Windows.Input;

namespace ZenvaRen.Mobile.UIComponents.Cards;

/// <summary>
/// A detail row that runs Command with CommandParameter when tapped; CommandName, when set, is
/// shown under the details as the link's text.
/// </summary>
public class DetailLinksCommand : DetailLinks
{
    public static readonly BindableProperty CommandProperty =
        BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(DetailLinksCommand));

    public static readonly BindableProperty CommandParameterProperty =
        BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(DetailLinksCommand));

    public static readonly BindableProperty CommandNameProperty =
        BindableProperty.Create(nameof(CommandName), typeof(string), typeof(DetailLinksCommand));

    public DetailLinksCommand()
    {
        var link = new Label { StyleClass = ["MobileSmallSemiboldUnderline"] };
        link.SetBinding(Microsoft.Maui.Controls.Label.TextProperty, new Binding(nameof(CommandName), source: this));
        // The link hides while CommandName is null or empty. A row that has a command but no name
        // still reacts to taps, but shows no link text.
        link.SetBinding(IsVisibleProperty, new Binding(nameof(CommandName), source: this, converter: new CommunityToolkit.Maui.Converters.IsStringNotNullOrEmptyConverter()));
        (Content as Layout)?.Add(link);
        // The link is appended only when the inherited Content is a Layout. Otherwise the row has
        // no link label but the tap gesture is still attached.
        GestureRecognizers.Add(new TapGestureRecognizer
        {
            Command = new Command(() =>
            {
                // A null Command, or a CanExecute of false, makes the tap do nothing. The
                // parameter is read at tap time, so a later change to CommandParameter is used.
                if (Command?.CanExecute(CommandParameter) == true)
                {
                    Command.Execute(CommandParameter);
                }
            })
        });
    }

    public ICommand Command
    {
        get => (ICommand)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }

    public object CommandParameter
    {
        get => GetValue(CommandParameterProperty);
        set => SetValue(CommandParameterProperty, value);
    }

    public string CommandName
    {
        get => (string)GetValue(CommandNameProperty);
        set => SetValue(CommandNameProperty, value);
    }
}
