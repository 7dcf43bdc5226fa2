namespace ZenvaRen.Core.Models;

/// <summary>
/// A quick quote in the old stored shape; read only to migrate it.
/// </summary>
public class DeprecatedQuote
{
}
