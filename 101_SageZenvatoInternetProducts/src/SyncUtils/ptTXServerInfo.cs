/*
 * Settings are read from a txserver.ini file next to the executing assembly and used to build the
 * sync wizard addresses. Every lookup goes through getServiceParamAsString, which falls back to
 * the caller's default when the file is missing or unreadable, or when it has no non-empty value.
 * The int and bool readers convert that string. SyncWizardUrl appends the client version,
 * per-service status data from ZenvatoApp and PayrollServiceType to the base URL.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Sage.Zenvato.InternetProducts.SyncUtils {
	[ComVisible(false)]
	public static class ptTXServerInfo {
		private static string g_sIniFileName = @"\txserver.ini";
		private static string g_sDefaultServerUrl = @"https://txserver.example/";
		private static int g_lDefaultChunkSize = 512000;

		public static string getServerUrl()
		{
			return getServiceParamAsString("server", "URL", g_sDefaultServerUrl);
		}

		/// <summary>
		/// Gets the ChunkSize in bytes for the service
		/// </summary>
		/// <param name="ServiceName">Specific service defined in the TxServer.ini file</param>
		/// <returns>Chunk size in bytes</returns>
		public static int getChunkSize(string ServiceName)
		{
			return getServiceParamAsLong(ServiceName, "ChunkSize", g_lDefaultChunkSize);
		}

		public static string getServiceParamAsString(string sServiceName, string sParamName, string sDefault)
		{
			var sValue = sDefault;
			try
			{
				if (File.Exists(IniPath))
				{
					string[] sAllLines = File.ReadAllLines(IniPath);
					bool bInSection = false;
					string sSection = "[" + sServiceName + "]";

					// Lines before the matching [section] header only switch bInSection. After the
					// header, every later line is checked, including lines under later headers,
					// and the first line that starts with the name and holds '=' supplies the
					// trimmed text after '='.
					foreach (string sLine in sAllLines)
					{
						if (!bInSection)
						{
							// The header match ignores case but must cover the whole line, so
							// surrounding spaces prevent a match.
							bInSection = string.Compare(sLine, sSection, true) == 0;
							continue;
						}

						if (sLine.StartsWith(sParamName, StringComparison.OrdinalIgnoreCase))
						{
							int n = sLine.IndexOf('=');
							if (n != -1)
							{
								sValue = sLine.Substring(n + 1).Trim();
								break;
							}
						}
					}
				}
			}
			catch
			{
				sValue = sDefault;
			}

			if (string.IsNullOrEmpty(sValue))
			{
				sValue = sDefault;
			}

			return sValue;
		}

		public static int getServiceParamAsLong(
			string sServiceName, string sParamName, int lDefault)
		{
			var lValue = lDefault;

			try
			{
				// The default is passed in as text, so a missing key parses back to it: no
				// ChunkSize gives "512000" and then 512000. Non-numeric text also yields the
				// default.
				lValue = int.Parse(getServiceParamAsString(sServiceName, sParamName, lDefault.ToString()));
			}
			catch
			{
				lValue = lDefault;
			}

			return lValue;
		}

		public static bool getServiceParamAsBoolean(
			string sServiceName, string sParamName, bool bDefault)
		{
			// Only a value equal to "true", in any case, returns true. Because bool.ToString gives
			// "True" or "False", a missing key returns the default.
			return string.Compare(getServiceParamAsString(
				sServiceName, sParamName, bDefault.ToString()), "true", true) == 0;
		}

		public static bool isSmartSyncDisabled(string ServiceName)
		{
			return getServiceParamAsBoolean(ServiceName, "DisableSmartSync", false);
		}

		private static string IniPath
		{
			get
			{
				string sPath = Assembly.GetExecutingAssembly().Location;
				// This keeps everything before the last backslash, so dir\lib.dll becomes dir, and
				// then \txserver.ini is appended.
				sPath = sPath.Substring(0, sPath.Length - (sPath.Length - sPath.LastIndexOf('\\')));
				sPath += g_sIniFileName;
				return sPath;
			}
		}

		public static string SyncWizardErrorUrl
		{
			get
			{
				var sPath = "file://";
                // Trimming trailing backslashes avoids a doubled separator before the appended
                // relative path.
                sPath += ZenvatoApp.Instance.ApplicationPath.TrimEnd('\\');
				sPath += @"\ProductServices\TransactionCenter\ServerError.htm";
				return sPath;
			}
		}

		public static string SyncWizardUrl
		{
			get
			{
				string sParams = "?ClientVersion=" + ZenvatoApp.Instance.ProductVersion;

				UpdateParamsForServiceObsolete("PWA Support", "PWA", ref sParams);
				UpdateParamsForServiceObsolete("Website Trader", "WST", ref sParams);
				UpdateParamsForServiceObsolete("Direct Deposit", "PDD", ref sParams);
				UpdateParamsForServiceObsolete("PPS", "PPS", ref sParams);

				sParams += "&PayrollServiceType=" +  Convert.ToString(PayrollServiceType);

				return BaseSyncWizardUrl + sParams;
			}
		}

		public static string BaseSyncWizardUrl
		{
			get
			{
				return ptTXServerInfo.getServiceParamAsString("WEBSYNC", "URL", "https://sync.example");
			}
		}

		public static int PayrollServiceType { get; set; }

   

		/// <summary>
		/// Find a service from list. If matched finds the Enforce Date and Status
		/// </summary>
		/// <param name="sPAWServiceID"></param>
		/// <param name="sWebServiceID"></param>
		/// <param name="sParams"></param>
		private static void UpdateParamsForServiceObsolete(
			string sPAWServiceID,
			string sWebServiceID,
			ref string sParams)
		{
			try
			{
				string sStatus = string.Empty;
				DateTime dateEnforced = DateTime.MaxValue;

				if (ZenvatoApp.Instance.GetServiceFinalDateAndStatus(
					sPAWServiceID,
					ref sStatus,
					ref dateEnforced))
				{
					// Status and date are added only when the lookup returns true, and any
					// exception is swallowed, so that service is simply left out of the query.
					sParams += "&" + sWebServiceID + "Status=" + sStatus;
					// The '/' in this custom format is replaced by the current culture's date
					// separator.
					sParams += "&" + sWebServiceID + "EnforceDate=" + dateEnforced.ToString("MM/dd/yyyy");
				}
			}
			catch (Exception)
			{
			}
		}
	}
}
