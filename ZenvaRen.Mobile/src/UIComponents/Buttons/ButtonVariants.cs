namespace ZenvaRen.Mobile.UIComponents.Buttons;

/// <summary>
/// Which button family a card shows its call to action with.
/// </summary>
public enum ButtonVariants
{
    Primary,
    Secondary
}
