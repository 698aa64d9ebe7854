/*
 * Defines a Preserve attribute with two boolean fields that can be placed on types and most member
 * kinds. The shown uses pass no arguments, so both fields stay false.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;

namespace Ticketing.Mobile.ApiRefitInternalGenerated
{
    [ExcludeFromCodeCoverage]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [AttributeUsage (AttributeTargets.Class | AttributeTargets.Constructor | AttributeTargets.Delegate | AttributeTargets.Enum | AttributeTargets.Event | AttributeTargets.Field | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Struct)]
    internal sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers;
        public bool Conditional;
    }
}
