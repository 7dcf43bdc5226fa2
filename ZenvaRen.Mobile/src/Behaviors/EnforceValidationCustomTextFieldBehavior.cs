using ZenvaRen.Mobile.Extensions;
using ZenvaRen.Mobile.UIComponents.FormElements.Base;

namespace ZenvaRen.Mobile.Behaviors
{
    /// <summary>
    /// Marks text the Validator rejects: while it does, the field's text shows in the error colour.
    /// Without a Validator every text is accepted.
    /// </summary>
    public class EnforceValidationCustomTextFieldBehavior : Behavior<CustomTextField>
    {
        public Func<string, bool> Validator { get; set; }

        protected override void OnAttachedTo(CustomTextField textField)
        {
            base.OnAttachedTo(textField);
            textField.TextChanged += TextField_TextChanged;
        }

        protected override void OnDetachingFrom(CustomTextField textField)
        {
            textField.TextChanged -= TextField_TextChanged;
            base.OnDetachingFrom(textField);
        }

        private void TextField_TextChanged(object sender, TextChangedEventArgs e)
        {
            var textField = (CustomTextField)sender;
            if (Validator == null || Validator(e.NewTextValue))
            {
                textField.ClearValue(Entry.TextColorProperty);
            }
            else
            {
                textField.TextColor = Application.Current?.Resources.GetResourceValue("SemanticError") as Color;
            }
        }
    }
}
