/*
 * Scrolling sample page that passes the navigational view model type to its base constructor.
 */
namespace ZenvaRen.Mobile.Pages.Samples;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SampleIconsPage : ScrollingPage
{
    public SampleIconsPage() : base(typeof(Core.ViewModels.NavigationalBaseViewModel))
    {
        // Builds the layout from the compiled XAML.
        this.InitializeComponent();
    }
}
