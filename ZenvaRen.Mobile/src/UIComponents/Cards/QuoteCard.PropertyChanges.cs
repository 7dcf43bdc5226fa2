/*
 * Rebuilds parts of a quote card whenever one of its bindable properties changes. Summary groups
 * and overview key/value pairs become styled spans on two labels, and the date and pending
 * properties drive a one-second countdown text and an animation toggle. A single handler
 * dispatches on the changed property's name, so each branch reads the card's current property
 * values rather than any event payload. Every span style is looked up from application resources
 * by key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZenvaRen.Core;
using ZenvaRen.Core.Models;
using ZenvaRen.Core.ViewModels;
using ZenvaRen.Core.ViewModels.Quotes;
using ZenvaRen.Core.ViewModels.Quotes.Factories;
using ZenvaRen.Mobile.Extensions;
using ZenvaRen.Mobile.UIComponents.Brand;

namespace ZenvaRen.Mobile.UIComponents.Cards;

public partial class QuoteCard : ContentView
{

    /// <summary>
    /// Only the first branch whose property name matches runs, and each rebuilds its target from
    /// scratch rather than patching earlier output.
    /// </summary>
    private async void OnQuoteCardPropertyChanged(string propertyName)
    {
        if (propertyName == QuoteSummaryProperty.PropertyName)
        {
            var formattedString = new FormattedString();

            for (var i = 0; i < QuoteSummary.Count(); i++)
            {
                var quoteSummary = QuoteSummary[i];

                if (!string.IsNullOrEmpty(quoteSummary.Title))
                {
                    // The title carries its own trailing newline so the group's first detail
                    // starts on the next line.
                    formattedString.Spans.Add(new Span { Text = $"{quoteSummary.Title}{"\n"}", Style = (Style)Application.Current.Resources.GetResourceValue("MobileSmallSemiboldStyle") });
                }

                for (var j = 0; j < quoteSummary.Details.Count; j++)
                {
                    var detail = quoteSummary.Details.ElementAt(j);

                    // Each detail is a regular-weight key formatted through the colon placeholder,
                    // followed by a semibold value span.
                    formattedString.Spans.Add(new Span { Text = string.Format(Strings.ColonPlaceholder, detail.Key), Style = (Style)Application.Current.Resources.GetResourceValue("MobileSmallRegularStyle") });
                    // A newline follows every value except the last in its group, so two details
                    // render as "K1: V1", a line break, then "K2: V2", with nothing trailing.
                    formattedString.Spans.Add(new Span { Text = $"{detail.Value}{(j < quoteSummary.Details.Count - 1 ? "\n" : string.Empty)}", Style = (Style)Application.Current.Resources.GetResourceValue("MobileSmallSemiboldStyle") });
                }

                // Groups are separated by a blank line that is added only between groups, so three
                // groups get two separators and the text ends on the last value.
                if (i < QuoteSummary.Count() - 1)
                {
                    formattedString.Spans.Add(new Span { Text = "\n\n" });
                }
            }

            QuoteSummaryLabel.FormattedText = formattedString;
        }
        else if (propertyName == QuoteOverviewDetailsProperty.PropertyName)
        {
            var formattedString = new FormattedString();

            // A null list counts as zero items, which assigns an empty FormattedString and clears
            // the label.
            for (var i = 0; i < (QuoteOverviewDetails?.Count ?? 0); i++)
            {
                var quoteOverview = QuoteOverviewDetails.ElementAt(i);

                // An entry with an empty key emits only its value span, without the
                // colon-formatted label.
                if (!string.IsNullOrEmpty(quoteOverview.Key))
                {
                    formattedString.Spans.Add(new Span
                                              {
                                                  Text = string.Format(Strings.ColonPlaceholder,
                                                                       quoteOverview.Key),
                                                  Style =
                                                      (Style)Application.Current.Resources
                                                          .GetResourceValue("MobileSmallRegularStyle")
                                              });
                }

                formattedString.Spans.Add(new Span
                                          {
                                              Text = $"{quoteOverview.Value}{(i < QuoteOverviewDetails.Count - 1 ? "\n" : string.Empty)}",
                                              Style =
                                                  (Style)Application.Current.Resources
                                                      .GetResourceValue("MobileSmallSemiboldStyle")
                                          });
            }

            QuoteOverviewDetailsLabel.FormattedText = formattedString;
        }
        else if (propertyName == QuoteDateProperty.PropertyName || propertyName == IsPendingProperty.PropertyName)
        {
            if (IsPending)
            {
                // The quote times out 120 seconds after QuoteDate, and the gap is measured against
                // UtcNow, so QuoteDate is read as UTC. A quote dated 30 seconds ago gives 90, and
                // the first tick shows 89.
                var quoteTimeoutDate = QuoteDate.Add(TimeSpan.FromSeconds(120));
                var remainTime = Math.Round((quoteTimeoutDate - DateTime.UtcNow).TotalSeconds);

                // The timer keeps firing while the callback returns true. Each change to QuoteDate
                // or IsPending while pending starts another timer.
                Device.StartTimer(TimeSpan.FromSeconds(1),
                                  () =>
                                  {
                                      remainTime--;
                                      // The decision is computed once per tick, before marshalling
                                      // to the UI thread, so the displayed text and the timer's
                                      // continue/stop result agree.
                                      var hasTimeRemaining = remainTime > 0 && IsPending;
                                      MainThread.BeginInvokeOnMainThread(() =>
                                                                         {
                                                                             if (hasTimeRemaining)
                                                                             {
                                                                                 // Picks the singular unit only at exactly one second
                                                                                 // remaining.
                                                                                 var timeUnit = remainTime == 1
                                                                                     ? Strings.Second
                                                                                     : Strings.Seconds;
                                                                                 PendingText.Text = string.Format(Strings.YourProductWillBeReadyIn, 
                                                                                                                  ProductTitle.ToLower(), remainTime, timeUnit);
                                                                             }
                                                                             else
                                                                             {
                                                                                 // Once the count reaches zero or the card stops
                                                                                 // pending, the "ready soon" text is shown and the
                                                                                 // timer stops. A starting value of 1 or less reaches
                                                                                 // this on the first tick.
                                                                                 PendingText.Text =
                                                                                     string.Format(Strings.YourProductWillBeReadySoon,
                                                                                                   ProductTitle.ToLower());
                                                                             }
                                                                         });

                                      return hasTimeRemaining;
                                  });

                // The animation starts 1.5 seconds after the countdown begins. The handler yields
                // here and resumes to set the flag.
                await Task.Delay(1500);

                animationView.IsAnimationEnabled = true;
            }
            else
            {
                // Leaving the pending state only stops the animation. PendingText is left as last
                // written.
                animationView.IsAnimationEnabled = false;
            }
        }
    }
}
