// Stand-in for Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners.RollingFlatFileTraceListener
// (Enterprise Library logging block, not served here): only the members that
// Sage.BusinessMonitor.Shared's BusinessMonitorTraceListener uses. It writes to one file and rolls it
// by time or size into "<name>.<timestamp><ext>" archives, keeping at most maxArchivedFiles of them.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners
{
    public enum RollFileExistsBehavior
    {
        Overwrite,
        Increment
    }

    public enum RollInterval
    {
        None,
        Minute,
        Hour,
        Day,
        Week,
        Month,
        Year,
        Midnight
    }

    public class RollingFlatFileTraceListener : TextWriterTraceListener
    {
        private readonly string fileName;
        private readonly int rollSizeKB;
        private readonly string timeStampPattern;
        private readonly RollFileExistsBehavior rollFileExistsBehavior;
        private readonly RollInterval rollInterval;
        private readonly int maxArchivedFiles;
        private DateTime nextRoll;

        public RollingFlatFileTraceListener(string fileName, string name, int rollSizeKB, string timeStampPattern,
            RollFileExistsBehavior rollFileExistsBehavior, RollInterval rollInterval, int maxArchivedFiles)
            : base(OpenWriter(fileName), name)
        {
            this.fileName = Path.GetFullPath(fileName);
            this.rollSizeKB = rollSizeKB;
            this.timeStampPattern = timeStampPattern;
            this.rollFileExistsBehavior = rollFileExistsBehavior;
            this.rollInterval = rollInterval;
            this.maxArchivedFiles = maxArchivedFiles;
            // A file left from an earlier period rolls at the first write.
            nextRoll = NextRollAfter(File.Exists(this.fileName) ? File.GetCreationTime(this.fileName) : DateTime.Now);
        }

        private static TextWriter OpenWriter(string fileName)
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(fileName));
            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);
            return new StreamWriter(new FileStream(fileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite));
        }

        private DateTime NextRollAfter(DateTime start)
        {
            switch (rollInterval)
            {
                case RollInterval.Minute: return start.Date.AddHours(start.Hour).AddMinutes(start.Minute + 1);
                case RollInterval.Hour: return start.Date.AddHours(start.Hour + 1);
                case RollInterval.Day:
                case RollInterval.Midnight: return start.Date.AddDays(1);
                case RollInterval.Week: return start.Date.AddDays(7);
                case RollInterval.Month: return new DateTime(start.Year, start.Month, 1).AddMonths(1);
                case RollInterval.Year: return new DateTime(start.Year + 1, 1, 1);
                default: return DateTime.MaxValue;
            }
        }

        /// <summary>Writes the message as given (no source/id header), after the filter passes.</summary>
        protected void TraceEventOverrideFormatting(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message)
        {
            if (Filter != null && !Filter.ShouldTrace(eventCache, source, eventType, id, message, null, null, null))
                return;
            lock (this)
            {
                RollIfDue();
                WriteLine(message);
                Flush();
            }
        }

        private void RollIfDue()
        {
            var stream = Writer as StreamWriter;
            bool bySize = rollSizeKB > 0 && stream != null && stream.BaseStream.Length >= rollSizeKB * 1024L;
            if (!bySize && DateTime.Now < nextRoll)
                return;

            Writer.Flush();
            Writer.Dispose();
            string archive = ArchiveName();
            if (File.Exists(archive))
                File.Delete(archive);
            File.Move(fileName, archive);
            PurgeArchives();
            Writer = OpenWriter(fileName);
            nextRoll = NextRollAfter(DateTime.Now);
        }

        private string ArchiveName()
        {
            string dir = Path.GetDirectoryName(fileName);
            string stem = Path.GetFileNameWithoutExtension(fileName) + "." + DateTime.Now.ToString(timeStampPattern ?? "yyyy-MM-dd");
            string ext = Path.GetExtension(fileName);
            string archive = Path.Combine(dir, stem + ext);
            if (rollFileExistsBehavior == RollFileExistsBehavior.Increment)
            {
                for (int n = 1; File.Exists(archive); n++)
                    archive = Path.Combine(dir, stem + "." + n + ext);
            }
            return archive;
        }

        private void PurgeArchives()
        {
            if (maxArchivedFiles <= 0)
                return;
            string dir = Path.GetDirectoryName(fileName);
            string pattern = Path.GetFileNameWithoutExtension(fileName) + ".*" + Path.GetExtension(fileName);
            foreach (var old in new DirectoryInfo(dir).GetFiles(pattern)
                         .Where(f => !string.Equals(f.FullName, fileName, StringComparison.OrdinalIgnoreCase))
                         .OrderByDescending(f => f.LastWriteTimeUtc).Skip(maxArchivedFiles))
                old.Delete();
        }
    }
}
