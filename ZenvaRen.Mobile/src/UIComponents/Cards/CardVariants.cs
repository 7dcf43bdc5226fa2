namespace ZenvaRen.Mobile.UIComponents.Cards;

/// <summary>
/// SettingsCard looks: on a charcoal (Primary) or white background.
/// </summary>
public enum SettingsCardVariants
{
    Primary,
    White
}

/// <summary>
/// ToolCTACard looks: on a dark (Primary) or white background.
/// </summary>
public enum ToolCtaCardVariants
{
    Primary,
    White
}
