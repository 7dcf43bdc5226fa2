using ZenvaRen.Core.Models.Policies;

namespace ZenvaRen.Core.ViewModels.MyProducts;

/// <summary>
/// A product the user keeps reminders for, as its pages show it.
/// </summary>
public abstract class ProductBaseViewModel : BaseViewModel
{
    protected ProductBaseViewModel(Policy policy)
    {
        Policy = policy;
    }

    public PolicyType PolicyType => Policy.PolicyType;

    /// <summary>
    /// True once the expiry date has passed: the user is asked whether it renewed.
    /// </summary>
    public bool IsRenewing => Policy.ExpiryDate?.Date < DateTime.Today;

    protected Policy Policy { get; }
}
