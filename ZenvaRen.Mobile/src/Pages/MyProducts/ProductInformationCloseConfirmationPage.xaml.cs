/*
 * Shows a confirmation page that the caller configures fully: the title, subtitle and button
 * texts, the analytics page name, and one action for each button. All of these are assigned before
 * InitializeComponent, so they are already set when the markup is loaded. Each button's click
 * handler invokes its matching action, and the page uses a plain BaseViewModel.
 */
using System;
using ZenvaRen.Core;
using ZenvaRen.Core.ViewModels;
using ZenvaRen.Core.ViewModels.MyProducts;
using ZenvaRen.Mobile.UIComponents.Pages;
using Microsoft.Extensions.Configuration;

namespace ZenvaRen.Mobile.Pages.MyProducts;

public partial class ProductInformationCloseConfirmationPage : BaseContentPage
{
    private readonly string pageName;


    public ProductInformationCloseConfirmationPage(
        Action primaryAction,
        Action secondaryAction,
        string pageName,
        string titleText,
        string subtitleText,
        string positiveText,
        string negativeText)
        : base(typeof(BaseViewModel))
    {
        PrimaryAction = primaryAction;
        SecondaryAction = secondaryAction;
        this.pageName = pageName;
        TitleText = titleText;
        SubtitleText = subtitleText;
        PositiveText = positiveText;
        NegativeText = negativeText;
        InitializeComponent();
    }

    public Action PrimaryAction { get; }

    public Action SecondaryAction { get; }

    public string TitleText { get; }

    public string SubtitleText { get; }

    public string PositiveText { get; }

    public string NegativeText { get; }

    /// <summary>
    /// Because the page name comes from the constructor, one page class can be tracked under
    /// whichever screen name the caller passes.
    /// </summary>
    protected override string PageName => pageName;

    private void PrimaryButton_Clicked(object sender, System.EventArgs e)
    {
        // The null-conditional call means a null action makes the click do nothing instead of
        // throwing.
        PrimaryAction?.Invoke();
    }

    private void SecondaryButton_Clicked(object sender, System.EventArgs e)
    {
        SecondaryAction?.Invoke();
    }
}
