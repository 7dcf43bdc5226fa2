/*
 * Abstract base for form controls that frame their content with two border views, OuterBorderView
 * and InnerBorderView, which InitializeComponent creates from the paired markup. Bindable
 * properties hold the border colors and thicknesses, focus and error flags, and a product category
 * variant. The OnPropertyChanged override watches a fixed set of these properties plus focus, and
 * on each change repaints the borders in one of three states: error, focused without error, or
 * idle.
 */
using Color = Microsoft.Maui.Graphics.Color;
using Colors = Microsoft.Maui.Graphics.Colors;

using ZenvaRen.Mobile.Views.Common;
using ZenvaRen.Mobile.UIComponents.Brand;
using ZenvaRen.Mobile.UIComponents.Converters;
using ZenvaRen.Mobile.Extensions;
using System.Globalization;

namespace ZenvaRen.Mobile.UIComponents.FormElements.Base
{
    public abstract partial class SelectableForm : ComposedFocusableElement
    {

        /// <summary>
        /// The two default colors come from Application.Current.Resources through GetResourceValue
        /// once, when this type is first initialized, so Application.Current must already be set by
        /// then. None of these properties has a change callback; repainting happens in the
        /// OnPropertyChanged override below. All default to TwoWay binding except the two HasBeen
        /// flags, which default to OneWay.
        /// </summary>
        public static readonly BindableProperty
            NextElementProperty = BindableProperty.Create(
                "NextElement",
                typeof(VisualElement),
                typeof(SelectableForm), defaultValue: null,
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: null
        ), BorderColorProperty = BindableProperty.Create(
            "BorderColor",
            typeof(Color),
            typeof(SelectableForm),
            defaultValue: Application.Current.Resources.GetResourceValue(
                "MonoBlack"
            ),
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: null
        ), BorderThicknessProperty = BindableProperty.Create(
            "BorderThickness",
            typeof(int),
            typeof(SelectableForm),
            defaultValue: 2,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: null
        ),
        FocusedBorderThicknessProperty = BindableProperty.Create(
            "FocusedBorderThickness",
            typeof(int),
            typeof(SelectableForm),
            defaultValue: 4,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: null
        ), ErrorBorderColorProperty = BindableProperty.Create(
            "ErrorBorderColor",
            typeof(Color),
            typeof(SelectableForm),
            defaultValue: Application.Current.Resources.GetResourceValue(
                "SemanticError"
            ),
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: null
        ), ErrorBorderThicknessProperty = BindableProperty.Create(
            "ErrorBorderThickness",
            typeof(int),
            typeof(SelectableForm),
            defaultValue: 4,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: null
        ), InnerViewProperty = BindableProperty.Create(
            "InnerView",
            typeof(View),
            typeof(SelectableForm),
            defaultValue: null,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: null
        ), HasBeenFocusedProperty = BindableProperty.Create(
            "HasBeenFocused",
            typeof(bool),
            typeof(SelectableForm),
            defaultValue: false,
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: null
        ), HasBeenUnfocusedOrCompletedProperty = BindableProperty.Create(
            "HasBeenUnfocusedOrCompleted",
            typeof(bool),
            typeof(SelectableForm),
            defaultValue: false,
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: null
        ), IsErrorStateEnabledProperty = BindableProperty.Create(
            "IsErrorStateEnabled",
            typeof(bool),
            typeof(SelectableForm),
            defaultValue: false,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: null
        ), ProductCategoryVariantProperty = BindableProperty.Create(
            "ProductCategoryVariant",
            typeof(ProductCategoryVariants),
            typeof(SelectableForm),
            defaultValue: null,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: null
        );

#region PROPERTY_ACCESSORS
        public VisualElement NextElement {
            get { return (VisualElement)GetValue(NextElementProperty); }
            set { SetValue(NextElementProperty, value); }
        }

        public Color BorderColor {
            get { return (Color)GetValue(BorderColorProperty); }
            set { SetValue(BorderColorProperty, value); }
        }

        public int BorderThickness {
            get { return (int)GetValue(BorderThicknessProperty); }
            set { SetValue(BorderThicknessProperty, value); }
        }
        /// <summary>
        /// Becomes the outer view's negative margin when focused, so the default of 4 gives a
        /// margin of -4.
        /// </summary>
        public int FocusedBorderThickness {
            get { return (int)GetValue(FocusedBorderThicknessProperty); }
            set { SetValue(FocusedBorderThicknessProperty, value); }
        }
        public Color ErrorBorderColor {
            get { return (Color)GetValue(ErrorBorderColorProperty); }
            set { SetValue(ErrorBorderColorProperty, value); }
        }
        /// <summary>
        /// In the error state it is offset by BorderThickness: with defaults 4 and 2 the outer
        /// margin becomes -4 + 2 = -2.
        /// </summary>
        public int ErrorBorderThickness {
            get { return (int)GetValue(ErrorBorderThicknessProperty); }
            set { SetValue(ErrorBorderThicknessProperty, value); }
        }
        public View InnerView {
            get { return (View)GetValue(InnerViewProperty); }
            set { SetValue(InnerViewProperty, value); }
        }
        /// <summary>
        /// This flag and HasBeenUnfocusedOrCompleted are not in the repaint list, so setting them
        /// does not change the borders.
        /// </summary>
        public bool HasBeenFocused {
            get { return (bool)GetValue(HasBeenFocusedProperty); }
            set { SetValue(HasBeenFocusedProperty, value); }
        }
        public bool HasBeenUnfocusedOrCompleted {
            get { return (bool)GetValue(HasBeenUnfocusedOrCompletedProperty); }
            set { SetValue(HasBeenUnfocusedOrCompletedProperty, value); }
        }
        /// <summary>
        /// When true, the error state wins over focus, so a focused control in error still shows
        /// the error border.
        /// </summary>
        public bool IsErrorStateEnabled {
            get { return (bool)GetValue(IsErrorStateEnabledProperty); }
            set { SetValue(IsErrorStateEnabledProperty, value); }
        }
        public ProductCategoryVariants ProductCategoryVariant {
            get { return (ProductCategoryVariants)GetValue(ProductCategoryVariantProperty); }
            set { SetValue(ProductCategoryVariantProperty, value); }
        }

#endregion
        /// <summary>
        /// InitializeComponent creates OuterBorderView and InnerBorderView, which OnPropertyChanged
        /// writes to.
        /// </summary>
        public SelectableForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs for every property change on the control. The base call comes first so that normal
        /// change notification still happens before the borders are repainted.
        /// </summary>
        protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null) {
            base.OnPropertyChanged(propertyName);
            // Only these names trigger a repaint, and they include IsFocused from VisualElement.
            // NextElement, InnerView and the HasBeen flags are left out, so changing them leaves
            // the borders as they are.
            if(propertyName == VisualElement.IsFocusedProperty.PropertyName ||
                propertyName == IsErrorStateEnabledProperty.PropertyName ||
                propertyName == ErrorBorderColorProperty.PropertyName ||
                propertyName == ErrorBorderThicknessProperty.PropertyName ||
                propertyName == ProductCategoryVariantProperty.PropertyName ||
                propertyName == FocusedBorderThicknessProperty.PropertyName ||
                propertyName == BorderColorProperty.PropertyName ||
                propertyName == BorderThicknessProperty.PropertyName) {
                // Focused state: this branch is taken only while not in error, because the next
                // branch handles every error case.
                if(IsFocused && !IsErrorStateEnabled) {
                    // A negative margin makes the outer view extend past its normal bounds by the
                    // focus thickness on each side.
                    this.OuterBorderView.Margin = -FocusedBorderThickness;
                    // The focus color depends on ProductCategoryVariant. A new converter instance
                    // is made on each repaint and called with ContentView as the target type, no
                    // parameter and the current culture, and its result is cast straight to Color.
                    this.OuterBorderView.BackgroundColor = (Color)new ProductCategoryVariantToFocusColorConverter().Convert(ProductCategoryVariant, typeof(ContentView), null, CultureInfo.CurrentCulture);
                    this.InnerBorderView.BackgroundColor = BorderColor;
                } else if(IsErrorStateEnabled) {
                    // Example: ErrorBorderThickness 4 and BorderThickness 2 give a margin of -2,
                    // so the outer view grows by the difference between the two thicknesses.
                    this.OuterBorderView.Margin = -ErrorBorderThickness + BorderThickness;
                    this.OuterBorderView.BackgroundColor = ErrorBorderColor;
                    // The inner view's border color is cleared here, so in the error state the
                    // control shows ErrorBorderColor on the outer view.
                    this.InnerBorderView.BackgroundColor = Colors.Transparent;
                } else {
                    //remove border and change inner view background to the border color
                    this.OuterBorderView.BackgroundColor = Colors.Transparent;
                    this.InnerBorderView.BackgroundColor = BorderColor;
                }
            }
        }
    }
}
