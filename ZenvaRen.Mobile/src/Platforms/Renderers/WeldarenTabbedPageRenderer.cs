/*
 * Customizes the Android bottom tab bar for BottomNavigationPage. It finds the native
 * BottomNavigationView in the renderer's view tree, caches it, and restyles it with fixed labels,
 * icon size, text appearance, padding and per-tab text colors. Styling runs when the renderer
 * attaches to a window, when the element changes, and on every current-page change, so the colors
 * follow the selected tab. Views are located by walking all descendants through GetAllChildViews.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using ZenvaRen.Mobile.Pages;
using Google.Android.Material.BottomNavigation;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using Microsoft.Maui.Controls.Compatibility.Platform.Android.AppCompat;
using Microsoft.Maui.Controls.Platform;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Platform;
using CompatBottomNavigationView = Google.Android.Material.BottomNavigation.BottomNavigationView;

namespace ZenvaRen.Mobile.Platforms.Renderers
{
    public class WeldarenTabbedPageRenderer : TabbedPageRenderer
    {
        /// <summary>
        /// Icon size in dp, converted to pixels for the current screen density before use.
        /// </summary>
        private static readonly int IconSize = 18;

        public WeldarenTabbedPageRenderer(Context context)
: base(context)
        {
        }

        private BottomNavigationPage FormsTabbedPage => Element as BottomNavigationPage;

        BottomNavigationView bottomNavigationView;

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();

            if (FormsTabbedPage == null) { return; }

            SetUpBottomNavigationView(Element as BottomNavigationPage);
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Microsoft.Maui.Controls.TabbedPage> e)
        {
            base.OnElementChanged(e);

            if (FormsTabbedPage == null) { return; }

            SetUpBottomNavigationView(e.NewElement as BottomNavigationPage);

            //Listen for Tab changes
            FormsTabbedPage.CurrentPageChanged -= FormsTabbedPage_CurrentPageChanged;
            // Pairs with the removal above so that repeated element changes for the same page
            // leave only one subscription.
            FormsTabbedPage.CurrentPageChanged += FormsTabbedPage_CurrentPageChanged;
        }

        private void FormsTabbedPage_CurrentPageChanged(object sender, EventArgs e)
        {
            var page = sender as BottomNavigationPage;
            SetUpBottomNavigationView(page);
        }

        private int ConvertDpToPx(int dp)
        {
            // The result is truncated: 18 dp at density 2.75 gives 49.5, which is returned as 49.
            return (int)(dp * Context.Resources.DisplayMetrics.Density);
        }

        private List<global::Android.Views.View> GetAllChildViews(global::Android.Views.View view)
        {
            // A non-group view returns a list holding itself, so each child is added once by its
            // parent and again by its own call; Distinct removes those repeats. For example, a
            // group with one TextView yields [tv, tv] before Distinct and [tv] after. The starting
            // view appears in its own result only when it is not a ViewGroup.
            if (view is not ViewGroup viewGroup)
                return new List<global::Android.Views.View> { view };

            var result = new List<global::Android.Views.View>();

            for (var i = 0; i < viewGroup.ChildCount; i++)
            {
                var child = viewGroup.GetChildAt(i);

                var childList = new List<global::Android.Views.View> { child };
                childList.AddRange(GetAllChildViews(child));

                result.AddRange(childList);
            }

            return result.Distinct().ToList();
        }

        private CompatBottomNavigationView GetBottomNavigationView()
        {
            if (bottomNavigationView != null)
                return bottomNavigationView;

            // SingleOrDefault throws if the tree holds more than one BottomNavigationView. A miss
            // returns null without caching, so the next call searches again.
            var bnv = GetAllChildViews(this).SingleOrDefault(x => x is CompatBottomNavigationView) as CompatBottomNavigationView;

            if (bnv is not null)
            {
                bottomNavigationView = bnv;
                return bnv;
            }

            return null;
        }

        private void SetUpBottomNavigationView(BottomNavigationPage data)
        {
            var bnv = GetBottomNavigationView();
            if (bnv is not null)
            {
                if (bnv != null)
                {
                    // https://learn.microsoft.com/en-us/dotnet/maui/android/application/tabbed-page?view=net-maui-8.0#disable-shift-mode
                    BottomNavigationViewUtils.SetShiftMode(bnv, false, false);

                    bnv.ItemIconSize = ConvertDpToPx(IconSize);

                    // https://stackoverflow.com/questions/60633070
                    bnv.ItemTextAppearanceActive = Resource.Style.Platform_MaterialComponents_BottomNavigationView_Item_Active;
                    bnv.ItemTextAppearanceInactive = Resource.Style.Platform_MaterialComponents_BottomNavigationView_Item_Inactive;

                    //Get childviews
                    var childViews = GetAllChildViews(bnv);

                    //Set top padding
                    childViews.ForEach(tv => tv.SetPadding(0, 5, 0, 0));

                    //Get textviews
                    var textViews = childViews.Where(x => x is TextView).ToList();

                    //Set Text Color
                    foreach (BottomNavigationItemView navItemView in childViews.Where(x => x is BottomNavigationItemView).ToList())
                    {
                        // First throws if no TextView's text equals the item title. The tooltip is
                        // cleared, and the color is picked from the item's current selection
                        // state.
                        var textView = textViews.First(tv => (tv as TextView).Text == navItemView.ItemData.Title) as TextView;
                        navItemView.TooltipText = null;
                        if (navItemView.Selected)
                        {
                            textView.SetTextColor(data.SelectedTabColor.ToPlatform());
                        }
                        else
                        {
                            textView.SetTextColor(data.UnselectedTabColor.ToPlatform());
                        }
                    }

                    // SetPadding replaces all four sides, so text views lose the 5 px top padding
                    // set earlier and end with 0 top and 30 bottom; these values are raw pixels,
                    // not converted from dp.
                    textViews.ForEach(tv => tv.SetPadding(0, 0, 0, 30));
                }
            }
        }
    }
}
