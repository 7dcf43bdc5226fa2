// Stand-in for the CommunityToolkit.Maui package's TouchBehavior (not served here): only the
// members the app uses. There is no touch animation; a tap runs the command.
using System.Windows.Input;

namespace CommunityToolkit.Maui.Behaviors;

/// <summary>
/// Runs Command with CommandParameter when the view it is attached to is tapped, if IsEnabled and
/// the command can execute. Unless its BindingContext is set, it follows the view's.
/// </summary>
public class TouchBehavior : Behavior<View>
{
    public static readonly BindableProperty CommandProperty =
        BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(TouchBehavior));

    public static readonly BindableProperty CommandParameterProperty =
        BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(TouchBehavior));

    public static readonly BindableProperty IsEnabledProperty =
        BindableProperty.Create(nameof(IsEnabled), typeof(bool), typeof(TouchBehavior), true);

    private readonly TapGestureRecognizer tapGesture;

    private bool followsViewContext;

    public TouchBehavior()
    {
        tapGesture = new TapGestureRecognizer { Command = new Command(OnTapped) };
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

    public bool IsEnabled
    {
        get => (bool)GetValue(IsEnabledProperty);
        set => SetValue(IsEnabledProperty, value);
    }

    protected override void OnAttachedTo(View bindable)
    {
        base.OnAttachedTo(bindable);
        if (!IsSet(BindingContextProperty))
        {
            followsViewContext = true;
            SetBinding(BindingContextProperty, new Binding(nameof(BindingContext), source: bindable));
        }

        bindable.GestureRecognizers.Add(tapGesture);
    }

    protected override void OnDetachingFrom(View bindable)
    {
        bindable.GestureRecognizers.Remove(tapGesture);
        if (followsViewContext)
        {
            followsViewContext = false;
            RemoveBinding(BindingContextProperty);
        }

        base.OnDetachingFrom(bindable);
    }

    private void OnTapped()
    {
        if (IsEnabled && Command?.CanExecute(CommandParameter) == true)
        {
            Command.Execute(CommandParameter);
        }
    }
}
