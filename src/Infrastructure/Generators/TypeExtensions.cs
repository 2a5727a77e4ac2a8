/*
 * Builds a readable, C#-style name for a type, including nested generic arguments.
 */
using System;
using System.Linq;

namespace Code.Infrastructure.Generators
{
    public static class TypeExtensions
    {
        public static string GetFriendlyName(this Type type)
        {
            // Example: List<int> has the FullName System.Collections.Generic.List`1[[...]], which
            // is cut at the backtick; its argument resolves to System.Int32, giving
            // System.Collections.Generic.List<System.Int32>.
            if (type.IsGenericType && type.FullName != null)
            {
                var genericTypeName = type.FullName.Split('`')[0]; 
                var genericArgs = type.GetGenericArguments().Select(t => t.GetFriendlyName());
                return $"{genericTypeName}<{string.Join(", ", genericArgs)}>";
            }

            // Generic parameters such as T have a null FullName and fall back to Name; a generic
            // type with a null FullName also lands here and keeps the arity suffix, as in List`1.
            return type.FullName ?? type.Name;
        }
    }
}
