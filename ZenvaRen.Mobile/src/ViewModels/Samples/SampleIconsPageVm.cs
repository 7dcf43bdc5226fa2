using ZenvaRen.Mobile.UIComponents.Icons;
using ZenvaRen.Mobile.UIComponents.ViewModels;

namespace ZenvaRen.Mobile.ViewModels.Samples;

/// <summary>
/// Represents the view model for the icons sample page.
/// </summary>
public class SampleIconsPageVm : SamplePageVm<ProductIconVariants>
{
}
