/*
 * Chooses which card template a dashboard list uses for each item: a full reminder card, a loading
 * skeleton, or no template.
 */
using ZenvaRen.Core;
using ZenvaRen.Core.ViewModels.Dashboard;
using Maui.Tabs;
using Microsoft.Maui.Controls;

namespace ZenvaRen.Mobile.UIComponents.Cards
{
    public class DashboardCardDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate ReminderTemplate { get; set; }

        public DataTemplate SkeletonReminderTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {

            if (item is VehicleDueDateReminderViewModel vehicleReminder)
            {
                // A vehicle reminder gets the full card right away only when it has a price and is
                // neither Loading nor CarExpired; otherwise it falls through to the general
                // reminder check below.
                if (vehicleReminder.CheapestAnnualPrice.HasValue && vehicleReminder.Urgency != global::ZenvaRen.Core.Models.Urgency.Loading && vehicleReminder.Urgency != global::ZenvaRen.Core.Models.Urgency.CarExpired)
                {
                    return ReminderTemplate;
                }
            }

            if (item is DueDateReminderViewModel reminder)
            {
                // While urgency is Loading, a placeholder skeleton is shown instead.
                if (reminder.Urgency == global::ZenvaRen.Core.Models.Urgency.Loading)
                {
                    return SkeletonReminderTemplate;
                }
                return ReminderTemplate;
            }

            // Items of any other type get no template.
            return null;
        }
    }
}
