/*
 * Turns a JSON document into an AcaDoc whose Company subtree is built from form- and year-specific
 * Entity types. ReadJson reads Year, then hands the Company object to the recursive deserialize,
 * which walks each property. Nested objects and known arrays recurse, with their types resolved
 * through getYearlyType or getCollectionType, a Properties array becomes the entity's property
 * list, and scalars go straight to Entity.Set. Type resolution reads the static MonikerFormName
 * and RunAsYear, so both must be set before deserializing, and every instance of the converter
 * shares them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace VelriNix
{
    using Prototypes;

    public class AcaDocSerializer : JsonConverter
    {
        /// <summary>
        /// Holds the specifier for the form to deserialize.
        /// </summary>
        public static string MonikerFormName { get; set; }

        /// <summary>
        /// Holds the tax year with which to build a Deserialized element.
        /// </summary>
        public static int RunAsYear { get; set; }

        /// <summary>
        /// Only AcaDoc is handled; any other objectType throws NotImplementedException, even though
        /// CanConvert accepts every type.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (objectType != typeof(AcaDoc))
                throw new NotImplementedException();

            var acaDoc = new AcaDoc();
            var jObject = JObject.Load(reader);

            var properties = jObject.Properties();
            // A missing Year leaves default(int), which is 0, rather than throwing, whereas the
            // Company lookup below uses Single and throws if Company is absent, repeated, or not a
            // JSON object.
            acaDoc.Year = getProperty<int>(properties, "Year");
            Logger.Log("Deserializing entity with year {0}...", RunAsYear);
            acaDoc.Company = (Company)deserialize(getProperty(properties, "Company"), getYearlyType("Company"));

            return acaDoc;
        }

        /// <summary>
        /// Returns a jObject with a particular property name.
        /// </summary>
        private JObject getProperty(IEnumerable<JProperty> properties, string propertyName) =>
            (JObject)properties.Single(p => p.Name == propertyName).Value;

        /// <summary>
        /// Returns the property T with propertyName from properties
        /// </summary>
        private T getProperty<T>(IEnumerable<JProperty> properties, string propertyName)
        {
            // SingleOrDefault yields null for an absent name, so the caller gets default(T); two
            // properties with the same name throw InvalidOperationException.
            var prop = properties.SingleOrDefault(p => p.Name == propertyName);
            return prop == null ? default(T) : prop.ToObject<T>();
        }

        /// <summary>
        /// Recursive routine for deserializing the JSON objects from our file into AcaDoc instances.
        /// </summary>
        private object deserialize(JObject obj, Type type)
        {
            // The resolved type needs a public parameterless constructor and must derive from
            // Entity, or the cast throws.
            var instance = (Entity)Activator.CreateInstance(type); //< Create a prototype of our child object.
            foreach (var jProperty in obj.Properties())
            {
                var pType = jProperty.Value.Type;

                switch (pType)
                {
                    case JTokenType.Object:
                        // Empty objects such as {} are skipped, leaving the member as the
                        // constructor set it.
                        if (!jProperty.Value.HasValues)
                            continue;
                        Logger.Log("Getting object type for {0}...", jProperty.Name);
                        // EmployeeRegistry is read with a plain JsonConvert call instead of the
                        // yearly-type recursion.
                        if (type.Name == "Company" && jProperty.Name == "EmployeeRegistry")
                        {
                            ((Company)instance).EmployeeRegistry =
                                JsonConvert.DeserializeObject<EmployeeRegistry>(jProperty.Value.ToString());
                            continue;
                        }
                        var childType = getYearlyType(jProperty.Name);
                        // Objects whose name maps to no specialized type are dropped without any
                        // error.
                        if (childType == null)
                            continue;
                        instance.Set(jProperty.Name,
                                     deserialize((JObject)jProperty.Value,
                                                 childType));
                        break;
                    case JTokenType.Array:
                        if (!jProperty.Value.HasValues)
                            continue;
                        // Properties holds entity property records rather than child entities;
                        // CovIndTableRowNum entries are filtered out, and each remaining one gets
                        // IsCorrectable from the instance.
                        if (jProperty.Name == "Properties")
                        {
                            instance.Properties =
                                new ObservableCollection<Entity.EntityProperty>(
                                    JsonConvert.DeserializeObject<ObservableCollection<Entity.EntityProperty>>(jProperty.Value.ToString()).Where(p => !new List<string> { "CovIndTableRowNum" }.Contains(p.PropertyName)));
                            foreach (var p in instance.Properties)
                            {
                                p.IsCorrectable = instance.GetIsCorrectable(p.PropertyName);
                            }
                            continue;
                        }
                        foreach (var arrValue in jProperty.Value)
                        {
                            Logger.Log("Getting collection type for {0}...", jProperty.Name);
                            // Each element is added to the list the instance already exposes under
                            // the same name, so instance.Get must return an IList; for names
                            // unknown to getCollectionType, every element is skipped.
                            var cType = getCollectionType(jProperty.Name);
                            if (cType == null)
                                continue;
                            ((IList)instance.Get(jProperty.Name)).Add(deserialize((JObject)arrValue,
                                                                      cType));
                        }
                        break;
                    // JSON null leaves the member at its constructed value.
                    case JTokenType.Null:
                        continue;
                    default:
                        // Scalars reach Set as the raw JToken, not converted to a CLR type here.
                        instance.Set(jProperty.Name,
                                     jProperty.Value);
                        break;
                }
            }
            return instance;
        }

        /// <summary>
        /// Maps a plural array name to its element type, e.g. CoveredIndividuals resolves
        /// CoveredIndividual for the current form and year; any other name returns null.
        /// </summary>
        private Type getCollectionType(string tagName)
        {
            switch (tagName)
            {
                case "Employees":
                    return getYearlyType("Employee");
                case "CoveredIndividuals":
                    return getYearlyType("CoveredIndividual");
                case "AleMembers":
                    return getYearlyType("AleMember");
                case "StateAleMemberInfos":
                    return getYearlyType("StateAleMemberInfo");
                default:
                    return null;
            }
        }

        /// <summary>
        /// For example, 1095C becomes Ten95C.
        /// </summary>
        private string getFormTypeNamespace(string monikerFormName) => monikerFormName.Replace("10", "Ten");
        
        private Type getYearlyType(string typeName)
            => TypeSupport.FindSpecializedType(typeName, MonikerFormName, RunAsYear);

        public override bool CanConvert(Type objectType)
        {
            return true;
        }

        /// <summary>
        /// Only reading is supported, so serializing through this converter throws.
        /// </summary>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }
    }
}
