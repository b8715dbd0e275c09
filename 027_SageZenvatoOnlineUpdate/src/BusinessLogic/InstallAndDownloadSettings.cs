/*
 * Holds the process-wide settings for an online update run: whether to download or install, the
 * flavor, the build number, the customer and serial identifiers, and the tax registration details.
 * An object is either filled by ParseCommandLineParameters from upper-cased arguments or created
 * with a customer ID and serial number directly. The static Instance property shares one object
 * across the process, and FileDownloader reads the customer ID and serial number from it. Parsing
 * also derives the update path and the major build number and reports whether the arguments form a
 * usable request.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using System.Text;
using System.Security.Cryptography;
using Sage.Zenvato.InterOp.Managed;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.Common;
using PSO = Sage.Zenvato.OnlineUpdate.BusinessLogic;
using PUI = Sage.Zenvato.UI;
using PUIC = Sage.Zenvato.UI.Controls;
using PD = Sage.Zenvato.DataTypes;

#endregion

namespace Sage.Zenvato.OnlineUpdate.BusinessLogic
{
    /// <summary>
    /// Class to parse the various flavors of Zenvato and load the individual
    /// groups. Allows the OnlineUpdate class to use a single tree structure instead
    /// of individually loading each type
    /// </summary>
    public class InstallAndDownloadSettings
    {
        //command line parameters
        public const string DownloadCommandLineArgument = "DOWNLOAD";
        /// <summary>
        /// Arguments are compared after upper-casing. Names ending in '=' are prefixes and the rest
        /// of the argument is the value; the others must match the whole argument.
        /// </summary>
        public const string InstallCommandLineArgument = "INSTALL";
        public const string BuildNumberCommandLineArgument = "BUILDNUM=";
        public const string FlavorCommandLineArgument = "FLAVOR=";
        public const string CustomerIDCommandLineArgument = "CUSTOMERID=";
        public const string SerialNumberCommandLineArgument = "SERIALNUMBER=";
        public const string HasPlanCommandLineArgument = "HASPLAN=";
        public const string TerminalServicesCommandLineArgument = "TERMINALSERVICES";
        public const string NotAdminCommandLineArgument = "NOTADMIN";
        public const string RegisteredForTaxesCommandLineArgument = "REGISTEREDFORTAXES";
        public const string RegisteredTaxYearCommandLineArgument = "REGISTEREDTAXYEAR=";
        public const string TaxVersionCommandLineArgument = "TAXVERSION=";

        //flavors
        public const string PFAFlavorString = "PFA";
        /// <summary>
        /// These strings are the only flavors ValidFlavor accepts.
        /// </summary>
        public const string PAWFlavorString = "PAW";
        public const string PCWFlavorString = "PCW";
        public const string PCWEFlavorString = "PCWE";

        public const string PPAFlavorString = "PPA";
        public const string PPANFlavorString = "PPAN";
        public const string PPAMFlavorString = "PPAM";
        public const string PPADFlavorString = "PPAD";
        public const string PPACFlavorString = "PPAC";
        public const string PPAAFlavorString = "PPAA";
        public const string PPAATFlavorString = "PPAAT";
        public const string PTACTFlavorString = "PTACT";

        public const string PTXFlavorString = "PTX";
        public const string PTXTFlavorString = "PTXT";
        public const string PTXAFlavorString = "PTXA";

        /// <summary>
        /// Static instance of our Settings
        /// </summary>
        private static InstallAndDownloadSettings m_Instance;
        private bool m_DownloadUpdates;
        private bool m_InstallUpdates;
        /// <summary>
        /// Set from HASPLAN=. bool.Parse accepts TRUE or FALSE in any case and throws
        /// FormatException otherwise, which propagates out of parsing.
        /// </summary>
        public bool m_HasPlan;
        private bool m_TerminalServices;
        /// <summary>
        /// Defaults to true, and only a NOTADMIN argument clears it.
        /// </summary>
        private bool m_HasAdminRights = true;
        private bool m_RegisteredForTaxUpdates;

        public enum OnlineUpdateNotificationResultCode : int
        {
            SuccessfulApplicationRun = 0,
            ErrorNoCommandLineArguments = -1,
            ErrorInvalidCommandLineArguments = -2,
            ErrorApplicationFailure = -3,
        }
        private OnlineUpdateNotificationResultCode m_OnlineUpdateMessage;

        public bool CommandLine { get; set; }
        public string DataPath
        {
            get
            {
                // Loaded lazily from the DATAPATH key of the Lib section in the flavor's INI file,
                // using a 1024-character buffer. An empty result is not cached, so every access
                // retries the read until a value is found.
                if (m_DataPath.Length == 0)
                {
                    string sIni = FlavorManager.GetIniFileName();
                    StringBuilder sbPath = new StringBuilder(1024);
                    Win32.GetPrivateProfileString("Lib", "DATAPATH", "", sbPath, 1024, sIni);
                    if (sbPath.Length != 0)
                    {
                        m_DataPath = sbPath.ToString();
                    }
                }
                return m_DataPath;
            }
        }

        public bool DownloadUpdates
        {
            get
            {
                return m_DownloadUpdates;
            }
            set
            {
                m_DownloadUpdates = value;
            }
        }

        public bool InstallUpdatesCommand
        {
            get
            {
                return m_InstallUpdates;
            }
        }
        public string UpdatePath
        {
            get
            {
                return m_UpdatePath;
            }
        }
        public string Flavor
        {
            get
            {
                return m_Flavor;
            }
        }
        public string BuildNumber
        {
            get
            {
                return m_BuildNumber;
            }
        }
        public string CustomerID
        {
            get
            {
                return m_CustomerID;
            }
        }
        public string SerialNumber
        {
            get
            {
                return m_SerialNumber;
            }
        }
        public string MajorBuildNumber
        {
            get
            {
                return m_MajorBuildNumber;
            }
        }
        public bool TerminalServices
        {
            get
            {
                return m_TerminalServices;
            }
        }
        public bool HasAdminRights
        {
            get
            {
                return m_HasAdminRights;
            }
        }
        public bool RegisteredForTaxUpdates
        {
            get
            {
                return m_RegisteredForTaxUpdates;
            }
        }
        public string TaxRegistrationYear
        {
            get
            {
                return m_TaxRegistrationYear;
            }
        }

        public string TaxVersion
        {
            get
            {
                return m_TaxVersion;
            }
        }
        public OnlineUpdateNotificationResultCode OnlineUpdateMessage
        {
            get
            {
                return m_OnlineUpdateMessage;
            }
        }
        /// <summary>
        /// Public access to our Settings
        /// </summary>
        public static InstallAndDownloadSettings Instance
        {
            // Must be assigned before FileDownloader.DownloadFileList runs, because that method
            // dereferences it for each item.
            get { return m_Instance; }
            set { m_Instance = value; }
        }
        private string m_DataPath = string.Empty;
        private string m_UpdatePath = string.Empty;
        private string m_Flavor = string.Empty;
        private string m_CustomerID = string.Empty;
        private string m_SerialNumber = string.Empty;
        private string m_BuildNumber = string.Empty;
        private string m_MajorBuildNumber = string.Empty;
        private string m_TaxRegistrationYear = string.Empty;
        private string m_TaxVersion = string.Empty;
        #region Construction/Destruction
        public InstallAndDownloadSettings()
        {
            // Marks values that are expected to come from ParseCommandLineParameters.
            this.CommandLine = true;
        }

        public InstallAndDownloadSettings(string customerID, string serialNumber)
        {
            m_CustomerID = customerID;
            m_SerialNumber = serialNumber;
            // Identifiers supplied directly; these keep their original case, unlike parsed ones.
            this.CommandLine = false;
        }

        #endregion

        public bool ParseCommandLineParameters(string[] commandLineArguments)
        {
            bool bParameters = false;

            // A later duplicate overwrites an earlier one: FLAVOR=PAW followed by FLAVOR=PFA
            // leaves PFA.
            foreach (string sArgument in commandLineArguments)
            {
                // Values are upper-cased too, so a parsed customer ID or serial number is stored
                // in capitals.
                string sUpperCaseArgument = sArgument.ToUpper();

                if (sUpperCaseArgument.CompareTo(DownloadCommandLineArgument) == 0)
                {
                    m_DownloadUpdates = true;
                    continue;
                }
                if (sUpperCaseArgument.CompareTo(InstallCommandLineArgument) == 0)
                {
                    m_InstallUpdates = true;
                    continue;
                }
                if (sUpperCaseArgument.StartsWith(BuildNumberCommandLineArgument))
                {
                    m_BuildNumber = sUpperCaseArgument.Substring(BuildNumberCommandLineArgument.Length);
                    continue;
                }
                if (sUpperCaseArgument.StartsWith(FlavorCommandLineArgument))
                {
                    m_Flavor = sUpperCaseArgument.Substring(FlavorCommandLineArgument.Length);
                    continue;
                }
                if (sUpperCaseArgument.StartsWith(CustomerIDCommandLineArgument))
                {
                    m_CustomerID = sUpperCaseArgument.Substring(CustomerIDCommandLineArgument.Length);
                    continue;
                }
                if (sUpperCaseArgument.StartsWith(SerialNumberCommandLineArgument))
                {
                    m_SerialNumber = sUpperCaseArgument.Substring(SerialNumberCommandLineArgument.Length);
                    continue;
                }
                if (sUpperCaseArgument.StartsWith(HasPlanCommandLineArgument))
                {
                    m_HasPlan = bool.Parse(sUpperCaseArgument.Substring(HasPlanCommandLineArgument.Length));
                    continue;
                }
                // These last checks have no continue, so they all still run for each argument, but
                // any argument can match only one of them.
                if (sUpperCaseArgument.CompareTo(TerminalServicesCommandLineArgument) == 0)
                {
                    m_TerminalServices = true;
                }

                if (sUpperCaseArgument.CompareTo(NotAdminCommandLineArgument) == 0)
                {
                    m_HasAdminRights = false;
                }

                if (sUpperCaseArgument.CompareTo(RegisteredForTaxesCommandLineArgument) == 0)
                {
                    m_RegisteredForTaxUpdates = true;
                }

                if (sUpperCaseArgument.StartsWith(RegisteredTaxYearCommandLineArgument))
                {
                    m_TaxRegistrationYear = sUpperCaseArgument.Substring(RegisteredTaxYearCommandLineArgument.Length);
                }

                if (sUpperCaseArgument.StartsWith(TaxVersionCommandLineArgument))
                {
                    string taxVersionArg = sUpperCaseArgument.Substring(TaxVersionCommandLineArgument.Length);
                    // The Substring calls below need the padded value to be at least eight
                    // characters long; otherwise ArgumentOutOfRangeException propagates.
                    taxVersionArg = taxVersionArg.PadRight(ManagedTaxInfo.GetTaxTableVersionLength());
                    // Splits the digits into 4.2.2 groups: "12345678" becomes "1234.56.78".
                    m_TaxVersion = taxVersionArg.Substring(0, 4) + "." + taxVersionArg.Substring(4, 2) + "." + taxVersionArg.Substring(6, 2);
                    DateTime parsedTable;

                    const char nEquivalent = '/';
                    // Dots are swapped for slashes before parsing, so "1234.56.78" is tried as
                    // "1234/56/78". That fails, and the version falls back to the unknown value.
                    if (!DateTime.TryParse(m_TaxVersion.Replace('.', nEquivalent), out parsedTable))
                    {
                        m_TaxVersion = ManagedTaxInfo.GetUnknownTaxVersion();
                    }
                }
            }

            if (m_Flavor != null && m_BuildNumber != null)
            {
                // With INSTALL, the result is true only for a listed flavor; "INSTALL FLAVOR=pfa"
                // is upper-cased to PFA and passes. Without INSTALL, the result simply equals
                // whether DOWNLOAD was given.
                if (m_InstallUpdates)
                {
                    if (m_Flavor != null && ValidFlavor(m_Flavor))
                    {
                        bParameters = true;
                    }
                    else
                    {
                        bParameters = false;
                    }
                }
                else
                {
                    bParameters = m_DownloadUpdates;
                }
                // The update path always gets a trailing backslash so file names can be appended
                // directly.
                m_UpdatePath = OnlineUpdateSettings.OnlineUpdatePath + "\\";
            }
            // Derived on every call, even when the result is false; an absent BUILDNUM leaves it
            // empty.
            m_MajorBuildNumber = GetMajorNumberStringFromBuildNumber(m_BuildNumber, false);
            return bParameters;
        }

        /// <summary>
        /// Check the flavor agains a valid list
        /// </summary>
        /// <param name="flavor"></param>
        /// <returns></returns>
        private static bool ValidFlavor(string flavor)
        {
            // The comparison is case-sensitive, which works here because parsed flavors are
            // already upper-cased.
            return (flavor != null &&
                (flavor == PFAFlavorString ||
                 flavor == PAWFlavorString ||
                 flavor == PCWFlavorString ||
                 flavor == PCWEFlavorString ||
                 flavor == PPAFlavorString ||
                 flavor == PPANFlavorString ||
                 flavor == PPAMFlavorString ||
                 flavor == PPADFlavorString ||
                 flavor == PPACFlavorString ||
                 flavor == PPAAFlavorString ||
                 flavor == PPAATFlavorString ||
                 flavor == PTACTFlavorString ||
                 flavor == PTXFlavorString ||
                 flavor == PTXTFlavorString ||
                 flavor == PTXAFlavorString));
        }

        /// <summary>
        /// Returns the major build number.
        /// </summary>
        /// <param name="buildNumber"></param>
        /// <returns></returns>
        private string GetMajorNumberStringFromBuildNumber(string buildNumber, bool includeTrailZero)
        {
            // Keeps the text before the first dot: "12.3.456" gives "12", and a value with no dot
            // is returned whole. With includeTrailZero set, "12" becomes "120".
            string majorNumber = buildNumber.IndexOf('.') < 0 ? buildNumber : buildNumber.Substring(0, buildNumber.IndexOf('.'));
            if (includeTrailZero)
            {
                majorNumber += "0";
            }
            return majorNumber;
        }
    }
}
