/*
 * Declares the bindable properties through which a host page configures one quote tab: its name,
 * policy type, list of quote cards, empty-list message, quick-quote texts, several commands and
 * flags for loading, refreshing and app-update state. Each property is registered once as a static
 * field with BindableProperty.CreateAttached, keyed by the name of the matching member. Values set
 * or bound on the item are stored against these keys, and the properties without an explicit
 * default start as null.
 */
using System.Collections.ObjectModel;
using Microsoft.Maui.Controls;
using CommunityToolkit.Maui.Converters;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.ViewModels;
using ZenvaRen.Core.ViewModels.Quotes.QuoteCardViewModels;

namespace ZenvaRen.Mobile.UIComponents.Tabs.Quotes;

public partial class QuoteTabViewItem : ContentView
{

    #region BINDABLE PROPERTIES

    #region TAB NAME PROPERTY
    public static readonly BindableProperty TabNameProperty =
        BindableProperty.CreateAttached(nameof(TabName), typeof(string), typeof(QuoteTabViewItem), null);
    #endregion //TAB NAME PROPERTY


    #region POLICY TYPE PROPERTY
    /// <summary>
    /// The declared value type is PolicyType, so any bound value must be assignable to it.
    /// </summary>
    public static readonly BindableProperty PolicyTypeProperty =
        BindableProperty.CreateAttached(nameof(PolicyType), typeof(PolicyType), typeof(QuoteTabViewItem), null);
    #endregion //POLICY TYPE PROPERTY


    #region QUOTES PROPERTY
    /// <summary>
    /// The default collection is a single instance created when this static field initializes, not
    /// one per tab item. TwoWay mode means a collection assigned from the item side is also written
    /// back to the bound source.
    /// </summary>
    public static readonly BindableProperty QuotesProperty =
        BindableProperty.CreateAttached(nameof(Quotes), typeof(ObservableCollection<QuoteCardViewModel>), typeof(QuoteTabViewItem), new ObservableCollection<QuoteCardViewModel>(), defaultBindingMode: BindingMode.TwoWay);
    #endregion //QUOTES PROPERTY


    #region NO QUOTES MESSAGE PROPERTY
    public static readonly BindableProperty NoQuotesMessageProperty =
        BindableProperty.CreateAttached(nameof(NoQuotesMessage), typeof(string), typeof(QuoteTabViewItem), null);
    #endregion //NO QUOTES MESSAGE PROPERTY


    #region QQ TITLE, QQ SUBTITLE, & QQ COMMAND PROPERTY
    /// <summary>
    /// The title, subtitle and command below are declared together as one group for the quick-quote
    /// entry.
    /// </summary>
    public static readonly BindableProperty QuickQuoteTitleProperty =
        BindableProperty.CreateAttached(nameof(QuickQuoteTitle), typeof(string), typeof(QuoteTabViewItem), null);

    public static readonly BindableProperty QuickQuoteSubtitleProperty =
        BindableProperty.CreateAttached(nameof(QuickQuoteSubtitle), typeof(string), typeof(QuoteTabViewItem), null);

    /// <summary>
    /// This command is typed NamedCommand, while the get-other, show-more and refresh commands
    /// further down are typed BaseCommand, so each binding must supply an object of the declared
    /// type.
    /// </summary>
    public static readonly BindableProperty QuickQuoteCommandProperty =
        BindableProperty.CreateAttached(nameof(QuickQuoteCommand), typeof(NamedCommand), typeof(QuoteTabViewItem), null);
    #endregion //QQ TITLE, QQ SUBTITLE, & QQ COMMAND PROPERTY


    #region NO QUOTES COMMAND PROPERTY
    public static readonly BindableProperty NoQuotesCommandProperty =
        BindableProperty.CreateAttached(nameof(NoQuotesCommand), typeof(NamedCommand), typeof(QuoteTabViewItem), null);
    #endregion //NO QUOTES COMMAND PROPERTY


    #region UPDATE APP COMMAND PROPERTY
    public static readonly BindableProperty UpdateAppCommandProperty =
        BindableProperty.CreateAttached(nameof(UpdateAppCommand), typeof(NamedCommand), typeof(QuoteTabViewItem), null);
    #endregion //UPDATE APP COMMAND PROPERTY


    #region CAN GET QUICK QUOTE
    /// <summary>
    /// Defaults to false, so quick quotes stay unavailable until a binding sets this to true.
    /// </summary>
    public static readonly BindableProperty CanGetQuickQuoteProperty =
        BindableProperty.CreateAttached(nameof(CanGetQuickQuote), typeof(bool), typeof(QuoteTabViewItem), false);
    #endregion //CAN GET QUICK QUOTE


    #region GET OTHER QUOTE COMMAND
    public static readonly BindableProperty GetOtherQuoteCommandProperty =
        BindableProperty.CreateAttached(nameof(GetOtherQuoteCommand), typeof(BaseCommand), typeof(QuoteTabViewItem), null);
    #endregion //GET OTHER QUOTE COMMAND


    #region IS LOADING MORE QUOTES
    /// <summary>
    /// TwoWay mode lets a loading flag changed on the item side flow back to the bound source,
    /// keeping both sides in agreement while more quotes load.
    /// </summary>
    public static readonly BindableProperty IsLoadingMoreQuotesProperty =
        BindableProperty.CreateAttached(nameof(IsLoadingMoreQuotes), typeof(bool), typeof(QuoteTabViewItem), false, defaultBindingMode: BindingMode.TwoWay);
    #endregion //IS LOADING MORE QUOTES


    #region SHOW MORE QUOTES COMMAND
    public static readonly BindableProperty ShowMoreQuotesCommandProperty =
        BindableProperty.CreateAttached(nameof(ShowMoreQuotesCommand), typeof(BaseCommand), typeof(QuoteTabViewItem), null);
    #endregion //SHOW MORE QUOTES COMMAND


    #region REFRESH COMMAND
    public static readonly BindableProperty RefreshCommandProperty =
        BindableProperty.CreateAttached(nameof(RefreshCommand), typeof(BaseCommand), typeof(QuoteTabViewItem), null);
    #endregion //REFRESH COMMAND
    #region NEEDS UPDATE PROPERTY
    /// <summary>
    /// Defaults to false, so the item reports that no update is needed until a binding says
    /// otherwise.
    /// </summary>
    public static readonly BindableProperty NeedsUpdateProperty =
        BindableProperty.CreateAttached(nameof(NeedsUpdate), typeof(bool), typeof(QuoteTabViewItem), false);
    #endregion //NEEDS UPDATE PROPERTY
    #region LOADING STATE PROPERTY
    /// <summary>
    /// Starts at LayoutState.Loading, so a freshly created item is in the loading state before any
    /// bound value arrives.
    /// </summary>
    public static readonly BindableProperty LoadingStateProperty =
        BindableProperty.CreateAttached(nameof(LoadingState), typeof(LayoutState), typeof(QuoteTabViewItem), LayoutState.Loading);
    #endregion //LOADING STATE PROPERTY
    #region IS REFRESHING PROPERTY
    /// <summary>
    /// TwoWay mode, as with IsLoadingMoreQuotes, so a refresh flag changed on the item side is also
    /// written back to the bound source.
    /// </summary>
    public static readonly BindableProperty IsRefreshingProperty =
        BindableProperty.CreateAttached(nameof(IsRefreshing), typeof(bool), typeof(QuoteTabViewItem), false, defaultBindingMode: BindingMode.TwoWay);
    #endregion //IS REFRESHING PROPERTY


    #endregion //BINDABLE PROPERTIES


}
