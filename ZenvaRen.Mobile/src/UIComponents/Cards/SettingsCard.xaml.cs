/*
 * A reusable card view that exposes a title, subtitle, command, command parameter and variant as
 * bindable properties, so a page can set or bind them. The first four are plain property wrappers,
 * while changing Variant goes through the OnPropertyChanged override and replaces the style
 * classes on the Text element.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace ZenvaRen.Mobile.UIComponents.Cards
{
    public partial class SettingsCard : ContentView
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.CreateAttached(nameof(Title), typeof(string), typeof(SettingsCard), string.Empty, BindingMode.TwoWay);
        public static readonly BindableProperty SubtitleProperty = BindableProperty.CreateAttached(nameof(Subtitle), typeof(string), typeof(SettingsCard), string.Empty, BindingMode.TwoWay);
        public static readonly BindableProperty CommandProperty = BindableProperty.CreateAttached(nameof(Command), typeof(ICommand), typeof(SettingsCard), default(ICommand), BindingMode.TwoWay);
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.CreateAttached(nameof(CommandParameter), typeof(object), typeof(SettingsCard), default(object), BindingMode.TwoWay);
        /// <summary>
        /// Because the default is the enum's default value, leaving Variant unset never raises a
        /// change for it, so no style class is assigned by this code.
        /// </summary>
        public static readonly BindableProperty VariantProperty = BindableProperty.Create(nameof(Variant), typeof(SettingsCardVariants), typeof(SettingsCard), default(SettingsCardVariants), BindingMode.TwoWay);

        public SettingsCard()
        {
            // This builds the view's elements, including the Text element that OnPropertyChanged
            // restyles.
            InitializeComponent();
        }

        public string Title { get { return (string)GetValue(TitleProperty); } set { SetValue(TitleProperty, value); } }
        public string Subtitle { get { return (string)GetValue(SubtitleProperty); } set { SetValue(SubtitleProperty, value); } }
        public ICommand Command { get { return (ICommand)GetValue(CommandProperty); } set { SetValue(CommandProperty, value); } }
        public object CommandParameter { get { return GetValue(CommandParameterProperty); } set { SetValue(CommandParameterProperty, value); } }
        public SettingsCardVariants Variant { get { return (SettingsCardVariants)GetValue(VariantProperty); } set { SetValue(VariantProperty, value); } }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // Only Variant changes restyle the card; other properties stop at the base call.
            if (propertyName == VariantProperty.PropertyName)
            {
                switch (Variant)
                {
                    case SettingsCardVariants.Primary:
                        // Each variant assigns a new list, so classes from the previous variant do
                        // not carry over.
                        Text.StyleClass = new List<string> { "MobileDefaultSemibold", "WhiteText" };
                        break;
                    // Every non-Primary value, including the enum default, gets the underlined
                    // style.
                    default:
                        Text.StyleClass = new List<string> { "MobileDefaultSemiboldUnderline" };
                        break;
                }
            }
        }
    }
}
