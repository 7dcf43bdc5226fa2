/*
 * Builds the icon's styling in code as data triggers on itself. Eleven triggers keyed on
 * IconVariant set size, tint and box look, and fourteen keyed on ImageVariant set the picture and
 * its original direction. Because the two sets watch different properties, any look can be
 * combined with any picture. Colours are looked up from the application resources once, when the
 * triggers are built, so Application.Current must be set by then and later resource changes are
 * not picked up.
 */
#nullable disable
using ZenvaRen.Core.Models;
using ZenvaRen.Mobile.UIComponents.Core;

namespace ZenvaRen.Mobile.UIComponents.Icons;

public partial class SystemIcon : BaseIcon
{
	private void InitializeComponent()
	{
		AddVariantTrigger(SystemIconVariant.Primary_Small, null, "MonoBlack", 14d, 14d);
		AddVariantTrigger(SystemIconVariant.White_Small, null, "MonoWhite", 14d, 14d);
		AddVariantTrigger(SystemIconVariant.Primary_Large, null, "MonoBlack", 21d, 21d);
		AddVariantTrigger(SystemIconVariant.White_Large, null, "MonoWhite", 21d, 21d);
		AddVariantTrigger(SystemIconVariant.Primary_Box_Small, "MonoWhite", "MonoBlack", 24d, 14d);
		AddVariantTrigger(SystemIconVariant.White_Box_Small, "MonoBlack", "MonoWhite", 24d, 14d);
		AddVariantTrigger(SystemIconVariant.White_Box_Medium, "MonoBlack", "MonoWhite", 24d, 16d);
		AddVariantTrigger(SystemIconVariant.Red_Box_Small, "SemanticError", "MonoWhite", 24d, 14d);
		AddVariantTrigger(SystemIconVariant.Primary_Box_Large, "MonoWhite", "MonoBlack", 32d, 20d);
		AddVariantTrigger(SystemIconVariant.White_Box_Large, "MonoBlack", "MonoWhite", 32d, 20d);
		AddVariantTrigger(SystemIconVariant.Primary_Box_Extra_Large, "MonoWhite", "MonoBlack", 40d, 24d);

		AddImageTrigger(IconImageVariant.ArrowRight, "icon_arrowright", BaseIconDirectionVariant.Right);
		AddImageTrigger(IconImageVariant.ChevronRight, "icon_chevron_right", BaseIconDirectionVariant.Right);
		AddImageTrigger(IconImageVariant.ThumbUp, "icon_thumbup", BaseIconDirectionVariant.Up);
		AddImageTrigger(IconImageVariant.Exclamation, "icon_exclamation", BaseIconDirectionVariant.Up);
		AddImageTrigger(IconImageVariant.Plus, "icon_plus", null);
		AddImageTrigger(IconImageVariant.Minus, "icon_minus", null);
		AddImageTrigger(IconImageVariant.Clock, "icon_clock", null);
		AddImageTrigger(IconImageVariant.Check, "icon_check", null);
		AddImageTrigger(IconImageVariant.Stopwatch, "icon_stopwatch", BaseIconDirectionVariant.Down);
		AddImageTrigger(IconImageVariant.Cross, "icon_cross", null);
		AddImageTrigger(IconImageVariant.Padlock, "icon_padlock", null);
		AddImageTrigger(IconImageVariant.Calendar, "icon_calendar", null);
		AddImageTrigger(IconImageVariant.Lightbulb, "icon_lightbulb", null);
		AddImageTrigger(IconImageVariant.Reminders, "icon_reminders", null);
	}

	/// <summary>
	/// Plain styles pass a null background key and equal sizes, e.g. Primary_Large with 21 and 21.
	/// Box styles pass a larger outer size, e.g. Primary_Box_Extra_Large with 40 around 24.
	/// </summary>
	private void AddVariantTrigger(SystemIconVariant variant, string backgroundKey, string tintKey, double size, double imageSize)
	{
		// Each trigger fires only while IconVariant equals the given value.
		var trigger = new DataTrigger(typeof(BaseIcon))
		{
			Binding = new Binding("IconVariant", source: this),
			Value = variant
		};

		// Only box styles carry a background key; they alone get a background colour and a square
		// shape.
		bool isBox = backgroundKey != null;
		if (isBox)
		{
			trigger.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = GetResource(backgroundKey) });
		}
		trigger.Setters.Add(new Setter { Property = ImageTintColourProperty, Value = GetResource(tintKey) });
		if (isBox)
		{
			trigger.Setters.Add(new Setter { Property = ShapeProperty, Value = BaseIconShapeVariants.Square });
		}
		// Outer size and image size differ only for boxes, e.g. 24 outer around a 14 image leaves
		// 5 on each side.
		trigger.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = size });
		trigger.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = size });
		trigger.Setters.Add(new Setter { Property = ImageWidthProperty, Value = imageSize });
		trigger.Setters.Add(new Setter { Property = ImageHeightProperty, Value = imageSize });

		Triggers.Add(trigger);
	}

	private void AddImageTrigger(IconImageVariant imageVariant, string fileName, BaseIconDirectionVariant? direction)
	{
		var trigger = new DataTrigger(typeof(BaseIcon))
		{
			Binding = new Binding("ImageVariant", source: this),
			Value = imageVariant
		};

		// The image source is created once here and reused each time this trigger applies.
		trigger.Setters.Add(new Setter { Property = ImageSourceProperty, Value = ImageSource.FromFile(fileName) });
		// Pictures without a direction skip this setter, leaving the original direction unset.
		if (direction.HasValue)
		{
			trigger.Setters.Add(new Setter { Property = ImageSourceOriginalDirectionProperty, Value = direction.Value });
		}

		Triggers.Add(trigger);
	}

	private static object GetResource(string key)
	{
		// Returns null when the key is missing, so a setter then applies a null colour instead of
		// throwing.
		return Application.Current.Resources.TryGetValue(key, out var value) ? value : null;
	}
}
