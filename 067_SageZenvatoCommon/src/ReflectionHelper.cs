/*
 * Reads a named public property from a type in the given assembly. When the getter is not static,
 * it first creates an instance through the parameterless constructor. The index argument carries
 * indexer arguments. Any failure, such as a missing type or property or a getter that throws, is
 * swallowed and yields null.
 */
using System;
using System.Reflection;

using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Common
{
    public static class ReflectionHelper
    {
        public static object ReadStaticProperty(Assembly assembly, string typeName, string property, object[] index)
        {
            object value = null;

            try
            {
                Type type               = assembly.GetType(typeName);
                PropertyInfo propInfo   = type.GetProperty(property);
                
                // A static property needs no instance; otherwise create one before you can get the property.
                object obj              = propInfo.GetGetMethod(true).IsStatic ? null : Activator.CreateInstance(type);
                value                   = propInfo.GetValue(obj, index);
            }
            catch (Exception)
            {
            }

            return value;
        }
    }
}
