/*
 * Builds the view for one MOT validity entry: a MotValidityCard whose Mot property is bound to the
 * MotViewModel it receives as binding context.
 */
#pragma warning disable

using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;
using System;

namespace ZenvaRen.Mobile.Pages.VehicleResearcher {
    public partial class VehicleHistoryVehicleResearcherPage : global::ZenvaRen.Mobile.Pages.VehicleResearcher.VehicleHistoryVehicleResearcherBasePage {
        private sealed class DataTemplates {
            internal sealed class MotValidityCardTemplate {
                internal object LoadDataTemplate()
                {
                    var motValidityCard = new global::ZenvaRen.Mobile.UIComponents.Cards.MotValidityCard();
                    // Each card gets its own name scope, so names registered inside one templated
                    // card do not clash with those in other cards.
                    NameScope.SetNameScope(motValidityCard, new NameScope());
                    // Path "." targets the binding context itself; GetMot reads it directly, and
                    // with no setter nothing is written back to the view model.
                    var binding = new BindingExtension { Path = ".",
                        TypedBinding = new TypedBinding<global::ZenvaRen.Core.ViewModels.MotViewModel, global::ZenvaRen.Core.ViewModels.MotViewModel>(GetMot, null, null) };
                    motValidityCard.SetBinding(global::ZenvaRen.Mobile.UIComponents.Cards.MotValidityCard.MotProperty, ((IMarkupExtension<BindingBase>)binding).ProvideValue(null));
                    return motValidityCard;
                }

                /// <summary>
                /// Returns the source unchanged, and true marks the value as resolved.
                /// </summary>
                private static ValueTuple<global::ZenvaRen.Core.ViewModels.MotViewModel, bool> GetMot(global::ZenvaRen.Core.ViewModels.MotViewModel mot) => (mot, true);
            }
        }
    }
}

#pragma warning restore
