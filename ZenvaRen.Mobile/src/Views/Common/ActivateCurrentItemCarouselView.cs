using ZenvaRen.Core.ViewModels;
using ZenvaRen.Mobile.Views.Layouts;

namespace ZenvaRen.Mobile.Views.Common;

/// <summary>
/// A carousel that is told whether its page is showing.
/// </summary>
public class BaseCarouselView : CarouselView
{
    public static readonly BindableProperty IsActiveProperty = BindableProperty.Create(
        nameof(IsActive), typeof(bool), typeof(BaseCarouselView), false,
        propertyChanged: (carousel, _, _) => ((BaseCarouselView)carousel).OnIsActiveChanged());

    public bool IsActive
    {
        get => (bool)GetValue(IsActiveProperty);
        set => SetValue(IsActiveProperty, value);
    }

    protected virtual void OnIsActiveChanged()
    {
    }
}

/// <summary>
/// A carousel of view models in which only the one at the current position is active, and only
/// while the carousel is.
/// </summary>
public class ActivateCurrentItemCarouselView : BaseCarouselView
{
    private BaseViewModel activeItem;

    public ActivateCurrentItemCarouselView()
    {
        ItemsLayout = new OnboardingProductsScrollItemsLayout();
        PositionChanged += (_, _) => ActivateCurrentItem();
    }

    public CarouselView CarouselView => this;

    protected override void OnIsActiveChanged() => ActivateCurrentItem();

    private void ActivateCurrentItem()
    {
        var current = IsActive ? ItemsSource?.Cast<object>().ElementAtOrDefault(Position) as BaseViewModel : null;
        if (current != activeItem)
        {
            activeItem?.Dispose();
            activeItem = current;
            activeItem?.Activate();
        }
    }
}
