/*
 * Shows a loading animation with text, then swaps it for a tick image and completion text and
 * raises events. Activation starts playback when AutoPlay is set. PlayAnimation restarts the
 * animation and, unless CompletionTimer is zero, schedules Complete that many seconds later.
 * Complete raises OnLoad at once, cross-fades the visuals, and raises OnFinished a second later.
 */
using ZenvaRen.Mobile.Views;
using System.Reactive.Linq;
using System.Threading;

namespace ZenvaRen.Mobile.UIComponents.Pages
{
	public partial class FakeLoadingScreenView : BaseContentView
	{
		#region Properties

		public event EventHandler? OnFinished;
		public event EventHandler? OnLoad;

		public static readonly BindableProperty LoadingTextProperty =
			BindableProperty.Create(nameof(LoadingText), typeof(string), typeof(FakeLoadingScreenView), "Loading...");

		public static readonly BindableProperty CompletionTextProperty =
			BindableProperty.Create(nameof(CompletionText), typeof(string), typeof(FakeLoadingScreenView), "Done");
		public static readonly BindableProperty AutoPlayProperty =
			BindableProperty.Create(nameof(AutoPlay), typeof(bool), typeof(FakeLoadingScreenView), true);
		/// <summary>
		/// Seconds from PlayAnimation to Complete; zero turns off automatic completion.
		/// </summary>
		public static readonly BindableProperty CompletionTimerProperty =
			BindableProperty.Create(nameof(CompletionTimer), typeof(int), typeof(FakeLoadingScreenView), 2);

		public string LoadingText
		{
			get => (string)GetValue(LoadingTextProperty);
			set => SetValue(LoadingTextProperty, value);
		}

		public string CompletionText
		{
			get => (string)GetValue(CompletionTextProperty);
			set => SetValue(CompletionTextProperty, value);
		}

		public bool AutoPlay
		{
			get => (bool)GetValue(AutoPlayProperty);
			set => SetValue(AutoPlayProperty, value);
		}

		public int CompletionTimer
		{
			get => (int)GetValue(CompletionTimerProperty);
			set => SetValue(CompletionTimerProperty, value);
		}

		#endregion Properties

		#region Methods

		public FakeLoadingScreenView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Set up the animation view and turn it on. 
		/// </summary>
		public void PlayAnimation()
		{
			// Disabling, rewinding and re-enabling makes each call restart the animation from its
			// beginning.
			animationView.IsAnimationEnabled = false;
			animationView.Progress = TimeSpan.Zero;
			animationView.IsAnimationEnabled = true;
			AutoPlay = true;

			if (CompletionTimer != 0)
			{
				AddToDisposables(Observable.Timer(TimeSpan.FromSeconds(CompletionTimer))
							   .ObserveOn(SynchronizationContext.Current)
							   .Subscribe(_ => Complete()));
			}
		}
		public async Task PlayAnimationAsync()
		{
			// Have to delay so that the animation actually plays.
			await Task.Delay(50);

			PlayAnimation();
		}

		protected override async void OnActivated()
		{
			base.OnActivated();

			// AutoPlay defaults to true, so playback starts on activation unless it is set to
			// false.
			if (AutoPlay)
			{
				await PlayAnimationAsync();
			}
		}

		private void Complete()
		{
			Dispatcher.Dispatch(() =>
			{
				OnLoad?.Invoke(this, new EventArgs());

				// The 250 ms fade-out's continuation hops back to the dispatcher to hide the
				// animation and fade in the tick and completion text over another 250 ms.
				Task.WhenAll(titleText.FadeTo(0, 250),
					animationView.FadeTo(0, 250).ContinueWith((_) => Dispatcher.Dispatch(() =>
					{
						animationView.IsVisible = false;
						tickImage.IsVisible = true;

						titleText.Text = CompletionText;
						titleText.FadeTo(1, 250);
						tickImage.FadeTo(1, 250);
					})),
					Task.Delay(1000).ContinueWith(_ =>
					{
						// OnFinished is timed from the start of Complete, not from the fades, so
						// at 1000 ms the 500 ms of fading has normally finished.
						Dispatcher.Dispatch(() =>
						{
							OnFinished?.Invoke(this, new EventArgs());
						});
					})
				);
			});
		}


		#endregion Methods
	}
}
