/*
 * Confirmation page that holds two caller-supplied callbacks and a registration string; tapping
 * the primary or secondary button runs the matching callback, so the caller decides what
 * confirming or declining does.
 */
using ZenvaRen.Core;
using ZenvaRen.Core.ViewModels;
using ZenvaRen.Mobile.UIComponents.Pages;

namespace ZenvaRen.Mobile.Pages.VehicleResearcher
{
    public partial class RemoveFromMyProductsConfirmationPage : BaseContentPage
    {
        public RemoveFromMyProductsConfirmationPage(Action primaryAction, Action secondaryAction, string registration) : base(typeof(BaseViewModel))
        {
            PrimaryAction = primaryAction;
            SecondaryAction = secondaryAction;
            Registration = registration;

            // The properties are set before InitializeComponent, so they already hold their values
            // while the markup loads.
            InitializeComponent();
        }

        public string Registration { get; }

        public Action PrimaryAction { get; }

        public Action SecondaryAction { get; }

        protected override string PageName => Core.Analytics.TrackingEvents.VehicleResearcher.ScreenViews.RemoveFromMyProductsConfirmation;

        private void PrimaryButton_Clicked(object sender, EventArgs e)
        {
            // If no action was passed in, the click does nothing.
            PrimaryAction?.Invoke();
        }

        private void SecondaryButton_Clicked(object sender, EventArgs e)
        {
            SecondaryAction?.Invoke();
        }
    }
}
