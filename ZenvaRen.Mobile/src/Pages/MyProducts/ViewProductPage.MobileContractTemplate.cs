/*
 * Builds the item template for mobile contract products, creating one fresh form per generated
 * view.
 */
using ZenvaRen.Mobile.UIComponents.FormElements.MyProducts;
using Microsoft.Maui.Controls;

namespace ZenvaRen.Mobile.Pages.MyProducts;

public partial class ViewProductPage : ScrollingPage
{
    private DataTemplate CreateMobileContractProductTemplate()
    {
        return new DataTemplate(() =>
        {
            var form = new MobileContractViewProductForm();
            // The source is the page, because the form's own context is the product item and holds
            // no edit command.
            form.SetBinding(BaseViewProductForm.EditFieldCommandProperty,
                new Binding("BindingContext.EditFieldCommand", source: this));
            form.SetBinding(MobileContractViewProductForm.MobileContractProductViewModelProperty,
                new Binding("."));
            return form;
        });
    }
}
