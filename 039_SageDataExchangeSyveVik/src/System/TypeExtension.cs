/*
 * Finds extension methods by scanning the types of every loaded assembly except those whose full
 * name contains Sage.Zenvato.UI. GetExtensionMethod narrows the result to one method name. Nothing
 * is cached, so each call rescans all of those assemblies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace System
{
    public static class TypeExtension
    {
        public static MethodInfo[] GetExtensionMethods(this Type t)
        {
            List<Type> AssTypes = new List<Type>();

            foreach (var item in AppDomain.CurrentDomain.GetAssemblies())
            {
                // We don't want to search the UI Assembly
                if (!item.FullName.Contains("Sage.Zenvato.UI"))
                {
                    AssTypes.AddRange(item.GetTypes());
                }
            }


            // Reflection reports static classes as sealed, and this filter keeps sealed,
            // non-generic, non-nested types. ExtensionAttribute is tested before parameter zero is
            // read, and the first parameter must equal t exactly, not a base type or an interface.
            var query = from type in AssTypes
                        where type.IsSealed && !type.IsGenericType && !type.IsNested
                        from method in type.GetMethods(BindingFlags.Static
                          | BindingFlags.Public | BindingFlags.NonPublic)
                        where method.IsDefined(typeof(ExtensionAttribute), false)
                        where method.GetParameters()[0].ParameterType == t
                        select method;

            return query.ToArray();
        }

        public static System.Reflection.MethodInfo GetExtensionMethod(this Type t, string MethodName)
        {
            var query = from method in t.GetExtensionMethods()
                        where method.Name == MethodName
                        select method;

            // When several overloads share the name, the first in enumeration order wins; no match
            // returns null.
            if (query.Count() > 0)
            {
                return query.First();
            }
            else
            {
                return null;
            }
        }
    }
}
