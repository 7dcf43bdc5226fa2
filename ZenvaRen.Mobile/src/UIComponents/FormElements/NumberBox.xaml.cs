/*
 * Shows a number in a box that can be selected, with its border color and thickness set through
 * bindable properties. When the tap handler runs, it marks the box as selected and then raises
 * Selected so the code listening can react. The class never clears IsSelected itself, so
 * deselecting a box is left to whoever owns it.
 */
using ZenvaRen.Mobile.Extensions;
using ZenvaRen.Mobile.UIComponents.Brand;
using ZenvaRen.Mobile.UIComponents.Converters;

namespace ZenvaRen.Mobile.UIComponents.FormElements
{
    public partial class NumberBox : ContentView
    {
        public NumberBox()
        {
            InitializeComponent();
        }

        public event EventHandler<EventArgs>? Selected;

        /// <summary>
        /// The default color is looked up from the application's resources once, when the static
        /// field is initialized. Application.Current must therefore exist before NumberBox is first
        /// used, and later changes to that resource do not change this default.
        /// </summary>
        public static readonly BindableProperty BorderColorProperty = BindableProperty.CreateAttached("BorderColor", typeof(Color), typeof(NumberBox), Application.Current!.Resources.GetResourceValue<Color>("MonoBlack"));
        public Color BorderColor
        {
            get => (Color)GetValue(BorderColorProperty);
            set => SetValue(BorderColorProperty, value);
        }

        public static readonly BindableProperty BorderThicknessProperty = BindableProperty.CreateAttached("BorderThickness", typeof(int), typeof(NumberBox), 2);
        public int BorderThickness
        {
            get => (int)GetValue(BorderThicknessProperty);
            set => SetValue(BorderThicknessProperty, value);
        }

        /// <summary>
        /// Defaults to 4, twice the default BorderThickness of 2.
        /// </summary>
        public static readonly BindableProperty SelectedBorderThicknessProperty = BindableProperty.CreateAttached("SelectedBorderThickness", typeof(int), typeof(NumberBox), 4);
        public int SelectedBorderThickness
        {
            get => (int)GetValue(SelectedBorderThicknessProperty);
            set => SetValue(SelectedBorderThicknessProperty, value);
        }

        public static readonly BindableProperty ProductCategoryVariantProperty = BindableProperty.Create(nameof(ProductCategoryVariant), typeof(ProductCategoryVariants?), typeof(RadioButtonBox), default);
        public ProductCategoryVariants? ProductCategoryVariant
        {
            get => (ProductCategoryVariants?)GetValue(ProductCategoryVariantProperty);
            set => SetValue(ProductCategoryVariantProperty, value);
        }

        /// <summary>
        /// The tap handler sets this to true, and nothing in this class sets it back to false.
        /// </summary>
        public static readonly BindableProperty IsSelectedProperty = BindableProperty.CreateAttached("IsSelected", typeof(bool), typeof(NumberBox), false);
        public bool IsSelected
        {
            get => (bool)GetValue(IsSelectedProperty);
            set => SetValue(IsSelectedProperty, value);
        }

        public static readonly BindableProperty NumberProperty = BindableProperty.CreateAttached("Number", typeof(int), typeof(NumberBox), null);
        public int Number
        {
            get => (int)GetValue(NumberProperty);
            set => SetValue(NumberProperty, value);
        }

        private void NumberBox_Tapped(object sender, EventArgs e)
        {
            // IsSelected is set before Selected fires, so handlers already see this box as
            // selected when they update the other boxes.
            IsSelected = true;
            Selected?.Invoke(this, e);
        }
    }
}
