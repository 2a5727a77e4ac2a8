/* Stand-in for Reflex.Attributes.InjectAttribute (Reflex DI): marks fields, properties and methods to fill. */
using System;

namespace Reflex.Attributes
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method)]
    public class InjectAttribute : Attribute
    {
    }
}
