/*
 * Card control code-behind that exposes four string values (Label, Detail, ExtraDetail and
 * SubInfo) as bindable properties, so callers can set them directly or bind them. Each CLR
 * property reads and writes its value through the BindableProperty store rather than a field, and
 * every value starts as null until set.
 */
namespace ZenvaRen.Mobile.UIComponents.Cards
{
    public partial class DetailLinks
    {
        // Define your attached properties here
        public static readonly BindableProperty LabelProperty = BindableProperty.CreateAttached(
            propertyName: nameof(Label),
            returnType: typeof(string),
            declaringType: typeof(DetailLinks),
            defaultValue: null);

        /// <summary>
        /// The property name passed here must match the wrapper's name, because bindings look the
        /// property up by this string.
        /// </summary>
        public static readonly BindableProperty DetailProperty = BindableProperty.CreateAttached(
            propertyName: nameof(Detail),
            returnType: typeof(string),
            declaringType: typeof(DetailLinks),
            defaultValue: null);

        public static readonly BindableProperty ExtraDetailProperty = BindableProperty.CreateAttached(
            propertyName: nameof(ExtraDetail),
            returnType: typeof(string),
            declaringType: typeof(DetailLinks),
            defaultValue: null);

        public static readonly BindableProperty SubInfoProperty = BindableProperty.CreateAttached(
            propertyName: nameof(SubInfo),
            returnType: typeof(string),
            declaringType: typeof(DetailLinks),
            defaultValue: null);

        public DetailLinks()
        {
            // Builds the visual tree defined in the matching XAML, so elements declared there
            // exist only after this call.
            InitializeComponent();
        }

        // Getter and setter for Label property
        public string Label
        {
            // Returns null when nothing has been set or bound, so consumers must tolerate null.
            get => (string)GetValue(LabelProperty);
            set => SetValue(LabelProperty, value);
        }

        // Getter and setter for Detail property
        public string Detail
        {
            get => (string)GetValue(DetailProperty);
            // Storing through SetValue instead of a field raises change notification, so bindings
            // see the new value.
            set => SetValue(DetailProperty, value);
        }

        // Getter and setter for ExtraDetail property
        public string ExtraDetail
        {
            get => (string)GetValue(ExtraDetailProperty);
            set => SetValue(ExtraDetailProperty, value);
        }

        // Getter and setter for SubInfo property
        public string SubInfo
        {
            // The cast matches the string return type the property was registered with.
            get => (string)GetValue(SubInfoProperty);
            set => SetValue(SubInfoProperty, value);
        }
    }
}
