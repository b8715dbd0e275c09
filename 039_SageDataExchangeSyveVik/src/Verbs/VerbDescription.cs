/*
 * Holds verb metadata deserialized from JSON resources embedded in the assembly, and turns its
 * property list into an ObjectSchema. VerbDescriptions loads every matching resource once into a
 * static list shared by all callers. Each VerbProperty maps a JSON field name to a reflection path
 * in Value and to a type name used for the schema.
 */
using Newtonsoft.Json;
using Sage.Data.Exchange.Model;
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Sage.Data.Exchange.SyveVik.Verbs
{
    public class VerbDescription
    {
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("description")]
        public string Description { get; set; }
        [JsonProperty("verb")]
        public string Verb { get; set; }
        [JsonProperty("hidden")]
        public bool Hidden { get; set; }
        [JsonProperty("schema")]
        public List<VerbProperty> Properties { get; set; }

        /// <summary>
        /// Builds one PropertySchema per property, in list order, into an array sized from
        /// Properties.Count.
        /// </summary>
        public ObjectSchema GetObjectSchema()
        {
            ObjectSchema schema = new ObjectSchema();
            schema.Name = Name;
            schema.Properties = new PropertySchema[this.Properties.Count];
            int i = 0;
            foreach (VerbProperty property in this.Properties)
            {
                schema.Properties[i++] = property.GetPropertySchema();
            }
            return schema;
        }
        private static List<VerbDescription> schemaDescriptionList { get; set; }

        public static List<VerbDescription> VerbDescriptions
        {
            get
            {
                // Loaded on first access only; later reads return the same list. The resource name
                // prefix decides which embedded files count as verb descriptions.
                if (schemaDescriptionList == null)
                {
                    schemaDescriptionList = new List<VerbDescription>();
                    Assembly assembly = Assembly.GetExecutingAssembly();
                    foreach (string resourceName in assembly.GetManifestResourceNames().Where(r => r.StartsWith("Sage.Data.Exchange.SyveVik.Verb_Descriptions")))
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
        private static VerbDescription Load(Stream stream)
        {
            using (StreamReader sr = new StreamReader(stream))
            using (JsonReader reader = new JsonTextReader(sr))
            {
                JsonSerializer serializer = new JsonSerializer();
                // Read advances to the first token before deserializing; an empty resource yields
                // null, which is still added to the list.
                if (reader.Read())
                {
                    return serializer.Deserialize<VerbDescription>(reader);
                }
                return default(VerbDescription);
            }
        }
    }

    public class VerbProperty
    {
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("required")]
        public bool Required { get; set; }
        [JsonProperty("type")]
        public string TypeName { get; set; }
        [JsonProperty("value")]
        public string Value { get; set; }
        [JsonProperty("isUniqueId")]
        public Boolean IsUniqueId { get; set; }
        [JsonProperty("notAssignable")]
        public Boolean IsNotAssignable { get; set; }

        public PropertySchema GetPropertySchema()
        {
            // Type.GetType needs a name it can resolve, such as System.String or an
            // assembly-qualified name, and returns null otherwise; the schema uses Camel name
            // normalization.
            return new PropertySchema(Name, Type.GetType(TypeName), NameNormalization.Camel);
        }
    }
}
