/*
 * Provides a form question control around a picker, exposing bindable properties for the question
 * and placeholder text, an options dictionary keyed by string, the selected value, key and index,
 * a validating value, a product category variant, a next element and three boolean flags. The
 * selection properties and the flags bind two-way, so a view model can both read and set them,
 * while the rest flow only from source to control. The overridden InnerElement hands the picker to
 * the base class, and the private handler re-raises a selection change as this control's own
 * event.
 */
#pragma warning disable CS8669
using ZenvaRen.Mobile.UIComponents.Brand;
using ZenvaRen.Core.Validators;
using System;
using System.Collections.Generic;

using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Configuration.AzureAppConfiguration;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using CommunityToolkit.Maui;
using ZenvaRen.Mobile.UIComponents.FormElements.Base;
using ZenvaRen.Mobile.Views.Common;

using Microsoft.Maui.Controls.Xaml;
using System.Collections;

namespace ZenvaRen.Mobile.UIComponents.FormElements;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PickerFormQuestion : ComposedFocusableElement
{
    public PickerFormQuestion()
    {
        // Builds the XAML tree and assigns the customPicker field, which InnerElement returns;
        // reading InnerElement before this call would yield null.
        InitializeComponent();
    }

    /// <summary>
    /// Subscribers are optional; the handler below uses a null-conditional invoke, so nothing
    /// happens when none are attached.
    /// </summary>
    public event EventHandler SelectedIndexChanged;

    public static readonly BindableProperty QuestionTextProperty = BindableProperty.Create(nameof(QuestionText), typeof(string), typeof(PickerFormQuestion), default(string), BindingMode.OneWay);
    public static readonly BindableProperty PlaceholderTextProperty = BindableProperty.Create(nameof(PlaceholderText), typeof(string), typeof(PickerFormQuestion), default(string), BindingMode.OneWay);
    /// <summary>
    /// Options map a display key to an arbitrary value object; the default is null, so the control
    /// starts with no options until one is bound.
    /// </summary>
    public static readonly BindableProperty OptionsValuesProperty = BindableProperty.Create(nameof(OptionsValues), typeof(IDictionary<string, object>), typeof(PickerFormQuestion), default, BindingMode.OneWay);
    /// <summary>
    /// Value, key and index are three separate two-way properties; nothing in this class keeps them
    /// consistent with each other.
    /// </summary>
    public static readonly BindableProperty SelectedValueProperty = BindableProperty.Create(nameof(SelectedValue), typeof(object), typeof(PickerFormQuestion), default, BindingMode.TwoWay);
    public static readonly BindableProperty SelectedKeyProperty = BindableProperty.Create(nameof(SelectedKey), typeof(string), typeof(PickerFormQuestion), default, BindingMode.TwoWay);
    /// <summary>
    /// Starts at -1 rather than 0, so an unbound control reports no selection instead of pointing
    /// at the first option.
    /// </summary>
    public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(PickerFormQuestion), -1, BindingMode.TwoWay);
    public static readonly BindableProperty ValidatingValueProperty = BindableProperty.Create(nameof(ValidatingValue), typeof(IValidatingValue), typeof(PickerFormQuestion), default, BindingMode.OneWay);
    /// <summary>
    /// These three flags default to false and bind two-way, so the view model can reset them, for
    /// example after a submission attempt.
    /// </summary>
    public static readonly BindableProperty HasBeenFocusedProperty = BindableProperty.Create(nameof(HasBeenFocused), typeof(bool), typeof(PickerFormQuestion), false, BindingMode.TwoWay);
    public static readonly BindableProperty HasBeenUnfocusedOrSelectedIndexChangedProperty = BindableProperty.Create(nameof(HasBeenUnfocusedOrSelectedIndexChanged), typeof(bool), typeof(PickerFormQuestion), false, BindingMode.TwoWay);
    public static readonly BindableProperty HasUserAttemptedFormSubmissionProperty = BindableProperty.Create(nameof(HasUserAttemptedFormSubmission), typeof(bool), typeof(PickerFormQuestion), false, BindingMode.TwoWay);
    /// <summary>
    /// With no explicit default, this takes the enum's zero value until bound.
    /// </summary>
    public static readonly BindableProperty ProductCategoryVariantProperty = BindableProperty.Create(nameof(ProductCategoryVariant), typeof(ProductCategoryVariants), typeof(PickerFormQuestion), default, BindingMode.OneWay);
    /// <summary>
    /// Defaults to null; nothing in this class reads it.
    /// </summary>
    public static readonly BindableProperty NextElementProperty = BindableProperty.Create(nameof(NextElement), typeof(VisualElement), typeof(PickerFormQuestion), default, BindingMode.OneWay);

    public ProductCategoryVariants ProductCategoryVariant
    {
        get => (ProductCategoryVariants)GetValue(ProductCategoryVariantProperty);
        set => SetValue(ProductCategoryVariantProperty, value);
    }

    //Can Set the value.
    public object SelectedValue
    {
        get => GetValue(SelectedValueProperty);
        set => SetValue(SelectedValueProperty, value);
    }

    public string SelectedKey
    {
        get => (string)GetValue(SelectedKeyProperty);
        set => SetValue(SelectedKeyProperty, value);
    }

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

    public IValidatingValue ValidatingValue
    {
        get => (IValidatingValue)GetValue(ValidatingValueProperty);
        set => SetValue(ValidatingValueProperty, value);
    }

    public bool HasBeenFocused
    {
        get => (bool)GetValue(HasBeenFocusedProperty);
        set => SetValue(HasBeenFocusedProperty, value);
    }

    public bool HasBeenUnfocusedOrSelectedIndexChanged
    {
        get => (bool)GetValue(HasBeenUnfocusedOrSelectedIndexChangedProperty);
        set => SetValue(HasBeenUnfocusedOrSelectedIndexChangedProperty, value);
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

    public string PlaceholderText
    {
        get => (string)GetValue(PlaceholderTextProperty);
        set => SetValue(PlaceholderTextProperty, value);
    }
    public VisualElement NextElement
    {
        get => (VisualElement)GetValue(NextElementProperty);
        set => SetValue(NextElementProperty, value);
    }

    /// <summary>
    /// Returns the picker instance created by InitializeComponent, so the base class works with the
    /// inner control rather than this wrapper.
    /// </summary>
    public override VisualElement InnerElement => customPicker;

    private void CustomPicker_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The incoming sender is passed on unchanged, so listeners get whatever raised the
        // original event, typically the inner picker, not this PickerFormQuestion.
        SelectedIndexChanged?.Invoke(sender, e);
    }
}
