using Android.Graphics;
using Android.Widget;
using Microsoft.Maui.Controls.Platform;

namespace ZenvaRen.Mobile.Effects
{
    /// <summary>
    /// Draws the button's TextDecorations as underline and strike-through paint flags.
    /// </summary>
    public class ButtonTextDecorationsEffectAndroid : PlatformEffect
    {
        protected override void OnAttached() => Apply(ButtonTextDecorationsEffect.GetTextDecorations(Element));

        protected override void OnDetached() => Apply(TextDecorations.None);

        private void Apply(TextDecorations decorations)
        {
            if (Control is TextView text)
            {
                text.PaintFlags &= ~(PaintFlags.UnderlineText | PaintFlags.StrikeThruText);
                if (decorations.HasFlag(TextDecorations.Underline))
                    text.PaintFlags |= PaintFlags.UnderlineText;
                if (decorations.HasFlag(TextDecorations.Strikethrough))
                    text.PaintFlags |= PaintFlags.StrikeThruText;
            }
        }
    }

    /// <summary>
    /// The shared effect carries no setting, so there is nothing to apply.
    /// </summary>
    public class ButtonTextAlignmentEffectAndroid : PlatformEffect
    {
        protected override void OnAttached() { }

        protected override void OnDetached() { }
    }

    /// <summary>
    /// The shared effect carries no setting, so there is nothing to apply.
    /// </summary>
    public class IconTintColorEffectAndroid : PlatformEffect
    {
        protected override void OnAttached() { }

        protected override void OnDetached() { }
    }
}
