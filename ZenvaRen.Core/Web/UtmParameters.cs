namespace ZenvaRen.Core.Web;

/// <summary>
/// The campaign a link that opened the app came from.
/// </summary>
public class UtmParameters
{
    public string Medium { get; set; }

    public string Source { get; set; }
}
