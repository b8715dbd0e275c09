// Stands in for the vendor's auto-update client library (Sage.Ssdp.Security.Client, not served): the
// client of the update service. It posts the installation to <UpdateServiceUri>/check and reads the
// offered updates back (JSON), gives each update's download address (<UpdateServiceUri>/files/<id>/<file>),
// and checks a downloaded package against the update's SHA-256, then unpacks it: a package is a zip
// holding the update's file, which is written beside it. The update service itself is
// stubs/AutoUpdateServer.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Text;

namespace Sage.Ssdp.Security.Client
{
    public class AutoUpdateEvents
    {
        public delegate void LogMessageEventTarget(string logMessage);
    }

    public class AutoUpdateClient : IDisposable
    {
        public event AutoUpdateEvents.LogMessageEventTarget LogMessage;

        public string UpdateServiceUri { get; set; }

        /// <summary>Milliseconds allowed for a check to be answered.</summary>
        public int CheckTimeout { get; set; }

        /// <summary>Milliseconds allowed to connect.</summary>
        public int ConnectTimeout { get; set; }

        /// <summary>Milliseconds a download may stall.</summary>
        public int DownloadActivityTimeout { get; set; }

        /// <summary>The folder downloaded packages are in (VerifyAndUnpack looks there).</summary>
        public string DownloadDir { get; set; }

        /// <summary>The updates the service offers the installation (newer than its version); throws when the service fails.</summary>
        public ISoftwareUpdate[] CheckForUpdates(IApplicationInstall applicationInstall)
        {
            Log("Checking for updates of " + applicationInstall.ProductId + " " + applicationInstall.VersionId + " at " + UpdateServiceUri);
            var request = (HttpWebRequest)WebRequest.Create(UpdateServiceUri.TrimEnd('/') + "/check");
            request.Method = "POST";
            request.ContentType = "application/json";
            request.Timeout = ConnectTimeout > 0 ? Math.Max(ConnectTimeout, CheckTimeout) : 100000;
            var installSerializer = new DataContractJsonSerializer(typeof(AppInstall));
            var install = applicationInstall as AppInstall ?? Copy(applicationInstall);
            using (Stream body = request.GetRequestStream())
            {
                installSerializer.WriteObject(body, install);
            }
            using (var response = (HttpWebResponse)request.GetResponse())
            using (Stream stream = response.GetResponseStream())
            {
                var updates = (SoftwareUpdate[])new DataContractJsonSerializer(typeof(SoftwareUpdate[])).ReadObject(stream);
                Log(updates.Length + " update(s) offered");
                return updates.Cast<ISoftwareUpdate>().ToArray();
            }
        }

        /// <summary>Where the update's package is downloaded from.</summary>
        public string DownloadFileURI(ISoftwareUpdate update)
        {
            return UpdateServiceUri.TrimEnd('/') + "/files/" + Uri.EscapeDataString(update.UpdateId) + "/" + Uri.EscapeDataString(update.FileName);
        }

        /// <summary>
        /// Checks the downloaded package (DownloadDir/fileName) against the update's hash and unpacks
        /// the file it holds into DownloadDir. Empty on success, else what failed.
        /// </summary>
        public string VerifyAndUnpack(ISoftwareUpdate update, string fileName)
        {
            string path = Path.Combine(DownloadDir ?? string.Empty, fileName);
            if (!File.Exists(path))
            {
                return "The package " + path + " was not downloaded.";
            }
            string hash;
            using (var sha = SHA256.Create())
            using (var file = File.OpenRead(path))
            {
                hash = string.Concat(sha.ComputeHash(file).Select(b => b.ToString("x2")));
            }
            if (!string.Equals(hash, update.FileHash, StringComparison.OrdinalIgnoreCase))
            {
                Log("The package " + fileName + " does not match update " + update.UpdateId);
                return "The package " + fileName + " does not match the update.";
            }
            using (ZipArchive archive = ZipFile.OpenRead(path))
            {
                foreach (ZipArchiveEntry entry in archive.Entries.Where(e => e.Name.Length > 0))
                {
                    entry.ExtractToFile(Path.Combine(DownloadDir, entry.Name), true);
                }
            }
            Log("The package " + fileName + " is verified and unpacked");
            return string.Empty;
        }

        public void Dispose()
        {
        }

        private static AppInstall Copy(IApplicationInstall source)
        {
            var copy = new AppInstall
            {
                ProductId = source.ProductId, VersionId = source.VersionId, ProductGroup = source.ProductGroup, OS = source.OS,
                DetailedOS = source.DetailedOS, Locale = source.Locale, ClientId = source.ClientId, SerialNumber = source.SerialNumber,
            };
            foreach (var pair in source.Properties)
            {
                copy.Properties[pair.Key] = pair.Value;
            }
            return copy;
        }

        private void Log(string message)
        {
            LogMessage?.Invoke(message);
        }
    }
}
