using ZenvaRen.Api.SDK.MobileBFF;
using ZenvaRen.Api.SDK.MobileBFF.Quotes;
using ZenvaRen.Core.Factories;
using ZenvaRen.Core.Services;
using ZenvaRen.Core.ViewModels;
using ZenvaRen.Core.ViewModels.Onboarding;
using ZenvaRen.Core.ViewModels.Onboarding.OnboardingProductCardViewModels;
using Microsoft.Maui.Dispatching;
using System.Reflection.Metadata.Ecma335;

namespace ZenvaRen.Mobile.Pages.Onboarding
{
	public partial class OnboardingPage : BaseContentPage
	{
		/// <summary>
		/// Creates the onboarding product card for <paramref name="quote"/>.
		/// </summary>
		private OnboardingProductCardViewModel ConstructItem(IQuoteActivity quote) => this.onboardingProductCardFactory.Create(quote);
	}
}
