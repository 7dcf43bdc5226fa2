namespace ZenvaRen.Core.Services;

public interface IAppVersionProvider
{
    /// <summary>
    /// The dotted version number, e.g. "4.2.1".
    /// </summary>
    string AppVersion { get; }
}
