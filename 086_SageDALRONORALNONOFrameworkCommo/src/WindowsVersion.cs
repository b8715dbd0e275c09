/*
 * Reports the host OS version from Environment.OSVersion, through two version-threshold flags and
 * a display name for a few known major.minor pairs.
 */
using System;

namespace Sage.DALRONO.RALNONO.Framework.Common
{
	#region Public Class WindowsVersion
	public class WindowsVersion
	{
		#region Public Static Properties
		public static bool IsVistaOrLater
		{
			get	
			{
				return (Environment.OSVersion.Platform == PlatformID.Win32NT) &&
					   (Environment.OSVersion.Version.Major >= 6);
			}
		}

        /// <summary>
        /// Method can evealuate if the host OS is Windows 8 or later ?
        /// </summary>
        public static bool IsWindows8OrLater
        {
            get
            {
                Version ver23 = new Version(6, 2);
                // Compares major, then minor, so 6.1 gives false and 6.2 or 10.0 gives true;
                // unlike IsVistaOrLater, the platform is not checked.
                return (Environment.OSVersion.Version >= ver23);
            }
        }

		public static string DetailedOSVersion
		{
			get	
			{
				// ToString(2) keeps only major.minor, so 6.1.7601 becomes "6.1".
				switch (Environment.OSVersion.Version.ToString(2))
				{
					case "5.1": return "Windows XP";
					case "5.2": return "Windows Server 2003";
					case "6.0": return "Windows Vista / Windows Server 2008";
					case "6.1": return "Windows 7 / Windows Server 2008 R2";
				}

				// Pairs not listed fall back to the full version string.
				return Environment.OSVersion.VersionString;
			}
		}
		#endregion	
	}
	#endregion
}
