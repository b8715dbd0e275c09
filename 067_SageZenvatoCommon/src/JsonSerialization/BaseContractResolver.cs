using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Sage.Zenvato.Common.JsonSerialization
{
    /// <summary>
    /// Converts one object into another, usually containing only the desired subset of data
    /// </summary>
    public abstract class BaseContractResolver : DefaultContractResolver
    {
        #region Member Variables

        //this is used to track items that are to serialize from an associated nested object
        protected Dictionary<string, NestedObjectValueProvider> m_nestObjProviderLookup = new Dictionary<string, NestedObjectValueProvider>();

        /// <summary>
        /// Keyed by the innermost property of a dotted mapping. Several mappings can end on the
        /// same property, so each key holds a queue that CreateProperty drains in the order
        /// GetSerializableMembers filled it.
        /// </summary>
        protected Dictionary<MemberInfo, Queue<Tuple<NestedDotNetObjectValueProvider, JsonField>>> m_nestDotNetObjProviderLookup = new Dictionary<MemberInfo, Queue<Tuple<NestedDotNetObjectValueProvider, JsonField>>>();

        #endregion Member Variables

        #region Public Methods and Properties

        /// <summary>
        /// Collection of name mapping between the C# property name and the json name
        /// Due to the fact that the GetSerializableMembers keys off of the C# property
        /// name this dictionary allows the Json output to be in camel casing for example
        /// while the code remains intact while using real property names
        /// </summary>
        public abstract Dictionary<string, JsonField> ContractMapping
        {
            // Keys are C# member names, optionally dotted to reach into child objects, for example
            // "Contact.Address.City". Values give the JSON name and converter.
            get;
        }

        #endregion Public Methods and Properties

        #region Protected Methods

        /// <summary>
        /// Called each time for full determination of name mapping and may allow for
        /// dynamic selection of name mapping (if desired for implementation)
        /// </summary>
        protected virtual Dictionary<string, JsonField> LookupContractMapping(Type objectType)
        {
            // By default every type gets the same mapping. Override this to vary the mapping per
            // type.
            return ContractMapping;
        }

        /// <summary>
        /// Provide implementations here to create seriailization converters needed
        /// by the supported types that are specified within the ContractMapping
        /// </summary>
        protected virtual JsonConverter LookupConverter(Type converterType)
        {
            // Returning null leaves the property with no converter, so Json.NET falls back to its
            // default handling.
            return null;
        }

        protected override List<MemberInfo> GetSerializableMembers(Type objectType)
        {
            // Both lookups are per-call state. Without clearing them, queues left over from an
            // earlier type would be consumed by this one.
            m_nestObjProviderLookup.Clear();
            m_nestDotNetObjProviderLookup.Clear();

            var contractMap = LookupContractMapping(objectType);
            // Only members whose plain name is a mapping key are kept. Dotted keys match no member
            // here and are added in the loop below.
            List<MemberInfo> members = GetAllSerializableMembers(objectType).Where(member => contractMap.ContainsKey(member.Name)).ToList();

            foreach (var mapping in contractMap)
            {
                var nestedObj = string.Empty;
                var nestedField = string.Empty;
                MemberInfo nestedMemberInfo = null;
                if (DetermineNestedObjectAndField(mapping.Key, ref nestedObj, ref nestedField))
                {
                    NestedDotNetObjectValueProvider nestedObjProvider = null;
                    PropertyInfo nestedFieldInfo = null;
                    BuildDotNetNestedObjectProviderAndInfo(nestedObj, nestedField, objectType, ref nestedObjProvider, ref nestedFieldInfo);

                    if (!m_nestDotNetObjProviderLookup.ContainsKey(nestedFieldInfo))
                    {
                        m_nestDotNetObjProviderLookup.Add(nestedFieldInfo, new Queue<Tuple<NestedDotNetObjectValueProvider, JsonField>>());
                    }

                    m_nestDotNetObjProviderLookup[nestedFieldInfo].Enqueue(Tuple.Create(nestedObjProvider, mapping.Value));
                    if (mapping.Value.HasAlternate)
                        m_nestDotNetObjProviderLookup[nestedFieldInfo].Enqueue(Tuple.Create(nestedObjProvider, mapping.Value));
                    // A member can be added more than once. Each added entry produces one
                    // CreateProperty call, which dequeues one mapping.
                    members.Add(nestedFieldInfo);
                    nestedMemberInfo = nestedFieldInfo;
                }

                if (mapping.Value.HasAlternate)
                {
                    if (nestedMemberInfo == null)
                    {
                        // First() throws if the key names no serializable member. For non-nested
                        // keys, this only happens when an alternate name is used.
                        nestedMemberInfo = GetAllSerializableMembers(objectType).Where(member => string.Compare(member.Name, mapping.Key) == 0).First();
                    }
                    // The member is listed a second time so CreateProperty runs again and emits
                    // the alternate name. Alternate() toggles the field between the two calls.
                    members.Add(nestedMemberInfo);
                }
            }
            return members;
        }

        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            JsonProperty property = CreateInitialProperty(member, memberSerialization);
            JsonField field = null;
            NestedDotNetObjectValueProvider nestedObjValueProvider = null;

            //take care of nested object field if there is one
            if (m_nestDotNetObjProviderLookup.ContainsKey(member))
            {
                // The queue order matches the order the member was added in
                // GetSerializableMembers, so each repeated call gets the next mapping for that
                // property.
                nestedObjValueProvider = m_nestDotNetObjProviderLookup[member].Peek().Item1;
                property.ValueProvider = nestedObjValueProvider;

                field = m_nestDotNetObjProviderLookup[member].Peek().Item2;
                property.PropertyName = field.Name;
                m_nestDotNetObjProviderLookup[member].Dequeue();
            }

            //deal with all other types of mappings, here want to make sure we honor mapping mapping field vs whole object
            if (field != null || LookupContractMapping(member.DeclaringType).TryGetValue(property.PropertyName, out field))
            {
                property.PropertyName = field.Name;

                NestedJsonField nestedField = field as NestedJsonField;
                if (nestedField != null)
                {
                    SetupPropertyForNestedObject(property, field, member, memberSerialization, nestedObjValueProvider);
                }
                else if (field.ConverterType != null)
                {
                    property.Converter = LookupConverter(field.ConverterType);
                }
            }

            if (field != null)
            {
                // This flips names so the next CreateProperty for the same field uses the other
                // name. With two calls per alternate field, the field ends back on its primary
                // name.
                field.Alternate();
            }
            return property;
        }

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// Exposes the base member list so the filtered override is not reentered.
        /// </summary>
        protected List<MemberInfo> GetAllSerializableMembers(Type objectType)
        {
            return base.GetSerializableMembers(objectType);
        }

        protected JsonProperty CreateInitialProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            return base.CreateProperty(member, memberSerialization);
        }

        /// <summary>
        /// Splits at the first dot only. For "A.B.C" this gives nestedObj "A" and field "B.C".
        /// Returns false and leaves both refs untouched when there is no dot.
        /// </summary>
        protected bool DetermineNestedObjectAndField(string fullName, ref string nestedObj, ref string field)
        {
            var nestedObjIdx = fullName.IndexOf('.');
            if (-1 != nestedObjIdx)
            {
                nestedObj = fullName.Substring(0, nestedObjIdx);
                field = fullName.Substring(nestedObjIdx + 1);
            }
            return (-1 != nestedObjIdx);
        }

        /// <summary>
        /// Builds a provider chain that walks from the top property down through each dotted
        /// segment. fieldInfo ends as the last segment's property. Every segment must be a public
        /// property, or First() throws or the cast yields null.
        /// </summary>
        protected void BuildDotNetNestedObjectProviderAndInfo(string nestedObj, string fields, Type mainObjectType,
                                                              ref NestedDotNetObjectValueProvider provider, ref PropertyInfo fieldInfo)
        {
            // The head provider reads the top-level property. Each segment adds one link below it.
            PropertyInfo parentObject = GetAllSerializableMembers(mainObjectType).Where(member => string.Compare(member.Name, nestedObj) == 0).First() as PropertyInfo;

            provider = new NestedDotNetObjectValueProvider(parentObject);
            NestedDotNetObjectValueProvider parentProvider = provider;
            PropertyInfo parentInfo = parentObject;

            foreach (var field in fields.Split('.'))
            {
                fieldInfo = GetAllSerializableMembers(parentInfo.PropertyType).Where(member => string.Compare(member.Name, field) == 0).First() as PropertyInfo;
                parentProvider.NestedProvider = new NestedDotNetObjectValueProvider(fieldInfo);
                parentProvider = parentProvider.NestedProvider;
                parentInfo = fieldInfo;
            }
        }

        /// <summary>
        /// The first property mapped to a given JSON object name becomes the visible owner, and
        /// later ones are ignored and attached to it. Ownership therefore depends on the order
        /// CreateProperty is called.
        /// </summary>
        protected void SetupPropertyForNestedObject(JsonProperty property, JsonField field, MemberInfo member, MemberSerialization memberSerialization, NestedDotNetObjectValueProvider nestDotNetObjProvider)
        {
            var nestedObj = string.Empty;
            var nestedField = string.Empty;
            DefaultContractResolver resolver = null;

            var objectWithNestedField = field as NestedObjectWithNestedJsonField;
            if (objectWithNestedField == null)
            {
                // The JSON name is "object.path". The part before the dot groups properties, and
                // the rest is the JSONPath inside that object.
                DetermineNestedObjectAndField(field.Name, ref nestedObj, ref nestedField);
            }
            else
            {
                // The whole member maps to the named JSON object, so the path stays empty. That
                // makes the value provider serialize the member with the supplied resolver.
                nestedObj = field.Name;
                resolver = objectWithNestedField.Resolver;
            }

            //setup the object to absorb
            var objValProv = new NestedObjectValueProvider(member, nestedField);
            objValProv.ValueConverter = LookupConverter(field.ConverterType);
            if (nestDotNetObjProvider != null)
                objValProv.UnderlyingValueProvider = nestDotNetObjProvider;

            objValProv.Resolver = resolver;
            property.ValueProvider = objValProv;
            property.Converter = new NestedObjectConverter();

            if (m_nestObjProviderLookup.ContainsKey(nestedObj))
            {
                m_nestObjProviderLookup[nestedObj].NestedObjectProperties.Add(property);

                //if this is a nested object then don't serialize it's properties
                property.Ignored = true;
            }
            else
            {
                //Setup the nested object to be parent the rest of the properties
                property.PropertyName = nestedObj;
                // The owner's own value must also be produced inside the merged object, so an
                // ignored copy with its own provider is added to its own list.
                m_nestObjProviderLookup.Add(property.PropertyName, objValProv);

                //setup a similar property but flag to be ignored for internal marshalling
                var linkedProp = CreateInitialProperty(member, memberSerialization);
                var objValProvCopy = new NestedObjectValueProvider(member, nestedField);
                objValProvCopy.ValueConverter = LookupConverter(field.ConverterType);
                if (nestDotNetObjProvider != null)
                    objValProvCopy.UnderlyingValueProvider = nestDotNetObjProvider;

                objValProvCopy.Resolver = resolver;
                linkedProp.ValueProvider = objValProvCopy;
                linkedProp.Converter = new NestedObjectConverter();
                linkedProp.Ignored = true;

                m_nestObjProviderLookup[nestedObj].NestedObjectProperties.Add(linkedProp);
            }
        }

        #endregion Private Methods
    }
}
