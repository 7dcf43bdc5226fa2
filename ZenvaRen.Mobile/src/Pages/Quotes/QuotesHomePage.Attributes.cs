using ZenvaRen.Core.ViewModels.Quotes;
using JetBrains.Annotations;
namespace ZenvaRen.Mobile.Pages.Quotes
{
    [UsedImplicitly]
    public partial class QuotesHomePage : BaseAuthenticatedPage, IMainTabbedPage
    {
    }
}
