namespace ZenvaRen.Core.Authentication;

public class SignOutResult
{
    /// <summary>
    /// error is null or empty when the sign-out succeeded.
    /// </summary>
    public SignOutResult(string error)
    {
        Error = error;
    }

    public string Error { get; }
}
