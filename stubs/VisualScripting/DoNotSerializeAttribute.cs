/* Stand-in for Unity.VisualScripting.DoNotSerializeAttribute (Visual Scripting): a marker. */
using System;

namespace Unity.VisualScripting
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class DoNotSerializeAttribute : Attribute
    {
    }
}
