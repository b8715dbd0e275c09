using System;
using System.IO;
using System.Threading;
using System.Xml;

namespace Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks
{
    /// <summary>
    /// An open source company. The company file the user picks (*.qbw) is a small XML file,
    /// &lt;QuickBooksCompany Version="2012" /&gt;; each entity's records are a DataSet XML file beside
    /// it, named "&lt;company file name&gt;.&lt;entity&gt;.xml" (for Acme.qbw: Acme.Vendor.xml, Acme.Invoices.xml...).
    /// </summary>
    public class QuickBooksConnection : IDisposable
    {
        /// <summary>The reader version the conversion needs.</summary>
        public const string REQUIRED_OFFICEQ6_VERSION = "1.0";

        /// <summary>The version of this reader.</summary>
        private const string READER_VERSION = "1.0";

        private static volatile bool s_stopMonitor;
        private static Thread s_monitor;

        public QuickBooksConnection(string fileName)
        {
            FileName = fileName;
            if (!File.Exists(fileName))
                throw new QBDatabaseConnectionException("The company file " + fileName + " could not be found.");
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(fileName);
                if (doc.DocumentElement == null || doc.DocumentElement.Name != "QuickBooksCompany")
                    throw new QuickBookFileFormatException(fileName + " is not a company file.");
                CurrentDatabaseVersion = doc.DocumentElement.GetAttribute("Version");
            }
            catch (XmlException ex)
            {
                throw new QuickBookFileFormatException(fileName + " is not a company file.", ex);
            }
            catch (UnauthorizedAccessException ex)
            {
                throw new QBSecurityException("The company file " + fileName + " may not be read.", ex);
            }
        }

        public string FileName { get; }

        public string CurrentDatabaseVersion { get; }

        /// <summary>The file holding one entity's records.</summary>
        public string EntityFile(string entityFileName)
        {
            return Path.Combine(Path.GetDirectoryName(Path.GetFullPath(FileName)),
                Path.GetFileNameWithoutExtension(FileName) + "." + entityFileName + ".xml");
        }

        public bool ValidateReaderLibraryVersion(out string loadedLibraryVersion)
        {
            loadedLibraryVersion = READER_VERSION;
            return new Version(READER_VERSION) >= new Version(REQUIRED_OFFICEQ6_VERSION);
        }

        public void Close()
        {
        }

        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// Watches the company file on a thread of its own and calls <paramref name="handler"/> once
        /// no other program holds it open, or not at all if EndBlockUntilOpen comes first.
        /// </summary>
        public static void BlockUntilOpenAsync(string fileName, BlockUntilOpenHandler handler)
        {
            EndBlockUntilOpen(true);
            s_stopMonitor = false;
            s_monitor = new Thread(() =>
            {
                while (!s_stopMonitor)
                {
                    try
                    {
                        using (new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.None))
                        {
                        }
                        handler();
                        return;
                    }
                    catch (IOException)
                    {
                        Thread.Sleep(500);
                    }
                }
            });
            s_monitor.IsBackground = true;
            s_monitor.Start();
        }

        /// <summary>Stops the watch; with <paramref name="block"/>, waits for its thread to end.</summary>
        public static void EndBlockUntilOpen(bool block)
        {
            s_stopMonitor = true;
            Thread monitor = s_monitor;
            if (block && monitor != null && monitor != Thread.CurrentThread)
                monitor.Join();
        }
    }
}
