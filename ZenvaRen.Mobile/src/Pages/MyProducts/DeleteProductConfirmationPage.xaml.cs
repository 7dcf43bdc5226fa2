/*
 * Asks the user to confirm a deletion and acts only through the three callbacks it is given. The
 * caller decides what deleting, confirming and cancelling do. The page itself neither deletes nor
 * navigates.
 */
using ZenvaRen.Core.ViewModels;

namespace ZenvaRen.Mobile.Pages.MyProducts;

/// <summary>
/// Asks before a product is deleted: yes deletes it, then runs deleteConfirmed; no runs
/// deleteCancelled.
/// </summary>
public partial class DeleteProductConfirmationPage : BaseContentPage
{
    private readonly Action deleteConfirmed;
    /// <summary>
    /// The deletion itself, run by the primary button before deleteConfirmed.
    /// </summary>
    private readonly Action deleteProductConfirmation;
    private readonly Action deleteCancelled;
    private readonly string trackingReference;

    public DeleteProductConfirmationPage(Action deleteConfirmed, Action deleteProductConfirmation, Action deleteCancelled, string trackingReference)
        : base(typeof(BaseViewModel))
    {
        this.deleteConfirmed = deleteConfirmed;
        this.deleteProductConfirmation = deleteProductConfirmation;
        this.deleteCancelled = deleteCancelled;
        this.trackingReference = trackingReference;
        InitializeComponent();
    }

    /// <summary>
    /// The page name comes from the caller's reference rather than a fixed value.
    /// </summary>
    protected override string PageName => trackingReference;

    private void PrimaryButton_Clicked(object sender, EventArgs e)
    {
        // Deletion runs first and the confirmation callback second. In ViewProductPage that
        // callback unwinds the modal stack, so reversing the order would close the pages before
        // deleting. A null action is skipped.
        deleteProductConfirmation?.Invoke();
        deleteConfirmed?.Invoke();
    }

    private void SecondaryButton_Clicked(object sender, EventArgs e) => deleteCancelled?.Invoke();
}
