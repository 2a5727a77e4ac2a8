/* Stand-in for Alchemy.Inspector.HideIfAttribute (Alchemy inspector): hides a field when a member is true. */
using System;

namespace Alchemy.Inspector
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class HideIfAttribute : Attribute
    {
        public HideIfAttribute(string condition)
        {
        }
    }
}
