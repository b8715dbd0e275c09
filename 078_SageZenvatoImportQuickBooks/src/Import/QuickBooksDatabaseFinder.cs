using System;
using System.IO;
using System.Threading;

namespace Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks
{
    /// <summary>
    /// Looks for company files (*.qbw) on a thread of its own: first in FirstSearchLocations, then in
    /// the user's documents folder, raising DatabaseFound for each; it can be suspended and resumed.
    /// </summary>
    public class QuickBooksDatabaseFinder
    {
        private readonly ManualResetEvent m_running = new ManualResetEvent(true);
        private Thread m_thread;

        public event DatabaseFoundHandler DatabaseFound;
        public event SearchStartedHandler SearchStarted;
        public event SearchingHandler Searching;
        public event SearchEndedHandler SearchEnded;

        public string[] FirstSearchLocations { get; set; } = new string[0];

        public bool IsSuspended { get; private set; }

        public void StartSearch()
        {
            m_thread = new Thread(Search) { IsBackground = true };
            m_thread.Start();
        }

        public void Suspend()
        {
            IsSuspended = true;
            m_running.Reset();
            Searching?.Invoke(this, new SearchArgs(SearchStatus.Suspended));
        }

        public void Resume()
        {
            IsSuspended = false;
            m_running.Set();
            Searching?.Invoke(this, new SearchArgs(SearchStatus.Resumed));
        }

        private void Search()
        {
            SearchStarted?.Invoke(this, EventArgs.Empty);
            Searching?.Invoke(this, new SearchArgs(SearchStatus.SearchStarted));
            foreach (string location in FirstSearchLocations)
                SearchFolder(location);
            SearchFolder(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
            SearchEnded?.Invoke(this, new SearchArgs(SearchStatus.SearchComplete));
        }

        private void SearchFolder(string folder)
        {
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                return;
            try
            {
                foreach (string file in Directory.GetFiles(folder, "*.qbw"))
                {
                    m_running.WaitOne();
                    string version;
                    try
                    {
                        version = new QuickBooksConnection(file).CurrentDatabaseVersion;
                    }
                    catch (ApplicationException)
                    {
                        version = "Unavailable";
                    }
                    DatabaseFound?.Invoke(this, new DatabaseFoundArgs(new FileInfo(file), version));
                }
                foreach (string sub in Directory.GetDirectories(folder))
                    SearchFolder(sub);
            }
            catch (UnauthorizedAccessException)
            {
            }
            catch (IOException)
            {
            }
        }
    }
}
