/*
 * Shows a question with two buttons and a hidden fake loading view. The primary button swaps the
 * question overlay for the loading view, starts its animation and runs the primary callback. The
 * loading view's finish event runs the finish callback. The secondary button only runs its
 * callback and leaves the overlay in place.
 */
using System;
using ZenvaRen.Core.ViewModels;
using ZenvaRen.Mobile.UIComponents.Pages;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace ZenvaRen.Mobile.Pages;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PrimaryTertiaryQuestionFakeLoadingPage : BaseContentPage
{
    /// <summary>
    /// Each callback may be null and is then skipped.
    /// </summary>
    private readonly Action? onFinished;
    private readonly Action? primaryAction;
    private readonly Action? secondaryAction;
    private string pageName;
    public PrimaryTertiaryQuestionFakeLoadingPage(
        Action? onFinished,
        Action? primaryAction,
        Action? secondaryAction,
        string loadingText,
        string completionText,
        string questionText,
        string primaryActionText,
        string secondaryActionText,
        string pageName) : base(typeof(BaseViewModel))
    {
        this.onFinished = onFinished;
        this.primaryAction = primaryAction;
        this.secondaryAction = secondaryAction;
        LoadingText = loadingText;        
        CompletionText = completionText;        
        QuestionText = questionText;        
        PrimaryActionText = primaryActionText;        
        SecondaryActionText = secondaryActionText;
        this.pageName = pageName;
        // Runs after the text properties are set, so markup that reads them while it is being
        // built sees the passed values.
        InitializeComponent();
    }
    public string LoadingText { get; }
    public string CompletionText { get; }
    public string QuestionText { get; }
    public string PrimaryActionText { get; }
    public string SecondaryActionText { get; }
    public StackOrientation ButtonOrientation { get; }
    protected override string PageName => pageName;

    protected override bool OnBackButtonPressed()
    {
        // Navigation back happens only while the loading view is hidden.
        if(!fakeLoadingScreenView.IsVisible)
            base.OnBackButtonPressed();
        // Always true, so the platform never handles the back press itself, even during loading.
        return true;
    }

    private void FakeLoadingScreenView_OnFinished(object sender, EventArgs e)
    {
        onFinished?.Invoke();
    }

    private void PrimaryButton_Clicked(object sender, EventArgs e)
    {
        questionOverlay.IsVisible = false;
        fakeLoadingScreenView.IsVisible = true;
        fakeLoadingScreenView.PlayAnimation();
        primaryAction?.Invoke();
    }

    private void SecondaryButton_Clicked(object? sender, EventArgs? e)
    {
        secondaryAction?.Invoke();
    }
}
