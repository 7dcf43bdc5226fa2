/*
 * Stacks a link and a spinner in the same grid cell and lets IsLoading choose between them. The
 * link's visibility is bound through an inverting converter and the spinner's directly, so exactly
 * one of them is visible at a time.
 */
using System.Windows.Input;

namespace ZenvaRen.Mobile.UIComponents.Selection;

/// <summary>
/// A "load more" link under a list: shows Text and runs LoadMoreCommand when tapped, and shows a
/// spinner instead while IsLoading.
/// </summary>
public class ShowMoreLoading : ContentView
{
    public static readonly BindableProperty IsLoadingProperty =
        BindableProperty.Create(nameof(IsLoading), typeof(bool), typeof(ShowMoreLoading));

    public static readonly BindableProperty LoadMoreCommandProperty =
        BindableProperty.Create(nameof(LoadMoreCommand), typeof(ICommand), typeof(ShowMoreLoading));

    public static readonly BindableProperty TextProperty =
        BindableProperty.Create(nameof(Text), typeof(string), typeof(ShowMoreLoading));

    public ShowMoreLoading()
    {
        var link = new Label { StyleClass = ["MobileDefaultSemiboldUnderline"], HorizontalOptions = LayoutOptions.Center };
        link.SetBinding(Label.TextProperty, new Binding(nameof(Text), source: this));
        link.SetBinding(IsVisibleProperty, new Binding(nameof(IsLoading), source: this, converter: new CommunityToolkit.Maui.Converters.InvertedBoolConverter()));
        // A tap calls Execute on LoadMoreCommand with a null parameter and does nothing while no
        // command is bound. The link is hidden while loading, so it cannot be tapped then.
        link.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => LoadMoreCommand?.Execute(null)) });
        var spinner = new ActivityIndicator();
        // Binding IsRunning as well as IsVisible stops the spinner from animating while it is
        // hidden.
        spinner.SetBinding(ActivityIndicator.IsRunningProperty, new Binding(nameof(IsLoading), source: this));
        spinner.SetBinding(IsVisibleProperty, new Binding(nameof(IsLoading), source: this));
        // A padding of 16 surrounds whichever child is showing.
        Content = new Grid { Padding = 16, Children = { link, spinner } };
    }

    public bool IsLoading
    {
        get => (bool)GetValue(IsLoadingProperty);
        set => SetValue(IsLoadingProperty, value);
    }

    public ICommand LoadMoreCommand
    {
        get => (ICommand)GetValue(LoadMoreCommandProperty);
        set => SetValue(LoadMoreCommandProperty, value);
    }

    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }
}
