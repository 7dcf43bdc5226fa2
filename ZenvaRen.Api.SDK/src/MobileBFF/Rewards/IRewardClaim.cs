/*
 * Describes a reward claim: its identity and source, status text with tooltip and icon links, the
 * policy, registration and postcode it relates to, and its settings and images.
 */
using System;

namespace ZenvaRen.Api.SDK.MobileBFF.Rewards
{
    public interface IRewardClaim
    {
        int Id { get; set; }
        string Name { get; set; }
        string Uid { get; set; }
        string Source { get; set; }
        DateTime Created { get; set; }
        string ShortDescription { get; set; }
        string ShortName { get; set; }
        string ShortName2 { get; set; }
        /// <summary>
        /// Nullable, unlike Created, so a claim may have no expiry or completion time.
        /// </summary>
        DateTime? Expires { get; set; }
        DateTime? OrderCompletedAt { get; set; }
        string Status { get; set; }
        string StatusLabel { get; set; }
        string StatusTooltip { get; set; }
        string StatusTooltipLink { get; set; }
        string StatusIconLink { get; set; }
        string PolicyType { get; set; }
        string RegNumber { get; set; }
        string Postcode { get; set; }
        Settings Settings { get; set; }
        Images Images { get; set; }
    }
}
