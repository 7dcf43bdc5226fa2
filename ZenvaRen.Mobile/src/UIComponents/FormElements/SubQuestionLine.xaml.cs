/*
 * Code-behind for a XAML content view whose constructor only loads its markup.
 */
namespace ZenvaRen.Mobile.UIComponents.FormElements;

public partial class SubQuestionLine : ContentView
{

    public SubQuestionLine()
    {
        InitializeComponent();
    }
}
