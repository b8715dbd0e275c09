/*
 * Holds schema descriptions read from JSON resources embedded in this assembly and converts them
 * into ObjectSchema objects. SchemaDescriptions loads every matching resource once and caches the
 * list. Each SchemaDescription turns its PropertyDescription entries into PropertySchema objects
 * in list order, and it marks the key and delta properties by name.
 */
using Newtonsoft.Json;
using Sage.Data.Exchange.Model;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Sage.Data.Exchange.SyveVik.Queries
{
    public class SchemaDescription
    {
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("keyProperty")]
        public string KeyProperty { get; set; }
        [JsonProperty("deltaProperty")]
        public string DeltaProperty { get; set; }
        [JsonProperty("properties")]
        public List<PropertyDescription> Properties { get; set; }

        /// <summary>
        /// KeyProperty and DeltaProperty, when set, must equal the Name of an entry in Properties,
        /// because the entry found is used without a null check. Properties itself must not be
        /// null.
        /// </summary>
        public ObjectSchema GetObjectSchema()
        {
            ObjectSchema result = new ObjectSchema();

            result.Name = Name;

            if (!string.IsNullOrEmpty(KeyProperty))
            {
                result.Key = Properties.Find(p => p.Name == KeyProperty).GetPropertySchema();
            }

            if (!string.IsNullOrEmpty(DeltaProperty))
            {
                result.DeltaKey = Properties.Find(p => p.Name == DeltaProperty).GetPropertySchema();
            }

            // The array is filled in list order, so schema column i describes the i-th
            // PropertyDescription.
            result.Properties = new PropertySchema[Properties.Count];
            int index = 0;
            foreach (PropertyDescription pd in Properties)
            {
                result.Properties[index++] = pd.GetPropertySchema();
            }

            return result;
        }

        #region Description Extensions

        private static List<SchemaDescription> schemaDescriptionList { get; set; }
        /// <summary>
        /// The list is built on first access and kept in a static field, so later calls return the
        /// same list without rereading resources.
        /// </summary>
        public static List<SchemaDescription> SchemaDescriptions
        {
            get
            {
                if (schemaDescriptionList == null)
                {
                    schemaDescriptionList = new List<SchemaDescription>();

                    Assembly assembly = Assembly.GetExecutingAssembly();
                    // Only manifest resources whose names begin with the Schema_Descriptions
                    // prefix are read.
                    foreach (string resourceName in assembly.GetManifestResourceNames().Where(r => r.StartsWith("Sage.Data.Exchange.SyveVik.Schema_Descriptions")))
                    {
                        using (Stream stream = assembly.GetManifestResourceStream(resourceName))
                        {
                            schemaDescriptionList.Add(Load(stream));
                        }
                    }
                }

                return schemaDescriptionList;
            }
        }

        private static SchemaDescription Load(Stream stream)
        {
            using (StreamReader sr = new StreamReader(stream))
            using (JsonTextReader reader = new JsonTextReader(sr))
            {
                JsonSerializer serializer = new JsonSerializer();
                // Read moves to the first token. A resource with no tokens returns null, and that
                // null is still added to the list.
                if (reader.Read())
                {
                    return serializer.Deserialize<SchemaDescription>(reader);
                }
            }
            return null;
        }

        #endregion
    }

    public class PropertyDescription
    {
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("type")]
        public string TypeName { get; set; }
        [JsonProperty("references")]
        public string References { get; set; }
        /// <summary>
        /// A property path read through ReflectionHelper. EntityReader turns a comma-separated pair
        /// into a JSON value holding a tax id and an amount.
        /// </summary>
        [JsonProperty("value")]
        public string Value { get; set; }
        [JsonProperty("isSensitive")]
        public bool IsSensitive { get; set; }

        public PropertySchema GetPropertySchema()
        {
            // Type.GetType returns null when TypeName cannot be resolved, and it needs an
            // assembly-qualified name for types outside the core library and this assembly.
            PropertySchema result = new PropertySchema(Name, System.Type.GetType(TypeName), NameNormalization.Camel);
            result.References = References;
            if (IsSensitive)
            {
                result.SecurityCategory = SecurityCategory.Sensitive;
            }
            return result;
        }
    }
}
