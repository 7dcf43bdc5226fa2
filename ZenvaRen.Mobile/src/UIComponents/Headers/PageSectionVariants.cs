namespace ZenvaRen.Mobile.UIComponents.Headers;

/// <summary>
/// PageSection backgrounds: black (Primary), white or light grey.
/// </summary>
public enum PageSectionVariants
{
    Primary,
    White,
    LightGrey
}
