namespace ZenvaRen.Mobile.UIComponents.Core;

/// <summary>
/// A label whose Text is HTML markup, rendered rather than shown as written.
/// </summary>
public class HtmlLabel : Label
{
    public HtmlLabel()
    {
        TextType = TextType.Html;
    }
}
