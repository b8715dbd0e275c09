/*
 * Reads values from the application's appSettings section and traces each value read. A missing,
 * blank or unparseable value falls back to the caller's default. The two public flags are static
 * auto-property initializers, so each is read once when the class is first used, and later changes
 * to the config file are not seen.
 */
using System.Configuration;
using System.Diagnostics;

namespace Sage.QUATATRA.Notifications.Client.WinForms
{
    internal static class ConfigHelper
    {
        private const string PENDO_ENABLED_SETTING = "quatatra:PendoEnabled";
        private const string IPM_TRACKING_ENABLED_SETTING = "quatatra:IPMTrackingEnabled";

        private static string ReadConfigValue(string key, string defaultValue)
        {
            string value = defaultValue;
            string configValue = System.Configuration.ConfigurationManager.AppSettings[key];
            if (!string.IsNullOrWhiteSpace(configValue))
            {
                value = configValue;
            }
            Trace.TraceInformation($"read {key} = '{value}'");
            return value;
        }

        private static int ReadIntConfigValue(string key, int defaultValue)
        {
            int value = defaultValue;
            string configValue = System.Configuration.ConfigurationManager.AppSettings[key];
            if (!string.IsNullOrWhiteSpace(configValue))
            {
                if (!int.TryParse(configValue, out value))
                {
                    value = defaultValue;
                }
            }
            Trace.TraceInformation($"read {key} = '{value}'");
            return value;
        }

        private static bool ReadBoolConfigValue(string key, bool defaultValue)
        {
            bool value = defaultValue;
            string configValue = System.Configuration.ConfigurationManager.AppSettings[key];
            if (!string.IsNullOrWhiteSpace(configValue))
            {
                // On failure TryParse sets the out value to false, so the next line puts the
                // default back. For example, "yes" fails to parse and yields true when the default
                // is true. Parsing accepts "true" or "false" in any letter case.
                if (!bool.TryParse(configValue, out value))
                {
                    value = defaultValue;
                }
            }
            Trace.TraceInformation($"read {key} = '{value}'");
            return value;
        }

        public static bool PendoEnabled { get; } = ReadBoolConfigValue(PENDO_ENABLED_SETTING, true);
        public static bool EnableIPMTracking { get; } = ReadBoolConfigValue(IPM_TRACKING_ENABLED_SETTING, true);
    }
}
