/*
 * Finds types and public properties by name through reflection. It caches each assembly's type
 * list and each type's property list in static dictionaries on first use. If some types in an
 * assembly fail to load, the ones that did load are kept, so lookups skip the rest instead of
 * throwing. The FindSpecializedType overloads build a namespace from an optional form name and
 * year, then return the first type with that name in that namespace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace VelriNix
{
    public static class TypeSupport
    {
        private static Dictionary<Assembly, List<Type>> m_assemblyTypes = new Dictionary<Assembly, List<Type>>();

        public static IEnumerable<Type> GetTypesSafely(Assembly assembly)
        {
            if (!m_assemblyTypes.ContainsKey(assembly))
            {
                try
                {
                    m_assemblyTypes[assembly] = assembly.GetTypes().ToList();
                }
                catch (ReflectionTypeLoadException e)
                {
                    m_assemblyTypes[assembly] = e.Types.Where(x => x != null).ToList();
                }
            }

            return m_assemblyTypes[assembly];
        }

        public static Type FindType(string typeName)
        {
            // Matches the simple name only. If several namespaces hold that name, the first in the
            // cached order wins.
            return GetTypesSafely(Assembly.GetExecutingAssembly()).Where(t => t.Name == typeName).FirstOrDefault();
        }

        public static Type FindSpecializedType(Assembly assembly, string typeName, string typeNamespace)
        {
            return GetTypesSafely(assembly).Where(t => t.Name == typeName && t.Namespace == typeNamespace).FirstOrDefault();
        }

        public static Type FindSpecializedType(string typeName, string typeNamespace)
        {
            return FindSpecializedType(Assembly.GetExecutingAssembly(), typeName, typeNamespace);
        }

        public static Type FindSpecializedType(Assembly assembly, string typeName, string monikerFormName, int? year)
        {
            // The assembly's simple name is the FullName text before the first comma.
            var aname = assembly.FullName.Substring(0, assembly.FullName.IndexOf(","));
            if (year != null)
            {
                if (!string.IsNullOrEmpty(monikerFormName))
                {
                    // Example: for assembly "Foo", form "Abc" and year 2020 the namespace is
                    // "Foo.FAbc.Y2020". With no form it is "Foo.Y2020", and with no year it is
                    // "Foo.FAbc".
                    return FindSpecializedType(assembly, typeName, $"{aname}.F{monikerFormName}.Y{year}");
                }

                return FindSpecializedType(assembly, typeName, $"{aname}.Y{year}");
            }

            return FindSpecializedType(assembly, typeName, $"{aname}.F{monikerFormName}");
        }

        /// <summary>
        /// Follows the same rules as the assembly overload, but with "VelriNix" fixed as the root
        /// namespace and the executing assembly searched.
        /// </summary>
        public static Type FindSpecializedType(string typeName, string monikerFormName, int? year)
        {
            if (year != null)
            {
                if (!string.IsNullOrEmpty(monikerFormName))
                {
                    return FindSpecializedType(typeName, $"VelriNix.F{monikerFormName}.Y{year}");
                }

                return FindSpecializedType(typeName, $"VelriNix.Y{year}");
            }

            return FindSpecializedType(typeName, $"VelriNix.F{monikerFormName}");
        }

        private static Dictionary<Type, List<PropertyInfo>> m_typeProperties = new Dictionary<Type, List<PropertyInfo>>();

        public static List<PropertyInfo> GetProperties(Type type)
        {
            if (!m_typeProperties.ContainsKey(type))
            {
                // A property named "Properties" is left out of every cached list.
                m_typeProperties[type] = type.GetProperties(BindingFlags.Instance | BindingFlags.Public).Where(p => p.Name != "Properties").ToList();
            }

            return m_typeProperties[type];
        }

        public static PropertyInfo GetPropertyInfo(Type type, string propertyName)
        {
            // SingleOrDefault throws InvalidOperationException if two cached properties share the
            // name.
            return GetProperties(type).Where(p => p.Name == propertyName).SingleOrDefault();
        }
    }
}
