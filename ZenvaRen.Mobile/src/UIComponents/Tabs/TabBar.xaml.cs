/*
 * Tab bar view whose code-behind exposes a list of NamedCommand tabs and the currently active tab
 * as bindable properties, filled from bound view models in one-way mode.
 */
using System.Collections.Generic;
using System.Linq;
using ZenvaRen.Core.ViewModels;
using Microsoft.Maui.Controls;

namespace ZenvaRen.Mobile.UIComponents.Tabs
{
    public partial class TabBar : ContentView
    {
        public TabBar()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Registered with CreateAttached, so any bindable element can carry a Tabs value; the Tabs
        /// property below uses the same store.
        /// </summary>
        public static readonly BindableProperty TabsProperty =
            BindableProperty.CreateAttached(
                "Tabs",
                typeof(IList<NamedCommand>),
                typeof(TabBar),
                Enumerable.Empty<NamedCommand>(),
                BindingMode.OneWay);

        public IList<NamedCommand> Tabs
        {
            get { return (IList<NamedCommand>)GetValue(TabsProperty); }
            set { SetValue(TabsProperty, value); }
        }

        /// <summary>
        /// Defaults to null, so no tab counts as active until a binding or setter supplies one.
        /// </summary>
        public static readonly BindableProperty ActiveTabProperty =
            BindableProperty.CreateAttached(
                "ActiveTab",
                typeof(NamedCommand),
                typeof(TabBar),
                null,
                BindingMode.OneWay);

        public NamedCommand ActiveTab
        {
            get { return (NamedCommand)GetValue(ActiveTabProperty); }
            set { SetValue(ActiveTabProperty, value); }
        }
    }
}
