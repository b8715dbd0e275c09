/*
 * Reads typed settings from the application's appSettings section. Each public property delegates
 * to one of four GetValue overloads, which parse the raw string, check it against optional bounds
 * and return a default when the key is missing, blank, unparsable or out of range. Nothing is
 * cached, so every property read goes back to ConfigurationManager. Environment and EnvironmentUrl
 * first call GetConnectorConfigurationLevel, which reads and validates the ConnectorConfiguration
 * setting, and then use that level to choose which of five keys to read. Their resource-based
 * defaults are loaded once, when the class is first used.
 */
using System;
using Sage.Zenvato.Common;
using System.Configuration;
namespace Sage.Zenvato.Network.DataCollector.Helpers
{
	/// <summary>
	/// A utility class for obtaining custom configuration variables from the [Application].exe.config file. If any configuration values do 
	/// not exist in the app.config file, no error will occur when trying to read them from the app.config file.
	/// </summary>
	public static class ConfigHelper
	{
        /// <summary>
        /// Configuration level
        /// </summary>
        public enum ConnectorConfiguration : int
        {
            /// <summary>
            /// Production
            /// </summary>
            Production = 0,
            /// <summary>
            /// Development
            /// </summary>
            Development = 1,
             /// <summary>
            /// QA
            /// </summary>
            QA = 2,
            /// <summary>
            /// InternalSandbox
            /// </summary>
            InternalSandbox = 3,
            /// <summary>
            /// Sandbox
            /// </summary>
            Sandbox = 4
        }

        // Configuration Keys
        private const string Display_Member_NamesKey = "Display_Member_Names";
        private const string DoNotDisplay_Member_NamesKey = "DoNotDisplay_Member_Names";              
        private const string PDFIdleMinutesKey = "PDFIdleMinutes";
        /// <summary>
        /// An idle-minutes value outside 1..20 is replaced by 5 rather than clamped; for example a
        /// setting of "30" yields 5.
        /// </summary>
        private const int PDFIdleMinutesDefault = 5;
        private const int PDFIdleMinutesMin = 1;
        private const int PDFIdleMinutesMax = 20;
        private const string MinExtractedRowsKey = "MinExtractedRows";
        /// <summary>
        /// Same fallback rule: "500" is below 1999 and "25000" is above 19999, so both yield 9999.
        /// </summary>
        private const int MinExtractedRowsDefault = 9999;
        private const int MinExtractedRowsMin = 1999;
        private const int MinExtractedRowsMax = 19999;
        private const string PeriodRangeBeforeKey = "PeriodRangeBefore";
        private const string PeriodRangeAfterKey = "PeriodRangeAfter";
        private static readonly string MaxTotalAttachmentSizeMBKey = "MaxTotalAttachmentSizeMB";
        private const string SalesInvoiceFormTemplateKey = "SalesInvoiceFormTemplate";
        private const string CreditMemoFormTemplateKey = "CreditMemoFormTemplate";
        private const string ConnectorConfigurationKey = "ConnectorConfiguration";
        private const string EnvironmentProductionKey = "Environment.Production";
        private const string EnvironmentDevelopmentKey = "Environment.Development";
        private const string EnvironmentQAKey = "Environment.QA";
        private const string EnvironmentInternalSandboxKey = "Environment.InternalSandbox";
        private const string EnvironmentSandboxKey = "Environment.Sandbox";
        private const string EnvironmentUrlProductionKey = "EnvironmentURL.Production";
        private const string EnvironmentUrlDevelopmentKey = "EnvironmentURL.Development";
        private const string EnvironmentUrlQAKey = "EnvironmentURL.QA";
        private const string EnvironmentUrlInternalSandboxKey = "EnvironmentURL.InternalSandbox";
        private const string EnvironmentUrlSandboxKey = "EnvironmentURL.Sandbox";

        // Configuration defaults
        private static readonly decimal? MaxTotalAttachmentSizeMBDefault = 256.0M;
        /// <summary>
        /// Bounds are in megabytes and inclusive: "5" is below 10.24 and yields 256, while "10.24"
        /// itself is accepted.
        /// </summary>
        private static readonly decimal? MaxTotalAttachmentSizeMBMinimum = 10.24M;
        private static readonly decimal? MaxTotalAttachmentSizeMBMaximum = 1024.0M;
        /// <summary>
        /// Null defaults mean a missing or invalid period range reaches callers as null rather than
        /// as a number.
        /// </summary>
        private static readonly uint? PeriodRangeBeforeDefault = null;
        private static readonly uint? PeriodRangeAfterDefault = null;

        /// <summary>
        /// Stored as uint so the uint overload can validate the level; the range 0..4 covers the
        /// enum's five members.
        /// </summary>
        private static readonly uint ConnectorConfigurationDefault = (uint)ConnectorConfiguration.Production;
        private static readonly uint ConnectorConfigurationMinimum = (uint)ConnectorConfiguration.Production;
        private static readonly uint ConnectorConfigurationMaximum = (uint)ConnectorConfiguration.Sandbox;

        /// <summary>
        /// Read from the resource manager once, during static initialisation, and reused as the
        /// fallback whenever the level-specific key is missing or blank.
        /// </summary>
        private static readonly string EnvironmentDefault = ResourceManager.Instance.GetString("SageNetwork.Connector.Production.Environment");
        private static readonly string EnvironmentUrlDefault = ResourceManager.Instance.GetString("SageNetwork.Connector.Production.URL");

        /// <summary>
        /// Maximum limit of attachment size to be uploaded.
        /// </summary>
        public static decimal? MaxTotalAttachmentSizeMB
        {
            get
            {
                return GetValue(MaxTotalAttachmentSizeMBKey, MaxTotalAttachmentSizeMBDefault, MaxTotalAttachmentSizeMBMinimum, MaxTotalAttachmentSizeMBMaximum);

            }
        }

        /// <summary>
        /// The start date filter period.
        /// </summary>
        public static uint? PeriodRangeBefore
        {
            get
            {
                // A minimum of 0 excludes nothing for uint, so any non-negative whole number is
                // returned, and negative or fractional text gives the null default.
                return GetValue(PeriodRangeBeforeKey, PeriodRangeBeforeDefault, 0);
            }
        }

        /// <summary>
        /// The end date filter period.
        /// </summary>
        public static uint? PeriodRangeAfter
        {
            get
            {
                return GetValue(PeriodRangeAfterKey, PeriodRangeAfterDefault, 0);
            }
        }

        /// <summary>
        /// The path to the sales invoice form template.
        /// </summary>
        public static string SalesInvoiceTemplate
        {
            get
            {
                // A missing or whitespace-only template setting comes back as an empty string,
                // never null.
                return GetValue(SalesInvoiceFormTemplateKey, string.Empty);
            }
        }

        /// <summary>
        /// The path to the credit memo form template.
        /// </summary>
        public static string CreditMemoTemplate
        {
            get
            {
                return GetValue(CreditMemoFormTemplateKey, string.Empty);
            }
        }

        /// <summary>
        /// The amount of idle time (in minutes) that will trigger a sync error
        /// </summary>
        public static int PDFIdleMinutes
        {
            get
            {
                // Value cannot throw here because the default passed in is non-null, and GetValue
                // returns either the parsed number or that default.
                return GetValue(PDFIdleMinutesKey, PDFIdleMinutesDefault, PDFIdleMinutesMin, PDFIdleMinutesMax).Value;
            }
        }

        /// <summary>
        /// The minimum number of rows that can be extracted before adding date filters
        /// </summary>
        public static int MinExtractedRows
        {
            get
            {
                return GetValue(MinExtractedRowsKey, MinExtractedRowsDefault, MinExtractedRowsMin, MinExtractedRowsMax).Value;
            }
        }

        /// <summary>
        /// Environment info
        /// </summary>
        public static string Environment
        {
            get
            {
                // The level is read afresh on every access, so it decides which Environment.* key
                // is consulted; for example, level 2 reads Environment.QA and falls back to the
                // production resource string if that key is blank.
                switch (GetConnectorConfigurationLevel())
                {
                    case ConnectorConfiguration.Production:
                        return GetValue(EnvironmentProductionKey, EnvironmentDefault);
                    case ConnectorConfiguration.Development:
                        return GetValue(EnvironmentDevelopmentKey, EnvironmentDefault);
                    case ConnectorConfiguration.QA:
                        return GetValue(EnvironmentQAKey, EnvironmentDefault);
                    case ConnectorConfiguration.InternalSandbox:
                        return GetValue(EnvironmentInternalSandboxKey, EnvironmentDefault);
                    case ConnectorConfiguration.Sandbox:
                        return GetValue(EnvironmentSandboxKey, EnvironmentDefault);
                    default:
                        // Reached only for a level outside the five named members; building the
                        // message calls GetConnectorConfigurationLevel a second time, which
                        // rereads the setting.
                        throw new ArgumentException($"Unknown configuration level: {GetConnectorConfigurationLevel()}");
                }

            }
        }

        /// <summary>
        /// Environment URL Info
        /// </summary>
        public static string EnvironmentUrl
        {
            get
            {
                // Uses the same level-to-key mapping as Environment, but over the EnvironmentURL.*
                // keys, with the production URL resource as the fallback.
                switch (GetConnectorConfigurationLevel())
                {
                    case ConnectorConfiguration.Production:
                        return GetValue(EnvironmentUrlProductionKey, EnvironmentUrlDefault);
                    case ConnectorConfiguration.Development:
                        return GetValue(EnvironmentUrlDevelopmentKey, EnvironmentUrlDefault);
                    case ConnectorConfiguration.QA:
                        return GetValue(EnvironmentUrlQAKey, EnvironmentUrlDefault);
                    case ConnectorConfiguration.InternalSandbox:
                        return GetValue(EnvironmentUrlInternalSandboxKey, EnvironmentUrlDefault);
                    case ConnectorConfiguration.Sandbox:
                        return GetValue(EnvironmentUrlSandboxKey, EnvironmentUrlDefault);
                    default:
                        throw new ArgumentException($"Unknown configuration level: {GetConnectorConfigurationLevel()}");
                }

            }
        }

        /// <summary>
        /// List of member names to display
        /// </summary>
        public static string Display_Member_Names
        {
            get
            {
                // Without a setting, the literal "all" is returned as the list of member names to
                // display.
                return GetValue(Display_Member_NamesKey, "all");
            }
        }

        /// <summary>
        /// List of member names not to display
        /// </summary>
        public static string DoNotDisplay_Member_Names
        {
            get
            {
                return GetValue(DoNotDisplay_Member_NamesKey, string.Empty);
            }
        }

        /// <summary>
        /// Returns Production when the setting is missing, non-numeric, negative or above 4; for
        /// example, "3" gives InternalSandbox and "9" gives Production.
        /// </summary>
        public static ConnectorConfiguration GetConnectorConfigurationLevel()
        {
            // The uint result is cast through int into the int-backed enum; Value is non-null
            // because the default passed in is non-null.
            return (ConnectorConfiguration)(int)GetValue(ConnectorConfigurationKey, ConnectorConfigurationDefault, ConnectorConfigurationMinimum, ConnectorConfigurationMaximum).Value;
        }

        /// <summary>
        /// Returns the parsed integer only when the text is non-blank, parses as an int under the
        /// current culture and lies within each bound that is supplied; a null bound is skipped. On
        /// any failure it returns defaultValue, so bad configuration never throws here.
        /// </summary>
        private static int? GetValue(string key, int? defaultValue, int? minimum = null, int? maximum = null)
        {
            var value = ConfigurationManager.AppSettings[key];

            if ((!string.IsNullOrWhiteSpace(value)) && (int.TryParse(value, out var integerValue))
                && ((minimum == null) || (integerValue >= minimum))
                && ((maximum == null) || (integerValue <= maximum)))
            {
                return integerValue;
            }

            return defaultValue;
        }

        /// <summary>
        /// Same rule as the int overload but for uint, so a negative number fails to parse and
        /// yields the default.
        /// </summary>
        private static uint? GetValue(string key, uint? defaultValue, uint? minimum = null, uint? maximum = null)
        {
            var value = ConfigurationManager.AppSettings[key];

            if ((!string.IsNullOrWhiteSpace(value)) && (uint.TryParse(value, out var integerValue))
                && ((minimum == null) || (integerValue >= minimum))
                && ((maximum == null) || (integerValue <= maximum)))
            {
                return integerValue;
            }

            return defaultValue;
        }

        private static decimal? GetValue(string key, decimal? defaultValue, decimal? minimum = null, decimal? maximum = null)
        {
            var value = ConfigurationManager.AppSettings[key];

            // decimal.TryParse uses the current culture, so the decimal separator expected in the
            // config value follows the machine's regional settings.
            if ((!string.IsNullOrWhiteSpace(value)) && (decimal.TryParse(value, out var decimalValue))
                && ((minimum == null) || (decimalValue >= minimum))
                && ((maximum == null) || (decimalValue <= maximum)))
            {
                return decimalValue;
            }

            return defaultValue;
        }

        /// <summary>
        /// Unlike the numeric overloads there is no parsing or range check; only a missing, empty
        /// or whitespace-only value triggers the fallback.
        /// </summary>
        private static string GetValue(string key, string defaultValue)
        {
            var value = ConfigurationManager.AppSettings[key];
            if (string.IsNullOrWhiteSpace(value))
            {
                value = defaultValue;
            }
            return value;
        }
	}
}
