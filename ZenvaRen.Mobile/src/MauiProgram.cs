/*
 * Configures and builds the MauiApp. It registers the community toolkit and App as the application
 * type, adds four font files under aliases, and maps four controls to custom handlers. It also
 * registers Android implementations for three effects and extends the tabbed view mapping to keep
 * more tab pages alive.
 */
using CommunityToolkit.Maui;
using Microsoft.Maui;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Controls.Hosting;
using Microsoft.Maui.Hosting;
using ZenvaRen.Mobile.UIComponents.FormElements.Base;
using Microsoft.Maui.Controls;

namespace ZenvaRen.Mobile
{
    public static class MauiProgram
    {
        public static MauiApp CreateMauiApp()
        {
            var builder = MauiApp.CreateBuilder();
            builder
                .UseMauiCommunityToolkit()
                .UseMauiApp<App>()
                .ConfigureFonts(fonts =>
                {
                    // The second argument is the alias that FontFamily values refer to.
                    fonts.AddFont("Poppins-Light.ttf", "Poppins-Light");
                    fonts.AddFont("Poppins-Regular.ttf", "Poppins-Regular");
                    fonts.AddFont("Poppins-SemiBold.ttf", "Poppins-SemiBold");
                    fonts.AddFont("Poppins-Bold.ttf", "Poppins-Bold");
                })
                .ConfigureMauiHandlers(handlers => { 
                    // Each pair makes MAUI create the custom handler instead of the default one
                    // for that control type.
                    handlers.AddHandler<UIComponents.Selection.CustomSwitch, Handlers.CustomSwitchHandler>();
                    handlers.AddHandler<DatePicker, Handlers.CustomDatePickerHandler>();
                    handlers.AddHandler<CustomPicker, Handlers.CustomPickerHandler>();
                    handlers.AddHandler<CustomTextField, Handlers.CustomEntryHandler>();
                })
                .ConfigureEffects(effects =>
                {
                    effects.Add<Effects.ButtonTextDecorationsEffect, Effects.ButtonTextDecorationsEffectAndroid>();
                    effects.Add<Effects.ButtonTextAlignmentEffect, Effects.ButtonTextAlignmentEffectAndroid>();
                    effects.Add<Effects.IconTintColorEffect, Effects.IconTintColorEffectAndroid>();
                });

            // Runs whenever the mapper applies this key, and sets the ViewPager2 to keep up to
            // five pages on each side of the current tab. The cast throws if the platform view is
            // not a ViewPager2.
            TabbedViewHandler.Mapper.AppendToMapping(nameof(AndroidX.ViewPager2.Widget.ViewPager2.OffscreenPageLimit), (handler, view) =>
            {
                ((AndroidX.ViewPager2.Widget.ViewPager2)handler.PlatformView).OffscreenPageLimit = 5;
            });

            return builder.Build();
        }
    }
}
