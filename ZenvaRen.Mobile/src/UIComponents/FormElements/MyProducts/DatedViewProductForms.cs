/*
 * Builds read-only product forms from a list of questions, turning each question into a tappable
 * detail row followed by a light divider. Each derived form passes the name of its own view model
 * property. The base turns that name into binding paths such as
 * "EnergyProductViewModel.Provider.Value", so the rows follow whatever view model is assigned
 * later. A derived form may add questions after the three shared ones.
 */
using ZenvaRen.Core;
using ZenvaRen.Core.ViewModels.MyProducts;
using ZenvaRen.Mobile.Converters;
using ZenvaRen.Mobile.UIComponents.Cards;
using ZenvaRen.Mobile.UIComponents.Dividers;

namespace ZenvaRen.Mobile.UIComponents.FormElements.MyProducts;

/// <summary>
/// The view form of a product with an expiry date: one row per question (expiry date, provider,
/// policy number, then any extra ones), each running EditFieldCommand with its question number.
/// The rows read the view model held in the derived form's property named viewModelProperty.
/// </summary>
public abstract class DatedViewProductForm : BaseViewProductForm
{
    private readonly string viewModelProperty;

    /// <summary>
    /// viewModelProperty must match the name of a property on the derived class, because every path
    /// resolves against this form. The nameof in each derived constructor keeps the two in step.
    /// </summary>
    protected DatedViewProductForm(string viewModelProperty, params string[] extraQuestions)
    {
        this.viewModelProperty = viewModelProperty;
        var rows = new StackLayout { Spacing = 16 };
        var questions = new[] { "ExpiryDate", "Provider", "PolicyNumber" }.Concat(extraQuestions).ToArray();
        // Question numbers start at 1 and follow the order of the list. The breakdown form lists
        // ExpiryDate, Provider, PolicyNumber and Registration, so Registration's row passes 4.
        // Every row, including the last, is followed by a divider.
        for (var i = 0; i < questions.Length; i++)
        {
            rows.Add(Row(questions[i], i + 1));
            rows.Add(new Line { Margin = new Thickness(0, 0, 0, 8), Variant = LineVariants.Light });
        }

        Content = rows;
    }

    private DetailLinksCommand Row(string question, int number)
    {
        // The path looks like "BreakdownCoverProductViewModel.Registration", and each question
        // object it reaches is read through its FormLabel and Value.
        var path = $"{viewModelProperty}.{question}";
        var isDate = question == "ExpiryDate";
        var row = new DetailLinksCommand { CommandParameter = number };
        row.SetBinding(DetailLinksCommand.CommandProperty, new Binding(nameof(EditFieldCommand), source: this));
        row.SetBinding(DetailLinks.LabelProperty, new Binding($"{path}.FormLabel", source: this));
        // Only the expiry date is formatted with DatePlaceholder. It also gets extra detail from
        // DateToDueInStringConverter, set up with ViewReminderDueDateTimePeriodFormat; every other
        // value shows unformatted.
        row.SetBinding(DetailLinks.DetailProperty, new Binding($"{path}.Value", stringFormat: isDate ? Strings.DatePlaceholder : null, source: this));
        if (isDate)
        {
            row.SetBinding(DetailLinks.ExtraDetailProperty, new Binding($"{path}.Value", converter: new DateToDueInStringConverter(),
                converterParameter: Strings.ViewReminderDueDateTimePeriodFormat, source: this));
        }

        return row;
    }
}

/// <summary>
/// The primary-constructor syntax passes nameof(EnergyProductViewModel) to the base, naming the
/// property declared just below. With no extra questions, this form shows only the three shared
/// rows.
/// </summary>
public class EnergyViewProductForm() : DatedViewProductForm(nameof(EnergyProductViewModel))
{
    public static readonly BindableProperty EnergyProductViewModelProperty =
        BindableProperty.Create(nameof(EnergyProductViewModel), typeof(EnergyProductViewModel), typeof(EnergyViewProductForm));

    public EnergyProductViewModel EnergyProductViewModel
    {
        get => (EnergyProductViewModel)GetValue(EnergyProductViewModelProperty);
        set => SetValue(EnergyProductViewModelProperty, value);
    }
}

public class BroadbandViewProductForm() : DatedViewProductForm(nameof(BroadbandProductViewModel))
{
    public static readonly BindableProperty BroadbandProductViewModelProperty =
        BindableProperty.Create(nameof(BroadbandProductViewModel), typeof(BroadbandProductViewModel), typeof(BroadbandViewProductForm));

    public BroadbandProductViewModel BroadbandProductViewModel
    {
        get => (BroadbandProductViewModel)GetValue(BroadbandProductViewModelProperty);
        set => SetValue(BroadbandProductViewModelProperty, value);
    }
}

/// <summary>
/// Passing "Registration" adds a fourth row, which runs EditFieldCommand with 4.
/// </summary>
public class BreakdownCoverViewProductForm() : DatedViewProductForm(nameof(BreakdownCoverProductViewModel), "Registration")
{
    public static readonly BindableProperty BreakdownCoverProductViewModelProperty =
        BindableProperty.Create(nameof(BreakdownCoverProductViewModel), typeof(BreakdownCoverProductViewModel), typeof(BreakdownCoverViewProductForm));

    public BreakdownCoverProductViewModel BreakdownCoverProductViewModel
    {
        get => (BreakdownCoverProductViewModel)GetValue(BreakdownCoverProductViewModelProperty);
        set => SetValue(BreakdownCoverProductViewModelProperty, value);
    }
}
