/*
 * Diagnostic test that checks each detected installation's data folder for a fixed set of files
 * its release needs. Execute matches every INI entry in ZenvatoIniInfoList to a file list by its
 * ReleaseYear string, then scans DataPath and all its subfolders once. For each listed file it
 * reports the size and modified time, or MISSING, and adds a warning when the file is below its
 * minimum size, older than the release's build date, or dated in the future. It then warns about
 * every zero-length .DAT file found. Findings go out only through the write methods, and Execute
 * returns true whenever it completes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DiagnosticTest
{
    class NeededFilesCheck : ZenvatoDiagnosticTestBase, IDiagnosticTest
    {
        public string Name { get { return "Needed Files Check"; } }

        public string Description { get { return "Verify the Data Path contains necessary files."; } }

        public string Category { get { return "Data Path"; } }

        public IEnumerable<string> Releases { get { return StandardReleases; } }

        public IEnumerable<string> Products { get { return new List<string>(); } }

        public IEnumerable<string> OperatingSystems { get { return StandardOperatingSystems; } }

        public string Version { get { return "1.0"; } }

        public bool Execute()
        {
            // Rebuilt on each call. Keys are matched by exact string against ReleaseYear, so a
            // year not among the four added below, or an empty ReleaseYear, is reported and
            // skipped.
            Dictionary<string, IEnumerable<CriticalFileInformation>> criticalFilesForVersions = new Dictionary<string, IEnumerable<CriticalFileInformation>>();

            criticalFilesForVersions.Add("2022", criticalFilesR2022);
            criticalFilesForVersions.Add("2023", criticalFilesR2023);
            criticalFilesForVersions.Add("2024", criticalFilesR2024);
            criticalFilesForVersions.Add("2026", criticalFilesR2026);

            // No INI entries means no installation was detected, which produces a single message.
            if (ZenvatoIniInfoList.Count > 0)
            {
                foreach (ZenvatoIniInfo iniInfo in ZenvatoIniInfoList)
                {
                    IEnumerable<CriticalFileInformation> criticalFilesForThisRelease;
                    if (!criticalFilesForVersions.TryGetValue(iniInfo.ReleaseYear, out criticalFilesForThisRelease))
                    {
                        WriteFormatLine("Critical file list for release {0} could not be found!", iniInfo.ReleaseYear);

                        continue;
                    }

                    WriteLine();
                    WriteFormatLine("Ini File: {0}", iniInfo.PathName);

                    if (!string.IsNullOrEmpty(iniInfo.DataPath))
                    {
                        DirectoryInfo dataDir = new DirectoryInfo(iniInfo.DataPath);
                        FileInfo[] allFilesInDataPath;
                        FileInfo[] allDataFilesInDataPath;
                        try
                        {
                            // Both scans recurse into subfolders, so one unreadable folder
                            // anywhere in the tree throws and skips the whole INI entry.
                            allFilesInDataPath = dataDir.GetFiles("*", SearchOption.AllDirectories);
                            allDataFilesInDataPath = dataDir.GetFiles("*.DAT", SearchOption.AllDirectories);
                        }
                        catch (Exception ex)
                        {
                            WriteFormatLine("Error: Data Path {0} could not be read: {1}", iniInfo.DataPath, ex.Message);
                            continue;
                        }

                        WriteLine("Critical Files:");
                        WriteLine("");
                        foreach (CriticalFileInformation fileToFind in criticalFilesForThisRelease)
                        {
                            // The name comparison ignores case, so Options.DAT matches
                            // OPTIONS.DAT. Because the search is recursive, the first match may
                            // lie in a subfolder.
                            FileInfo foundFile = allFilesInDataPath.FirstOrDefault(f => string.Compare(f.Name, fileToFind.Name, true) == 0);

                            if (foundFile != null)
                            {
                                string sizeDisplay = "ZERO LENGTH";
                                if (foundFile.Length > 0)
                                {
                                    // convert to K
                                    long sizeInK = (foundFile.Length + (1024 - 512)) / 1024;
                                    // The sum above rounds to the nearest KB, with halves rounding
                                    // up: 1536 bytes gives (1536 + 512) / 1024 = 2, and a 300-byte
                                    // file shows 0 KB, not ZERO LENGTH.
                                    sizeDisplay = string.Format("{0} KB", sizeInK);
                                }
                                WriteFormatLine("   - {0}: {1}  Modified date: {2}", foundFile.Name, sizeDisplay, foundFile.LastWriteTime);

                                string concerns = string.Empty;
                                // MinSize is in bytes, unlike the KB display; e.g. ATTRIB.DDF
                                // needs at least 98304 bytes, shown as 96 KB.
                                if (foundFile.Length < fileToFind.MinSize)
                                {
                                    concerns += "Length too short. ";
                                }

                                // The else-if adds at most one date concern. Too early is checked
                                // first, and a time after DateTime.Now counts as too late.
                                if (foundFile.LastWriteTime.CompareTo(fileToFind.MinDate) < 0)
                                {
                                    concerns += "Modified date too early. ";
                                }
                                else if (foundFile.LastWriteTime.CompareTo(DateTime.Now) > 0)
                                {
                                    concerns += "Modified date too late. ";
                                }

                                if (!concerns.Equals(string.Empty))
                                {
                                    WriteFormatLine("         - {0} might be damaged: {1}", foundFile.Name, concerns);
                                }
                            }
                            else
                            {
                                WriteFormatLine("   - {0}: MISSING", fileToFind.Name);
                            }
                        }

                        long size = 0;

                        WriteLine("");
                        // Separate from the list above, every .DAT file in the tree is checked,
                        // and only a file of zero bytes triggers the warning. The number printed
                        // is that byte count.
                        foreach (FileInfo fi in allDataFilesInDataPath)
                        {
                            size = fi.Length;
                            if (size < 1)
                            {
                                WriteFormatLine("****WARNING**** {0} Contains {1} KB!", fi, size);
                            }
                        }
                    }
                    else
                    {
                        // Reached when the INI had no DATAPATH key, because the INI reader leaves
                        // DataPath null in that case.
                        WriteFormatLine("Error: DATAPATH tag not found in the Zenvato or Sage 50 INI file.");
                    }
                }
            }
            else
            {
                WriteFormatLine("A Zenvato or Sage 50 data path could not be detected.");
            }

            return true;
        }

        /// <summary>
        /// Static field initializers run in textual order, so each build date must stay above the
        /// array that uses it. Otherwise the array would capture default(DateTime), and the
        /// too-early check could never fire.
        /// </summary>
        private static readonly DateTime r2022BuildDate = new DateTime(2021, 3, 26);

        /// <summary>
        /// One expected file: Name is matched ignoring case, MinSize is in bytes, and MinDate is
        /// the earliest acceptable last-write time.
        /// </summary>
        private class CriticalFileInformation
        {
            public string Name { get; private set; }
            public int MinSize { get; private set; }
            public DateTime MinDate { get; private set; }

            public CriticalFileInformation(string name, int minSize, DateTime date)
            {
                Name = name; MinSize = minSize; MinDate = date;
            }
        }

        /// <summary>
        /// Every release list names the same twelve files; only some minimum sizes and the shared
        /// build date vary between releases.
        /// </summary>
        private static readonly CriticalFileInformation[] criticalFilesR2022 = new CriticalFileInformation[]
        {
            new CriticalFileInformation("ATTRIB.DDF", 98304, r2022BuildDate),
            new CriticalFileInformation("ENVSESS.DAT", 15360, r2022BuildDate),
            new CriticalFileInformation("ENVSETNG.DAT", 131072, r2022BuildDate),
            new CriticalFileInformation("FIELD.DDF", 241664, r2022BuildDate),
            new CriticalFileInformation("FILE.DDF", 81920, r2022BuildDate),
            new CriticalFileInformation("INDEX.DDF", 90112, r2022BuildDate),
            new CriticalFileInformation("LGNSESSN.DAT", 22528, r2022BuildDate),
            new CriticalFileInformation("Options.DAT", 18432, r2022BuildDate),
            new CriticalFileInformation("PROC.DDF", 102400, r2022BuildDate),
            new CriticalFileInformation("RPTDATAI.DAT", 2817024, r2022BuildDate),
            new CriticalFileInformation("STATUS.DAT", 2703360, r2022BuildDate),
            new CriticalFileInformation("Serial.DAT", 15360, r2022BuildDate)
        };

        private static readonly DateTime r2023BuildDate = new DateTime(2022, 3, 25);

        private static readonly CriticalFileInformation[] criticalFilesR2023 = new CriticalFileInformation[]
        {
            new CriticalFileInformation("ATTRIB.DDF", 98304, r2023BuildDate),
            new CriticalFileInformation("ENVSESS.DAT", 15360, r2023BuildDate),
            new CriticalFileInformation("ENVSETNG.DAT", 131072, r2023BuildDate),
            new CriticalFileInformation("FIELD.DDF", 241664, r2023BuildDate),
            new CriticalFileInformation("FILE.DDF", 81920, r2023BuildDate),
            new CriticalFileInformation("INDEX.DDF", 90112, r2023BuildDate),
            new CriticalFileInformation("LGNSESSN.DAT", 22528, r2023BuildDate),
            new CriticalFileInformation("Options.DAT", 18432, r2023BuildDate),
            new CriticalFileInformation("PROC.DDF", 102400, r2023BuildDate),
            new CriticalFileInformation("RPTDATAI.DAT", 2817024, r2023BuildDate),
            new CriticalFileInformation("STATUS.DAT", 2703360, r2023BuildDate),
            new CriticalFileInformation("Serial.DAT", 15360, r2023BuildDate)
        };

        private static readonly DateTime r2024BuildDate = new DateTime(2023, 7, 28);

        /// <summary>
        /// Compared with the earlier lists, ENVSETNG.DAT and STATUS.DAT have lower minimums here.
        /// </summary>
        private static readonly CriticalFileInformation[] criticalFilesR2024 = new CriticalFileInformation[]
        {
            new CriticalFileInformation("ATTRIB.DDF", 98304, r2024BuildDate),
            new CriticalFileInformation("ENVSESS.DAT", 15360, r2024BuildDate),
            new CriticalFileInformation("ENVSETNG.DAT", 81920, r2024BuildDate),
            new CriticalFileInformation("FIELD.DDF", 241664, r2024BuildDate),
            new CriticalFileInformation("FILE.DDF", 81920, r2024BuildDate),
            new CriticalFileInformation("INDEX.DDF", 90112, r2024BuildDate),
            new CriticalFileInformation("LGNSESSN.DAT", 22528, r2024BuildDate),
            new CriticalFileInformation("Options.DAT", 18432, r2024BuildDate),
            new CriticalFileInformation("PROC.DDF", 102400, r2024BuildDate),
            new CriticalFileInformation("RPTDATAI.DAT", 2817024, r2024BuildDate),
            new CriticalFileInformation("STATUS.DAT", 864768, r2024BuildDate),
            new CriticalFileInformation("Serial.DAT", 15360, r2024BuildDate)
        };

        private static readonly DateTime r2026BuildDate = new DateTime(2025, 3, 7);

        /// <summary>
        /// The ENVSESS.DAT and LGNSESSN.DAT minimums are higher here, and ENVSETNG.DAT is back at
        /// 131072 bytes.
        /// </summary>
        private static readonly CriticalFileInformation[] criticalFilesR2026 = new CriticalFileInformation[]
        {
            new CriticalFileInformation("ATTRIB.DDF", 98304, r2026BuildDate),
            new CriticalFileInformation("ENVSESS.DAT", 18432, r2026BuildDate),
            new CriticalFileInformation("ENVSETNG.DAT", 131072, r2026BuildDate),
            new CriticalFileInformation("FIELD.DDF", 241664, r2026BuildDate),
            new CriticalFileInformation("FILE.DDF", 81920, r2026BuildDate),
            new CriticalFileInformation("INDEX.DDF", 90112, r2026BuildDate),
            new CriticalFileInformation("LGNSESSN.DAT", 25600, r2026BuildDate),
            new CriticalFileInformation("Options.DAT", 18432, r2026BuildDate),
            new CriticalFileInformation("PROC.DDF", 102400, r2026BuildDate),
            new CriticalFileInformation("RPTDATAI.DAT", 2817024, r2026BuildDate),
            new CriticalFileInformation("STATUS.DAT", 864768, r2026BuildDate),
            new CriticalFileInformation("Serial.DAT", 15360, r2026BuildDate)
        };

        #region IDiagnosticTest properties

        /// <summary>
        /// Explicit interface implementation that forwards to the inherited Logger member, so
        /// setting it through the interface changes the one the class itself uses.
        /// </summary>
        ResultLogger IDiagnosticTest.Logger
        {
            get { return Logger; }
            set { Logger = value; }
        }

        #endregion
    }
}
