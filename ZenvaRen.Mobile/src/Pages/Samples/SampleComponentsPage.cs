/*
 * Turns navigation requests emitted by the sample-components view model into page navigation. On
 * each appearance, the page subscribes to two view-model observables and marshals their values
 * onto the synchronization context that is current at that moment. It registers each subscription
 * with the base page's disposables. A back request pops the current page, while a component-type
 * request is mapped to a freshly built sample page that is pushed onto the navigation stack.
 */
using System.Reactive.Linq;
using ZenvaRen.Core;
using ZenvaRen.Core.ViewModels.Samples;

namespace ZenvaRen.Mobile.Pages.Samples;

public partial class SampleComponentsPage : ScrollingPage
{
  /// <summary>
  /// Hands the view-model type to the scrolling base page; GetViewModel below asks for the instance
  /// by that same type.
  /// </summary>
  public SampleComponentsPage() : base(typeof(SampleComponentsViewModel))
  {
    InitializeComponent();
  }

  /// <inheritdoc /> This is an override for the OnAppearing method.
  protected override void OnAppearing()
  {
    // Calls the base override before subscribing, so the base page's appearing behaviour still
    // runs.
    base.OnAppearing();

    // SynchronizationContext.Current is read here, on the thread raising OnAppearing, and the
    // null-forgiving operator assumes one exists. ObserveOn then delivers each back request on
    // that context, so Navigation.PopAsync runs there. Each emitted value pops one page, and the
    // value itself is ignored.
    AddToDisposables(GetViewModel<SampleComponentsViewModel>().ShouldGoBack
                                                              .ObserveOn(SynchronizationContext.Current!)
                                                              .Subscribe(_ => Navigation.PopAsync()));

    // Uses the same marshaling as the back subscription, and each emitted ComponentType selects
    // the sub-page to open.
    AddToDisposables(GetViewModel<SampleComponentsViewModel>().ShouldGoToSampleComponentSubPage
                                                              .ObserveOn(SynchronizationContext.Current!)
                                                              .Subscribe(componentType =>
                                                                         {
                                                                           // Stays null when no case matches, which is what
                                                                           // skips navigation below.
                                                                           Page? pageToNavigateTo = null;

                                                                           // Each request builds a new page instance, so
                                                                           // emitting ComponentType.Cards twice pushes two
                                                                           // separate SampleCardsPage objects.
                                                                           switch (componentType)
                                                                           {
                                                                             case ComponentType.Buttons:
                                                                               pageToNavigateTo = new SampleButtonsPage();

                                                                               break;
                                                                             case ComponentType.Cards:
                                                                               pageToNavigateTo = new SampleCardsPage();

                                                                               break;
                                                                             case ComponentType.Dividers:
                                                                               pageToNavigateTo = new SampleDividersPage();

                                                                               break;
                                                                             case ComponentType.FormElements:
                                                                               pageToNavigateTo = new SampleFormElementsPage();

                                                                               break;
                                                                             case ComponentType.Headers:
                                                                               pageToNavigateTo = new SampleHeadersPage();

                                                                               break;
                                                                             case ComponentType.Icons:
                                                                               pageToNavigateTo = new SampleIconsPage();

                                                                               break;
                                                                             case ComponentType.Selection:
                                                                               pageToNavigateTo = new SampleSelectionPage();

                                                                               break;
                                                                             case ComponentType.Tabs:
                                                                               pageToNavigateTo = new SampleTabsPage();

                                                                               break;
                                                                             case ComponentType.QR:
                                                                               pageToNavigateTo = new SampleQRPage();

                                                                               break;
                                                                           }

                                                                           // A ComponentType value without a case arrives here
                                                                           // as null and is ignored without navigating. A new
                                                                           // enum member therefore needs its own case above
                                                                           // before it can open a page.
                                                                           if (pageToNavigateTo is not null)
                                                                             Navigation.PushAsync(pageToNavigateTo);
                                                                         }));
  }
}
