/*
 * Shows a dictionary of options in a picker, listing the keys and exposing the chosen entry
 * through SelectedIndex, SelectedValue and SelectedKey. OnPropertyChanged keeps index and value in
 * step with each other, and when OptionsValues is assigned it rebuilds the picker's items and
 * clears the selection. When the picker reports a new selection, the handler validates the bound
 * value, moves focus to NextElement and re-raises SelectedIndexChanged. A tap focuses the inner
 * picker.
 */
using ZenvaRen.Mobile.UIComponents.FormElements.Base;
using ZenvaRen.Core.Validators;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using ZenvaRen.Core;

namespace ZenvaRen.Mobile.UIComponents.FormElements
{
    public partial class SelectablePicker: SelectableForm
    {
        public SelectablePicker()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Declared with new, so it hides the base class event: code holding a SelectableForm
        /// reference subscribes to the base event, not this one.
        /// </summary>
        public new event EventHandler SelectedIndexChanged;

        /// <summary>
        /// With nothing bound, the placeholder falls back to Strings.PickerEmptyState.
        /// </summary>
        public static readonly BindableProperty PlaceholderTextProperty = BindableProperty.Create(
            propertyName: nameof(PlaceholderText),
            returnType: typeof(string),
            defaultValue: Strings.PickerEmptyState,
            declaringType: typeof(SelectablePicker),
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: default,
            validateValue: default,
            propertyChanging: default,
            coerceValue: default,
            defaultValueCreator: default);

        public TextAlignment TextAlign
        {
            get => (TextAlignment)GetValue(TextAlignProperty);
            set => SetValue(TextAlignProperty, value);
        }
        public static readonly BindableProperty TextAlignProperty = BindableProperty.Create(
            propertyName: nameof(TextAlign),
            returnType: typeof(TextAlignment),
            defaultValue: null,
            declaringType: typeof(SelectablePicker),
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: default,
            validateValue: default,
            propertyChanging: default,
            coerceValue: default,
            defaultValueCreator: default);


        

        public string PlaceholderText
        {
            get => (string)GetValue(PlaceholderTextProperty);
            set => SetValue(PlaceholderTextProperty, value);
        }

        /// <summary>
        /// Keys become the picker items in enumeration order, and the values at the same positions
        /// are what SelectedValue holds, so position i of Keys must match position i of Values.
        /// </summary>
        public static readonly BindableProperty OptionsValuesProperty = BindableProperty.Create(
            propertyName: nameof(OptionsValues),
            returnType: typeof(IDictionary<string, object>),
            defaultValue: default,
            declaringType: typeof(SelectablePicker),
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: default,
            validateValue: default,
            propertyChanging: default,
            coerceValue: default,
            defaultValueCreator: default);

        public object SelectedValue
        {
            get => GetValue(SelectedValueProperty);
            set => SetValue(SelectedValueProperty, value);
        }
        /// <summary>
        /// TwoWay, like SelectedIndex and SelectedKey, so a selection made in the picker flows back
        /// to the bound source.
        /// </summary>
        public static readonly BindableProperty SelectedValueProperty = BindableProperty.Create(
            propertyName: nameof(SelectedValue),
            returnType: typeof(object),
            defaultValue: default,
            declaringType: typeof(SelectablePicker),
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: default,
            validateValue: default,
            propertyChanging: default,
            coerceValue: default,
            defaultValueCreator: default);

        public string SelectedKey
        {
            get => (string)GetValue(SelectedKeyProperty);
            set => SetValue(SelectedKeyProperty, value);
        }
        /// <summary>
        /// Checked against the keys in OnPropertyChanged but not used there to change SelectedIndex
        /// or SelectedValue.
        /// </summary>
        public static readonly BindableProperty SelectedKeyProperty = BindableProperty.Create(
            propertyName: nameof(SelectedKey),
            returnType: typeof(string),
            defaultValue: default,
            declaringType: typeof(SelectablePicker),
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: default,
            validateValue: default,
            propertyChanging: default,
            coerceValue: default,
            defaultValueCreator: default);

        public IDictionary<string, object> OptionsValues
        {
            get => (IDictionary<string, object>)GetValue(OptionsValuesProperty);
            set => SetValue(OptionsValuesProperty, value);
        }

        public int SelectedIndex
        {
            get => (int)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }
        /// <summary>
        /// -1 means nothing is selected, and OnPropertyChanged maps it to a null SelectedValue.
        /// </summary>
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(
            propertyName: nameof(SelectedIndex),
            returnType: typeof(int),
            defaultValue: -1,
            declaringType: typeof(SelectablePicker),
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: default,
            validateValue: default,
            propertyChanging: default,
            coerceValue: default,
            defaultValueCreator: default);

        public IValidatingValue ValidatingValue
        {
            get => (IValidatingValue)GetValue(ValidatingValueProperty);
            set => SetValue(ValidatingValueProperty, value);
        }
        public static readonly BindableProperty ValidatingValueProperty = BindableProperty.Create(
            propertyName: nameof(ValidatingValue),
            returnType: typeof(IValidatingValue),
            defaultValue: default,
            declaringType: typeof(SelectablePicker),
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: default,
            validateValue: default,
            propertyChanging: default,
            coerceValue: default,
            defaultValueCreator: default);

        /// <summary>
        /// Hands the picker declared in XAML to the base class as the inner element.
        /// </summary>
        public override VisualElement InnerElement => picker;



        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // Both sides are lists, compared by reference. A freshly built key list never matches
            // the current ItemsSource, so the branch runs on every assignment unless both are
            // null.
            if (propertyName == OptionsValuesProperty.PropertyName
                && picker.ItemsSource != OptionsValues?.Keys.ToList())
            {
                picker.ItemsSource = OptionsValues?.Keys.ToList();
                // The old selection is cleared because its index or value may not exist in the new
                // options. Setting the value to null also drives the index to -1 through the
                // branches below.
                this.SelectedValue = null;
                this.SelectedIndex = -1;
                this.SelectedKey = null;
            }

            if (propertyName == SelectedIndexProperty.PropertyName)
            {
                if (this.SelectedIndex != -1)
                {
                    // Needs OptionsValues set and the index in range. With {"A":1,"B":2} and index
                    // 1, the value becomes 2, and the value branch then writes index 1 back, so
                    // the two settle.
                    this.SelectedValue = this.OptionsValues.Values.ToList()[this.SelectedIndex];
                }
                else
                {
                    this.SelectedValue = null;
                }
            }

            if (propertyName == SelectedValueProperty.PropertyName)
            {
                if (this.SelectedValue != null)
                {
                    // A non-null value must be one of the dictionary's values, and OptionsValues
                    // must already be set.
                    if (!OptionsValues.Values.Contains(this.SelectedValue))
                    {
                        throw new System.Exception("Cannot set a value that doesnt exist in the OptionsValues Dictionary.");
                    }
                    // IndexOf returns the first match. With {"A":5,"B":5}, picking index 1 sets
                    // the value to 5, which maps back to index 0, so the selection moves to "A".
                    this.SelectedIndex = this.OptionsValues.Values.ToList().IndexOf(this.SelectedValue);
                }
                else
                {
                    this.SelectedIndex = -1;
                }
            }

            // A null key is allowed; any other key must exist in OptionsValues or the setter
            // throws.
            if (propertyName == SelectedKeyProperty.PropertyName
                && SelectedKey != null
                && !OptionsValues.Keys.Contains(SelectedKey))
            {
                throw new System.Exception("Cannot set a key that doesnt exist in the OptionsValues Dictionary.");
            }
        }

        /// <summary>
        /// Validation runs first, then focus moves to NextElement, then subscribers are notified
        /// with the picker's own sender and arguments.
        /// </summary>
        private void CustomPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ValidatingValue?.Validate();
            this.NextElement?.Focus();
            this.SelectedIndexChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// A tap on the surrounding element passes focus to the picker itself.
        /// </summary>
        private void TapGestureRecognizer_Tapped(object sender, TappedEventArgs e)
        {
            ((VisualElement)picker).Focus();
        }
    }
}
