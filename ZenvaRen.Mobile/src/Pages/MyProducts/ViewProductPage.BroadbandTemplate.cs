using ZenvaRen.Mobile.UIComponents.FormElements.MyProducts;
using Microsoft.Maui.Controls;

namespace ZenvaRen.Mobile.Pages.MyProducts {
    public partial class ViewProductPage {
        private DataTemplate CreateBroadbandProductTemplate() {
            return new DataTemplate(() => {
                var broadbandForm = new BroadbandViewProductForm();
                broadbandForm.SetBinding(BroadbandViewProductForm.BroadbandProductViewModelProperty, new Binding("."));
                broadbandForm.SetBinding(BaseViewProductForm.EditFieldCommandProperty, new Binding("BindingContext.EditFieldCommand", source: this));
                return broadbandForm;
            });
        }
    }
}
