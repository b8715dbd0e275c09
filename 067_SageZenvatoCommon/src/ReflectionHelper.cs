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
                
                // You need to create an instance before you can get the property.
                object obj              = Activator.CreateInstance(type);
                value                   = propInfo.GetValue(obj, index);
            }
            catch (Exception)
            {
            }

            return value;
        }
    }
}
