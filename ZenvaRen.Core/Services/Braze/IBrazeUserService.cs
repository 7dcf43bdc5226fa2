namespace ZenvaRen.Core.Services.Braze;

/// <summary>
/// Tells the messaging platform who the user is.
/// </summary>
public interface IBrazeUserService
{
    /// <summary>
    /// Switches to the user, or only refreshes the token when it is the current one.
    /// </summary>
    void ChangeToCurrentUser(string userId, string token);

    void RefreshCurrentUsersToken(string token);

    void SignCurrentUserOut();
}
