using ZenvaRen.Core.Models.Policies;

namespace ZenvaRen.Core.Services.Repositories;

/// <summary>
/// The user's products, keyed by Id, with no limit.
/// </summary>
public class PolicyRepository : TextFileServiceRepository<Policy>
{
    public PolicyRepository(ITextFileService textFileService, string filePath)
        : base(textFileService, filePath, int.MaxValue, policy => policy.Id, true)
    {
    }
}
