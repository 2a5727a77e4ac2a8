/* Stand-in for TinyGoose.Tremble.NoTrembleAttribute (Tremble): a field that map keys never fill. */
using System;

namespace TinyGoose.Tremble
{
    [AttributeUsage(AttributeTargets.Field)]
    public class NoTrembleAttribute : Attribute
    {
    }
}
