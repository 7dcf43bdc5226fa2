/*
 * Provides a reusable card view for one saved quick quote, exposing its registration, lowest
 * annual price, creation date, quote type, and a command with its parameter as bindable
 * properties. Each instance property only wraps GetValue and SetValue on a static
 * BindableProperty, so pages can set the card's values by data binding.
 */
using System.Windows.Input;
using CommunityToolkit.Maui.Converters;
using ZenvaRen.Core;
using ZenvaRen.Mobile.UIComponents.Buttons;
using ZenvaRen.Mobile.UIComponents.Cards.Converters;
using Microsoft.Maui.Controls;
using Application = Microsoft.Maui.Controls.Application;
using static ZenvaRen.Core.Strings;
using ZenvaRen.Core.Models.QuickQuote;

namespace ZenvaRen.Mobile.UIComponents.Cards
{
    public partial class SavedQuickQuoteDetailsCard:ContentView
    {
        /// <summary>
        /// These static identifiers register each value with the bindable property system, and the
        /// instance properties below read and write through them, so bindings must target these
        /// identifiers.
        /// </summary>
        public static readonly BindableProperty RegistrationProperty = BindableProperty.CreateAttached(nameof(Registration), typeof(string), typeof(SavedQuickQuoteDetailsCard), null);
        public static readonly BindableProperty LowestAnnualPriceProperty = BindableProperty.CreateAttached(nameof(LowestAnnualPrice), typeof(double), typeof(SavedQuickQuoteDetailsCard), null);
        public static readonly BindableProperty CreatedDateProperty = BindableProperty.CreateAttached(nameof(CreatedDate), typeof(DateTime), typeof(SavedQuickQuoteDetailsCard), null);
        public static readonly BindableProperty CommandProperty = BindableProperty.CreateAttached(nameof(Command), typeof(ICommand), typeof(SavedQuickQuoteDetailsCard), null);
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.CreateAttached(nameof(CommandParameter), typeof(object), typeof(SavedQuickQuoteDetailsCard), null);
        /// <summary>
        /// QuoteType reads as QuoteTypes.Motor until a binding or setter assigns another value.
        /// </summary>
        public static readonly BindableProperty QuoteTypeProperty = BindableProperty.CreateAttached(nameof(QuoteType), typeof(QuoteTypes), typeof(SavedQuickQuoteDetailsCard), QuoteTypes.Motor);

        public SavedQuickQuoteDetailsCard()
        {
            // InitializeComponent builds the view from its paired XAML and must run before the
            // card's child elements are used.
            InitializeComponent();
        }


        public string Registration
        {
            get => (string)GetValue(RegistrationProperty);
            set => SetValue(RegistrationProperty, value);
        }
        public double LowestAnnualPrice
        {
            get => (double)GetValue(LowestAnnualPriceProperty);
            set => SetValue(LowestAnnualPriceProperty, value);
        }
        public DateTime CreatedDate
        {
            get => (DateTime)GetValue(CreatedDateProperty);
            set => SetValue(CreatedDateProperty, value);
        }
        /// <summary>
        /// Command and CommandParameter are separate bindable values, so a page can bind the
        /// command and its argument independently.
        /// </summary>
        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }
        public QuoteTypes QuoteType
        {
            // The getter casts the stored object back to QuoteTypes, and SetValue raises
            // property-changed notification so bound consumers update.
            get => (QuoteTypes)GetValue(QuoteTypeProperty);
            set => SetValue(QuoteTypeProperty, value);
        }
    }
}
