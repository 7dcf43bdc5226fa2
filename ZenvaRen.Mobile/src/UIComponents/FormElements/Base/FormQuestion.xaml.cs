/*
 * A reusable MAUI view that exposes a form question's texts, an IValidatingValue and three
 * interaction flags as bindable properties, so a page can set them or bind to them. Each CLR
 * property only reads or writes its BindableProperty, so storage and change notification come from
 * the MAUI property system rather than from fields.
 */
using ZenvaRen.Core.Validators;
using Microsoft.Maui.Controls;
using System.Runtime.CompilerServices;

namespace ZenvaRen.Mobile.UIComponents.FormElements.Base
{
    public partial class FormQuestion : ContentView
    {
        /// <summary>
        /// The string properties and ValidatingValue use the default one-way mode and a null
        /// default, so an unset text reads as null, not empty.
        /// </summary>
        public static readonly BindableProperty QuestionTextProperty =
            BindableProperty.Create(nameof(QuestionText), typeof(string), typeof(FormQuestion));
        public static readonly BindableProperty SubcopyTextProperty =
            BindableProperty.Create(nameof(SubcopyText), typeof(string), typeof(FormQuestion));
        public static readonly BindableProperty ErrorTextProperty =
            BindableProperty.Create(nameof(ErrorText), typeof(string), typeof(FormQuestion));
        public static readonly BindableProperty ValidatingValueProperty =
            BindableProperty.Create(nameof(ValidatingValue), typeof(IValidatingValue), typeof(FormQuestion));
        /// <summary>
        /// The three flags default to false and bind two-way unless a binding says otherwise, so a
        /// value set on the view flows back to the bound source.
        /// </summary>
        public static readonly BindableProperty HasBeenFocusedProperty =
            BindableProperty.Create(nameof(HasBeenFocused), typeof(bool), typeof(FormQuestion), false, BindingMode.TwoWay);
        public static readonly BindableProperty HasBeenUnfocusedOrCompletedProperty =
            BindableProperty.Create(nameof(HasBeenUnfocusedOrCompleted), typeof(bool), typeof(FormQuestion), false, BindingMode.TwoWay);
        public static readonly BindableProperty HasUserAttemptedFormSubmissionProperty =
            BindableProperty.Create(nameof(HasUserAttemptedFormSubmission), typeof(bool), typeof(FormQuestion), false, BindingMode.TwoWay);

        public FormQuestion()
        {
            // Loads this partial class's XAML; it must run before any named child elements are
            // used.
            InitializeComponent();
        }

        public IValidatingValue ValidatingValue
        {
            // SetValue checks the value against the registered IValidatingValue type, so this cast
            // only ever sees null or a matching object.
            get => (IValidatingValue)GetValue(ValidatingValueProperty);
            set => SetValue(ValidatingValueProperty, value);
        }

        public bool HasBeenFocused
        {
            // The unboxing cast never meets null because the registered default is false.
            get => (bool)GetValue(HasBeenFocusedProperty);
            set => SetValue(HasBeenFocusedProperty, value);
        }

        public bool HasBeenUnfocusedOrCompleted
        {
            get => (bool)GetValue(HasBeenUnfocusedOrCompletedProperty);
            set => SetValue(HasBeenUnfocusedOrCompletedProperty, value);
        }

        public bool HasUserAttemptedFormSubmission
        {
            get => (bool)GetValue(HasUserAttemptedFormSubmissionProperty);
            set => SetValue(HasUserAttemptedFormSubmissionProperty, value);
        }

        public string QuestionText
        {
            get => (string)GetValue(QuestionTextProperty);
            set => SetValue(QuestionTextProperty, value);
        }

        public string SubcopyText
        {
            get => (string)GetValue(SubcopyTextProperty);
            set => SetValue(SubcopyTextProperty, value);
        }

        public string ErrorText
        {
            get => (string)GetValue(ErrorTextProperty);
            set => SetValue(ErrorTextProperty, value);
        }
    }
}
