/*
 * Keeps timing statistics per operation, keyed by the calling file name and method name.
 * StartTimerHelper finds or creates one PerformanceTimer per key and marks its start.
 * UpdateHistory folds a finished timer's last run into that key's PerformanceHistory. PrintHelper
 * then appends one summary line to a per-day text file. Both dictionaries live on the single
 * shared CollaborationPerformance instance, and UpdateHistory must run for an operation before
 * PrintHelper reads its history.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.IO;

namespace Sage.Collaboration
{
    /// <summary>
    /// A helper class to track accumulated performance data for the lifetime of an operation.
    /// </summary>
    class PerformanceTimer
    {
        public PerformanceTimer(string operation, long uploadSize)
        {
            Operation = operation;
            UploadSize = uploadSize;
        }

        // The name of this timer's operation for later comparison.
        public string Operation { get; private set; }

        // A count of the number of failures for this perforance period. 
        // Note: StartTimer must have been called twice in a row before a failure is generated.
        public int Failures { get; private set; }

        private DateTime Start { get; set; }

        private DateTime End { get; set; }

        public TimeSpan LastRunTime
        {
            get { return End.Subtract(Start); }
        }

        public long UploadSize { get; private set; }

        /// <summary>
        /// Call this function at the beginning of performance capture.
        /// </summary>
        public void CaptureStart()
        {
            // Start keeps DateTime.MinValue until the first capture. Once it holds a time, each
            // later call adds a failure and leaves the original start time unchanged.
            if (Start != DateTime.MinValue)
            {
                Failures += 1;
                return;
            }

            Start = System.DateTime.Now;
        }

        /// <summary>
        /// Call this function at the end of performance capture.
        /// </summary>
        public void CaptureEnd()
        {
            End = System.DateTime.Now;
        }
    }

    /// <summary>
    /// A helper class to track accumulated performance history for an included operation.
    /// </summary>
    class PerformanceHistory
    {
        public PerformanceHistory()
        {
            // MinTime starts at the largest possible span, so the first run always replaces it;
            // MaxTime starts at zero and is replaced by any longer run.
            MinTime = TimeSpan.MaxValue;
        }

        /// <summary>
        /// Call to tally perfomance stats from the last run of an operation with the rest of its history.
        /// </summary>
        /// <param name="myTimer"></param>
        public void AddCurrentTimer(PerformanceTimer myTimer)
        {
            // Folds one run into the history. For example, runs of 2 s and then 4 s give Max 4 s,
            // Min 2 s, two runs and a total of 6 s.
            if (MaxTime < myTimer.LastRunTime)
            {
                MaxTime = myTimer.LastRunTime;
            }

            if (MinTime > myTimer.LastRunTime)
            {
                MinTime = myTimer.LastRunTime;
            }

            NumberOfFailures += myTimer.Failures;
            NumberOfRuns += 1;

            TotalTime += myTimer.LastRunTime;
        }

        public double AverageNumSeconds
        {
            // Divides total seconds by the run count as doubles, so the 2 s and 4 s runs average 3
            // s. With no runs yet it is 0/0, which gives NaN rather than an exception.
            get { return TotalTime.TotalSeconds / NumberOfRuns; }
        }

        public TimeSpan MaxTime { get; private set; }

        public TimeSpan MinTime { get; private set; }

        public int NumberOfRuns { get; private set; }

        public TimeSpan TotalTime { get; private set; }

        public int NumberOfFailures { get; private set; }
    }

    public class CollaborationPerformance
    {
        static private CollaborationPerformance _Instance = null;

        private Dictionary<string, PerformanceTimer> PerformanceTimers = new Dictionary<string, PerformanceTimer>();
        private Dictionary<string, PerformanceHistory> PerformanceHistorys = new Dictionary<string, PerformanceHistory>();

        // A private constructor to force correct instancing.
        private CollaborationPerformance() { }

        private string PerformanceLogFileName
        {
            get
            {
                string todaysDate = DateTime.Today.ToString("yyyy-MM-dd");
                // The file name carries today's date as year-month-day, so all writes on the same
                // calendar day append to one file under the user's application data folder.
                return Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), @"Sage\SageDrivePerformance" + todaysDate + ".txt");
            }
        }

        static public CollaborationPerformance Instance
        {
            get
            {
                // Created on first access and reused afterwards; the private constructor leaves
                // this getter as the only way to get an instance.
                if (_Instance == null)
                {
                    _Instance = new CollaborationPerformance();
                }

                return _Instance;
            }
        }

        public void StartTimer([CallerMemberName] string callerMethodName = "", [CallerFilePath] string callerFilePath = "")
        {
        }

        public void StartTimerForUpload(long uploadSize, [CallerMemberName] string callerMethodName = "", [CallerFilePath] string callerFilePath = "")
        {
        }

        /// <summary>
        /// An uploadSize of -1 means there is no upload figure to print.
        /// </summary>
        private void StartTimerHelper(string callerMethodName, string callerFilePath, long uploadSize = -1)
        {
            PerformanceTimer myTimer = null;
            string current_operation_name = GetCurrentOperationName(callerMethodName, callerFilePath);

            // A timer is created only the first time an operation name is seen. Later calls reuse
            // it and ignore their uploadSize argument.
            if (!PerformanceTimers.TryGetValue(current_operation_name, out myTimer))
            {
                myTimer = new PerformanceTimer(current_operation_name, uploadSize);
                PerformanceTimers[current_operation_name] = myTimer;
            }

            myTimer.CaptureStart();
        }

        public void StopTimer(string status, [CallerMemberName] string callerMethodName = "", [CallerFilePath] string callerFilePath = "")
        {
        }

        private void PrintHelper(PerformanceTimer myTimer, string status)
        {
            try
            {
                using (StreamWriter outputFile = new StreamWriter(PerformanceLogFileName, true))
                {
                    // The indexer throws if UpdateHistory has not yet created this operation's
                    // history, and the catch below handles only IOException.
                    PerformanceHistory history = PerformanceHistorys[myTimer.Operation];

                    if (myTimer.UploadSize != -1)
                    {
                        // Converts bytes to kilobytes, so an upload of 2048 bytes turns status
                        // "OK" into "OK - 2KB".
                        status = String.Format("{0} - {1}KB", status, myTimer.UploadSize / 1024.0f);
                    }

                    string printString = String.Format("{0} ({1}) - Time: {2} secs, Avg: {3} secs, ", myTimer.Operation, status, myTimer.LastRunTime.TotalSeconds, history.AverageNumSeconds) +
                                         String.Format("Max: {0} secs, Min: {1} secs, Successful Runs: {2}, ", history.MaxTime.TotalSeconds, history.MinTime.TotalSeconds, history.NumberOfRuns) +
                                         String.Format("Run Failures: {0}, TotalTime: {1}", history.NumberOfFailures, history.TotalTime);

                    outputFile.WriteLine(printString);
                }
            }
            catch (IOException e)
            {
                CollaborationUtil.Instance.LogError(e.ToString());   
            }
        }

        private string GetCurrentOperationName(string callerMethodName, string callerFilePath)
        {
            // Only the file name part of the caller's path is kept, so "C:\src\Foo.cs" and method
            // "Bar" give "Foo.cs:Bar". The same method name in different files therefore gets
            // separate entries.
            return Path.GetFileName(callerFilePath) + ":" + callerMethodName;
        }

        private void UpdateHistory(PerformanceTimer myTimer)
        {
            PerformanceHistory myHistory = null;
            if (!PerformanceHistorys.TryGetValue(myTimer.Operation, out myHistory))
            {
                myHistory = new PerformanceHistory();
                PerformanceHistorys[myTimer.Operation] = myHistory;
            }

            myHistory.AddCurrentTimer(myTimer);
        }
    }
}
