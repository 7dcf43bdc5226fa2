/*
 * Draws an icon as a Border whose stroke shape is an ellipse or a rectangle and whose only child
 * is a TintableImage. Image source, tint and size reach the image through bindings. Shape, outline
 * and rotation are applied in code from propertyChanged callbacks. The rotation is the clockwise
 * angle from the direction the artwork was drawn facing to the direction requested.
 */
using Microsoft.Maui.Controls.Shapes;

namespace ZenvaRen.Mobile.UIComponents.Core;

public enum BaseIconShapeVariants
{
    Round,
    Square
}

public enum BaseIconDirectionVariant
{
    Up,
    Down,
    Left,
    Right
}

/// <summary>
/// A round or square tile holding a tinted image. The image is turned so that a picture drawn
/// facing ImageSourceOriginalDirection faces Direction.
/// </summary>
public class BaseIcon : Border
{
    public static readonly BindableProperty ImageSourceProperty =
        BindableProperty.Create(nameof(ImageSource), typeof(ImageSource), typeof(BaseIcon));

    public static readonly BindableProperty ImageTintColourProperty =
        BindableProperty.Create(nameof(ImageTintColour), typeof(Color), typeof(BaseIcon));

    /// <summary>
    /// Width and height default to 24 and are bound to the image's WidthRequest and HeightRequest.
    /// They size only the image; the tile's own size is set on the Border itself.
    /// </summary>
    public static readonly BindableProperty ImageWidthProperty =
        BindableProperty.Create(nameof(ImageWidth), typeof(double), typeof(BaseIcon), 24d);

    public static readonly BindableProperty ImageHeightProperty =
        BindableProperty.Create(nameof(ImageHeight), typeof(double), typeof(BaseIcon), 24d);

    /// <summary>
    /// An outline round the tile; none while null.
    /// </summary>
    public static readonly BindableProperty BorderColorProperty =
        BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(BaseIcon),
            propertyChanged: (bindable, _, colour) => ((BaseIcon)bindable).UpdateBorder((Color)colour));

    /// <summary>
    /// Shape defaults to Round. propertyChanged does not run for a default value, so the
    /// constructor calls UpdateShape to apply the ellipse; without that call the Border would keep
    /// its own default stroke shape.
    /// </summary>
    public static readonly BindableProperty ShapeProperty =
        BindableProperty.Create(nameof(Shape), typeof(BaseIconShapeVariants), typeof(BaseIcon), BaseIconShapeVariants.Round,
            propertyChanged: (bindable, _, _) => ((BaseIcon)bindable).UpdateShape());

    public static readonly BindableProperty ImageSourceOriginalDirectionProperty =
        BindableProperty.Create(nameof(ImageSourceOriginalDirection), typeof(BaseIconDirectionVariant), typeof(BaseIcon), BaseIconDirectionVariant.Up,
            propertyChanged: (bindable, _, _) => ((BaseIcon)bindable).UpdateRotation());

    public static readonly BindableProperty DirectionProperty =
        BindableProperty.Create(nameof(Direction), typeof(BaseIconDirectionVariant), typeof(BaseIcon), BaseIconDirectionVariant.Up,
            propertyChanged: (bindable, _, _) => ((BaseIcon)bindable).UpdateRotation());

    private readonly TintableImage image = new() { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };

    public BaseIcon()
    {
        // Thickness starts at 0, so no outline shows until BorderColor is set.
        StrokeThickness = 0;
        image.SetBinding(Image.SourceProperty, new Binding(nameof(ImageSource), source: this));
        image.SetBinding(TintableImage.TintColorProperty, new Binding(nameof(ImageTintColour), source: this));
        image.SetBinding(WidthRequestProperty, new Binding(nameof(ImageWidth), source: this));
        image.SetBinding(HeightRequestProperty, new Binding(nameof(ImageHeight), source: this));
        Content = image;
        UpdateShape();
    }

    public ImageSource ImageSource
    {
        get => (ImageSource)GetValue(ImageSourceProperty);
        set => SetValue(ImageSourceProperty, value);
    }

    public Color ImageTintColour
    {
        get => (Color)GetValue(ImageTintColourProperty);
        set => SetValue(ImageTintColourProperty, value);
    }

    public double ImageWidth
    {
        get => (double)GetValue(ImageWidthProperty);
        set => SetValue(ImageWidthProperty, value);
    }

    public double ImageHeight
    {
        get => (double)GetValue(ImageHeightProperty);
        set => SetValue(ImageHeightProperty, value);
    }

    public Color BorderColor
    {
        get => (Color)GetValue(BorderColorProperty);
        set => SetValue(BorderColorProperty, value);
    }

    public BaseIconShapeVariants Shape
    {
        get => (BaseIconShapeVariants)GetValue(ShapeProperty);
        set => SetValue(ShapeProperty, value);
    }

    public BaseIconDirectionVariant ImageSourceOriginalDirection
    {
        get => (BaseIconDirectionVariant)GetValue(ImageSourceOriginalDirectionProperty);
        set => SetValue(ImageSourceOriginalDirectionProperty, value);
    }

    public BaseIconDirectionVariant Direction
    {
        get => (BaseIconDirectionVariant)GetValue(DirectionProperty);
        set => SetValue(DirectionProperty, value);
    }

    private void UpdateBorder(Color colour)
    {
        Stroke = colour;
        // A null colour hides the outline by setting the thickness to zero; any other colour draws
        // a 2-unit outline.
        StrokeThickness = colour is null ? 0 : 2;
    }

    private void UpdateShape() =>
        StrokeShape = Shape == BaseIconShapeVariants.Round ? new Ellipse() : new Rectangle();

    /// <summary>
    /// Adding 360 before the modulo keeps the result non-negative. For example, art facing Right
    /// (90) shown Up (0) gives (0 - 90 + 360) % 360 = 270. The constructor does not need to call
    /// this, because both directions default to Up, which gives 0.
    /// </summary>
    private void UpdateRotation() =>
        image.Rotation = (Degrees(Direction) - Degrees(ImageSourceOriginalDirection) + 360) % 360;

    /// <summary>
    /// Angles grow clockwise from Up, matching the positive Rotation direction. Up, and any value
    /// not listed, maps to 0.
    /// </summary>
    private static double Degrees(BaseIconDirectionVariant direction) => direction switch
    {
        BaseIconDirectionVariant.Right => 90,
        BaseIconDirectionVariant.Down => 180,
        BaseIconDirectionVariant.Left => 270,
        _ => 0
    };
}
