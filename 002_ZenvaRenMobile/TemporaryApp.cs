// TEMPORARY stand-in for the two members of src/App.xaml.cs that the pages call, until issue 12 builds
// App.xaml.cs: delete this file then. RootPage is dynamic until BottomNavigationPage builds.
namespace ZenvaRen.Mobile;

public partial class App : Application
{
    public static dynamic RootPage => Instance.MainPage.Navigation.NavigationStack[0];

    public static App Instance => (App)Current;
}
