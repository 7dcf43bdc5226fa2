/*
 * Lays out a page as a three-row grid: an auto-sized top row for the navigation bar, a star-sized
 * middle row holding a CustomScrollView, and an auto-sized bottom row for the footer. Both
 * constructors call Build, which puts the scroll view in the middle row and makes the grid the
 * page's Content. Setting NavigationBar or FooterContent swaps the view in its row through Place.
 * PageContent and PageContentPadding are passed on to the scroll view rather than the grid.
 */
using ZenvaRen.Mobile.Views.Common;

namespace ZenvaRen.Mobile.Pages
{
    /// <summary>
    /// The page template: a navigation bar fixed on top, the page content scrolling under it and a
    /// footer fixed at the bottom.
    /// </summary>
    public class ScrollingPage : BaseContentPage
    {
        public static readonly BindableProperty NavigationBarProperty = BindableProperty.Create(
            nameof(NavigationBar), typeof(View), typeof(ScrollingPage),
            propertyChanged: (page, oldView, newView) => ((ScrollingPage)page).Place((View)oldView, (View)newView, 0));

        public static readonly BindableProperty PageContentProperty = BindableProperty.Create(
            nameof(PageContent), typeof(View), typeof(ScrollingPage),
            propertyChanged: (page, _, newView) => ((ScrollingPage)page).ScrollView.Content = (View)newView);

        public static readonly BindableProperty FooterContentProperty = BindableProperty.Create(
            nameof(FooterContent), typeof(View), typeof(ScrollingPage),
            propertyChanged: (page, oldView, newView) => ((ScrollingPage)page).Place((View)oldView, (View)newView, 2));

        public static readonly BindableProperty PageContentPaddingProperty = BindableProperty.Create(
            nameof(PageContentPadding), typeof(Thickness), typeof(ScrollingPage), default(Thickness),
            propertyChanged: (page, _, padding) => ((ScrollingPage)page).ScrollView.Padding = (Thickness)padding);

        /// <summary>
        /// Auto rows take only their children's height and the star row gets the rest, so the
        /// scroll view fills the space left between the bar and the footer.
        /// </summary>
        private readonly Grid layout = new() { RowDefinitions = { new(GridLength.Auto), new(GridLength.Star), new(GridLength.Auto) } };

        public ScrollingPage(Type viewModelType) : base(viewModelType)
        {
            Build();
        }

        public ScrollingPage(object viewModel) : base(viewModel)
        {
            Build();
        }

        public View NavigationBar
        {
            get => (View)GetValue(NavigationBarProperty);
            set => SetValue(NavigationBarProperty, value);
        }

        public View PageContent
        {
            get => (View)GetValue(PageContentProperty);
            set => SetValue(PageContentProperty, value);
        }

        public View FooterContent
        {
            get => (View)GetValue(FooterContentProperty);
            set => SetValue(FooterContentProperty, value);
        }

        public Thickness PageContentPadding
        {
            get => (Thickness)GetValue(PageContentPaddingProperty);
            set => SetValue(PageContentPaddingProperty, value);
        }

        /// <summary>
        /// Holds PageContent.
        /// </summary>
        public CustomScrollView ScrollView { get; } = new();

        private void Build()
        {
            layout.Add(ScrollView, 0, 1);
            Content = layout;
        }

        /// <summary>
        /// The old view is removed before the new one is added, so a row holds at most one view set
        /// through this property; a null new value just clears the row.
        /// </summary>
        private void Place(View oldView, View newView, int row)
        {
            if (oldView != null)
            {
                layout.Remove(oldView);
            }

            if (newView != null)
            {
                layout.Add(newView, 0, row);
            }
        }
    }
}
