/*
 * Android renderer for TintableImage that applies the element's TintColor as a color filter on the
 * native image view. It tints once when the element is attached and again whenever the TintColor
 * property changes.
 */
using Android.Content;
using Android.Graphics;
using Android.Widget;
using ZenvaRen.Mobile.UIComponents.Core;
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using Microsoft.Maui.Controls.Platform;
using ImageRenderer = Microsoft.Maui.Controls.Compatibility.Platform.Android.ImageRenderer;

namespace ZenvaRen.Mobile.Platforms.Renderers
{
    public class TintableImageRenderer : ImageRenderer
    {
        const string TintColorProperty = "TintColor";

        public TintableImageRenderer(Context context)
            : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Microsoft.Maui.Controls.Image> e)
        {
            base.OnElementChanged(e);

            // Any other Image type casts to null, and RenderTint then does nothing.
            var data = e.NewElement as TintableImage;
            RenderTint(data);
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            var data = sender as TintableImage;
            if (data == null || this.Element == null)
            {
                return;
            }

            // Other property changes are left to the base renderer; only the TintColor name
            // triggers a re-tint.
            if (e.PropertyName == TintColorProperty)
            {
                RenderTint(data);
            }
        }

        private void RenderTint(TintableImage data)
        {
            var control = Control;

            // A null TintColor or a missing native control skips the call, which leaves any filter
            // already applied in place.
            if (control != null && data != null && data.TintColor != null)
                control.SetColorFilter(data.TintColor.ToAndroid());
        }
    }
}
