/*
 * Reads installation settings from the INI file named by FlavorManager.GetIniFileName and exposes
 * them as read-only properties, all filled by InitData from the constructor. Each value comes from
 * a GetPrivateProfileString call into a 2048-character buffer, and path values are normalised
 * through DirectoryInfo. A key that returns no text leaves its property null, except ReleaseYear
 * and SerialNumber, which become empty. For release years before 2013, the VERSION key is mapped
 * through Sage50IniFlavorInfo to a long product name taken from its Description attribute.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.ComponentModel;
using Sage.Zenvato.Common;
using System.Reflection;

namespace Sage.Zenvato.DorveNix
{
    /// <summary>
    /// Member names must match the INI VERSION text exactly, because Enum.Parse is called there
    /// without ignoring case. The Description text becomes ProductLongName.
    /// </summary>
    public enum Sage50IniFlavorInfo
    {
        [Description("Ledgerwise First Accounting")]
        PFA,
        [Description("Ledgerwise Pro Accounting")]
        PAW,
        [Description("Ledgerwise Complete Accounting")]
        PCW,
        [Description("Ledgerwise Complete Accounting - Educational Version")]
        PCWE,
        [Description("Ledgerwise Complete Accounting - Student Version")]
        PCWS,
        [Description("Ledgerwise Premium Accounting")]
        PPA,
        [Description("Ledgerwise Nonprofits Accounting")]
        PPAN,
        [Description("Ledgerwise Manufacturing Accounting")]
        PPAM,
        [Description("Ledgerwise Distribution Accounting")]
        PPAD,
        [Description("Ledgerwise Construction Accounting")]
        PPAC,
        [Description("Ledgerwise Accounting Trial")]
        PPAA,
        /// <summary>
        /// Shares its description with PPAA, so both flavors yield the same long name.
        /// </summary>
        [Description("Ledgerwise Accounting Trial")]
        PPAAT,
        [Description("Ledgerwise Quantum Accounting")]
        PTX,
        [Description("Ledgerwise Quantum Accounting Trial")]
        PTXT,
        [Description("Ledgerwise Accountant Edition")]
        PTXA
    };

    public class Sage50IniInfo
    {
        public Sage50IniInfo()
        {
            InitData();
        }
        public void InitData()
        {
            // For PeachReg we always want to use the maximum version of PAW, PPA, and PCW
            Version = "2026.2.00.0234";
            // The version is a fixed constant. Split always returns at least one element, so this
            // block always runs, and only the first part is passed on.
            string[] versionArray = Version.Split(new Char[] { '.' });
            if (versionArray.Length != 0)
            {
                // The year part does not affect the path, because GetPrivolia_INI_FilePath ignores
                // its argument.
                FileInfo iniFile = GetPrivolia_INI_FilePath(versionArray[0]);
                PathName = iniFile.FullName;
                
                string fullPath = iniFile.FullName;
                // Captures the first two digits of the digit run just before .INI at the end of
                // the path; for example, C:\APP\ABC2600.INI gives 26. When there is no run of two
                // or more digits, the group value is an empty string.
                MajorVersion = Regex.Match(PathName.ToUpperInvariant(), @"(\d{2})\d*\.INI$").Groups[1].Value;

                StringBuilder sb;
                int result;
                #region GetProgramPath
                sb = new StringBuilder(2048);
                // A result of 0 leaves ProgramPath null. AssemblyResolver uses this value as its
                // probe folder.
                result = Win32.GetPrivateProfileString(@"INSTALL", @"PROGRAMPATH", string.Empty, sb, 2048, fullPath);
                if (result != 0)
                {
                    // DirectoryInfo.FullName turns a relative entry into an absolute path based on
                    // the current directory, and the constructor throws on a malformed path.
                    DirectoryInfo d = new DirectoryInfo(sb.ToString());
                    ProgramPath = d.FullName;
                }
                #endregion

                #region GetDataPath
                sb = new StringBuilder(2048);
                result = Win32.GetPrivateProfileString(@"LIB", @"DATAPATH", string.Empty, sb, 2048, PathName);
                if (result != 0)
                {
                    DirectoryInfo d = new DirectoryInfo(sb.ToString());
                    DataPath = d.FullName;
                }
                #endregion

                #region GetLocalDataPath
                sb = new StringBuilder(2048);
                result = Win32.GetPrivateProfileString(@"LIB", @"LOCALDATAPATH", string.Empty, sb, 2048, fullPath);
                if (result != 0)
                {
                    DirectoryInfo d = new DirectoryInfo(sb.ToString());
                    LocalDataPath = d.FullName;
                }
                #endregion

                #region GetProgramGroup
                sb = new StringBuilder(2048);
                result = Win32.GetPrivateProfileString(@"INSTALL", @"PROGRAMGROUP", string.Empty, sb, 2048, PathName);
                if (result != 0)
                {
                    DirectoryInfo d = new DirectoryInfo(sb.ToString());
                    // Only the last path segment is kept; for example, Programs\Ledgerwise gives
                    // Ledgerwise.
                    ProgramGroup = d.Name;
                }
                #endregion

                #region GetInstallSource
                sb = new StringBuilder(2048);
                result = Win32.GetPrivateProfileString(@"INSTALL", @"INSTALLSOURCE", string.Empty, sb, 2048, fullPath);
                if (result != 0)
                {
                    DirectoryInfo d = new DirectoryInfo(sb.ToString());
                    InstallSource = d.FullName;
                }
                #endregion

                #region GetReleaseYear
                // ReleaseYear is read before VERSION because the VERSION block parses it to decide
                // whether a long name is looked up.
                sb = new StringBuilder(2048);
                result = Win32.GetPrivateProfileString(@"INSTALL", @"RELEASEYEAR", string.Empty, sb, 2048, fullPath);
                if (result != 0)
                {
                    ReleaseYear = sb.ToString();
                }
                else
                {
                    // Set to empty rather than null, so the int.TryParse below simply fails and no
                    // long name is set.
                    ReleaseYear = string.Empty;
                }
                #endregion

                #region GetSerialNumber
                sb = new StringBuilder(2048);
                result = Win32.GetPrivateProfileString(@"INSTALL", @"SerialNo", string.Empty, sb, 2048, fullPath);
                if (result != 0)
                {
                    SerialNumber = sb.ToString();
                }
                else
                {
                    // Empty rather than null when the key is missing. RemoteProcessActivation
                    // passes this value straight to the activation controller.
                    SerialNumber = string.Empty;
                }
                #endregion

                #region GetVersion
                sb = new StringBuilder(2048);
                result = Win32.GetPrivateProfileString(@"INSTALL", @"VERSION", string.Empty, sb, 2048, fullPath);
                if (result != 0)
                {
                    ProductShortName = sb.ToString();
                    //for release year 2012 or before - 2012 , 2011 , 2010 ..
                    // the product short name value is assigned to product long name
                    // products for year 2013 or later - 2014 , 2013 , 2015
                    // not below code is executed so no need to have a description attribute
                    // for these Enum values.
                    int releaseTime = 0;
                    // Example: RELEASEYEAR 2012 and VERSION PCW give Ledgerwise Complete
                    // Accounting. A year of 2013 or later, or no year, leaves ProductLongName
                    // null. A short name that is not a member makes Enum.Parse throw out of the
                    // constructor.
                    if (int.TryParse(ReleaseYear, out releaseTime) && releaseTime < 2013)
                    {
                        Sage50IniFlavorInfo info = (Sage50IniFlavorInfo)Enum.Parse(typeof(Sage50IniFlavorInfo), ProductShortName);
                        ProductLongName = Sage50IniInfo.GetDescription(info);
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// Reads the DescriptionAttribute on the enum field with the value's name and falls back to
        /// that name; for example, PTXA gives Ledgerwise Accountant Edition.
        /// </summary>
        public static string GetDescription(Enum value)
        {
            DescriptionAttribute[] attributes =
            (DescriptionAttribute[])value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);

            return attributes.Length > 0 ? attributes[0].Description : value.ToString();
        }
        
        public string PathName
        {
            get;
            private set;
        }
        public string DataPath
        {
            get;
            private set;
        }

        public string ProgramPath
        {
            get;
            private set;
        }

        public string LocalDataPath
        {
            get;
            private set;
        }

        public string ProgramGroup
        {
            get;
            private set;
        }

        public string InstallSource
        {
            get;
            private set;
        }

        /// <summary>
        /// Two digits taken from the INI file name, or empty when the name has none.
        /// </summary>
        public string MajorVersion
        {
            get;
            private set;
        }

        public string ProductShortName
        {
            get;
            private set;
        }

        public string ProductLongName
        {
            get;
            private set;
        }

        public string ReleaseYear
        {
            get;
            private set;
        }
        public string Version
        {
            get;
            private set;
        }
        public string SerialNumber
        {
            get;
            private set;
        }


        public static FileInfo GetPrivolia_INI_FilePath(string Year)
        {
            return new FileInfo(FlavorManager.GetIniFileName());
        }
    }
}
