using ZenvaRen.Core.Models;

namespace ZenvaRen.Core.Services;

public interface IUserRepository
{
    /// <summary>
    /// A copy: changes take effect through UpdateCurrent.
    /// </summary>
    User GetCurrent();

    void UpdateCurrent(User user);
}
