/*
 * Wraps a text field as a selectable form element bound to a validating string. Assigning
 * ValidatingValue copies its Validator onto each EnforceValidationCustomTextFieldBehavior attached
 * to the field, or null when unbound. Validation runs when the field loses focus and when input is
 * completed. Completion also moves focus to NextElement and then raises Completed. QuestionType is
 * a bindable variant that defaults to Text.
 */
using ZenvaRen.Core;
using ZenvaRen.Core.Validators;
using ZenvaRen.Mobile.Behaviors;
using ZenvaRen.Mobile.UIComponents.FormElements.Base;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using System;

namespace ZenvaRen.Mobile.UIComponents.FormElements;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SelectableEntry : SelectableForm
{
    public event EventHandler Completed;

    public static readonly BindableProperty ValidatingValueProperty = BindableProperty.Create(nameof(ValidatingValue), typeof(IValidatingValue<string>), typeof(SelectableEntry), null, BindingMode.OneWay);


    public IValidatingValue<string> ValidatingValue
    {
        get { return (IValidatingValue<string>)GetValue(ValidatingValueProperty); }
        set
        {
            SetValue(ValidatingValueProperty, value);
        }
    }

    /// <summary>
    /// Defaults to EntryFormQuestionVariants.Text and binds two-way.
    /// </summary>
    public static readonly BindableProperty QuestionTypeProperty = BindableProperty.Create(nameof(QuestionType), typeof(EntryFormQuestionVariants), typeof(SelectableEntry), EntryFormQuestionVariants.Text, BindingMode.TwoWay);

    public EntryFormQuestionVariants QuestionType
    {
        get { return (EntryFormQuestionVariants)GetValue(QuestionTypeProperty); }
        set
        {
            SetValue(QuestionTypeProperty, value);
        }
    }

    public override VisualElement InnerElement => customTextField;

    public SelectableEntry()
    {
        InitializeComponent();
    }

    protected override void OnPropertyChanged(string propertyName = null)
    {
        base.OnPropertyChanged(propertyName);
        if (propertyName == ValidatingValueProperty.PropertyName)
        {
            // Only behaviors attached when ValidatingValue is assigned receive the validator.
            // Behaviors added later keep whatever validator they already had.
            foreach (var behavior in customTextField.Behaviors)
            {
                if (behavior is EnforceValidationCustomTextFieldBehavior validatableBehavior)
                {
                    validatableBehavior.Validator = ValidatingValue?.Validator;
                }
            }
        }
    }

    protected override void InnerElement_Unfocused(object sender, FocusEventArgs e)
    {
        // Base unfocus handling runs first. The null-conditional call skips validation when no
        // value is bound.
        base.InnerElement_Unfocused(sender, e);
        ((IValidatingValue)ValidatingValue)?.Validate();
    }

    private void CustomTextField_Completed(object sender, EventArgs e)
    {
        ((IValidatingValue)ValidatingValue)?.Validate();
        // Validation runs before focus moves on. A null NextElement, as on the last field, leaves
        // focus where it is.
        NextElement?.Focus();

        Completed?.Invoke(sender, e);
    }
}
