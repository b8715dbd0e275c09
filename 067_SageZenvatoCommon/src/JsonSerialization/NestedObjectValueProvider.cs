using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace Sage.Zenvato.Common.JsonSerialization
{
    /// <summary>
    /// Provides a mechanism for nested json to be paired into a .net object
    /// </summary>
    public class NestedObjectValueProvider : IValueProvider
    {
        #region Member Variables
        public const char NEST_SEPARATOR = '.';
        protected List<JsonProperty> m_linkedProps;
        #endregion Member Variables

        #region Public Methods and Properties
        /// <summary>
        /// An empty path means the whole member maps to the JSON object. Otherwise the path is a
        /// JSONPath inside that object.
        /// </summary>
        public NestedObjectValueProvider(MemberInfo member, string path)
        {
            UnderlyingMember = member;
            Path = path;
            UnderlyingValueProvider = new ReflectionValueProvider(member);
        }

        public string Path { get; protected set; }

        public List<JsonProperty> NestedObjectProperties 
        {
            get
            {
                if (m_linkedProps == null)
                {
                    m_linkedProps = new List<JsonProperty>();
                }
                return m_linkedProps;
            }
        }

        public DefaultContractResolver Resolver { get; set; }

        public IValueProvider UnderlyingValueProvider { get; set; }

        public JsonConverter ValueConverter { get; set; }

        #endregion Public Methods and Properties

        #region Protected Methods and Properties

        //backpointer to the mapped reflection object.  Needed for backtracking when split over
        //multiple .net object
        protected MemberInfo UnderlyingMember { get; set; }

        #endregion Protected Methods and Properties

        #region IValueProvider
        public void SetValue(object target, object value)
        {
            // No linked properties means this is a plain provider for one member or one path.
            if (NestedObjectProperties.Count == 0)
            {
                //nothing to absorb, not supported
                UnderlyingValueProvider.SetValue(target, value);
            }
            else
            {
                //when auto mapping fails this is where we can see the issue and correct and specifying the proper mapping
                //this will happen if your provided json is highly incorrect (for exmaple you mispelled a name or there is no mapping)
                if (value != null)
                {
                    var valueAsString = value.ToString();
                    if (!string.IsNullOrEmpty(valueAsString))
                    {
                        for (var nPropIdx = 0; nPropIdx < NestedObjectProperties.Count; ++nPropIdx)
                        {
                            var nestedObjProp = NestedObjectProperties[nPropIdx];

                            var objValProvider = nestedObjProp.ValueProvider as NestedObjectValueProvider;
                            if (string.IsNullOrEmpty(objValProvider.Path))
                            {
                                var propInfo = objValProvider.UnderlyingMember as PropertyInfo;
                                object initObj = null;
                                // Existing class instances are populated in place, which keeps
                                // their other values. Value types and nulls are replaced.
                                if (propInfo.PropertyType.IsClass)
                                {
                                    initObj = propInfo.GetValue(target);
                                }

                                if (initObj != null)
                                {
                                    //update the object
                                    JsonConvert.PopulateObject(valueAsString, initObj, new JsonSerializerSettings { ContractResolver = objValProvider.Resolver });
                                }
                                else
                                {
                                    //we need to replace the object since we weren't able to find an instantiated object to port into
                                    var obj = JsonConvert.DeserializeObject(valueAsString, propInfo.PropertyType, new JsonSerializerSettings { ContractResolver = objValProvider.Resolver });
                                    objValProvider.SetValue(target, obj);
                                }
                            }
                            else
                            {
                                SetJsonForNestedField(target, nestedObjProp, valueAsString);
                            }
                        }
                    }
                }
            }
        }

        public object GetValue(object target)
        {
            object value = null;
            if (NestedObjectProperties.Count == 0)
            {
                //nothing to absorb, not supported
                value = UnderlyingValueProvider.GetValue(target);
            }
            else
            {
                //we only need to grab the nested object for serialization (no deserialization needed)
                //so we need to get the json representation of the nested object for output to the 
                //json representation (the underlying value provider)
                var jsonObjs = new JArray();
                // Each linked property contributes a fragment, and all fragments merge into one
                // object. For example, {"a":{"x":1}} and {"a":{"y":2}} merge to
                // {"a":{"x":1,"y":2}}.
                for (var nPropIdx = 0; nPropIdx < NestedObjectProperties.Count; ++nPropIdx)
                {
                    string json = null;
                    var nestedObjProp = NestedObjectProperties[nPropIdx];

                    var objValProvider = nestedObjProp.ValueProvider as NestedObjectValueProvider;
                    if (string.IsNullOrEmpty(objValProvider.Path))
                    {
                        var initObj = objValProvider.GetValue(target);
                        if (initObj != null)
                        {
                            //need to distiguish between a standard object and a JSON formatted string
                            var propInfo = objValProvider.UnderlyingMember as PropertyInfo;
                            json = JsonConvert.SerializeObject(initObj, propInfo.PropertyType, new JsonSerializerSettings { ContractResolver = objValProvider.Resolver });
                        }
                    }
                    else
                    {
                        json = GetJsonForNestedField(target, nestedObjProp);
                    }

                    if (!string.IsNullOrEmpty(json))
                    {
                        jsonObjs.Add(JObject.Parse(json));
                    }
                }

                if (jsonObjs.Count > 0)
                {
                    var mainObj = jsonObjs[0] as JObject;
                    for (var objIdx = 1; objIdx < jsonObjs.Count; ++objIdx)
                    {
                        mainObj.Merge(jsonObjs[objIdx]);
                    }

                    // Returns null when nothing was produced, so the converter gets null.
                    value = mainObj.ToString();
                }
            }
            return value;
        }
        #endregion IValueProvider

        #region Private Methods

        protected void SetJsonForNestedField(object target, JsonProperty property, string json)
        {
            // The path must be valid JSONPath for SelectToken. A missing token leaves the member
            // unchanged.
            var valueJToken = JObject.Parse(json).SelectToken((property.ValueProvider as NestedObjectValueProvider).Path);
            if (valueJToken != null)
            {
                //determine the type to set and the value
                object val = valueJToken.ToString();

                //attempt the use configured converter first
                var converter = (property.ValueProvider as NestedObjectValueProvider).ValueConverter;
                if (converter != null && val != null && converter.CanConvert(val.GetType()) && converter.CanRead)
                {
                    //if an actual converter then see if there is a special conversion in use
                    //try to make sure user's knew what they were doing
                    val = converter.ReadJson(null, null, val, null);
                }
                else if (property.PropertyType != typeof(string))
                {
                    //by default attempt to convert things if needed
                    var targetType = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                    val = targetType.IsEnum
                        ? Enum.Parse(targetType, valueJToken.ToString())
                        : Convert.ChangeType(valueJToken.ToString(), targetType);
                }
                property.ValueProvider.SetValue(target, val);
            }
        }

        protected string GetJsonForNestedField(object target, JsonProperty property)
        {
            var objJson = new System.Text.StringBuilder();
            var jsonWriter = new JsonTextWriter(new System.IO.StringWriter(objJson));

            //writing something like { "Addresses": [ { "Contact": { "CustomFields": 
            var nestSegments = (property.ValueProvider as NestedObjectValueProvider).Path.Split(NEST_SEPARATOR);
            // Path "A.B" writes {"A":{"B":value}}: one start object per segment, closed the same
            // number of times.
            var nestSegLen = nestSegments.Length;
            foreach (var nestSegment in nestSegments)
            {
                jsonWriter.WriteStartObject();
                jsonWriter.WritePropertyName(nestSegment);
            }

            //now write the actual value depending on the converter rules
            var val = property.ValueProvider.GetValue(target);
            var converter = (property.ValueProvider as NestedObjectValueProvider).ValueConverter;
            if (converter != null && val != null && converter.CanConvert(val.GetType()) && converter.CanWrite)
            {
                converter.WriteJson(jsonWriter, val, null);
            }
            else
            {
                jsonWriter.WriteValue(val);
            }

            //now close the object out
            for (var objCloseIdx = 0; objCloseIdx < nestSegLen; ++objCloseIdx)
            {
                jsonWriter.WriteEndObject();
            }

            //while need to perform a parse and then serialize for SetValue() the object representation
            //should be consistent (no words as numbers, or weirdly formatted values)
            return objJson.ToString();
        }

        #endregion Private Methods
    }
}
