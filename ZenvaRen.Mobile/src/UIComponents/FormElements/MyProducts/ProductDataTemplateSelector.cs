/*
 * Picks a display template for each product item by testing the item's runtime view-model type in
 * a fixed order and returning the matching template property. The template properties must be
 * assigned before selection runs, since the method only reads them. Any property left unset yields
 * null for its product type.
 */
using ZenvaRen.Core.ViewModels.MyProducts;
using Microsoft.Maui.Controls;

namespace ZenvaRen.Mobile.UIComponents.FormElements.MyProducts
{
    /// <summary>
    /// Used to select the data for the correct product
    /// </summary>
    public class ProductDataTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Returned for any item that is a VehicleProductBaseViewModel or derives from it.
        /// </summary>
        public DataTemplate VehicleProductTemplate { get; set; }

        public DataTemplate HomeProductTemplate { get; set; }

        public DataTemplate PetProductTemplate { get; set; }

        public DataTemplate TravelProductTemplate { get; set; }

        public DataTemplate MortgageProductTemplate { get; set; }

        public DataTemplate EnergyProductTemplate { get; set; }

        public DataTemplate MobileContractProductTemplate { get; set; }

        public DataTemplate BroadbandProductTemplate { get; set; }

        public DataTemplate BreakdownCoverProductTemplate { get; set; }

        /// <summary>
        /// Handles selecting the correct data template for the item
        /// </summary>
        protected override DataTemplate OnSelectTemplate(
            object item,
            BindableObject container)
        {
            // The first matching check wins, and an `is` test also matches subclasses, so if one
            // listed view-model type ever derives from another, the earlier check takes it.
            if (item is VehicleProductBaseViewModel)
            {
                return VehicleProductTemplate;
            }

            if (item is HomeProductViewModel)
            {
                return HomeProductTemplate;
            }

            if (item is PetProductViewModel)
            {
                return PetProductTemplate;
            }

            if (item is TravelProductViewModel)
            {
                return TravelProductTemplate;
            }

            if (item is MortgageProductViewModel)
            {
                return MortgageProductTemplate;
            }

            if (item is EnergyProductViewModel)
            {
                return EnergyProductTemplate;
            }

            if (item is MobileContractProductViewModel)
            {
                return MobileContractProductTemplate;
            }

            if (item is BroadbandProductViewModel)
            {
                return BroadbandProductTemplate;
            }

            if (item is BreakdownCoverProductViewModel)
            {
                return BreakdownCoverProductTemplate;
            }

            // Reached for a null item, since `is` is false for null, and for any type not tested
            // above.
            return null;
        }
    }
}
