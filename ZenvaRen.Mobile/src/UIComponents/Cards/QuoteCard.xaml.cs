/*
 * Exposes a quote card's product, date, labels, commands, summary, overview details and prices as
 * bindable properties, so a parent page can fill the card through bindings or direct assignment.
 * Each property is a thin wrapper over GetValue and SetValue on its static BindableProperty, so
 * bindings and code share one stored value. Change notifications pass through one override, which
 * spins the quote summary label when IsPending changes and then hands the change to the base class
 * and to OnQuoteCardPropertyChanged.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.ViewModels;
using ZenvaRen.Core.ViewModels.Quotes;
using ZenvaRen.Core.ViewModels.Quotes.Factories;
using ZenvaRen.Mobile.UIComponents.Brand;
using SkiaSharp.Extended.UI.Controls;

namespace ZenvaRen.Mobile.UIComponents.Cards;

public partial class QuoteCard : ContentView
{
    /// <summary>
    /// Each registration names its property with nameof. The name the property system reports on a
    /// change therefore matches the case labels in OnPropertyChanged.
    /// </summary>
    public static readonly BindableProperty ProductVariantProperty =
        BindableProperty.Create( nameof( ProductVariant ), typeof(ProductVariants), typeof(QuoteCard) );
    public static readonly BindableProperty ProductTitleProperty =
        BindableProperty.Create( nameof( ProductTitle ), typeof(string), typeof(QuoteCard) );
    public static readonly BindableProperty FormattedQuoteDateProperty =
        BindableProperty.Create( nameof( FormattedQuoteDate ), typeof(string), typeof(QuoteCard) );        
    public static readonly BindableProperty QuoteDateProperty =
        BindableProperty.Create( nameof( QuoteDate ), typeof(DateTime), typeof(QuoteCard) );    
    /// <summary>
    /// Circled is the variant the card uses until a binding or caller sets another one.
    /// </summary>
    public static readonly BindableProperty IconImageVariantProperty =
        BindableProperty.Create( nameof( IconImageVariant ), 
            typeof(IconImageVariant), 
            typeof(QuoteCard), IconImageVariant.Circled );    
    public static readonly BindableProperty PrimaryLabelProperty =
        BindableProperty.Create( nameof( PrimaryLabel ), 
            typeof(string), 
            typeof(QuoteCard));
    public static readonly BindableProperty SecondaryLabelProperty =
        BindableProperty.Create( nameof( SecondaryLabel ), 
            typeof(string), 
            typeof(QuoteCard));    
    public static readonly BindableProperty TertiaryLabelProperty =
        BindableProperty.Create( nameof( TertiaryLabel ), 
            typeof(string), 
            typeof(QuoteCard));    
    public static readonly BindableProperty PrimaryCommandProperty =
        BindableProperty.Create( nameof( PrimaryCommand ), 
            typeof(NamedCommand), 
            typeof(QuoteCard));    
    
    public static readonly BindableProperty QuoteSummaryProperty =
        BindableProperty.Create( nameof( QuoteSummary ), 
            typeof(List<QuoteSummaryModel>), 
            typeof(QuoteCard));        
    
    public static readonly BindableProperty QuoteOverviewDetailsProperty =
        BindableProperty.Create( nameof( QuoteOverviewDetails ), 
            typeof(IDictionary<string,string>), 
            typeof(QuoteCard)); 
    
    public static readonly BindableProperty ViewAndEditDetailsCommandProperty =
        BindableProperty.Create( nameof( ViewAndEditDetailsCommand ), 
            typeof(NamedCommand), 
            typeof(QuoteCard)); 
    
    public static readonly BindableProperty PricesTitleProperty =
        BindableProperty.Create( nameof( PricesTitle ), 
            typeof(string), 
            typeof(QuoteCard)); 
        
    public static readonly BindableProperty PricesProperty =
        BindableProperty.Create( nameof( Prices ), 
            typeof(IList<PriceViewModel>), 
            typeof(QuoteCard));
    
    /// <summary>
    /// Starts false. The override below animates the summary label each time this value changes.
    /// </summary>
    public static readonly BindableProperty IsPendingProperty =
        BindableProperty.Create( nameof( IsPending ), 
            typeof(bool), 
            typeof(QuoteCard), false);
    
    public static readonly BindableProperty IsInitialStateProperty =
        BindableProperty.Create( nameof( IsInitialState ), 
            typeof(Boolean), 
            typeof(QuoteCard));    
        
    
    /// <summary>
    /// InitializeComponent must run before any animation touches QuoteSummaryLabel, because the
    /// field stays unset until then.
    /// </summary>
    public QuoteCard()
    {
        InitializeComponent();
    }
    
    #region Public Properties
      
    public ProductVariants ProductVariant
    {
        get => (ProductVariants)GetValue( ProductVariantProperty );
        set => SetValue( ProductVariantProperty, value );
    }

    public string ProductTitle
    {
        get => (string)GetValue( ProductTitleProperty );
        set => SetValue( ProductTitleProperty, value );
    }

    public string FormattedQuoteDate
    {
        get => (string)GetValue( FormattedQuoteDateProperty );
        set => SetValue( FormattedQuoteDateProperty, value );
    }

    /// <summary>
    /// Nothing in this class derives FormattedQuoteDate from QuoteDate. Each holds whatever is
    /// bound or assigned to it.
    /// </summary>
    public DateTime QuoteDate
    {
        get => (DateTime)GetValue( QuoteDateProperty );
        set => SetValue( QuoteDateProperty, value );
    }

    public IconImageVariant IconImageVariant
    {
        get => (IconImageVariant)GetValue( IconImageVariantProperty );
        set => SetValue( IconImageVariantProperty, value );
    }
    public string PrimaryLabel
    {
        get => (string)GetValue( PrimaryLabelProperty );
        set => SetValue( PrimaryLabelProperty, value );
    }
    public string SecondaryLabel
    {
        get => (string)GetValue( SecondaryLabelProperty );
        set => SetValue( SecondaryLabelProperty, value );
    }
    public string TertiaryLabel
    {
        get => (string)GetValue( TertiaryLabelProperty );
        set => SetValue( TertiaryLabelProperty, value );
    }

    public NamedCommand PrimaryCommand
    {
        get => (NamedCommand)GetValue( PrimaryCommandProperty );
        set => SetValue( PrimaryCommandProperty, value );
    }
    
    public List<QuoteSummaryModel> QuoteSummary
    {
        get => (List<QuoteSummaryModel>)GetValue( QuoteSummaryProperty );
        set => SetValue( QuoteSummaryProperty, value );
    }

    public IDictionary<string,string> QuoteOverviewDetails
    {
        get => (IDictionary<string,string>)GetValue( QuoteOverviewDetailsProperty );
        set => SetValue( QuoteOverviewDetailsProperty, value );
    }    
    
    public NamedCommand ViewAndEditDetailsCommand
    {
        get => (NamedCommand)GetValue( ViewAndEditDetailsCommandProperty );
        set => SetValue( ViewAndEditDetailsCommandProperty, value );
    }

    public string PricesTitle
    {
        get => (string)GetValue( PricesTitleProperty );
        set => SetValue( PricesTitleProperty, value );
    }

    /// <summary>
    /// No default is registered, so the getter returns null until a list is set. Consumers must
    /// handle that case.
    /// </summary>
    public IList<PriceViewModel> Prices
    {
        get => (IList<PriceViewModel>)GetValue( PricesProperty );
        set => SetValue( PricesProperty, value );
    }

    public bool IsPending
    {
        get => (bool)GetValue( IsPendingProperty );
        set => SetValue( IsPendingProperty, value );
    }

    public bool IsInitialState
    {
        get => (Boolean)GetValue( IsInitialStateProperty );
        set => SetValue( IsInitialStateProperty, value );
    }



    /// <summary>
    /// SetValue raises this with the bindable property's name, and CallerMemberName fills the name
    /// when a wrapper calls it directly. Because the method is async void, callers cannot await it,
    /// and an exception after the await cannot reach them.
    /// </summary>
    protected override async void OnPropertyChanged( [CallerMemberName] string propertyName = null )
    {
        switch (propertyName)
        {
            case nameof( IsPending ):
            {
                // RotateTo animates to an absolute angle over 250 ms. For example, from 0, setting
                // IsPending to false turns the label a full turn counter-clockwise to -360, and
                // setting it to true turns it back to 0. Setting false again while already at -360
                // produces no visible spin.
                await QuoteSummaryLabel.RotateTo( IsPending ? 0 : - 360, length: 250, easing: Easing.CubicInOut );
                break;
            }
        }
        // For IsPending these calls run only after the rotation finishes, so base notification and
        // OnQuoteCardPropertyChanged lag the change by the animation length. Every other property
        // reaches them at once.
        base.OnPropertyChanged( propertyName );
        OnQuoteCardPropertyChanged( propertyName );
    }    
    
    
    #endregion    
}
