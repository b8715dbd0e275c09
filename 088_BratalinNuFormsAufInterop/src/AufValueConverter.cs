using System;
using System.Reflection;
using Bratalin.NuForms.Interfaces.Payees;

namespace Bratalin.NuForms.AufInterop
{
    /// <summary>
    /// This is the resolver for IGL bindings. It reads the public property named by expr through
    /// reflection.
    /// </summary>
    public class AufValueConverter<T> : IValueResolver<T, string> where T : IDataObject
    {
        // Name of the custom resolver (empty since this is the IGL version)
        public string ResolverName { get { return ""; } }

        // Get value for this property name
        public string GetValue(T dataSource, string expr)
        {
            try
            {
                // A missing property or a null value throws, and the catch turns that into "".
                PropertyInfo propInfo = dataSource.GetType().GetProperty(expr);
                object propValue = propInfo.GetValue(dataSource, null);

                // If boolean property, make it numeric
                if (propInfo.PropertyType == typeof(Boolean))
                {
                    // Booleans are written as "1" or "0" instead of "True" or "False".
                    return (bool)propValue == true ? "1" : "0";
                }

                return propValue.ToString();
            }
            catch
            {
                return "";
            }
        }

    }
}
