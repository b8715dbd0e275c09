// Stands in for the usage-data client's system environment field provider (Sage.PEP.Environment.dll, not in the
// repository), which 085's PEPDynamicEnvFields loads by file name once its strong name verifies: it gives this
// machine's environment as the EnvironmentField elements (Name, Value) that PEPData uploads as
// SystemEnvironmentFields and 047's GenericPEPSysEnvFields lists. The fields are read when asked, so no query
// waits and the timeout is not needed.
using System;
using System.Globalization;
using System.Security;
using System.Text;
using Sage.PEP.Environment.Interface;

namespace Sage.PEP.Environment
{
    public class PEPEnvironmentFields : IPEPEnvironmentFields
    {
        public string GetEnvironmentFields(string applicationID, int timeout)
        {
            StringBuilder fields = new StringBuilder();
            Add(fields, "OperatingSystem", System.Environment.OSVersion.VersionString);
            Add(fields, "OperatingSystem64Bit", System.Environment.Is64BitOperatingSystem.ToString());
            Add(fields, "ProcessorCount", System.Environment.ProcessorCount.ToString(CultureInfo.InvariantCulture));
            Add(fields, "RuntimeVersion", System.Environment.Version.ToString());
            Add(fields, "Culture", CultureInfo.CurrentCulture.Name);
            return fields.ToString();
        }

        private static void Add(StringBuilder fields, string name, string value)
        {
            fields.Append("<EnvironmentField><Name>").Append(name).Append("</Name><Value>")
                .Append(SecurityElement.Escape(value)).Append("</Value></EnvironmentField>");
        }
    }
}
