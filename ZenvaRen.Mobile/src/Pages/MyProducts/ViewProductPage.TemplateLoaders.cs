/*
 * Loaders and a shared form for the per-product templates of the product page. Each loader holds
 * the page in root and returns one created view for a product type. Most loaders defer to a
 * template builder on the page. The home, travel, pet and mortgage loaders build their form here
 * through Form, which binds the item and the page's edit command.
 */
using ZenvaRen.Core.ViewModels.MyProducts;
using ZenvaRen.Mobile.UIComponents.FormElements.MyProducts;

namespace ZenvaRen.Mobile.Pages.MyProducts;

/// <summary>
/// What InitializeComponent (ViewProductPage.2) names: the page's two elements and the loaders of
/// the per-product templates, whose forms the other parts of the page build.
/// </summary>
public partial class ViewProductPage
{
    private ViewProductPage viewProductPage;
    private StackLayout ProductContainer;

    /// <summary>
    /// Each subclass builds the view for one product type. Page casts root, so root must be set to
    /// the page before LoadDataTemplate is called, or every member access through Page fails.
    /// </summary>
    private abstract class TemplateLoader
    {
        public object root;
        public object[] parentValues;

        protected ViewProductPage Page => (ViewProductPage)root;

        /// <summary>
        /// Returns a single created view, not a DataTemplate. The page-based loaders call
        /// CreateContent on a fresh template.
        /// </summary>
        public abstract object LoadDataTemplate();

        /// <summary>
        /// The form gets the item as its product and the page's edit command.
        /// </summary>
        protected object Form(BaseViewProductForm form, BindableProperty productProperty)
        {
            // The edit command comes from the page's BindingContext, because the form's own
            // context is the product item.
            form.SetBinding(BaseViewProductForm.EditFieldCommandProperty, new Binding("BindingContext.EditFieldCommand", source: Page));
            form.SetBinding(productProperty, new Binding("."));
            return form;
        }
    }

    private sealed class VehicleProductTemplateLoader : TemplateLoader
    {
        /// <summary>
        /// Delegates to the page's builder, which also binds vehicle-specific commands that Form
        /// does not set.
        /// </summary>
        public override object LoadDataTemplate() => Page.CreateVehicleViewProductTemplate().CreateContent();
    }

    private sealed class HomeProductTemplateLoader : TemplateLoader
    {
        /// <summary>
        /// Home uses the shared dated form, so its rows are the generic dated product rows.
        /// </summary>
        public override object LoadDataTemplate() => Form(new DatedProductForm(), DatedProductForm.ProductProperty);
    }

    private sealed class PetProductTemplateLoader : TemplateLoader
    {
        public override object LoadDataTemplate() => Form(new PetViewProductForm(), PetViewProductForm.PetProductViewModelProperty);
    }

    private sealed class TravelProductTemplateLoader : TemplateLoader
    {
        public override object LoadDataTemplate() => Form(new TravelViewProductForm(), TravelViewProductForm.TravelProductViewModelProperty);
    }

    private sealed class MortgageProductTemplateLoader : TemplateLoader
    {
        /// <summary>
        /// Mortgage reuses exactly the same form and binding as home.
        /// </summary>
        public override object LoadDataTemplate() => Form(new DatedProductForm(), DatedProductForm.ProductProperty);
    }

    private sealed class EnergyProductTemplateLoader : TemplateLoader
    {
        /// <summary>
        /// The energy form comes straight from a page method rather than through a template.
        /// </summary>
        public override object LoadDataTemplate() => Page.LoadEnergyViewProductForm();
    }

    private sealed class MobileContractProductTemplateLoader : TemplateLoader
    {
        public override object LoadDataTemplate() => Page.CreateMobileContractProductTemplate().CreateContent();
    }

    private sealed class BroadbandProductTemplateLoader : TemplateLoader
    {
        public override object LoadDataTemplate() => Page.CreateBroadbandProductTemplate().CreateContent();
    }

    private sealed class BreakdownCoverProductTemplateLoader : TemplateLoader
    {
        public override object LoadDataTemplate() => Page.CreateBreakdownCoverTemplate().CreateContent();
    }

    /// <summary>
    /// Home and mortgage have no form of their own: their rows are those of every dated product.
    /// </summary>
    private sealed class DatedProductForm() : DatedViewProductForm(nameof(Product))
    {
        /// <summary>
        /// The property name matches the name passed to DatedViewProductForm, which links the base
        /// form to this property.
        /// </summary>
        public static readonly BindableProperty ProductProperty =
            BindableProperty.Create(nameof(Product), typeof(DatedProductViewModel), typeof(DatedProductForm));

        public DatedProductViewModel Product
        {
            // The cast fails if the bound item is not a DatedProductViewModel.
            get => (DatedProductViewModel)GetValue(ProductProperty);
            set => SetValue(ProductProperty, value);
        }
    }
}
