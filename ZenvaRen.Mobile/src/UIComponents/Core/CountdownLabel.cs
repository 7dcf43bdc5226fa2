/*
 * Shows the time left until ExpireDate in a MAUI label, formatted to the CountdownFrequency
 * granularity and placed into StringFormat. Each new ExpireDate disposes any running Rx timer,
 * renders once at once, and then starts a new timer. That timer ticks every second, or every
 * minute aligned to the expiry's second. Each tick re-renders the text. Once ExpireDate has
 * passed, the timer stops, HasFinished is pushed to the binding source, and FinishedText replaces
 * the text when it is set.
 */
using System;
using System.Reactive.Linq;

using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;

namespace ZenvaRen.Mobile.UIComponents.Core
{
    public class CountdownLabel : Label
    {
        /// <summary>
        /// Subscription of the running timer; disposing it stops the ticks, and it is null when no
        /// countdown is running.
        /// </summary>
        private IDisposable updateLabelTimer;

        public CountdownLabel()
        {
        }

        /// <summary>
        /// OneWayToSource lets the label report completion back to the bound view model rather than
        /// read it.
        /// </summary>
        public static readonly BindableProperty HasFinishedProperty =
            BindableProperty.Create(nameof(HasFinished), typeof(bool), typeof(CountdownLabel), false,
                defaultBindingMode: BindingMode.OneWayToSource);

        public bool HasFinished
        {
            get { return (bool)GetValue(HasFinishedProperty); }
            set { SetValue(HasFinishedProperty, value); }
        }

        public static readonly BindableProperty StringFormatProperty =
            BindableProperty.Create(nameof(StringFormat), typeof(string), typeof(CountdownLabel),
                defaultBindingMode: BindingMode.OneWay);

        public string StringFormat
        {
            get { return (string)GetValue(StringFormatProperty); }
            set { SetValue(StringFormatProperty, value); }
        }

        /// <summary>
        /// Only ExpireDate has a change callback, so the tick schedule uses whatever
        /// CountdownFrequency holds when ExpireDate is set.
        /// </summary>
        public static readonly BindableProperty ExpireDateProperty =
            BindableProperty.Create(nameof(ExpireDate), typeof(DateTime), typeof(CountdownLabel), propertyChanged: OnExpireDateChanged,
                defaultBindingMode: BindingMode.OneWay);

        public DateTime ExpireDate
        {
            get { return (DateTime)GetValue(ExpireDateProperty); }
            set { SetValue(ExpireDateProperty, value); }
        }

        public static readonly BindableProperty CountdownFrequencyProperty =
            BindableProperty.Create(nameof(CountdownFrequency), typeof(CountdownFrequency), typeof(CountdownLabel), defaultValue: CountdownFrequency.Minutes,
                defaultBindingMode: BindingMode.OneWay);

        public CountdownFrequency CountdownFrequency
        {
            get { return (CountdownFrequency)GetValue(CountdownFrequencyProperty); }
            set { SetValue(CountdownFrequencyProperty, value); }
        }

        public static readonly BindableProperty FinishedTextProperty =
            BindableProperty.Create(nameof(FinishedText), typeof(string), typeof(CountdownLabel),
                defaultBindingMode: BindingMode.OneWay);

        public string FinishedText
        {
            get { return (string)GetValue(FinishedTextProperty); }
            set { SetValue(FinishedTextProperty, value); }
        }

        private static void OnExpireDateChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not CountdownLabel countDownLabel) { return; }
            // Dropping the old subscription first keeps a previous countdown from ticking
            // alongside the new one.
            countDownLabel.updateLabelTimer?.Dispose();
            countDownLabel.updateLabelTimer = null;

            countDownLabel.UpdateLabelText();

            var delayBeforeStart = TimeSpan.Zero;
            var repeatDelay = TimeSpan.Zero;
            switch (countDownLabel.CountdownFrequency)
            {
                case CountdownFrequency.Seconds:
                    repeatDelay = TimeSpan.FromSeconds(1d);
                    break;

                case CountdownFrequency.Minutes:
                case CountdownFrequency.Hours:
                    // Example: now at second 50 and expiry at second 10 gives 60 - 40 = 20, plus 1
                    // makes 21 s, so the first tick lands just after the displayed minute changes.
                    // Hours also ticks once a minute.
                    var currentTimeSecond = DateTime.UtcNow.Second;
                    var expireDateSecond = countDownLabel.ExpireDate.Second;
                    var secondsToFirstUpdate = currentTimeSecond > expireDateSecond
                        ? 60 - (currentTimeSecond - expireDateSecond) // handle tipping over the 60 mark
                        : expireDateSecond - currentTimeSecond;

                    delayBeforeStart = TimeSpan.FromSeconds(secondsToFirstUpdate + 1); // delay to when the label should update
                    repeatDelay = TimeSpan.FromMinutes(1d); // repeat every minute
                    break;
            }


            // Timer(due, period) fires first after due and then every period; callbacks run off
            // the UI thread.
            countDownLabel.updateLabelTimer = Observable
                .Timer(delayBeforeStart, repeatDelay)
                .Subscribe(_ =>
                {
                    countDownLabel.UpdateLabelText();
                    // ExpireDate is compared with UtcNow without conversion, so it is treated as a
                    // UTC time.
                    if (countDownLabel.ExpireDate < DateTime.UtcNow)
                    {
                        countDownLabel.updateLabelTimer?.Dispose();
                        countDownLabel.updateLabelTimer = null;
                        countDownLabel.HasFinished = true;
                        // Without FinishedText, a final render shows the zeroed countdown, because
                        // UpdateLabelText clamps negative values.
                        if (string.IsNullOrWhiteSpace(countDownLabel.FinishedText))
                        {
                            countDownLabel.UpdateLabelText();
                        }
                        else
                        {
                            MainThread.BeginInvokeOnMainThread(() =>
                            {
                                countDownLabel.Text = countDownLabel.FinishedText;
                            });
                        }
                    }
                });
        }

        private void UpdateLabelText()
        {
            var timeDifference = ExpireDate.Subtract(DateTime.UtcNow);

            // Clamping keeps the label from showing a negative time after expiry.
            if (timeDifference < TimeSpan.Zero)
            {
                timeDifference = TimeSpan.Zero;
            }

            var formattedTimeDifference = string.Empty;
            switch (CountdownFrequency)
            {
                case CountdownFrequency.Seconds:
                    // hh is the TimeSpan hours component (0–23), so whole days are dropped: 1 day
                    // 2 h 5 m 9 s shows as "02h 05m 09s".
                    formattedTimeDifference = $@"{timeDifference:hh\h\ mm\m\ ss\s}";
                    break;

                case CountdownFrequency.Minutes:
                    formattedTimeDifference = $@"{timeDifference:hh\h\ mm\m}";
                    break;

                case CountdownFrequency.Hours:
                    formattedTimeDifference = $@"{timeDifference:hh\h}";
                    break;
            }

            // StringFormat places the value at {0}; for example, "Ends in {0}" gives "Ends in 02h
            // 05m".
            var updatedText = string.Format(StringFormat, formattedTimeDifference);
            // Text is set on the main thread because this method also runs from timer callbacks.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                Text = updatedText;
            });
        }
    }
}
