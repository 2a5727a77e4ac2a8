/* Stand-in for UnityEditor.TypeCache (editor): types in the default load context's assemblies, by attribute. */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;

namespace UnityEditor
{
    public static class TypeCache
    {
        /// <summary>
        /// This returns a List sorted by assembly and type name, where Unity's TypeCache gives an
        /// unordered TypeCollection.
        /// </summary>
        public static List<Type> GetTypesWithAttribute<T>() where T : Attribute =>
            LoadedTypes().Where(t => t.IsDefined(typeof(T), false)).ToList();

        internal static IEnumerable<Type> LoadedTypes() =>
            AssemblyLoadContext.Default.Assemblies
                .Where(a => !a.IsDynamic)
                .SelectMany(TypesOf)
                .OrderBy(t => t.Assembly.FullName, StringComparer.Ordinal)
                .ThenBy(t => t.FullName, StringComparer.Ordinal);

        private static IEnumerable<Type> TypesOf(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }
    }
}
