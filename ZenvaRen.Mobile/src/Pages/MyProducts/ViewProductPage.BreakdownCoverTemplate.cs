/*
 * Builds the data template that shows a breakdown cover item on the product page as a form bound
 * both to that item and to the page's edit command.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using ZenvaRen.Mobile.Automation;
using ZenvaRen.Mobile.UIComponents.FormElements.MyProducts;
using ZenvaRen.Core.ViewModels.MyProducts;
using ZenvaRen.Core.ViewModels;
using ZenvaRen.Mobile.UIComponents.Converters;
using ZenvaRen.Core;
using ZenvaRen.Mobile.Converters;
using Microsoft.Extensions.DependencyInjection;
using static Microsoft.Maui.ApplicationModel.Permissions;

namespace ZenvaRen.Mobile.Pages.MyProducts
{
    public partial class ViewProductPage : ScrollingPage
    {
        private DataTemplate CreateBreakdownCoverTemplate()
        {
            // The factory runs whenever the template is realised, so each item gets its own new
            // form.
            return new DataTemplate(() =>
            {
                var form = new BreakdownCoverViewProductForm();
                // The "." path hands the form the item's whole binding context as its view model.
                form.SetBinding(BreakdownCoverViewProductForm.BreakdownCoverProductViewModelProperty, new Binding("."));
                // With the page as source, the path reads the page's view model rather than the
                // item, so every form shares one edit command.
                form.SetBinding(BaseViewProductForm.EditFieldCommandProperty, new Binding("BindingContext.EditFieldCommand", source: this));
                return form;
            });
        }
    }
}
