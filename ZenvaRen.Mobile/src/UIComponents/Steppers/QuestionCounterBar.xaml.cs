/*
 * Shows quiz progress by horizontally scaling the ProgressBar element to the fraction CurrentStep
 * / TotalSteps. The constructor sets that scale at once, with no animation. After that, each
 * change to either step count animates the bar to the new fraction, using AnimationSpeed and
 * AnimationEasing.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System.Runtime.CompilerServices;
using ZenvaRen.Mobile.Extensions;
using ZenvaRen.Mobile.UIComponents.Brand;

namespace ZenvaRen.Mobile.UIComponents.Steppers;

public partial class QuestionCounterBar : ContentView
{
    public static readonly BindableProperty TotalStepsProperty =
        BindableProperty.CreateAttached("TotalSteps", typeof(int), typeof(QuestionCounterBar), 5, BindingMode.OneWay);

    public static readonly BindableProperty CurrentStepProperty =
        BindableProperty.CreateAttached("CurrentStep", typeof(int), typeof(QuestionCounterBar), 1, BindingMode.OneWay);

    public static readonly BindableProperty ProductVariantProperty =
        BindableProperty.CreateAttached("ProductVariant", typeof(ProductVariants), typeof(QuestionCounterBar), null, BindingMode.OneWay);
    /// <summary>
    /// The default colour is read from App.Instance resources when these static fields initialize,
    /// so the app instance must exist before this control type is first used.
    /// </summary>
    public static readonly BindableProperty ProgressColourProperty =
        BindableProperty.CreateAttached("ProgressColour", typeof(Color), typeof(QuestionCounterBar), App.Instance.Resources.GetResourceValue("MonoBlack"), BindingMode.OneWay);


    /// <summary>
    /// Duration in milliseconds for the bar animation, cast to uint when passed to ScaleXTo.
    /// </summary>
    public static readonly BindableProperty AnimationSpeedProperty =
        BindableProperty.CreateAttached("AnimationSpeed", typeof(int), typeof(QuestionCounterBar), 250, BindingMode.OneWay);

    public static readonly BindableProperty AnimationEasingProperty =
        BindableProperty.CreateAttached("AnimationEasing", typeof(Easing), typeof(QuestionCounterBar), Easing.Linear, BindingMode.OneWay);

    public QuestionCounterBar()
    {
        InitializeComponent();
        SetupStepsBindableLayout(true);
    }

    public int TotalSteps
    {
        get => (int)GetValue(TotalStepsProperty);
        set => SetValue(TotalStepsProperty, value);
    }

    public int CurrentStep
    {
        get => (int)GetValue(CurrentStepProperty);
        set => SetValue(CurrentStepProperty, value);
    }

    public ProductVariants ProductVariant
    {
        get => (ProductVariants)GetValue(ProductVariantProperty);
        set => SetValue(ProductVariantProperty, value);
    }
    public int AnimationSpeed
    {
        get => (int)GetValue(AnimationSpeedProperty);
        set => SetValue(AnimationSpeedProperty, value);
    }

    public Easing AnimationEasing
    {
        get => (Easing)GetValue(AnimationEasingProperty);
        set => SetValue(AnimationEasingProperty, value);
    }


    public Color ProgressColour
    {
        get => (Color)GetValue(ProgressColourProperty);
        set => SetValue(ProgressColourProperty, value);
    }


    /// <summary>
    /// Only TotalSteps and CurrentStep trigger a redraw, so a new speed, easing or colour takes
    /// effect on the next step change.
    /// </summary>
    protected override void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        base.OnPropertyChanged(propertyName);

        if (propertyName == TotalStepsProperty.PropertyName || propertyName == CurrentStepProperty.PropertyName)
        {
            SetupStepsBindableLayout();
        }
    }

    private void SetupStepsBindableLayout(bool initialComponentRender = false)
    {
        // The constructor passes true, so the starting state (default 1 of 5 gives 0.2) is set
        // directly instead of animating from the element's initial scale.
        if (initialComponentRender)
        {
            // The double cast avoids integer division: 2 / 5 would be 0, but as a double it is
            // 0.4, so the bar covers two fifths of its width.
            ProgressBar.ScaleX = (double)CurrentStep / TotalSteps;
            return;
        }

        // The bar tweens from its present scale to the new ratio, e.g. from 0.4 to 0.6 when
        // CurrentStep goes from 2 to 3 of 5.
        ProgressBar.ScaleXTo((double)CurrentStep / TotalSteps, (uint)AnimationSpeed, AnimationEasing);
    }
}
