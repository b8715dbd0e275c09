/*
 * Reads or writes a value at the end of a chain of .NET properties: each link reflects over one
 * member and passes the object it gets to its NestedProvider. For a mapping key A.B.C,
 * BaseContractResolver links a provider for A to ones for B and C.
 */
using System.Reflection;
using Newtonsoft.Json.Serialization;

namespace Sage.Zenvato.Common.JsonSerialization
{
    /// <summary>
    /// Handles dereferencing of nested object that is a .NET object property within another .NET object
    /// </summary>
    public class NestedDotNetObjectValueProvider : IValueProvider
    {
        public NestedDotNetObjectValueProvider(MemberInfo member)
        {
            UnderlyingValueProvider = new ReflectionValueProvider(member);
        }

        protected ReflectionValueProvider UnderlyingValueProvider { get; set; }
        public NestedDotNetObjectValueProvider NestedProvider { get; set; }

        public void SetValue(object target, object value)
        {
            if (NestedProvider == null)
            {
                UnderlyingValueProvider.SetValue(target, value);
            }
            else
            {
                // Earlier links only fetch the intermediate object, so every object along the
                // chain must already exist for the final write to land.
                var nestedTarget = UnderlyingValueProvider.GetValue(target);
                NestedProvider.SetValue(nestedTarget, value);
            }
        }

        public object GetValue(object target)
        {
            object value = null;
            if (NestedProvider == null)
            {
                value = UnderlyingValueProvider.GetValue(target);
            }
            else
            {
                var nestedObj = UnderlyingValueProvider.GetValue(target);
                // A null intermediate object short-circuits to null, so a missing parent reads as
                // null instead of throwing.
                value = nestedObj == null ? null : NestedProvider.GetValue(nestedObj);
            }
            return value;
        }
    }
}
