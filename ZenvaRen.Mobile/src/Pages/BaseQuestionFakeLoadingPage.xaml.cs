/*
 * Shows a question with two buttons. The primary button hides the question overlay, shows and
 * starts a loading animation, then runs its callback, while the secondary button only runs its
 * callback. When the animation view reports it has finished, onFinished runs. Handlers are
 * attached in OnAppearing and detached in OnDisappearing, so events reach the page only while it
 * is shown.
 */
using ZenvaRen.Core.ViewModels;
using ZenvaRen.Mobile.UIComponents.Pages;

namespace ZenvaRen.Mobile.Pages;

public partial class BaseQuestionFakeLoadingPage : BaseContentPage
{
	private readonly Action onFinished;
	private readonly Action primaryAction;
	private readonly Action secondaryAction;

	public BaseQuestionFakeLoadingPage(Action onFinished, 
									   Action primaryAction, 
									   Action secondaryAction,
									   string loadingText,
									   string completionText,
									   string questionText,
									   string primaryActionText,
									   string secondaryActionText) : base(typeof(BaseViewModel))
	{
		this.onFinished = onFinished;
		this.primaryAction = primaryAction;
		this.secondaryAction = secondaryAction;

		// The get-only text properties are assigned before InitializeComponent, so they already
		// hold their values when the markup loads.
		LoadingText = loadingText;
		CompletionText = completionText;
		QuestionText = questionText;
		PrimaryActionText = primaryActionText;
		SecondaryActionText = secondaryActionText;

		InitializeComponent();
	}

	public string LoadingText { get; }
	public string CompletionText { get; }
	public string QuestionText { get; }
	public string PrimaryActionText { get; }
	public string SecondaryActionText { get; }

	protected override void OnAppearing()
	{
		base.OnAppearing();

		primaryButton.Clicked += PrimaryButton_Clicked;
		secondaryButton.Clicked += SecondaryButton_Clicked;
		fakeLoadingScreenView.OnFinished += FakeLoadingScreenView_OnFinished;
	}

	protected override void OnDisappearing()
	{
		primaryButton.Clicked -= PrimaryButton_Clicked;
		secondaryButton.Clicked -= SecondaryButton_Clicked;
		fakeLoadingScreenView.OnFinished -= FakeLoadingScreenView_OnFinished;

		base.OnDisappearing();
	}

	protected override bool OnBackButtonPressed()
	{
		if (fakeLoadingScreenView.IsVisible == false)
		{
			// Only pass off if it's not playing the animation...
			base.OnBackButtonPressed();
		}
		// True marks every back press as handled, so back does nothing while the animation view is
		// visible.
		return true;
	}

	private void FakeLoadingScreenView_OnFinished(object sender, EventArgs e)
	{
		onFinished?.Invoke();
	}

	private void PrimaryButton_Clicked(object sender, EventArgs e)
	{
		// The overlay is swapped for the animation view before the animation starts and before
		// primaryAction runs.
		questionOverlay.IsVisible = false;
		fakeLoadingScreenView.IsVisible = true;

		fakeLoadingScreenView.PlayAnimation();

		primaryAction?.Invoke();
	}

	private void SecondaryButton_Clicked(object sender, EventArgs e)
	{
		secondaryAction?.Invoke();
	}
}
