/*
 * Adds daily files and retention to LogFile. The file path carries the current date. The first
 * time a given path is seen, older files matching the log name are deleted, oldest first, until no
 * more than DaysToKeep remain. Subclasses supply the folder, the base name and storage for the
 * last checked path. Initialize clears that storage so the first path request runs a cleanup.
 */
using System;
using System.IO;

namespace MelmeNex.Old.Utilities
{
    public abstract class RollingLogFile : LogFile
    {
        protected abstract string LogFilePath
        { get; set; }

        protected abstract string LastCheckedLogFilePathName
        { get; set; }

        public abstract string LogFileName { get; }

        public override string LogFilePathName
        {
            get
            {
                // The name carries today's date, e.g. "20150307 MelmeNex.log", so a new file
                // starts every day.
                string fileName = string.Format("{0} {1}", DateTime.Now.ToString("yyyyMMdd"), LogFileName);
                string logFilePathName = Path.Combine(LogFilePath, fileName);

                // Cleanup runs once per distinct path, at the first request and again after the
                // date changes, not on every write.
                if (logFilePathName != LastCheckedLogFilePathName)
                {
                    // remove out of date logFiles
                    bool keepRemovingFiles = true;
                    while (keepRemovingFiles)
                    {
                        string[] files;
                        // Matches "<anything> <LogFileName>", so every dated file of this log is
                        // counted. Today's file is not counted if it has not yet been created.
                        files = Directory.GetFiles(LogFilePath, string.Format("* {0}", LogFileName));

                        int DaysToKeep = this.DaysToKeep;
                        // A zero or negative setting falls back to 30.
                        DaysToKeep = DaysToKeep <= 0 ? 30 : DaysToKeep;
                        if (files.Length > DaysToKeep)
                        {
                            string firstFile = files[0];
                            foreach (string f in files)
                            {
                                // Names start with yyyyMMdd, so the smallest string is the oldest
                                // date. With DaysToKeep 6 and 8 matching files, two passes delete
                                // the two oldest.
                                if (f.CompareTo(firstFile) < 0)
                                {
                                    firstFile = f;
                                }
                            }
                            try
                            {
                                File.Delete(firstFile);
                                // keep removing files continue as long as file were deleted
                                keepRemovingFiles = true;
                            }
                            catch (Exception)
                            {
                                // stop if file is locked
                                keepRemovingFiles = false;
                            }
                        }
                        else
                        {
                            keepRemovingFiles = false;
                        }
                    }
                    LastCheckedLogFilePathName = logFilePathName;
                }

                return logFilePathName;
            }
        }

        public override string NewLogFileHeaderLine
        {
            get
            {
                // WriteRecord writes this line only when it creates a new file.
                return "Date,Time,Type,Assembly,Source,Description";
            }
        }

        public virtual int DaysToKeep
        {
            get
            {
                // Used when a subclass does not override it, and as the fallback for zero or
                // negative values.
                return 30;
            }
        }

        protected override void Initialize()
        {
            base.Initialize();
            // An empty string never equals a combined path, so the first LogFilePathName request
            // always runs the cleanup.
            LastCheckedLogFilePathName = "";
        }
    }
}
