/*
 * Shows a splash animation scaled for the platform, then fades it out and signals once that the
 * splash is done. On Android the start and the fade are pushed back by one second. The signal goes
 * through a static replay stream, so code that subscribes late still receives it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using ZenvaRen.Core.ViewModels;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;

namespace ZenvaRen.Mobile.Pages
{
    public partial class SplashScreenPage : BaseContentPage
    {
        /// <summary>
        /// Static and replaying, so a subscriber that attaches after the fade has ended still gets
        /// the signal.
        /// </summary>
        private static readonly ReplaySubject<System.Reactive.Unit> onSplashScreenFinished =
            new ReplaySubject<System.Reactive.Unit>();

        /// <summary>
        /// Keeps the signal from being sent twice if OnAppearing runs again and starts a second
        /// fade.
        /// </summary>
        private bool animationHasCompletedOneCycle = false;

        public SplashScreenPage()
            : base(new BaseViewModel())
        {
            InitializeComponent();
        }

        public static IObservable<System.Reactive.Unit> OnSplashScreenFinished => onSplashScreenFinished;

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Delay in seconds before the animation starts: 1 on Android, otherwise 0.
            int animationDelay = 0;

            if (DeviceInfo.Current.Platform == DevicePlatform.Android)
            {
                animationView.TranslationY = 5.1;
                animationView.Scale = 1.3;

                animationDelay = 1;
            }
            else if (DeviceInfo.Current.Idiom == DeviceIdiom.Tablet)
            {
                animationView.Scale = 1.5;
            }
            else
            {
                animationView.Scale = 1.05;
            }

            // ObserveOn returns to the captured context before the animation view is touched.
            AddToDisposables(
                Observable
                    .Timer(TimeSpan.FromSeconds(animationDelay))
                    .ObserveOn(SynchronizationContext.Current)
                    .Subscribe(_ => { animationView.IsAnimationEnabled = true; })
            );

            // The fade starts one second after the animation starts, which is at 1 s, or at 2 s on
            // Android.
            AddToDisposables(
                Observable.Timer(TimeSpan.FromSeconds(1 + animationDelay)).Subscribe(_ =>
                {
                    // The fade lasts 1500 ms, or 2000 ms on Android where the delay is 1.
                    animationView.FadeTo(0, (uint)(1500 + (animationDelay * 500)), Easing.SinIn).ContinueWith(
                        _ =>
                        {
                            // The continuation may run off the UI thread, so the flag check and
                            // the signal are sent to the main thread.
                            MainThread.BeginInvokeOnMainThread(() =>
                            {
                                if (!animationHasCompletedOneCycle)
                                {
                                    animationHasCompletedOneCycle = true;
                                    onSplashScreenFinished.OnNext(System.Reactive.Unit.Default);
                                }
                            });
                        });
                })
            );
        }
    }
}
