/*
 * Code-behind for a card that holds four bindable values (product variant, title, quote request
 * date and overview details) and turns the details dictionary into formatted label text. Whenever
 * QuoteOverviewDetails changes, OnPropertyChanged rebuilds a FormattedString. Each non-empty key
 * becomes a regular-style span built from the colon placeholder, and each value becomes a semibold
 * span. The result replaces the text of QuoteOverviewDetailsLabel, while the other properties only
 * store their values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenvaRen.Core;
using ZenvaRen.Mobile.Extensions;
using ZenvaRen.Mobile.UIComponents.Brand;
using Microsoft.Maui.Controls;

namespace ZenvaRen.Mobile.UIComponents.Cards;

public partial class OnboardingProductCard
{
    public OnboardingProductCard()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Defaults to ProductVariants.Car, and bindings to it default to two-way.
    /// </summary>
    public static readonly BindableProperty ProductVariantProperty = BindableProperty.CreateAttached(
        nameof(ProductVariant),
        typeof(ProductVariants),
        typeof(OnboardingProductCard),
        ProductVariants.Car,
        BindingMode.TwoWay);

    public ProductVariants ProductVariant
    {
        get => (ProductVariants)GetValue(OnboardingProductCard.ProductVariantProperty);
        set => SetValue(OnboardingProductCard.ProductVariantProperty, value);
    }

    public static readonly BindableProperty ProductTitleProperty = BindableProperty.CreateAttached(
        nameof(ProductTitle),
        typeof(string),
        typeof(OnboardingProductCard),
        default(string),
        BindingMode.TwoWay);

    public string ProductTitle
    {
        get => (string)GetValue(OnboardingProductCard.ProductTitleProperty);
        set => SetValue(OnboardingProductCard.ProductTitleProperty, value);
    }

    public static readonly BindableProperty QuoteRequestDateProperty = BindableProperty.CreateAttached(
        nameof(QuoteRequestDate),
        typeof(DateTime),
        typeof(OnboardingProductCard),
        null,
        BindingMode.TwoWay);

    public DateTime QuoteRequestDate
    {
        get => (DateTime)GetValue(OnboardingProductCard.QuoteRequestDateProperty);
        set => SetValue(OnboardingProductCard.QuoteRequestDateProperty, value);
    }

    public static readonly BindableProperty QuoteOverviewDetailsProperty = BindableProperty.CreateAttached(
        nameof(QuoteOverviewDetails),
        typeof(IDictionary<string, string>),
        typeof(OnboardingProductCard),
        null,
        BindingMode.TwoWay);

    public IDictionary<string, string> QuoteOverviewDetails
    {
        get => (IDictionary<string, string>)GetValue(OnboardingProductCard.QuoteOverviewDetailsProperty);
        set => SetValue(OnboardingProductCard.QuoteOverviewDetailsProperty, value);
    }

    protected override void OnPropertyChanged(string? propertyName = null)
    {
        base.OnPropertyChanged(propertyName);

        // Only a change to the details dictionary triggers a rebuild, and the comparison is by
        // property name.
        if (propertyName == OnboardingProductCard.QuoteOverviewDetailsProperty.PropertyName)
        {
            var detailsLabelFormattedText = new FormattedString();

            // If the dictionary is null, comparing with a null Count is false, so the loop never
            // runs and the label receives an empty FormattedString.
            for (var index = 0; index < QuoteOverviewDetails?.Count; index++)
            {
                // ElementAt follows the dictionary's enumeration order, walking from the start on
                // each call.
                var option = QuoteOverviewDetails.ElementAt(index);

                // An entry with a null or empty key contributes only its value span.
                if (string.IsNullOrEmpty(option.Key) is false)
                {
                    detailsLabelFormattedText.Spans.Add(new Span
                    {
                        Text = string.Format(Strings.ColonPlaceholder, option.Key),
                        Style = (Style)Application.Current.Resources.GetResourceValue(
                            "MobileDefaultRegularStyle")
                    });
                }

                // A newline follows every value except the last, so two entries give "key1
                // placeholder, value1 plus newline, key2 placeholder, value2".
                detailsLabelFormattedText.Spans.Add(new Span
                {
                    Text = string.Format("{0}{1}", option.Value, index < QuoteOverviewDetails.Count - 1 ? "\n" : string.Empty),
                    Style = (Style)Application.Current.Resources.GetResourceValue(
                        "MobileDefaultSemiboldStyle")
                });
            }

            // Assigning a new FormattedString replaces all earlier spans rather than appending to
            // them.
            QuoteOverviewDetailsLabel.FormattedText = detailsLabelFormattedText;
        }
    }
}
