/*
 * Converts AcaDoc objects to and from JSON, and after typed deserialization overlays per-property
 * original and current values and status flags from the same JSON. Deserialize first sets static
 * options on AcaDocSerializer, then deserializes with that converter, then calls
 * deserializeStatus. deserializeStatus parses the text again as dynamic JSON and matches company
 * and employee data to the typed objects by EntityId and PropertyName. updateStatusProperties
 * copies each matched property's values, coerced to the entity's CLR property type, and sets
 * AcdStatus.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using VelriNix.Prototypes;

namespace VelriNix
{
    public class AcaDoc
    {
        public decimal AufVersion { get; set; }
        public int Year { get; set; }
        public Company Company { get; set; }
        public int SpreadSheetVersionYear { get; set; }

        public static AcaDoc Create(decimal aufVersion, int year, Company company)
        {
            return new AcaDoc { AufVersion = aufVersion, Year = year, Company = company };
        }

        /// <summary>
        /// The contract resolver decides which members are left out of the JSON.
        /// </summary>
        public static string Serialize(AcaDoc acaDoc)
        {
            JsonSerializerSettings settings = new JsonSerializerSettings() { ContractResolver = new IgnorableSerializerContractResolver() };
            return JsonConvert.SerializeObject(acaDoc, settings);
        }

        public static AcaDoc Deserialize(string acaDocJson)
        {
            return Deserialize(acaDocJson, null, -1);
        }

        /// <summary>
        /// MonikerFormName and RunAsYear are static, so values set here stay in force for later
        /// calls. The one-argument overload passes null and -1, which leaves any earlier settings
        /// unchanged.
        /// </summary>
        public static AcaDoc Deserialize(string acaDocJson, string monikerFormName, int year)
        {
            JsonSerializerSettings settings = new JsonSerializerSettings();

            if (monikerFormName != null)
                AcaDocSerializer.MonikerFormName = monikerFormName;
            if (year != -1)
                AcaDocSerializer.RunAsYear = year;

            settings.Converters.Add(new AcaDocSerializer());
            AcaDoc acaDoc = JsonConvert.DeserializeObject<AcaDoc>(acaDocJson, settings);

            // Needs the typed Company and Employees already built, because the status pass only
            // updates objects that exist and never creates them.
            deserializeStatus(acaDoc, acaDocJson);

            List<Employee> updatedEmployees = (from e in acaDoc.Company.Employees where e.AcdStatus != AcdStatus.None select e).ToList();
            return acaDoc;
        }

        private static void deserializeStatus(AcaDoc doc, string acaDocJson)
        {
            Company company = doc.Company;
            try
            {
                // Log the first 200 characters of acaDocJson for debugging
                try
                {
                    // Math.Min keeps Substring in range for short input, so a 50-character string
                    // logs all 50 characters. A null string logs the text null.
                    Logger.LogForce($"First 200 chars of acaDocJson: \"{acaDocJson?.Substring(0, Math.Min(acaDocJson.Length, 200)) ?? "null"}\"");
                }
                catch (Exception logEx)
                {
                    Logger.LogForce($"Failed to log first 200 chars of acaDocJson: {logEx}");
                }
                // Log the Newtonsoft.Json assembly version being used
                try
                {
                    // Version logging has its own catch, so a failed assembly lookup does not stop
                    // the status pass.
                    var asm = System.Reflection.Assembly.LoadFrom("Newtonsoft.Json.dll");
                    Logger.LogForce($"Newtonsoft location: {asm.Location}");
                    Logger.LogForce($"Newtonsoft version: {System.Diagnostics.FileVersionInfo.GetVersionInfo(asm.Location).FileVersion}");
                }
                catch (Exception eVer)
                {
                    Logger.LogForce($"Failed to get Newtonsoft version: {eVer}");
                }
                dynamic acaDoc = JsonConvert.DeserializeObject(acaDocJson);
                dynamic updateDoc = acaDoc.Company;
                // Returning here also skips every employee, even when the JSON includes employee
                // properties.
                if (updateDoc.Properties == null) // ok if no company properties are in updated AcaDoc
                    return;
                // update AcaDoc's Company from updated AcaDoc's Company
                updateStatusProperties(company, updateDoc);
                ObservableCollection<Employee> employees = company.Employees;
                List<dynamic> updatedEmployees = ((JArray)updateDoc.Employees).ToList<dynamic>();
                // update AcaDoc's employees from updated AcaDoc's employees
                foreach (var updatedEmployee in updatedEmployees)
                {
                    // Single throws when no employee, or more than one, has the EntityId. The
                    // outer catch logs that error and rethrows it.
                    Employee employee = (from e in employees where e.EntityId == updatedEmployee.EntityId.ToString() select e).Single();
                    updateStatusProperties(employee, updatedEmployee);
                }
            }
            catch (Exception e)
            {
                Logger.LogForce($"deserializeStatus failed: {e}");
                // Rethrowing with a bare throw keeps the original stack trace for the caller of
                // Deserialize.
                throw;
            }
        }

        // update entity's property values from statusEntity's properties
        private static void updateStatusProperties(Entity entity, dynamic statusEntity)
        {
            // Each status entity must contain a Properties array, or the JArray cast fails.
            List<dynamic> statusProperties = ((JArray)statusEntity.Properties).ToList<dynamic>();
            foreach (var statusProperty in statusProperties)
            {
                // Single requires exactly one entity property with the JSON PropertyName. A
                // missing or duplicate name throws.
                var entityProperty = (from p in entity.Properties where p.PropertyName == statusProperty.PropertyName.ToString() select p).Single();
                // The entity type's CLR property with the same name supplies the target type for
                // coercion. When the type has no such property, both values are left as they were.
                PropertyInfo fi = entity.GetType().GetProperty(entityProperty.PropertyName);
                if (fi != null)
                {
                    entityProperty.OriginalValue = ValueCoercion.Coerce(statusProperty.OriginalValue, fi.PropertyType);
                    entityProperty.CurrentValue = ValueCoercion.Coerce(statusProperty.CurrentValue, fi.PropertyType);
                }
            }
            // If the JSON AcdStatus is missing or cannot convert to the enum, the status is set to
            // None rather than aborting the load.
            try
            {
                entity.AcdStatus = statusEntity.AcdStatus;
            }
            catch (Exception)
            { entity.AcdStatus = AcdStatus.None; }
        }
    }
}
