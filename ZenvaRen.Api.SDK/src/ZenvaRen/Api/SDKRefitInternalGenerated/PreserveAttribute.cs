/*
 * An internal marker attribute that can be applied to types and most kinds of member, and that is
 * hidden from editor browsing and code coverage. It has no logic of its own; AllMembers and
 * Conditional are plain public fields, set where the attribute is applied.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;

#pragma warning disable 1591

namespace ZenvaRen.Api.SDKRefitInternalGenerated
{
	[ExcludeFromCodeCoverage]
	[AttributeUsage (
		AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Constructor |
		AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event |
		AttributeTargets.Interface | AttributeTargets.Delegate)]
	[EditorBrowsable (EditorBrowsableState.Never)]
	internal sealed class PreserveAttribute : System.Attribute
	{
        //
        // Fields
        //
        public bool AllMembers;

        public bool Conditional;
	}
}
