using System;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.CollectData.Common
{
    public static class InternetSupport
    {
        public static bool IsConnectedToInternet()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }
    }

    /// <summary>The data files: the shared documents folder and the files' attributes.</summary>
    public static class FileManager
    {
        /// <summary>
        /// The all-users documents folder (Windows: %PUBLIC%\Documents), without falling back on the
        /// user's own documents; false when there is none.
        /// </summary>
        public static bool GetOnlySharedDocsFolder(ref string folder)
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
            if (string.IsNullOrEmpty(path) && !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("PUBLIC")))
            {
                path = Path.Combine(Environment.GetEnvironmentVariable("PUBLIC"), "Documents");
            }
            folder = path ?? string.Empty;
            return folder.Length > 0;
        }

        public static bool IsFileExists(string path)
        {
            return File.Exists(path);
        }

        public static void SetNormalFileAttribute(string path)
        {
            if (File.Exists(path))
            {
                File.SetAttributes(path, FileAttributes.Normal);
            }
        }

        public static void SetHiddenFileAttribute(string path)
        {
            if (File.Exists(path))
            {
                File.SetAttributes(path, File.GetAttributes(path) | FileAttributes.Hidden);
            }
        }
    }

    public static class LogHelper
    {
        public static void LogError(string message)
        {
            ZenvatoLogFile.Instance.Error(LogFile.LogCategory.Zenvato, message);
        }
    }

    /// <summary>True inside the product's own unit-test runs (MSTest), where nothing is collected.</summary>
    public static class UnitTestDetector
    {
        public static bool IsInUnitTest
        {
            get
            {
                return AppDomain.CurrentDomain.GetAssemblies().Any(a =>
                    a.FullName.StartsWith("Microsoft.VisualStudio.QualityTools.UnitTestFramework", StringComparison.OrdinalIgnoreCase) ||
                    a.FullName.StartsWith("Microsoft.VisualStudio.TestPlatform.TestFramework", StringComparison.OrdinalIgnoreCase));
            }
        }
    }
}
