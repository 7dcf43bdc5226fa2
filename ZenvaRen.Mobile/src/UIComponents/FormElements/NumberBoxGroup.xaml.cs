/*
 * Shows a row of numbered boxes, one for each value from 1 to NumberBoxesCount, and keeps one
 * selection in step with the two-way bindable SelectedNumber. Setting NumberBoxesCount rebuilds
 * NumberBoxes and subscribes to each box's Selected event, and OnPropertyChanging unsubscribes the
 * old boxes first. A tap on a box goes through NumberBox_Selected into SelectedNumber. The change
 * handler for SelectedNumber then marks only the matching box and decides whether the extra
 * question container is shown. ProductCategoryVariant is copied onto every box when the box is
 * created and again whenever the variant changes.
 */
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using ZenvaRen.Mobile.UIComponents.Brand;

namespace ZenvaRen.Mobile.UIComponents.FormElements;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class NumberBoxGroup : ContentView
{
    public static readonly BindableProperty NumberBoxesCountProperty = BindableProperty.Create(nameof(NumberBoxesCount), typeof(int), typeof(NumberBoxGroup));
    /// <summary>
    /// TwoWay so that a number written here after a tap reaches the bound source; the default null
    /// means nothing is selected.
    /// </summary>
    public static readonly BindableProperty SelectedNumberProperty = BindableProperty.Create(nameof(SelectedNumber), typeof(int?), typeof(NumberBoxGroup), default(int?), BindingMode.TwoWay);
    public static readonly BindableProperty ExtraQuestionProperty = BindableProperty.Create(nameof(ExtraQuestion), typeof(View), typeof(NumberBoxGroup));
    public static readonly BindableProperty ExtraQuestionTriggerProperty = BindableProperty.Create(nameof(ExtraQuestionTrigger), typeof(object), typeof(NumberBoxGroup));
    /// <summary>
    /// Compared with ExtraQuestionTrigger using Equals when a box is selected; if either value is
    /// null, the extra question shows for any selection.
    /// </summary>
    public static readonly BindableProperty ExtraQuestionTriggerValueProperty = BindableProperty.Create(nameof(ExtraQuestionTriggerValue), typeof(object), typeof(NumberBoxGroup));
    public static readonly BindableProperty ProductCategoryVariantProperty = BindableProperty.Create(nameof(ProductCategoryVariant), typeof(ProductCategoryVariants?), typeof(NumberBoxGroup));
    public ObservableCollection<NumberBox> NumberBoxes { get; private set; } = new ObservableCollection<NumberBox>();

    public NumberBoxGroup()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Raised after SelectedNumber has been updated, with the tapped box as sender.
    /// </summary>
    public event EventHandler<EventArgs> BoxSelected;

    public int NumberBoxesCount
    {
        get => (int)GetValue(NumberBoxesCountProperty);
        set => SetValue(NumberBoxesCountProperty, value);
    }

    public int? SelectedNumber
    {
        get => (int?)GetValue(SelectedNumberProperty);
        set => SetValue(SelectedNumberProperty, value);
    }

    public View ExtraQuestion
    {
        get => (View)GetValue(ExtraQuestionProperty);
        set => SetValue(ExtraQuestionProperty, value);
    }

    public object ExtraQuestionTrigger
    {
        get => GetValue(ExtraQuestionTriggerProperty);
        set => SetValue(ExtraQuestionTriggerProperty, value);
    }

    public object ExtraQuestionTriggerValue
    {
        get => GetValue(ExtraQuestionTriggerValueProperty);
        set => SetValue(ExtraQuestionTriggerValueProperty, value);
    }

    public ProductCategoryVariants? ProductCategoryVariant
    {
        get => (ProductCategoryVariants?)GetValue(ProductCategoryVariantProperty);
        set => SetValue(ProductCategoryVariantProperty, value);
    }

    protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        base.OnPropertyChanged(propertyName);

        if (propertyName == NumberBoxesCountProperty.PropertyName)
        {
            NumberBoxes.Clear();
            // The range is 1 through the count inclusive, so a count of 5 gives boxes 1 to 5, and
            // a count of 0 or less leaves the collection empty.
            for (var i = 1; i <= NumberBoxesCount; i++)
            {
                NumberBoxes.Add(new NumberBox { Number = i, ProductCategoryVariant = ProductCategoryVariant});
            }

            // These handlers are removed in OnPropertyChanging before the next rebuild, so
            // replaced boxes stop reporting taps.
            NumberBoxes.ToList().ForEach(numBox => { numBox.Selected += NumberBox_Selected; });
            // Signals a change to the NumberBoxes property itself, on top of the collection's own
            // change events.
            OnPropertyChanged(nameof(this.NumberBoxes));
        }

        if (propertyName == ProductCategoryVariantProperty.PropertyName)
        {
            // Keeps existing boxes in step when the variant changes after they were created.
            foreach (var numBox in NumberBoxes)
            {
                numBox.ProductCategoryVariant = this.ProductCategoryVariant;
            }
        }

        if (propertyName == SelectedNumberProperty.PropertyName)
        {
            switch (this.SelectedNumber)
            {
                case null:
                    this.ExtraQuestionViewContainer.IsVisible = false;
                    this.NumberBoxes.ToList().ForEach(numBox => { numBox.IsSelected = false; });
                    break;
                default:
                {
                    // A number with no matching box, such as 7 with five boxes, leaves both the
                    // selection and the container visibility unchanged.
                    var item = NumberBoxes.FirstOrDefault(numBox => numBox.Number == SelectedNumber);
                    if (item != null)
                    {
                        if (this.ExtraQuestionTriggerValue == null || this.ExtraQuestionTrigger == null)
                        {
                            ExtraQuestionViewContainer.IsVisible = true;
                        }
                        else
                        {
                            // For example, trigger "Yes" and trigger value "Yes" show the
                            // container, while "No" hides it; this is only evaluated when
                            // SelectedNumber changes.
                            this.ExtraQuestionViewContainer.IsVisible = this.ExtraQuestionTrigger.Equals(
                                this.ExtraQuestionTriggerValue);
                        }

                        // Clearing every box and then setting one leaves exactly one box selected.
                        this.NumberBoxes.ToList().ForEach(numBox => { numBox.IsSelected = false; });
                        item.IsSelected = true;
                    }

                    break;
                }
            }
        }
    }

    /// <summary>
    /// Runs before the new count is stored, so NumberBoxes still holds the old boxes here.
    /// </summary>
    protected override void OnPropertyChanging([CallerMemberName] string propertyName = null)
    {
        base.OnPropertyChanging(propertyName);

        if (propertyName == NumberBoxesCountProperty.PropertyName)
        {
            NumberBoxes.ToList().ForEach(numBox => { numBox.Selected -= NumberBox_Selected; });
        }
    }

    private void NumberBox_Selected(object sender, EventArgs e)
    {
        if (sender is NumberBox selectedNumberBox)
        {
            // Deselects the other boxes at once; if the number equals the current SelectedNumber,
            // setting the same value raises no change, so this clearing is the only one that
            // happens.
            NumberBoxes.Where(numberBox => numberBox != selectedNumberBox).ToList().ForEach(numberBox =>
            {
                numberBox.IsSelected = false;
            });

            this.SelectedNumber = selectedNumberBox.Number;

            // Forwards the tapped box and the original event arguments.
            BoxSelected?.Invoke(sender, e);
        }
    }
}
