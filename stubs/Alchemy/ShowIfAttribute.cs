/* Stand-in for Alchemy.Inspector.ShowIfAttribute (Alchemy inspector): shows a field when a member is true. */
using System;

namespace Alchemy.Inspector
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class ShowIfAttribute : Attribute
    {
        public ShowIfAttribute(string condition)
        {
        }
    }
}
