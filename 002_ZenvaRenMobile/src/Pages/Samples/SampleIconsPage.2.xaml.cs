namespace ZenvaRen.Mobile.Pages.Samples;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SampleIconsPage : ScrollingPage
{
}
