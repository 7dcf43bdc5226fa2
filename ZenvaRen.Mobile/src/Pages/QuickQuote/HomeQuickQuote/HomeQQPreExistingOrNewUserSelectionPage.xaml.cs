using CommunityToolkit.Maui.Converters;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.ViewModels.QuickQuote.HomeQuickQuote;
using ZenvaRen.Mobile.Extensions;
using ZenvaRen.Mobile.UIComponents.Brand;
using ZenvaRen.Mobile.UIComponents.Buttons;
using ZenvaRen.Mobile.UIComponents.FormElements;
using ZenvaRen.Mobile.Views.Common;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;

namespace ZenvaRen.Mobile.Pages.QuickQuote.HomeQuickQuote;

public partial class HomeQQPreExistingOrNewUserSelectionPage
{
}
