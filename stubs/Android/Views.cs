// Stand-in for the Android view system members the app calls (Android.Views, Widget, Graphics): views keep the
// focus, padding, tint and text they are given, a window keeps its status-bar colour and flags. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;

namespace Android.Views
{
    [Flags]
    public enum WindowManagerFlags { TranslucentStatus = 0x4000000, DrawsSystemBarBackgrounds = unchecked((int)0x80000000) }

    [Flags]
    public enum SystemUiFlags { Visible = 0, LightStatusBar = 0x2000 }

    [Flags]
    public enum StatusBarVisibility { Visible = 0 }

    [Flags]
    public enum GravityFlags { Left = 3, CenterVertical = 16 }

    public class View : Java.Lang.Object
    {
        public View(Context context) { Context = context; }

        public Context Context { get; }
        public bool IsFocused { get; private set; }
        public StatusBarVisibility SystemUiVisibility { get; set; }
        public ColorStateList? BackgroundTintList { get; set; }
        public ColorStateList? ForegroundTintList { get; set; }
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        public string? TooltipText { get; set; }
        public bool Selected { get; set; }
        public Resources Resources => Context.Resources;

        /// <summary>The token of the activity window the view belongs to.</summary>
        public IBinder? WindowToken => (Context as Android.App.Activity)?.Window.Token;

        /// <summary>
        /// Always takes focus and returns true here, whereas Android returns false when the view
        /// cannot take focus, for example when it is not focusable or not visible.
        /// </summary>
        public bool RequestFocus()
        {
            IsFocused = true;
            if (Context is Android.App.Activity activity)
                activity.CurrentFocus = this;
            return true;
        }

        public void ClearFocus()
        {
            IsFocused = false;
            if (Context is Android.App.Activity activity && activity.CurrentFocus == this)
                activity.CurrentFocus = null;
        }

        public void SetPadding(int left, int top, int right, int bottom) => (PaddingLeft, PaddingTop, PaddingRight, PaddingBottom) = (left, top, right, bottom);

        /// <summary>
        /// Nothing in this stub calls this, whereas Android calls it when the view is attached to a
        /// window.
        /// </summary>
        protected virtual void OnAttachedToWindow() { }
    }

    public class ViewGroup : View
    {
        readonly List<View> children = new();
        public ViewGroup(Context context) : base(context) { }
        public int ChildCount => children.Count;
        /// <summary>
        /// A negative index throws here, where Android returns null. Nothing adds children, so
        /// ChildCount stays 0 and this gives null for every other index.
        /// </summary>
        public View? GetChildAt(int index) => index < children.Count ? children[index] : null;
    }

    public interface IMenuItem
    {
        string? Title { get; }
    }

    /// <summary>An activity's window: keeps the status-bar colour and window flags it is given.</summary>
    public sealed class Window : Java.Lang.Object
    {
        internal Window(Android.App.Activity activity) { DecorView = new ViewGroup(activity); }

        public View DecorView { get; }
        public Color StatusBarColor { get; private set; }
        public WindowManagerFlags Flags { get; private set; }
        internal IBinder Token { get; } = new WindowToken();

        public void SetStatusBarColor(Color color) => StatusBarColor = color;
        public void AddFlags(WindowManagerFlags flags) => Flags |= flags;
        public void ClearFlags(WindowManagerFlags flags) => Flags &= ~flags;

        sealed class WindowToken : Java.Lang.Object, IBinder { }
    }
}

namespace Android.Views.InputMethods
{
    public enum HideSoftInputFlags { None = 0 }

    /// <summary>No soft keyboard is ever shown here, so there is none to hide.</summary>
    public sealed class InputMethodManager : Java.Lang.Object
    {
        internal static readonly InputMethodManager Instance = new();
        public bool HideSoftInputFromWindow(IBinder? windowToken, HideSoftInputFlags flags) => false;
    }
}

namespace Android.Widget
{
    public class TextView : Android.Views.View
    {
        public TextView(Context context) : base(context) { }

        public string? Text { get; set; }
        public Android.Views.GravityFlags Gravity { get; set; }
        public bool IncludeFontPadding { get; private set; } = true;
        public int CurrentTextColor { get; private set; }
        public PaintFlags PaintFlags { get; set; }

        public void SetIncludeFontPadding(bool includepad) => IncludeFontPadding = includepad;
        public void SetTextColor(Color color) => CurrentTextColor = color;
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
    }

    public class Switch : TextView
    {
        public Switch(Context context) : base(context) { }
    }

    public class ImageView : Android.Views.View
    {
        public ImageView(Context context) : base(context) { }
        public ColorFilter? ColorFilter { get; private set; }
        public void SetColorFilter(Color color) => ColorFilter = new PorterDuffColorFilter(color, PorterDuff.Mode.SrcAtop);
    }
}

namespace Android.Graphics
{
    public readonly struct Color
    {
        readonly int argb;

        public Color(int argb) { this.argb = argb; }
        public Color(int r, int g, int b) : this(r, g, b, 255) { }
        public Color(int r, int g, int b, int a) { argb = (a & 0xff) << 24 | (r & 0xff) << 16 | (g & 0xff) << 8 | (b & 0xff); }

        public static Color Transparent => new(0);
        public static implicit operator int(Color color) => color.argb;
        public override string ToString() => $"#{argb:X8}";
    }

    public sealed class Bitmap : Java.Lang.Object
    {
        internal Bitmap(byte[] data) { Data = data; }
        internal byte[] Data { get; }
    }

    public static class BitmapFactory
    {
        /// <summary>Null unless the bytes start like a PNG, JPEG, GIF or WebP image.</summary>
        public static Bitmap? DecodeByteArray(byte[] data, int offset, int length)
        {
            // Only the leading bytes are checked, so a truncated or corrupt image with a valid
            // signature still gives a Bitmap here, whereas Android returns null when decoding
            // fails.
            var bytes = data.Skip(offset).Take(length).ToArray();
            bool Starts(params byte[] magic) => bytes.Length >= magic.Length && bytes.Take(magic.Length).SequenceEqual(magic);
            var image = Starts(0x89, 0x50, 0x4E, 0x47) || Starts(0xFF, 0xD8, 0xFF) || Starts(0x47, 0x49, 0x46, 0x38)
                || (Starts(0x52, 0x49, 0x46, 0x46) && bytes.Length > 12 && bytes[8] == 0x57 && bytes[9] == 0x45 && bytes[10] == 0x42 && bytes[11] == 0x50);
            return image ? new Bitmap(bytes) : null;
        }
    }

    [Flags]
    public enum PaintFlags { UnderlineText = 8, StrikeThruText = 16 }

    public class ColorFilter : Java.Lang.Object { }

    public sealed class PorterDuffColorFilter : ColorFilter
    {
        public PorterDuffColorFilter(Color color, PorterDuff.Mode mode)
        {
            Color = color;
            Mode = mode;
        }

        public Color Color { get; }
        public PorterDuff.Mode Mode { get; }
    }

    public static class PorterDuff
    {
        public enum Mode { SrcAtop, Multiply }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        public ColorFilter? ColorFilter { get; private set; }
        public int Tint { get; private set; }
        public PorterDuff.Mode? TintMode { get; private set; }

        public void SetColorFilter(ColorFilter? colorFilter) => ColorFilter = colorFilter;
        public void SetTint(int tintColor) => Tint = tintColor;
        public void SetTintMode(PorterDuff.Mode? tintMode) => TintMode = tintMode;
    }
}
