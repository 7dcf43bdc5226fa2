/*
 * Groups the AutomationId strings that UI tests look elements up by into nested static classes by
 * app area. Each constant's value is its class path below AutomationIdentifiers plus its own name,
 * joined by dots, so a value shows where it is declared.
 */
namespace ZenvaRen.Mobile.Automation
{
    /// <summary>
    /// AutomationId values UI tests find elements by.
    /// </summary>
    public static class AutomationIdentifiers
    {
        public static class Generic
        {
            public const string CloseButton = "Generic.CloseButton";
            public const string NumberBox = "Generic.NumberBox";
            public const string RadioButtonBox = "Generic.RadioButtonBox";
            public const string SavedItemLabel = "Generic.SavedItemLabel";
        }

        public static class Reminders
        {
            /// <summary>
            /// Keep each new value equal to its path, as the others are. A test finds an element
            /// only by this exact string, so changing a value without changing the tests that use
            /// it breaks their lookups.
            /// </summary>
            public static class ReminderDetails
            {
                public const string AddDetails = "Reminders.ReminderDetails.AddDetails";
                public const string DateQuestion = "Reminders.ReminderDetails.DateQuestion";
                public const string DeleteReminder = "Reminders.ReminderDetails.DeleteReminder";
                public const string Detail = "Reminders.ReminderDetails.Detail";
                public const string ExtraDetail = "Reminders.ReminderDetails.ExtraDetail";
                public const string LabelName = "Reminders.ReminderDetails.LabelName";
                public const string NotificationToggle = "Reminders.ReminderDetails.NotificationToggle";
                public const string PolicyNumberQuestion = "Reminders.ReminderDetails.PolicyNumberQuestion";
                public const string ProviderQuestion = "Reminders.ReminderDetails.ProviderQuestion";
                public const string RegistrationQuestion = "Reminders.ReminderDetails.RegistrationQuestion";
                public const string SubInfo = "Reminders.ReminderDetails.SubInfo";
            }
        }
    }
}
