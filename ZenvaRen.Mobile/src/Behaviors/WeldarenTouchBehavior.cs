using CommunityToolkit.Maui.Behaviors;

namespace ZenvaRen.Mobile.Behaviors
{
    /// <summary>
    /// The app's tap behaviour on cards, rows and links: a tap runs Command with CommandParameter
    /// while IsEnabled and the command can execute.
    /// </summary>
    public class WeldarenTouchBehavior : TouchBehavior
    {
    }
}
