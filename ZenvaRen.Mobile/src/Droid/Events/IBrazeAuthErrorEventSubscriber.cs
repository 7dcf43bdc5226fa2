using Com.Braze.Events;

namespace ZenvaRen.Mobile.Droid.Events;

/// <summary>
/// Told by Braze when its SDK authentication fails.
/// </summary>
public interface IBrazeAuthErrorEventSubscriber : IEventSubscriber
{
}
