using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Reflection;
using MelmeNex.Core;
using MelmeNex.Data;
using MelmeNex.Shared;
using MelmeNex.Shared.Configuration;
using MelmeNex.Shared.Logging;

namespace MelmeNex.Services
{ 
    /// <summary>
    /// Records which advisor messages each user saw, bookmarked or dismissed, and how often rule
    /// evaluation showed each one. Writes happen on ThreadMgr work items so the UI thread never
    /// waits on the database.
    /// </summary>
    public class MessageHistoryHandler : AdvisorExtensibilityServiceBase
    {
        /// <summary>
        /// Composed persistence data adapter.
        /// </summary>
        [Import(typeof(IMessageHistoryPersistenceAdapter))]
        private IMessageHistoryPersistenceAdapter m_handlerAdapter = null;

        /// <summary>
        /// Composed dada adapter
        /// </summary>
        private ISQLDataAccess m_dbAdapter = null;

        /// <summary>
        /// Returns the composed persistence adapter.
        /// </summary>
        public IMessageHistoryPersistenceAdapter PersistenceAdapter { get; set; }


        /// <summary>
        /// Returns only records whose context and user match the first two entries of the current
        /// context. Records are read only through the Sqlite implementation; with any other
        /// adapter, or none composed, the list is empty.
        /// </summary>
        public List<MessageHistoryRecord> GetAdvisorMessageHistoryForCurrentUser()
        {
            string contextId = AdvisorSystem.Instance.Configuration.GetCurrentContext()[0];
            string userId = AdvisorSystem.Instance.Configuration.GetCurrentContext()[1];
            var listOfMessages = new List<MessageHistoryRecord>();
            var sqlitePersistence = PersistenceAdapter as SqliteMessageHistoryPersistence;
            if (sqlitePersistence == null)
            {
                return listOfMessages;
            }
            var list = sqlitePersistence.LoadAll(typeof(MessageHistoryRecord));
            // Where never returns null, so the null check below always passes; an empty match
            // yields an empty list.
            var user = list.Where(record => record.ContextID == contextId && record.UserId == userId).Select(record => record as MessageHistoryRecord);
            if (user != null)
            {
                listOfMessages = user.ToList();
            }
            return listOfMessages;
        }

        /// <summary>
        /// Method to remove the bookmark from messages
        /// </summary>
        /// <param name="messageGuid"></param>
        public void UnBookmarkMessages(Guid messageGuid)
        {
            string contextId = AdvisorSystem.Instance.Configuration.GetCurrentContext()[0];
            string userId = AdvisorSystem.Instance.Configuration.GetCurrentContext()[1];
            // Runs in the background and returns at once, so callers cannot assume the change is
            // stored when this returns. Failures are only traced.
            ThreadMgr.DoWork(
            payload =>
            {
                try
                {
                    var sqlitePersistence = PersistenceAdapter as SqliteMessageHistoryPersistence;
                    var list = sqlitePersistence.LoadAll(typeof(MessageHistoryRecord));
                    // Matches the message GUID in the current context and user only; other
                    // contexts and users keep their bookmark.
                    var filteredList = list.Where(record => record.MessageGuid == messageGuid && record.ContextID == contextId && record.UserId == userId).ToList();
                    filteredList.ForEach(message => message.IsBookmarked = false);
                    filteredList.ForEach(message => PersistenceAdapter.Write(message));
                }
                catch (Exception exception)
                {
                    AdvisorTraceSource.Instance.TraceException("Message History - Failed to unbookmark the message: " + exception.Message);
                }
            }, null);
        }


        /// <summary>
        /// Events are hooked before the database is set up, so a failed InitializeDB still leaves
        /// the handlers registered, with a null data adapter.
        /// </summary>
        internal MessageHistoryHandler(IMessageNotifier notifier)
        {
            RegisterForEvents(notifier);

            try
            {
                DefaultDataProvider.InitializeDB();
                m_dbAdapter = DefaultDataProvider.DataAdapter;
            }
            catch (Exception e)
            {
                AdvisorTraceSource.Instance.TraceDebug("Message History Handler unable to set data adapter because of the following excetion: " + e.Message);
            }
        }

        /// <summary>
        /// Registers for the message notifier events
        /// </summary>
        /// <param name="notifier"></param>
        private void RegisterForEvents(IMessageNotifier notifier)
        {
            if (notifier != null)
            {
                notifier.AdvisorMessageElementClicked += OnAdvisorMessageElementClicked;
                notifier.AdvisorMessagePostShow += OnAdvisorMessagePostShow;
            }
        }

        /// <summary>
        /// Handles the click event for the save for later button as well as the don't show this message again button.
        /// Writes the event to the datastore
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAdvisorMessageElementClicked(object sender, AdvisorMessageClickedEventArgs e)
        {
            // Both checks are substring matches on the advisor-commands attribute, so one element
            // can carry both commands; bookmark then takes precedence.
            var saveForLaterClicked = AdvisorMessageClickedEventArgs.CommandIsFromElement(e.HtmlElement, "bookmark");
            var dontShowClicked = AdvisorMessageClickedEventArgs.CommandIsFromElement(e.HtmlElement, "donotshow");

            if (saveForLaterClicked || dontShowClicked)
            {
                var logInfo = saveForLaterClicked ? "Save for later button clicked" : "Don't show again button clicked";
                AdvisorTraceSource.Instance.TraceInformation(logInfo);
                // When the adapter is missing the click is dropped silently; the error below is
                // traced only when the action data container is null.
                if (PersistenceAdapter != null)
                {
                    var MsgServiceRequest = e.ActionDataContainer;
                    if (MsgServiceRequest != null)
                    {
                        ThreadMgr.DoWork(payload =>
                        {
                            try
                            {
                                var record = new MessageHistoryRecord(MsgServiceRequest);
                                // An existing record is reused so its display count survives. A
                                // new record keeps whatever bookmark state its constructor gives;
                                // the clicked flag is applied only to existing records.
                                var tmpRecord = PersistenceAdapter.Load(record) as MessageHistoryRecord;
                                if (tmpRecord != null)
                                {
                                    record = tmpRecord;
                                    record.Timestamp = DateTime.Now;
                                    // Don't-show clicks clear the bookmark on an existing record.
                                    record.IsBookmarked = saveForLaterClicked;
                                }

                                PersistenceAdapter.Write(record);
                            }
                            catch (Exception exception)
                            {
                                AdvisorTraceSource.Instance.TraceException("Message History - Cannot write to database: " + exception.Message);
                            }
                        }, null);
                    }
                    else
                    {
                        AdvisorTraceSource.Instance.TraceError("Message History - Cannot write to database:  No persistence adapter loaded.");
                    }
                }
            }

        }

        /// <summary>
        /// Handles the message post show event.
        /// Writes the display of the message to the datastore.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAdvisorMessagePostShow(object sender, AdvisorEventArgs e)
        {
            var MsgServiceRequest = e.ActionDataContainer;
            if (MsgServiceRequest != null)
            {
                if (PersistenceAdapter != null)
                {
                    ThreadMgr.DoWork(
                        payload =>
                        {
                            try
                            {
                                var record = new MessageHistoryRecord(MsgServiceRequest);
                                var tmpRecord = PersistenceAdapter.Load(record) as MessageHistoryRecord;
                                if (tmpRecord != null)
                                {
                                    record = tmpRecord;
                                    // The loaded revision is stepped back by one before writing;
                                    // Write is assumed to bump it again, so the stored revision
                                    // stays the same across display updates.
                                    record.Revision = record.Revision - 1;
                                }
                                record.Timestamp = DateTime.Now;
                                // Manually invoked messages update the timestamp but do not count
                                // as rule-driven displays.
                                if (!MsgServiceRequest.ManualInvoke)
                                {
                                    record.RuleEvaluationDisplayCount = record.RuleEvaluationDisplayCount + 1;
                                }

                                PersistenceAdapter.Write(record);
                                AdvisorTraceSource.Instance.TraceInfo("Message History - Writing MessageHistoryRecord the the Database");
                            }
                            catch (Exception exception)
                            {
                                AdvisorTraceSource.Instance.TraceException("Message History - Failed to write MessageHistoryRecord to the Database: " + exception.Message);
                            }
                        }, null);
                }
                else
                {
                    AdvisorTraceSource.Instance.TraceError("Message History - Cannot retrieve History information:  Persistence adapter not loaded.");
                }
            }
        }

        /// <summary>
        /// Get the MessageHistory persistence and data access assemblies from the configuration.
        /// </summary>
        /// <returns></returns>
        protected override FileInfo[] GetAssemblyExtensions()
        {
            // Falls back to the default data assembly unless both settings are present; if only
            // one is configured, neither is used.
            var files = new List<FileInfo>();
            // return the default if nothing has been configured.

            AssemblySetting messageHistoryPersistence = AdvisorSystem.Instance.Configuration.GetConfigSetting("System", "MessageHistoryPersistence") as AssemblySetting;
            AssemblySetting databaseAdapter = AdvisorSystem.Instance.Configuration.GetConfigSetting("System", "DatabaseAdapter") as AssemblySetting;

            if (messageHistoryPersistence == null || databaseAdapter == null)
            {
                files.Add(AddAssembly(null, null, true));
            }
            else
            {
                // get the messageHistoryPersistence adapter
                var messagePath = messageHistoryPersistence.AssemblyPath;
                var messageAssembly = messageHistoryPersistence.AssemblyName;
                files.Add(AddAssembly(messagePath, messageAssembly, false));

                // get the dataAdapter assembly
                var dataPath = databaseAdapter.AssemblyPath;
                var dataAssembly = databaseAdapter.AssemblyName;
                files.Add(AddAssembly(dataPath, dataAssembly, false));
            }

            return files.ToArray();
        }

        /// <summary>
        /// Helper class used to add an assembly to the list of assemblies that should be loaded into the 
        /// MEF Core.  
        /// </summary>
        /// <param name="directory">Directory where the assembly is located.</param>
        /// <param name="providerName">Name of the assembly</param>
        /// <param name="useDefault">True if the default data assembly should be used.  The directory and providerName can be null if default is set to true.</param>
        /// <returns></returns>
        static FileInfo AddAssembly(string directory, string providerName, bool useDefault)
        {
            string fullName = String.Empty;
            string defaultLocation = "MelmeNex.Data.dll";
            // A missing directory resolves to the folder of the executing assembly, so configured
            // names without a path load from beside this service.
            if (useDefault || String.IsNullOrEmpty(directory))
            {
                string location = Assembly.GetExecutingAssembly().Location;
                directory = Path.GetDirectoryName(location);
            }

            // In default mode providerName is ignored, and "MelmeNex.Data.dll" is used both as
            // the persistence and the data assembly.
            if (useDefault)
            {
                providerName = defaultLocation;
                fullName = Path.Combine(directory, defaultLocation);
            }
            else
            {
                fullName = Path.Combine(Path.GetFullPath(directory), providerName);
            }

            return new FileInfo(fullName);
        }

        /// <summary>
        /// Method is called when the persistence adapters are loaded into memory.
        /// Initialized the personence stores dataadapter to the appropriate adapter.
        /// </summary>
        protected override void PostComposeExtensions()
        {
            if (m_handlerAdapter != null)
            {
                AdvisorTraceSource.Instance.TraceInfo("Found persistence adapter.");
                AdvisorTraceSource.Instance.TraceDebug(this.m_handlerAdapter.GetType().Name + " loaded");
                PersistenceAdapter = m_handlerAdapter;
                // The data adapter set in the constructor is handed over here; it is null when
                // database initialization failed, and the trace below is then skipped.
                PersistenceAdapter.DatabaseAdapter = m_dbAdapter;
                if (this.m_handlerAdapter.DatabaseAdapter != null)
                    AdvisorTraceSource.Instance.TraceDebug(this.m_handlerAdapter.DatabaseAdapter.GetType().Name + " loaded");
            }
            else
            {
                AdvisorTraceSource.Instance.TraceError("No persistence adapters found for Message History Handler.");
            }
        }

        /// <summary>
        /// Sums the display counts of all matching records for this context, user and message.
        /// Returns 0 when none match.
        /// </summary>
        internal int GetMessageDisplayCountForCurrentUser(Guid messageId)
        {
            var total = 0;
            string contextId = AdvisorSystem.Instance.Configuration.GetCurrentContext()[0];
            string userId = AdvisorSystem.Instance.Configuration.GetCurrentContext()[1];
            var sqlitePersistence = PersistenceAdapter as SqliteMessageHistoryPersistence;
            if (sqlitePersistence == null)
            {
                return total;
            }
            List<IMessageHistoryRecord> list = sqlitePersistence.LoadAll(typeof(MessageHistoryRecord));
            IEnumerable<IMessageHistoryRecord> user = list.Where(record => record.ContextID == contextId && record.UserId == userId && record.MessageGuid == messageId);
            if (user != null)
            {
                total = user.Sum(record => record.RuleEvaluationDisplayCount);
            }
            return total;
        }
    }
}
