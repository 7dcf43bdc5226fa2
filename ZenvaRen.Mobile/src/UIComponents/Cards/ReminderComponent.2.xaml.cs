/*
 * Content view that builds its layout from companion XAML markup when constructed.
 */
namespace ZenvaRen.Mobile.UIComponents.Cards;

public partial class ReminderComponent : Mobile.Views.BaseContentView
{
    public ReminderComponent()
    {
		InitializeComponent();
    }
}
