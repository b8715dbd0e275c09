namespace PelvoVia.End.Utility
{
    /// <summary>
    /// This class provides a few static properties in order to confine the use of known magic strings used 
    /// in these utilities.  This class is specific to the needs of the this utility/interop methods contained
    /// and may be easily subclassed for other usages.
    /// </summary>
    public static class InstallshieldInfo
    {
        #region Properties
		/// <summary>
		/// This string identifies the Installshield Install/Uninstall program file name... follows the structure
		/// InstallationInformation\{ProductId}\InstallExecutableName
		/// </summary>
        public static string ExecutableName
        {
            // Installer program file name found in each product's folder.
            get
            {
                return "_setup.exe";
            }
        }

		/// <summary>
		/// name of directory installshield uses for info... product info etc in below example. appears after first part of path
		/// product folder name follows this depending on product
		/// c:\Program Files\InstallShield Installation Information\{17E2A1F4-58B9-4893-BDF7-6096A191C525}\_setup.exe
		/// </summary>
		public static string InstallationInformation
		{
			// The trailing backslash lets the product code be appended directly.
			get
			{
				return @"InstallShield Installation Information\";
			}
		}
		#endregion
	}
}
