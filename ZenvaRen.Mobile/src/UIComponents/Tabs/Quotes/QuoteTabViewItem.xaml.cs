/*
 * A quote tab view that exposes its state and commands as properties a page can set through data
 * binding. Each property is a thin wrapper that reads and writes a bindable property through
 * GetValue and SetValue, so bound values and values set in code share one store and raise the same
 * change notifications.
 */
using CommunityToolkit.Maui.Converters;
using System.Collections.ObjectModel;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.ViewModels;
using ZenvaRen.Core.ViewModels.Quotes.QuoteCardViewModels;

namespace ZenvaRen.Mobile.UIComponents.Tabs.Quotes;

public partial class QuoteTabViewItem : ContentView
{
  public QuoteTabViewItem()
  {
    // Creates the elements declared in the companion XAML; code that touches those elements must
    // run after this call.
    InitializeComponent();
  }

  #region Properties

  public bool NeedsUpdate
  {
    get => (bool)GetValue(NeedsUpdateProperty);
    // Writing a value equal to the current one raises no change notification.
    set => SetValue(NeedsUpdateProperty, value);
  }

  public string TabName
  {
    get => (string)GetValue(TabNameProperty);
    set => SetValue(TabNameProperty, value);
  }

  public PolicyType PolicyType
  {
    get => (PolicyType)GetValue(PolicyTypeProperty);
    set => SetValue(PolicyTypeProperty, value);
  }

  public ObservableCollection<QuoteCardViewModel> Quotes
  {
    get => (ObservableCollection<QuoteCardViewModel>)GetValue(QuotesProperty);
    // Replacing the whole collection notifies through SetValue, but adding or removing items in
    // the same instance is signalled only by the collection's own change events.
    set => SetValue(QuotesProperty, value);
  }

  public string NoQuotesMessage
  {
    get => (string)GetValue(NoQuotesMessageProperty);
    set => SetValue(NoQuotesMessageProperty, value);
  }
  
  public string QuickQuoteTitle
  {
    get => (string)GetValue(QuickQuoteTitleProperty);
    set => SetValue(QuickQuoteTitleProperty, value);
  }

  public string QuickQuoteSubtitle
  {
    get => (string)GetValue(QuickQuoteSubtitleProperty);
    set => SetValue(QuickQuoteSubtitleProperty, value);
  }

  public NamedCommand NoQuotesCommand
  {
    get => (NamedCommand)GetValue(NoQuotesCommandProperty);
    set => SetValue(NoQuotesCommandProperty, value);
  }

  public NamedCommand UpdateAppCommand
  {
    get => (NamedCommand)GetValue(UpdateAppCommandProperty);
    set => SetValue(UpdateAppCommandProperty, value);
  }

  public NamedCommand QuickQuoteCommand
  {
    get => (NamedCommand)GetValue(QuickQuoteCommandProperty);
    set => SetValue(QuickQuoteCommandProperty, value);
  }

  public bool CanGetQuickQuote
  {
    get => (bool)GetValue(CanGetQuickQuoteProperty);
    set => SetValue(CanGetQuickQuoteProperty, value);
  }

  public BaseCommand GetOtherQuoteCommand
  {
    get => (BaseCommand)GetValue(GetOtherQuoteCommandProperty);
    set => SetValue(GetOtherQuoteCommandProperty, value);
  }

  public BaseCommand ShowMoreQuotesCommand
  {
    get => (BaseCommand)GetValue(ShowMoreQuotesCommandProperty);
    set => SetValue(ShowMoreQuotesCommandProperty, value);
  }

  public bool IsLoadingMoreQuotes
  {
    get => (bool)GetValue(IsLoadingMoreQuotesProperty);
    set => SetValue(IsLoadingMoreQuotesProperty, value);
  }

  public BaseCommand RefreshCommand
  {
    get => (BaseCommand)GetValue(RefreshCommandProperty);
    set => SetValue(RefreshCommandProperty, value);
  }

  public LayoutState LoadingState
  {
    get => (LayoutState)GetValue(LoadingStateProperty);
    set => SetValue(LoadingStateProperty, value);
  }

  public bool IsRefreshing
  {
    // As in the other getters, the cast unboxes the stored object, so a value of any other type
    // here throws an InvalidCastException.
    get => (bool)GetValue(IsRefreshingProperty);
    set => SetValue(IsRefreshingProperty, value);
  }

  #endregion
}
