/*
 * A Grid-based button control that stores its visual variant, loading flag, command and command
 * parameter as bindable properties, so each can be set from XAML or data binding. The markup built
 * by InitializeComponent supplies the animation view, and a property-change override keeps that
 * view's animation in step with the loading flag.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using ZenvaRen.Core.ViewModels;
using SkiaSharp.Extended.UI.Controls;

namespace ZenvaRen.Mobile.UIComponents.Buttons;

public partial class LoadingPrimaryButton : Grid
{
    /// <summary>
    /// Unset buttons fall back to the PrimaryWithIcon variant.
    /// </summary>
    public static readonly BindableProperty VariantProperty = BindableProperty.CreateAttached(
        nameof(Variant), typeof(PrimaryButtonVariants), typeof(LoadingPrimaryButton), PrimaryButtonVariants.PrimaryWithIcon);

    public static readonly BindableProperty IsLoadingProperty = BindableProperty.CreateAttached(
        nameof(IsLoading), typeof(bool), typeof(LoadingPrimaryButton), false);

    public static readonly BindableProperty CommandProperty = BindableProperty.CreateAttached(
        nameof(Command), typeof(NamedCommand), typeof(LoadingPrimaryButton), null);

    public static readonly BindableProperty CommandParameterProperty = BindableProperty.CreateAttached(
        nameof(CommandParameter), typeof(object), typeof(LoadingPrimaryButton), null);

    public LoadingPrimaryButton()
    {
        // Builds the markup tree and assigns animationView, which OnPropertyChanged needs before
        // IsLoading changes.
        InitializeComponent();
    }

    public PrimaryButtonVariants Variant
    {
        get => (PrimaryButtonVariants)GetValue(VariantProperty);
        set => SetValue(VariantProperty, value);
    }

    public bool IsLoading
    {
        get => (bool)GetValue(IsLoadingProperty);
        set => SetValue(IsLoadingProperty, value);
    }

    public NamedCommand Command
    {
        get => (NamedCommand)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }

    public object CommandParameter
    {
        get => GetValue(CommandParameterProperty);
        set => SetValue(CommandParameterProperty, value);
    }

    protected override async void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        // The base call runs first so ordinary change notifications still fire before the loading
        // check.
        base.OnPropertyChanged(propertyName);

        if (propertyName == IsLoadingProperty.PropertyName)
        {
            // Animation state mirrors the flag: IsLoading true starts it, false stops it.
            if (IsLoading)
            {
                animationView.IsAnimationEnabled = true;
            }
            else
            {
                animationView.IsAnimationEnabled = false;
            }
        }
    }
}
