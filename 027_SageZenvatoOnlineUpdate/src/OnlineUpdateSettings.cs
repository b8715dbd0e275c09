/*
 * Reads and writes the online update settings, mostly as registry values through RegistryUtility,
 * plus one version string kept in a VerInfo.ini file. The static constructor builds the key paths
 * from FlavorManager's product and version IDs, so every accessor reads the per-version key of the
 * running build. Setters write the value and then log the change. The date properties compare
 * stored check dates with today and decide whether a reminder or update check is due.
 * InstalledProductInfoCollection.ReadZenvatoProducts lists products through ZenvatoProductKeys and
 * ProductAndServicesValues, then reads each one's version through GetVersion.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Sage.Zenvato.Common;
using Sage.Zenvato.InterOp.Managed;
using Sage.Zenvato.OnlineUpdate.BusinessLogic;
using Sage.Zenvato.OnlineUpdate.Properties;
using Sage.Zenvato.OnlineUpdate.Web;
using Sage.DALRONO.RALNONO.Framework.Common;


namespace Sage.Zenvato.OnlineUpdate
{
	public static class OnlineUpdateSettings
	{
		private const string PRODUCT_KEY = @"SOFTWARE\Zenvato\Applications";
		private const string ONLINE_UPDATE_DISABLED = "Disabled";
		private const string DISABLE_ONLINE_UPDATE_LOGGING = "DisableOnlineUpdateLogging";
		/// <summary>
		/// Assigned once by the static constructor from GetOnlineUpdateKey. If GetVersionID returns
		/// "27", it holds SOFTWARE\Zenvato\Version\27\Online Update, and most properties below read
		/// or write values under it.
		/// </summary>
		private static readonly string ONLINE_UPDATE_APP_KEY;
		public static readonly string ONLINE_UPDATE_CURRENT_INSTALLATION_PATH;
		private const string ONLINE_UPDATE_PAW_PRODUCT_EXECUTABLE = "Product Executable";
		private const string ONLINE_UPDATE_PAW_PRODUCT_PATH = "Product Path";
		private const string ONLINE_UPDATE_PAW_PRODUCT_VERSION = "Version";
		private const string APPLICATION_PATH = "Path";
		private const string APP_PATH_TERMINAL_SERVER = @"\Zenvato";
		private const string ONLINE_UPDATE_REMINDER_ACTIVE_LAST_CHECK_DATE = "LastCheckDate";
		private const string ONLINE_UPDATE_REMINDER_PASSIVE_OUR_LAST_CHECK_DATE = "OURLastCheckDate";
		private const string ONLINE_UPDATE_REMINDER_ACTIVE_REMINDER_INTERVAL = "ReminderInterval";
		private const string ONLINE_UPDATE_REMINDER_ACTIVE_FIRST_RUN = "FirstRun";
		private const string ONLINE_UPDATE_REMINDER_ACTIVE_SHOW_REMINDER = "ShowReminder";
		private const string ONLINE_UPDATE_REMINDER_PASSIVE_OUR_ENABLE = "OUREnable";
		private const string ONLINE_UPDATE_REMINDER_PASSIVE_OUR_INTERVAL = "OURInterval";
		private const int ONLINE_UPDATE_INTERVAL_BIWEEKLY = 15;
		public const string ONLINE_UPDATE_REGISTRY_WEBSERVER = "WebServer";
		private const int ONLINE_REMINDER_ON = 1;
		public static readonly string PRODUCT_SERVICES_VERSIONS;
		public static readonly string PRODUCT_AND_SERVICES_UPDATE_VERSIONS;
		public static readonly string PRODUCT_AND_SERVICES_AUTO_UPDATE_VERSION;
		private const string DB_CONVERSION_REMINDER_START_DATE = "DBConversionReminderStartDate";
		private const string PRODUCT_SERVICES_LAST_CHECK_DATE = "ProductServicesLastCheckDate";
		private const string ONLINE_UPDATE_DOWNLOAD_FILE_TIME_OUT = "DownloadFileTimeOut";
		/// <summary>
		/// Fallback for DownloadFileTimeOut when the DownloadFileTimeOut value is absent.
		/// </summary>
		private const int DOWNLOAD_FILE_DEFAULT_TIME_OUT = 30000;
		private const string ONLINE_UPDATE_USE_AUTOUPDATE_STAGING_SERVER = "UseSageAutoUpdateStagingServer";
		private const string SAGE_AUTO_UPDATE_PRODUCT_GROUP_TEST = "SageAutoUpdateProductGroupTest";
		
		/// <summary>
		/// PRODUCT_AND_SERVICES_UPDATE_VERSIONS is built from
		/// ONLINE_UPDATE_CURRENT_INSTALLATION_PATH, so that path must be assigned first. With
		/// product ID "P" and version "27" the result is SOFTWARE\Zenvato\Applications\P
		/// 27\ProductAndServices.
		/// </summary>
		static OnlineUpdateSettings()
		{
			ONLINE_UPDATE_APP_KEY = GetOnlineUpdateKey();
			ONLINE_UPDATE_CURRENT_INSTALLATION_PATH = PRODUCT_KEY + @"\" + FlavorManager.GetCommmonProductID() + @" " + FlavorManager.GetVersionID();
			PRODUCT_SERVICES_VERSIONS = "ProductAndServices";
			PRODUCT_AND_SERVICES_UPDATE_VERSIONS = ONLINE_UPDATE_CURRENT_INSTALLATION_PATH + @"\" + PRODUCT_SERVICES_VERSIONS;
			PRODUCT_AND_SERVICES_AUTO_UPDATE_VERSION = "ProdSrvUpdates";
		}

		/// <summary>
		/// An absent value reads as DateTime.MinValue, which makes DaysSinceLastUpdateCheck very
		/// large, IsCheckedRecently false and ReminderIntervalReached true.
		/// </summary>
		public static DateTime LastCheckDate
		{
			get
			{
				return RegistryUtility.GetDateTimeValue(ONLINE_UPDATE_APP_KEY, ONLINE_UPDATE_REMINDER_ACTIVE_LAST_CHECK_DATE, DateTime.MinValue);
			}
			set
			{
				RegistryUtility.SetDateTimeValue(ONLINE_UPDATE_APP_KEY, ONLINE_UPDATE_REMINDER_ACTIVE_LAST_CHECK_DATE, value);
				LoggingOnlineUpdate.LogOutput(string.Format(Resources.LogRegistryKeyChanged, ONLINE_UPDATE_REMINDER_ACTIVE_LAST_CHECK_DATE, value));
			}
		}
                        
		/// <summary>
		/// Reads the Path value and creates that directory if it is missing. Each exception type
		/// caught below is logged and turns the result into an empty string. An empty registry
		/// value gives an empty path, which Directory.CreateDirectory rejects with
		/// ArgumentException, so the result is again empty.
		/// </summary>
		public static string AppPath
		{
			get
			{
			    String returnPath;

			    returnPath = RegistryUtility.GetStringValue(ONLINE_UPDATE_APP_KEY, APPLICATION_PATH, string.Empty);

			    try
			    {
			        if (!Directory.Exists(returnPath))
			        {
			            // If the directory is not there, then add it.
			            Directory.CreateDirectory(returnPath);

						LoggingOnlineUpdate.LogOutput(string.Format(ResourceManager.Instance.GetString("Sage.Zenvato.OnlineUpdate.LogCreateDirectoryOnlineUpdate"), returnPath));
			        }
			    }
			    catch (PathTooLongException e)
			    {
			        LoggingOnlineUpdate.LogOutput(string.Format(Resources.LogPathTooLongException, @"OnlineUpdateSettings.AppPath", e.Message));
			        returnPath = string.Empty;
			    }
			    catch (DirectoryNotFoundException e)
			    {
			        LoggingOnlineUpdate.LogOutput(string.Format(Resources.LogDirectoryNotFoundException, @"OnlineUpdateSettings.AppPath", e.Message));
			        returnPath = string.Empty;
			    }
			    catch (IOException e)
			    {
			        LoggingOnlineUpdate.LogOutput(string.Format(Resources.LogIOException, @"OnlineUpdateSettings.AppPath", e.Message));
			        returnPath = string.Empty;
			    }
			    catch (UnauthorizedAccessException e)
			    {
			        LoggingOnlineUpdate.LogOutput(string.Format(Resources.LogUnauthorizedAccessException, @"OnlineUpdateSettings.AppPath", e.Message));
			        returnPath = string.Empty;
			    }
			    catch (ArgumentNullException e)
			    {
			        LoggingOnlineUpdate.LogOutput(string.Format(Resources.LogArgumentNullException, @"OnlineUpdateSettings.AppPath", e.Message));
			        returnPath = string.Empty;
			    }
			    catch (ArgumentException e)
			    {
			        LoggingOnlineUpdate.LogOutput(string.Format(Resources.LogArgumentException, @"OnlineUpdateSettings.AppPath", e.Message));
			        returnPath = string.Empty;
			    }
			    catch (NotSupportedException e)
			    {
			        LoggingOnlineUpdate.LogOutput(string.Format(Resources.LogNotSupportedException, @"OnlineUpdateSettings.AppPath", e.Message));
			        returnPath = string.Empty;
			    }
		        
			    return returnPath;

			}
			private set
			{
				RegistryUtility.SetStringValue(ONLINE_UPDATE_APP_KEY, APPLICATION_PATH, value);
				LoggingOnlineUpdate.LogOutput(string.Format(Resources.LogRegistryKeyChanged, APPLICATION_PATH, value));
			}
		}

		/// <summary>
		/// Builds the same key as ONLINE_UPDATE_CURRENT_INSTALLATION_PATH inline and reads its
		/// Product Path value.
		/// </summary>
		public static string ProductPath
		{
			get
			{
				return RegistryUtility.GetStringValue(@"SOFTWARE\Zenvato\Applications\" + FlavorManager.GetCommmonProductID() + " " + FlavorManager.GetVersionID(), ONLINE_UPDATE_PAW_PRODUCT_PATH, string.Empty);
			}
		}

		/// <summary>
		/// Reads the same registry value as AppPath but never checks for or creates the directory.
		/// </summary>
		public static string OnlineUpdatePath
		{
			get
			{
				return RegistryUtility.GetStringValue(ONLINE_UPDATE_APP_KEY, APPLICATION_PATH, string.Empty);
			}
			private set
			{
				RegistryUtility.SetStringValue(ONLINE_UPDATE_APP_KEY, APPLICATION_PATH, value);
				LoggingOnlineUpdate.LogOutput(string.Format(Resources.LogRegistryKeyChanged, APPLICATION_PATH, value));
			}
		}

		/// <summary>
		/// Defaults to 0 when absent. In that case ReminderIntervalReached is true as soon as the
		/// last check is before today.
		/// </summary>
		public static int ReminderDays
		{
			get
			{
				return RegistryUtility.GetIntValue(ONLINE_UPDATE_APP_KEY, ONLINE_UPDATE_REMINDER_ACTIVE_REMINDER_INTERVAL, 0);
			}
			set
			{
				RegistryUtility.SetIntValue(ONLINE_UPDATE_APP_KEY, ONLINE_UPDATE_REMINDER_ACTIVE_REMINDER_INTERVAL, value);
				LoggingOnlineUpdate.LogOutput(string.Format(Resources.LogRegistryKeyChanged, ONLINE_UPDATE_REMINDER_ACTIVE_REMINDER_INTERVAL, value));
			}
		}

		/// <summary>
		/// This property and the next two default to true when their value has never been written.
		/// </summary>
		public static bool FirstTimeRunning
		{
			get
			{
				return RegistryUtility.GetBoolValue(ONLINE_UPDATE_APP_KEY, ONLINE_UPDATE_REMINDER_ACTIVE_FIRST_RUN, true);
			}
			set
			{
				RegistryUtility.SetBoolValue(ONLINE_UPDATE_APP_KEY, ONLINE_UPDATE_REMINDER_ACTIVE_FIRST_RUN, value);
				LoggingOnlineUpdate.LogOutput(string.Format(Resources.LogRegistryKeyChanged, ONLINE_UPDATE_REMINDER_ACTIVE_FIRST_RUN, value));
			}

		}

		public static bool OUREnabled
		{
			get
			{
				return RegistryUtility.GetBoolValue(ONLINE_UPDATE_APP_KEY, ONLINE_UPDATE_REMINDER_PASSIVE_OUR_ENABLE, true);
			}
			set
			{
				RegistryUtility.SetBoolValue(ONLINE_UPDATE_APP_KEY, ONLINE_UPDATE_REMINDER_PASSIVE_OUR_ENABLE, value);
				LoggingOnlineUpdate.LogOutput(string.Format(Resources.LogRegistryKeyChanged, ONLINE_UPDATE_REMINDER_PASSIVE_OUR_ENABLE, value));
			}
		}

		public static bool ShowReminder
		{
			get
			{
				return RegistryUtility.GetBoolValue(ONLINE_UPDATE_APP_KEY, ONLINE_UPDATE_REMINDER_ACTIVE_SHOW_REMINDER, true);
			}
			set
			{
				RegistryUtility.SetBoolValue(ONLINE_UPDATE_APP_KEY, ONLINE_UPDATE_REMINDER_ACTIVE_SHOW_REMINDER, value);
				LoggingOnlineUpdate.LogOutput(string.Format(Resources.LogRegistryKeyChanged, ONLINE_UPDATE_REMINDER_ACTIVE_SHOW_REMINDER, value));
			}

		}

		/// <summary>
		/// Reads the Path value directly under PRODUCT_KEY, not under the per-version Online Update
		/// key.
		/// </summary>
		public static string AltOnlineUpdateURL
		{
			get
			{
				return RegistryUtility.GetStringValue(PRODUCT_KEY, APPLICATION_PATH, string.Empty);
			}
		}

		public static DateTime DBConversionReminderStartDate
		{
			get
			{
				return RegistryUtility.GetDateTimeValue(ONLINE_UPDATE_APP_KEY, DB_CONVERSION_REMINDER_START_DATE, DateTime.MinValue);
			}
			set
			{
				RegistryUtility.SetDateTimeValue(ONLINE_UPDATE_APP_KEY, DB_CONVERSION_REMINDER_START_DATE, value);
				LoggingOnlineUpdate.LogOutput(string.Format(Resources.LogRegistryKeyChanged, DB_CONVERSION_REMINDER_START_DATE, value));
			}
		}

		/// <summary>
		/// Both dates lose their time of day, so a check yesterday at 23:00 counts as 1 day even if
		/// only an hour has passed.
		/// </summary>
		public static int DaysSinceLastUpdateCheck
		{
			get
			{
				TimeSpan timeSpan = DateTime.Today - LastCheckDate.Date;
				return timeSpan.Days;
			}
		}

		/// <summary>
		/// True only when LastCheckDate falls on today or later. A check today gives tomorrow &gt;
		/// today, which is true. A check yesterday gives today &gt; today, which is false.
		/// </summary>
		public static bool IsCheckedRecently
		{
			get
			{
				DateTime checkDatePlusOne = LastCheckDate.AddDays( 1 );
				return checkDatePlusOne.Date > DateTime.Today;
			}
		}

		/// <summary>
		/// Uses a strict comparison. With ReminderDays 7 and a last check on day D, D+7 &lt; today
		/// first holds on day D+8.
		/// </summary>
		public static bool ReminderIntervalReached
		{
			get
			{
				DateTime updateCheckDatePlusReminderDays = LastCheckDate;
				updateCheckDatePlusReminderDays = updateCheckDatePlusReminderDays.AddDays( ReminderDays );
				return updateCheckDatePlusReminderDays.Date < DateTime.Today;
			}
		}

		/// <summary>
		/// Write-only here; IsOnlineUpdateIntervalReached reads the same value straight from the
		/// registry.
		/// </summary>
		public static DateTime OURLastCheckedDate
		{
			set
			{
				RegistryUtility.SetDateTimeValue(ONLINE_UPDATE_APP_KEY, ONLINE_UPDATE_REMINDER_PASSIVE_OUR_LAST_CHECK_DATE, value);
				LoggingOnlineUpdate.LogOutput(string.Format(Resources.LogRegistryKeyChanged, ONLINE_UPDATE_REMINDER_PASSIVE_OUR_LAST_CHECK_DATE, value));
			}
		}

        /// <summary>
        /// On Windows 8 or later it first tries to create the HKLM key. If that throws anything, it
        /// passes the key to ZenvatoPaths.FlipRegistryAccess with the trailing backslash trimmed
        /// and each backslash doubled. Either way it then returns the subkey names, which
        /// ReadZenvatoProducts treats as product names.
        /// </summary>
        public static string[] ZenvatoProductKeys
		{
			get
			{
				if (WindowsVersion.IsWindows8OrLater)
				{
					try
					{
						RegistryUtility.CreateHKLMSubKey(PRODUCT_KEY + @"\");
					}
					catch
					{
                        ZenvatoPaths.FlipRegistryAccess(PRODUCT_KEY.TrimEnd('\\').Replace(@"\", @"\\"));
					}

                }
                return RegistryUtility.GetSubKeyNames(PRODUCT_KEY + @"\");
			}
		}


        /// <summary>
        /// Returns value names, not subkeys, of the ProductAndServices key. ReadZenvatoProducts
        /// still passes each name to GetVersion, which looks it up as a subkey of PRODUCT_KEY.
        /// </summary>
        public static string[] ProductAndServicesValues
        {
            get
            {
                return RegistryUtility.GetValueNames(PRODUCT_AND_SERVICES_UPDATE_VERSIONS);
            }
        }

		/// <summary>
		/// Same strict rule as ReminderIntervalReached, applied to the OUR date and interval. With
		/// neither value stored, MinValue plus 0 days is before today, so the result is true.
		/// </summary>
		public static bool IsOnlineUpdateIntervalReached
		{
			get
			{
				DateTime onlineUpdateLastCheckedDate = RegistryUtility.GetDateTimeValue(ONLINE_UPDATE_APP_KEY, ONLINE_UPDATE_REMINDER_PASSIVE_OUR_LAST_CHECK_DATE, DateTime.MinValue);
				int interval = RegistryUtility.GetIntValue(ONLINE_UPDATE_APP_KEY, ONLINE_UPDATE_REMINDER_PASSIVE_OUR_INTERVAL, 0);
				return onlineUpdateLastCheckedDate.AddDays(interval).Date < DateTime.Today;
			}
		}

		public static bool Disabled
		{
			get
			{
				return RegistryUtility.GetBoolValue(ONLINE_UPDATE_APP_KEY, ONLINE_UPDATE_DISABLED, false);
			}
		}

		public static DateTime ProductServicesLastCheckDate
		{
			get
			{
                return RegistryUtility.GetDateTimeValue(ONLINE_UPDATE_APP_KEY, PRODUCT_SERVICES_LAST_CHECK_DATE, DateTime.MinValue);
			}
            set
            {
                RegistryUtility.SetDateTimeValue(ONLINE_UPDATE_APP_KEY, PRODUCT_SERVICES_LAST_CHECK_DATE, value);
				LoggingOnlineUpdate.LogOutput(string.Format(Resources.LogRegistryKeyChanged, PRODUCT_SERVICES_LAST_CHECK_DATE, value));
            }
		}

		/// <summary>
		/// Unlike the strict checks above, &lt;= makes this true on the day after the last check. A
		/// check yesterday gives today &lt;= today.
		/// </summary>
		public static bool IsProductAndServicesIntervalReached
		{
			get
			{
				DateTime prodSrvLastCheckedDate = ProductServicesLastCheckDate;
				// This is "Daily": reached if the Product and Services registry information has not been updated today.
				return prodSrvLastCheckedDate.AddDays(1).Date <= DateTime.Today;
			}
		}

		public static bool DisableOnlineUpdateLogging
		{
			get
			{
				return RegistryUtility.GetBoolValue(ONLINE_UPDATE_APP_KEY, DISABLE_ONLINE_UPDATE_LOGGING, false);
			}
		}

		public static int DownloadFileTimeOut
		{
			get
			{
				return RegistryUtility.GetIntValue(ONLINE_UPDATE_APP_KEY, ONLINE_UPDATE_DOWNLOAD_FILE_TIME_OUT, DOWNLOAD_FILE_DEFAULT_TIME_OUT);
			}
		}

		/// <summary>
		/// The flag picks the source of the stored version: VerInfo.ini when true, or the
		/// ProdSrvUpdates registry value when false. The result is then raised to at least the
		/// version assembled from FlavorManager.
		/// </summary>
		public static string GetProductAndServicesAutoUpdateVersion(bool PNSDataUpdate)
		{
			string prodSrvSmbUpdatesVersion = String.Empty;
			
			if (PNSDataUpdate)
			{
				prodSrvSmbUpdatesVersion = GetPNSDataVersion();
			}
			else
			{
				prodSrvSmbUpdatesVersion = GetProductAndServicesVersion(PRODUCT_AND_SERVICES_AUTO_UPDATE_VERSION);
			}		

			// Assemble the full product version for comparison
			// Assume at a minimum that you are running with the latest Auto Update product and services data already installed. Leave out the optional QCNumber.
			string prodSrvVersionToCompare = FlavorManager.GetVersionID() + "." + FlavorManager.GetMinorRelease() + "." + FlavorManager.GetServiceRelease().ToString("00") + ".000";

			// If there's no Auto Update Version, or it is lower than the assumption, use the assumption.
			if (prodSrvSmbUpdatesVersion.Length == 0 || String.Compare(prodSrvVersionToCompare, prodSrvSmbUpdatesVersion) > 0)
			{
				prodSrvSmbUpdatesVersion = prodSrvVersionToCompare;
			}

			return prodSrvSmbUpdatesVersion;
		}

		/// <summary>
		/// Writes to the same source that the getter reads for the same flag. No floor is applied,
		/// so the exact string given is stored.
		/// </summary>
		public static void SetProductAndServicesAutoUpdateVersion(bool PNSDataUpdate, string version)
		{
			if (PNSDataUpdate)
			{
				SetPNSDataVersion(version);
			}
			else
			{
				SetProductAndServicesVersion(PRODUCT_AND_SERVICES_AUTO_UPDATE_VERSION, version);
			}	
		}

		/// <summary>
		/// Creates a new ManagedTaxInfo on each read and passes its version to
		/// OnlineUpdateHelper.GetFullyQualifiedTaxVersion.
		/// </summary>
		public static string TaxAutoUpdateVersion
		{
			get 
			{
				ManagedTaxInfo taxInfo = new ManagedTaxInfo();
				return OnlineUpdateHelper.GetFullyQualifiedTaxVersion(taxInfo.GetTaxInfoVersion());
			}
		}

		public static string MainProgramAutoUpdateVersion
		{
			get
			{
				string buildNumber = FlavorManager.GetBuildNumber();
				string versionToReturn = string.Empty;
				if ((buildNumber.Length > 1) && buildNumber.Contains('.'))
				{
					//drop the last .{QCNumber}
					int lastIndex = buildNumber.LastIndexOf('.');
					versionToReturn = buildNumber.Substring(0, lastIndex);
				}
				else
				{
					LoggingOnlineUpdate.LogOutput(string.Format(Resources.LogUnexpectedFormatInFullBuild, buildNumber));
					versionToReturn = buildNumber;
				}
				return versionToReturn;
			}
		}

		public static bool UseSageAutoUpdateStagingServer
		{
			get
			{
				return RegistryUtility.GetBoolValue(ONLINE_UPDATE_APP_KEY, ONLINE_UPDATE_USE_AUTOUPDATE_STAGING_SERVER, false);
			}
		}

		public static bool UsingAuthenticatedProxyServer
		{
			get
			{
				// The && short-circuits, so the proxy authentication check against the web service
				// URL runs only when a proxy connection is reported.
				return Win32.IsInternetConnectedViaProxy() && InternetConnection.IsProxyAuthenticationRequired(SageAutoUpdate.WebServiceURL);
			}
		}

		public static int SageAutoUpdateProductGroupTest
		{
			get
			{
				return RegistryUtility.GetIntValue(ONLINE_UPDATE_APP_KEY, SAGE_AUTO_UPDATE_PRODUCT_GROUP_TEST);
			}
		}

		public static string GetVersion(string productName)
		{
			string key = PRODUCT_KEY + @"\" + productName;
			// Reads the Version value of the subkey with the given name under PRODUCT_KEY.
			// ReadZenvatoProducts treats null or empty as not installed.
			return RegistryUtility.GetStringValue(key, ONLINE_UPDATE_PAW_PRODUCT_VERSION);
		}

		/// <summary>
		/// The static constructor calls this to set ONLINE_UPDATE_APP_KEY. It is also public, so
		/// callers can get the same path directly.
		/// </summary>
		public static string GetOnlineUpdateKey()
		{
			return @"SOFTWARE\Zenvato\Version\" + FlavorManager.GetVersionID() + @"\Online Update";
		}

		/// <summary>
		/// keyToSearch is a value name under the ProductAndServices key. A missing value returns an
		/// empty string, which GetProductAndServicesAutoUpdateVersion replaces with its floor.
		/// </summary>
		private static string GetProductAndServicesVersion(string keyToSearch)
		{
			return RegistryUtility.GetStringValue(PRODUCT_AND_SERVICES_UPDATE_VERSIONS, keyToSearch, string.Empty);
		}

		/// <summary>
		/// Writes a value under the same ProductAndServices key that GetProductAndServicesVersion
		/// reads.
		/// </summary>
		private static void SetProductAndServicesVersion(string keyToSearch, string version)
		{
            RegistryUtility.SetStringValue(PRODUCT_AND_SERVICES_UPDATE_VERSIONS, keyToSearch, version);
            LoggingOnlineUpdate.LogOutput(string.Format(Resources.LogRegistryKeyChanged, keyToSearch, version));            
		}

		/// <summary>
		/// Reads the PNSDataVersion entry of the [VerInfo] section in VerInfo.ini under
		/// ZenvatoPaths.DataPath, using a 1024-character buffer and an empty default. A missing
		/// file or entry yields an empty string after Trim.
		/// </summary>
		private static string GetPNSDataVersion()
		{
			string verInfoFilePath = Path.Combine(ZenvatoPaths.DataPath, "VerInfo.ini");

			StringBuilder sb = new StringBuilder(1024);
			Win32.GetPrivateProfileString("VerInfo", "PNSDataVersion", string.Empty, sb, 1024, verInfoFilePath);
			return sb.ToString().Trim();
		}

		/// <summary>
		/// Writes to the same ini entry that GetPNSDataVersion reads. It logs with the same message
		/// used for registry writes.
		/// </summary>
		private static void SetPNSDataVersion(string version)
		{
            string verInfoFilePath = Path.Combine(ZenvatoPaths.DataPath, "VerInfo.ini");

            Win32.WritePrivateProfileString("VerInfo", "PNSDataVersion", version, verInfoFilePath);
            LoggingOnlineUpdate.LogOutput(string.Format(Resources.LogRegistryKeyChanged, "PNSDataVersion", version));
		}
	}
}
