/*
 * Builds real MAUI pages inside PageFixture's UI loop and window, over the app's container, and
 * checks what they show or what acting on them changes. Initialize builds the container with the
 * device services replaced by Nothing proxies and text files kept in memory. It then resolves the
 * service a test seeds or observes, and pages created afterwards use that same container. Each
 * test does its page work inside Loop.Run and makes its final assertions on the state that work
 * leaves.
 */
using Autofac;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using ZenvaRen.Core;
using ZenvaRen.Core.Analytics;
using ZenvaRen.Core.Models.Policies;
using ZenvaRen.Core.Services;
using ZenvaRen.Core.Services.Braze;
using ZenvaRen.Core.Services.Repositories;
using ZenvaRen.Core.ViewModels.Dashboard;
using ZenvaRen.Core.ViewModels.MyProducts;
using ZenvaRen.Core.ViewModels.Onboarding;
using ZenvaRen.Mobile.Pages;
using ZenvaRen.Mobile.Pages.MyProducts;
using ZenvaRen.Mobile.Pages.Onboarding;
using ZenvaRen.Mobile.Services;
using ZenvaRen.Mobile.UIComponents.Buttons;
using ZenvaRen.Mobile.UIComponents.Cards;
using ZenvaRen.Mobile.UIComponents.Messages;
using Xunit;
using ContainerOf = ZenvaRen.Core.Container.Container;

namespace ZenvaRen.Tests.Pages;

[Collection("Container.Current")]
public class PageTests(PageFixture fixture) : IClassFixture<PageFixture>
{
    /// <summary>
    /// The app's container with its files in memory and the device's services doing nothing.
    /// </summary>
    private T Initialize<T>()
    {
        // Each call builds a new container with a new MemoryFiles, so every test starts with no
        // stored files.
        fixture.InitializeContainer(builder =>
        {
            Nothing.Register(builder, typeof(IAnalyticsService), typeof(IPermissionManager), typeof(INotificationRuntime),
                typeof(IAppVersionProvider), typeof(IOpenSystemAppSettingsService), typeof(IBrazeUserService), typeof(IPropertiesDeserializer));
            builder.RegisterInstance(new MemoryFiles()).As<ITextFileService>();
        });
        return ContainerOf.Current.Resolve<T>();
    }

    [Fact]
    public async Task The_dashboard_shows_the_reminders_due_soon_and_the_products_without_dates()
    {
        var policies = Initialize<IRepository<Policy>>();
        // Home expires in 10 days, travel in 200, and energy has no date. Only home should appear
        // as a due reminder, energy only as a placeholder card, and travel not at all.
        await policies.Add(new Policy { Id = "1", PolicyType = PolicyType.Home, Provider = "Homesafe", ExpiryDate = DateTime.Today.AddDays(10) });
        await policies.Add(new Policy { Id = "2", PolicyType = PolicyType.Travel, Provider = "Away", ExpiryDate = DateTime.Today.AddDays(200) });
        await policies.Add(new Policy { Id = "3", PolicyType = PolicyType.Energy });

        await fixture.Loop.Run(() =>
        {
            var page = new DashboardPage();
            fixture.Window.Page = page;

            var cards = page.GetVisualTreeDescendants().ToList();
            Assert.Equal([(DueDateReminderType.Home, "Homesafe")],
                cards.OfType<ReminderComponent>().Select(card => (card.DueDateReminderViewModel.Type, card.DueDateReminderViewModel.Value)));
            Assert.Equal([DueDateReminderType.EnergySupplier], cards.OfType<SkeletonReminderComponent>().Select(card => card.DueDateReminderViewModel.Type));
            // Of the empty-state prompts, only the visible one counts, and it must be the
            // urgent-reminders-only prompt.
            Assert.Equal([Strings.DashboardPromptUrgentRemindersOnlyTitle], cards.OfType<EmptyStateMessage>().Where(prompt => prompt.IsVisible).Select(prompt => prompt.Title));
        });
    }

    [Fact]
    public async Task Onboarding_steps_through_its_slides_and_completes_when_adding_products_ends()
    {
        var onboarding = Initialize<IOnboardingService>();
        OnboardingOptions completed = null;
        // completed stays null unless OnboardingComplete emits, in which case the assertions at
        // the end throw.
        onboarding.OnboardingComplete.Subscribe(options => completed = options);

        NavigationPage navigation = null;
        await fixture.Loop.Run(() =>
        {
            var page = new OnboardingPage();
            fixture.Window.Page = navigation = new NavigationPage(page);
            // The last secondary button in the page's grid is taken as the next button; pressing
            // it until it hides leaves the carousel on its final slide.
            var next = ((Grid)page.Content).Children.OfType<SecondaryButton>().Last();
            var carousel = ((Grid)page.Content).Children.OfType<CarouselView>().Single();
            while (next.IsVisible)
            {
                next.Command.Execute(null);
            }

            // The slide at the carousel's position must be the get-started item; finishing it
            // leads on to adding products.
            var last = Assert.IsType<LetsGetStartedOnboardingItemViewModel>(carousel.ItemsSource.Cast<object>().ElementAt(carousel.Position));
            last.FinishedCommand.Execute();
        });
        // A second run on the loop, after the first has finished, finds the add-products page as
        // the navigation's current page.
        await fixture.Loop.Run(() =>
        {
            var addProducts = Assert.IsType<AddNewProductsPage>(navigation.CurrentPage);
            // Closing without adding anything must still complete onboarding, with DidAddProducts
            // false and onboarding not shown again.
            addProducts.GetViewModel<AddNewProductsViewModel>().CloseCommand.Execute(null);
        });

        Assert.False(completed.DidAddProducts);
        Assert.False(onboarding.ShouldShowOnboarding());
    }

    [Fact]
    public async Task Tapping_a_notification_setting_turns_it_on_in_the_app_config()
    {
        var config = Initialize<IAppConfig>();

        await fixture.Loop.Run(() =>
        {
            var page = new SettingsPage(false);
            fixture.Window.Page = page;
            // The marketing label is found by its formatted text, which begins with the setting's
            // name and later ends with its state and a change prompt.
            var marketing = page.GetVisualTreeDescendants().OfType<Label>()
                .Single(label => label.FormattedText?.ToString().StartsWith(Strings.MarketingNotifications) == true);

            marketing.GestureRecognizers.OfType<TapGestureRecognizer>().Single().Command.Execute(null);

            Assert.Equal($"{Strings.MarketingNotifications} {Strings.On} {Strings.Change}", marketing.FormattedText.ToString());
        });

        // Checked after the loop run, on the IAppConfig resolved from the same container the page
        // used.
        Assert.True(config.MarketingNotificationsAllowed);
    }
}
