/*
 * A Grid-based card that exposes a title and an icon variant as bindable properties, so markup and
 * bindings can set them; its layout comes from the paired XAML loaded in the constructor.
 */
using ZenvaRen.Core.Models;
using Microsoft.Maui.Controls;

namespace ZenvaRen.Mobile.UIComponents.Cards
{
    public partial class TipsAndNotes : Grid
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.CreateAttached(
            "Title",
            typeof(string),
            typeof(TipsAndNotes),
            null,
            BindingMode.OneWay);

        /// <summary>
        /// With no value set this reads Info, and bindings default to flowing one way from source
        /// to card.
        /// </summary>
        public static readonly BindableProperty IconImageVariantProperty = BindableProperty.CreateAttached(
            "IconImageVariant",
            typeof(IconImageVariant),
            typeof(TipsAndNotes),
            IconImageVariant.Info,
            BindingMode.OneWay);

        public TipsAndNotes()
        {
            InitializeComponent();
        }

        public string Title
        {
            // Both wrappers read and write the value stored on this instance, so bindings and
            // direct sets share one value.
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public IconImageVariant IconImageVariant
        {
            get => (IconImageVariant)GetValue(IconImageVariantProperty);
            set => SetValue(IconImageVariantProperty, value);
        }
    }
}
