using System;
using System.Collections.ObjectModel;
using System.IO;

namespace Sage.Zenvato.OnlineUpdate.BusinessLogic
{
    /// <summary>
    /// One offered update as the updates file (UpdateProgramInfoStorage) lists it: the program it is
    /// for, its kind and installer, the server's and the installed version, its texts and download
    /// address, and what the user chose. Its download is kept in the online update folder under the
    /// file name of its URL.
    /// </summary>
    public class UpdateProgramInfo
    {
        /// <summary>What the update is for; the names are written to the updates file.</summary>
        public enum UpdateType
        {
            MainProgram,
            Tax,
            ProductAndServices,
            Update,
        }

        /// <summary>How the update is installed; the names are the file's InstallerType values.</summary>
        public enum InstallerType
        {
            /// <summary>A setup program that the installer selection starts.</summary>
            ExternalInstaller,
            /// <summary>A package that the program unpacks itself (products and services data).</summary>
            InternalInstaller,
        }

        public UpdateProgramInfo()
        {
            ProgramName = string.Empty;
            ServerVersion = string.Empty;
            ClientVersion = string.Empty;
            ShortDescription = string.Empty;
            LongDescription = string.Empty;
            DescriptionURL = string.Empty;
            URL = string.Empty;
            FileSize = string.Empty;
            OnlineUpdateID = string.Empty;
            Dependency = string.Empty;
        }

        public string ProgramName { get; set; }
        public UpdateType OnlineUpdateType { get; set; }
        public InstallerType InstallationType { get; set; }
        /// <summary>The version the update server offers.</summary>
        public string ServerVersion { get; set; }
        /// <summary>The installed version of the program (empty when it is not installed).</summary>
        public string ClientVersion { get; set; }
        public int Importance { get; set; }
        public string ShortDescription { get; set; }
        public string LongDescription { get; set; }
        public string DescriptionURL { get; set; }
        public string URL { get; set; }
        public string FileSize { get; set; }
        /// <summary>The update's identifier at the update service.</summary>
        public string OnlineUpdateID { get; set; }
        public bool RequiresPlan { get; set; }
        /// <summary>Whether the subscriptions allow installing it.</summary>
        public bool EligibleForUpdate { get; set; }
        public string Dependency { get; set; }
        public bool RequiresDBConversion { get; set; }
        public bool RequiresAdminRights { get; set; }
        public bool IsServerPatch { get; set; }
        /// <summary>Chosen for download (newer than the installed version, or ticked by the user).</summary>
        public bool SelectedForDownload { get; set; }

        /// <summary>Where the download is kept: the online update folder and the file name of the URL.</summary>
        public string DownloadFileName
        {
            get { return Path.Combine(OnlineUpdateSettings.AppPath, Path.GetFileName(URL)); }
        }

        /// <summary>
        /// A products-and-services update of the shared data (unpacked into the data folder, versioned
        /// in its VerInfo.ini) rather than of the program's own files.
        /// </summary>
        public bool IsPNSDataUpdate
        {
            get
            {
                return OnlineUpdateType == UpdateType.ProductAndServices
                    && ProgramName.IndexOf("PNSData", StringComparison.OrdinalIgnoreCase) >= 0;
            }
        }

        /// <summary>Newer than what is installed.</summary>
        private bool IsNewer
        {
            get { return ServerVersion.Length > 0 && ProductVersionChecker.VersionIsLess(ClientVersion, ServerVersion); }
        }

        /// <summary>To be downloaded in the background: newer than what is installed and not downloaded yet.</summary>
        public bool IsValidOnlineUpdateForDownload()
        {
            return IsNewer && !File.Exists(DownloadFileName);
        }

        /// <summary>Ready to install: newer than what is installed, downloaded and signed.</summary>
        public bool IsValidOnlineUpdateForInstall()
        {
            return IsNewer && OnlineUpdateHelper.FileAvailableForInstall(DownloadFileName);
        }

        /// <summary>
        /// A tax update for the tax year registered for (its program name ends in the year's last two
        /// digits), newer than what is installed, downloaded and signed.
        /// </summary>
        public bool IsValidTaxUpdateForInstall(string taxRegistrationYear)
        {
            return OnlineUpdateType == UpdateType.Tax
                && !string.IsNullOrEmpty(taxRegistrationYear) && taxRegistrationYear.Length >= 2
                && ProgramName.EndsWith(taxRegistrationYear.Substring(taxRegistrationYear.Length - 2))
                && IsValidOnlineUpdateForInstall();
        }

        /// <summary>Reads an UpdateType name of the updates file; false for any other text.</summary>
        public static bool ParseXMLUpdateType(string text, ref UpdateType updateType)
        {
            return ParseName(text, ref updateType);
        }

        /// <summary>Reads an InstallerType name of the updates file or the service; false for any other text.</summary>
        public static bool ParseXMLInstallerType(string text, ref InstallerType installerType)
        {
            return ParseName(text, ref installerType);
        }

        private static bool ParseName<T>(string text, ref T value) where T : struct
        {
            if (string.IsNullOrEmpty(text) || !Enum.IsDefined(typeof(T), text))
            {
                return false;
            }
            value = (T)Enum.Parse(typeof(T), text);
            return true;
        }
    }

    /// <summary>The offered updates (OnlineUpdateCore.UpdateCollection and the filtered lists made from it).</summary>
    public class UpdateProgramInfoCollection : Collection<UpdateProgramInfo>
    {
        /// <summary>Which external-installer updates FilterSilentUpdatesCollection keeps.</summary>
        public enum FilterExternalInstallerType
        {
            FilterForSilentDownload,
            FilterForSilentInstall,
        }

        /// <summary>The update for the program of that name; null when none is listed.</summary>
        public UpdateProgramInfo GetProgram(string programName)
        {
            foreach (UpdateProgramInfo program in this)
            {
                if (program.ProgramName == programName)
                {
                    return program;
                }
            }
            return null;
        }
    }

    /// <summary>Compares dotted version numbers ("2026.2.01.004") part by part.</summary>
    public static class ProductVersionChecker
    {
        /// <summary>
        /// True when the first version is lower than the second. Parts compare as numbers (missing
        /// parts are 0); an empty first version is lower than any non-empty one.
        /// </summary>
        public static bool VersionIsLess(string version, string otherVersion)
        {
            if (string.IsNullOrEmpty(otherVersion))
            {
                return false;
            }
            if (string.IsNullOrEmpty(version))
            {
                return true;
            }
            string[] parts = version.Split('.'), otherParts = otherVersion.Split('.');
            for (int i = 0; i < Math.Max(parts.Length, otherParts.Length); i++)
            {
                long part = i < parts.Length ? ParsePart(parts[i]) : 0;
                long otherPart = i < otherParts.Length ? ParsePart(otherParts[i]) : 0;
                if (part != otherPart)
                {
                    return part < otherPart;
                }
            }
            return false;
        }

        private static long ParsePart(string part)
        {
            long value;
            return long.TryParse(part.Trim(), out value) ? value : 0;
        }
    }
}
