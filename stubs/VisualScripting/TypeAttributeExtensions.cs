/* Stand-in for Unity.VisualScripting's type helper (Visual Scripting): a type's attribute of one kind. */
using System;
using System.Linq;

namespace Unity.VisualScripting
{
    public static class TypeAttributeExtensions
    {
        public static T GetAttribute<T>(this Type type, bool inherit) where T : Attribute =>
            type.GetCustomAttributes(typeof(T), inherit).OfType<T>().FirstOrDefault();
    }
}
