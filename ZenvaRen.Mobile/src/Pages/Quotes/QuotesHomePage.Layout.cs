/*
 * Builds the quotes tab in code. The navigation bar shows a quick-quote button or a get-a-quote
 * button, chosen by the current tab's HasQuotes and CanGetQuickQuote. A scrollable strip of six
 * headers is kept in step with a view switcher over QuoteTabs. An update panel covers both rows
 * whenever NeedsUpdate is true.
 */
using CommunityToolkit.Maui.Converters;
using ZenvaRen.Core;
using ZenvaRen.Mobile.Converters;
using ZenvaRen.Mobile.UIComponents.Buttons;
using ZenvaRen.Mobile.UIComponents.Tabs.Quotes;
using ZenvaRen.Mobile.Views.Common;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Sharpnado.Tabs;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace ZenvaRen.Mobile.Pages.Quotes
{
    /// <summary>
    /// View for screen displaying quotes
    /// </summary>
    public partial class QuotesHomePage: BaseAuthenticatedPage, IMainTabbedPage
    {
        private QuotesHomePage QuotesHomePageClass;
        /// <summary>
        /// InitializeComponent attaches its PropertyChanged and SizeChanged handlers. Its
        /// SelectedIndex binds two-way to Switcher rather than to the view model.
        /// </summary>
        private TabHostView TabHost;
        private UnderlinedTabItem CarTabHeader, HomeTabHeader, VanTabHeader, TravelTabHeader, PetTabHeader, MotorbikeTabHeader;
        private ViewSwitcher Switcher;
        /// <summary>
        /// Laid over the tab strip in row 1 and InputTransparent, so taps still reach the tab
        /// headers. Its gradient runs left to right.
        /// </summary>
        private BoxView tabBarGradientView;

        /// <summary>
        /// Builds the page in code: rows are nav bar (auto), 60-unit tab strip, then content. Six
        /// tab headers and six switcher children share indexes 0-5 of QuoteTabs, and both bind
        /// SelectedIndex two-way, so adding a tab means adding both.
        /// </summary>
        [MemberNotNull(nameof(QuotesHomePageClass),
                       nameof(TabHost),
                       nameof(CarTabHeader),
                       nameof(HomeTabHeader),
                       nameof(VanTabHeader),
                       nameof(TravelTabHeader),
                       nameof(PetTabHeader),
                       nameof(MotorbikeTabHeader),
                       nameof(Switcher),
                       nameof(tabBarGradientView))]
        private void InitializeComponent()
        {
            static T FromResources<T>(string key) => (T)Application.Current!.Resources[key];

            static MultiTrigger ShowWhenTabHasQuotes(string canGetQuickQuote)
            {
                var trigger = new MultiTrigger(typeof(SecondaryButton));
                trigger.Conditions.Add(new BindingCondition { Binding = new Binding("CurrentTab.HasQuotes"), Value = "True" });
                trigger.Conditions.Add(new BindingCondition { Binding = new Binding("CurrentTab.CanGetQuickQuote"), Value = canGetQuickQuote });
                trigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = true });
                return trigger;
            }

            QuotesHomePageClass = this;

            Resources = new ResourceDictionary
            {
                { "InvertedBoolConverter", new InvertedBoolConverter() },
                { "BoolToLayoutStateConverter", new BoolToLayoutStateConverter() },
            };
            BackgroundColor = FromResources<Color>("MonoWhite");

            var rootGrid = new Grid
            {
                BackgroundColor = FromResources<Color>("MonoCharcoal"),
                IgnoreSafeArea = true,
                RowDefinitions =
                {
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(new GridLength(60)),
                    new RowDefinition(GridLength.Star),
                },
            };

            // Navigation bar with the quote buttons
            var quickQuoteButton = new SecondaryButton
            {
                IsVisible = false,
                Style = FromResources<Style>("NavigationBarTextSecondaryButton"),
                Text = Strings.GetAQuickQuote,
            };
            quickQuoteButton.SetBinding(Button.CommandProperty, "CurrentTab.QuickQuoteCommand");
            quickQuoteButton.Triggers.Add(ShowWhenTabHasQuotes("True"));

            var getQuoteButton = new SecondaryButton
            {
                IsVisible = false,
                Style = FromResources<Style>("NavigationBarTextSecondaryButton"),
                Text = Strings.GetAQuoteCTA,
            };
            getQuoteButton.SetBinding(Button.CommandProperty, "CurrentTab.NoQuotesCommand");
            getQuoteButton.Triggers.Add(ShowWhenTabHasQuotes("False"));

            var navigationBarButtons = new Grid
            {
                Children = { quickQuoteButton, getQuoteButton },
            };

            var navigationBar = new CustomNavigationBar
            {
                Title = Strings.QuickQuotesHomePageTitle,
                TitleSize = NavigationBarTitleSize.Large,
                RightBarItem = navigationBarButtons,
            };
            rootGrid.Children.Add(navigationBar);

            // Tab contents
            Switcher = new ViewSwitcher
            {
                Animate = true,
                BackgroundColor = FromResources<Color>("MonoWhite"),
            };
            Grid.SetRow(Switcher, 2);
            Switcher.SetBinding(ViewSwitcher.SelectedIndexProperty, new Binding("SelectedIndex", BindingMode.TwoWay));
            for (var index = 0; index < 6; index++)
            {
                var tabView = new QuoteTabViewItemWrapper();
                tabView.SetBinding(BindableObject.BindingContextProperty, $"QuoteTabs[{index}]");
                Switcher.Children.Add(tabView);
            }

            // Tab headers
            TabHost = new TabHostView
            {
                BackgroundColor = FromResources<Color>("MonoCharcoal"),
                HeightRequest = 60,
                HorizontalOptions = LayoutOptions.Start,
                TabType = TabType.Scrollable,
            };
            Grid.SetRow(TabHost, 1);
            TabHost.PropertyChanged += TabHost_PropertyChanged;
            TabHost.SizeChanged += TabHost_SizeChanged;
            TabHost.SetBinding(TabHostView.SelectedIndexProperty, new Binding("SelectedIndex", BindingMode.TwoWay, source: Switcher));

            UnderlinedTabItem AddTabHeader(int index)
            {
                var header = new UnderlinedTabItem
                {
                    Style = FromResources<Style>("TabHeaderItemStyle"),
                };
                header.SetBinding(TabTextItem.LabelProperty, $"QuoteTabs[{index}].TabName");

                var selectedTrigger = new DataTrigger(typeof(UnderlinedTabItem))
                {
                    Binding = new Binding("IsSelected", BindingMode.TwoWay, source: header),
                    Value = "True",
                };
                selectedTrigger.Setters.Add(new Setter { Property = TabTextItem.FontFamilyProperty, Value = "Poppins-SemiBold" });
                header.Triggers.Add(selectedTrigger);

                TabHost.Tabs.Add(header);
                return header;
            }

            CarTabHeader = AddTabHeader(0);
            HomeTabHeader = AddTabHeader(1);
            VanTabHeader = AddTabHeader(2);
            TravelTabHeader = AddTabHeader(3);
            PetTabHeader = AddTabHeader(4);
            MotorbikeTabHeader = AddTabHeader(5);

            rootGrid.Children.Add(TabHost);
            rootGrid.Children.Add(Switcher);

            tabBarGradientView = new BoxView
            {
                HeightRequest = 60,
                InputTransparent = true,
                Background = new LinearGradientBrush { EndPoint = new Point(1, 0) },
            };
            Grid.SetRow(tabBarGradientView, 1);
            rootGrid.Children.Add(tabBarGradientView);

            // Update required panel
            var updateTitle = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                StyleClass = new List<string> { "MobileMediumSemibold" },
                Text = Strings.TimeToUpdateYourApp,
                TextColor = FromResources<Color>("MonoWhite"),
            };

            var updateMessage = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                StyleClass = new List<string> { "MobileDefaultRegular" },
                Text = Strings.ToViewAllQuotesYouNeedToUpdate,
                TextColor = FromResources<Color>("MonoWhite"),
            };

            var updateButton = new PrimaryButton
            {
                Margin = new Thickness(0, 20, 0, 0),
                HorizontalOptions = LayoutOptions.Center,
                Variant = PrimaryButtonVariants.WhiteWithIcon,
            };
            updateButton.SetBinding(Button.CommandProperty, "UpdateAppCommand");
            updateButton.SetBinding(Button.TextProperty, "UpdateAppCommand.Name");

            var updatePanel = new VerticalStackLayout
            {
                Padding = new Thickness(24, 100),
                BackgroundColor = FromResources<Color>("MonoBlack"),
                Spacing = 4,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children = { updateTitle, updateMessage, updateButton },
            };
            Grid.SetRow(updatePanel, 1);
            Grid.SetRowSpan(updatePanel, 2);
            updatePanel.SetBinding(VisualElement.IsVisibleProperty, "NeedsUpdate");
            rootGrid.Children.Add(updatePanel);

            Content = rootGrid;
        }
    }
}
