using ZenvaRen.Core;
using ZenvaRen.Core.Models.Settings;
using ZenvaRen.Core.Services;
using ZenvaRen.Core.ViewModels.Settings;
using ZenvaRen.Mobile.UIComponents.Buttons;
using ZenvaRen.Mobile.UIComponents.Icons;
using ZenvaRen.Mobile.Utilities.Extensions;
using ZenvaRen.Mobile.Views.Common;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System.Reactive;

namespace ZenvaRen.Mobile.Pages
{
	[XamlCompilation ( XamlCompilationOptions.Compile )]
	public partial class SettingsPage : LoginBasedPage , IMainTabbedPage
	{
		public delegate void OnLanguageSelectedEventHandler ( LanguageOptionViewModel newLanguage );

		/// <summary>
		/// Subscribers get the chosen LanguageOptionViewModel.
		/// </summary>
		public event OnLanguageSelectedEventHandler OnLanguageSelected;

		/// <summary>
		/// See <see cref="object.Finalize"/> and <see cref="Dispose(bool)"/>.
		/// </summary>
		~SettingsPage ()
		{
			// Runs on the finalizer thread, so anything it touches may already be collected or
			// unreachable from the UI thread.
			DisposeOfEventsAndViews ();
		}

		/// <summary>
		/// Creates a new <see cref="SettingsPage"/> instance, binding its context to the provided view-model.
		/// </summary>
		public SettingsPage ()
		{
			// The view-model is assigned before InitializeComponent so compiled bindings resolve
			// against SettingsViewModel as soon as the XAML elements are created.
			BindingContext = ServiceLocator.Get<SettingsViewModel> (); InitializeComponent ();
		}
	}
}
