/*
 * A Json.NET contract resolver that leaves named members out of serialized output by matching each
 * property's JSON name against a fixed list, while leaving every other property as
 * DefaultContractResolver builds it.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace VelriNix
{
    /// <summary>
    /// Provides a mechanism to keep serialization quiet by ignoring serialization requests for unneeded members.
    /// </summary>
    public class IgnorableSerializerContractResolver : DefaultContractResolver
    {
        /// <summary>
        /// Matched with List.Contains, which uses ordinal, case-sensitive string equality, so names
        /// must match exactly.
        /// </summary>
        protected readonly List<string> Ignores;

        public IgnorableSerializerContractResolver()
        {
            Ignores = new List<string>
                      {
                          "PropertyValidationErrors",
                          "IsChangeNotificationDisabled",
                          "StateText",
                          "States",
                          "DependencyObjectType",
                          "IsSealed",
                          "Dispatcher",
                          "OriginalValueLockOverride",
                      };
        }

        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            JsonProperty jsonProperty = base.CreateProperty(member, memberSerialization);
            if (Ignores.Contains(jsonProperty.PropertyName))
            {
                // Only writing is suppressed: the property stays in the contract, so it can still
                // be read during deserialization.
                jsonProperty.ShouldSerialize = _ => false;
            }
            return jsonProperty;
        }
    }
}
