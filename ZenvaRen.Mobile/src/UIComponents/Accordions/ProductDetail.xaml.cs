/*
 * Code-behind for an accordion detail view that exposes Title and Subtitle as bindable properties.
 * The values are stored in attached properties registered on ProductDetail.
 */
using System.Net.Mime;
using Autofac;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.Services;

namespace ZenvaRen.Mobile.UIComponents.Accordions;

public partial class ProductDetail : ContentView
{
    /// <summary>
    /// Registered with a null default, so Title reads null until it is set. The wrapper properties
    /// below read and write it through GetValue and SetValue.
    /// </summary>
    public static readonly BindableProperty TitleProperty = BindableProperty.CreateAttached(
    "Title",
    typeof(string),
    typeof(ProductDetail),
    default(string));

    public static readonly BindableProperty SubtitleProperty = BindableProperty.CreateAttached(
        "Subtitle",
        typeof(string),
        typeof(ProductDetail),
        default(string));
    public ProductDetail()
    {
        InitializeComponent();
    }

    public string Title
    {
        get => (string)GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }

    public string Subtitle
    {
        get => (string)GetValue(SubtitleProperty);
        set => SetValue(SubtitleProperty, value);
    }

}
