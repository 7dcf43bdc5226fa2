/*
 * Holds a titled checkbox whose checked state is a two-way bindable property, and exposes a tap
 * command that flips that state through the same property so bound sources see each toggle.
 */
using ZenvaRen.Core.ViewModels;

namespace ZenvaRen.Mobile.UIComponents.Selection;

public partial class Checkbox : Microsoft.Maui.Controls.ContentView
{
    public static readonly Microsoft.Maui.Controls.BindableProperty TitleProperty = Microsoft.Maui.Controls.BindableProperty.CreateAttached("Title", typeof(string), typeof(Checkbox), default(string), Microsoft.Maui.Controls.BindingMode.OneWay, default(Microsoft.Maui.Controls.BindableProperty.ValidateValueDelegate), default(Microsoft.Maui.Controls.BindableProperty.BindingPropertyChangedDelegate), default(Microsoft.Maui.Controls.BindableProperty.BindingPropertyChangingDelegate), default(Microsoft.Maui.Controls.BindableProperty.CoerceValueDelegate), default(Microsoft.Maui.Controls.BindableProperty.CreateDefaultValueDelegate));
    /// <summary>
    /// TwoWay by default, so a toggle made inside the control is written back to a bound view-model
    /// property without the binding having to ask for it.
    /// </summary>
    public static readonly Microsoft.Maui.Controls.BindableProperty IsCheckedProperty = Microsoft.Maui.Controls.BindableProperty.CreateAttached("IsChecked", typeof(bool), typeof(Checkbox), default(bool), Microsoft.Maui.Controls.BindingMode.TwoWay, default(Microsoft.Maui.Controls.BindableProperty.ValidateValueDelegate), default(Microsoft.Maui.Controls.BindableProperty.BindingPropertyChangedDelegate), default(Microsoft.Maui.Controls.BindableProperty.BindingPropertyChangingDelegate), default(Microsoft.Maui.Controls.BindableProperty.CoerceValueDelegate), default(Microsoft.Maui.Controls.BindableProperty.CreateDefaultValueDelegate));

    public Checkbox()
	{
        // Assigned before InitializeComponent so the command already exists when the XAML loads;
        // the command parameter is ignored.
        TappedCommand = new BaseCommand(_ =>
        {
            // Goes through the property setter, so a tap on an unchecked box stores true and
            // pushes it to any binding.
            IsChecked = !IsChecked;
        });
        InitializeComponent();
	}

    public string Title
    {
        get { return (string)GetValue(TitleProperty); }
        set { SetValue(TitleProperty, value); }
    }

    public bool IsChecked
    {
        get { return (bool)GetValue(IsCheckedProperty); }
        set { SetValue(IsCheckedProperty, value); }
    }

    #region Commands

    /// <summary>
    /// Get-only and set once in the constructor, so every binding sees the same instance.
    /// </summary>
    public BaseCommand TappedCommand { get; }

    #endregion

}
