namespace ZenvaRen.Mobile.Pages.QuickQuote;

using ZenvaRen.Core.ViewModels;
using ZenvaRen.Core.ViewModels.QuickQuote;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class QuickQuotesHomePage : LoginBasedPage, IMainTabbedPage
{
}
