using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.IO;
using System.Xml.Linq;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.Licensing;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.InProductMessaging
{
    /// <summary>
    /// This singleton class manages the messages for in product messaging
    /// </summary>
    public class InProductMessageManager
    {
        /// <summary>
        /// These names must match what XmlSerializer writes for List&lt;InProductMessage&gt;.
        /// Renaming a property on the message classes breaks every XDocument lookup below.
        /// </summary>
        private const string MessagesXMLNodeName = "ArrayOfInProductMessage";
        private const string MessageXMLNodeName = "InProductMessage";
        private const string IDXMLNodeName = "Id";
        private const string SubjectXMLNodeName = "Subject";
        private const string TextXMLNodeName = "Text";
        private const string URLXMLNodeName = "URL";
        private const string StartDateXMLNodeName = "StartDate";
        private const string EndDateXMLNodeName = "EndDate";
        private const string SeverityXMLNodeName = "Severity";
        private const string CategoryXMLNodeName = "Category";
        private const string ReadXMLNodeName = "Read";
        private const string DismissedXMLNodeName = "Dismissed";
        private const string DeletedXMLNodeName = "Deleted";

        /// <summary>
        /// Severity value of a critical message
        /// </summary>
        public const int CRITICAL_SEVERITY = 2;

        /// <summary>
        /// The path where our message list xml file is stored
        /// </summary>
        public static string MessageListXMLFilePath = Path.Combine(ZenvatoPaths.DataPath, "MessageList.xml");
        private InProductMessageManager() { }

        private static InProductMessageManager s_instance { get; set; }

        /// <summary>
        /// Retrieves the singleton for the message manager
        /// </summary>
        public static InProductMessageManager Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new InProductMessageManager();
                }

                return s_instance;
            }
        }

        /// <summary>
        /// Path to the list of messages xml file
        /// </summary>
        public static string path
        {
            get
            {
                return MessageListXMLFilePath;
            }
        }

        private static void SetDatabaseVersionInRegistry(int databaseVersion)
        {
            using (MachineUserPreferences pref = new MachineUserPreferences())
            {
                pref.SetCurrentKey(RegistryRootEnum.CurrentUser, PreferenceGroup.InProductMessaging, RegistryOpenMode.Write);

                pref.SetValue(Preference.In_Product_Messaging_Last_Database_Version, databaseVersion);
            }
        }

        private static List<InProductMessage> GetInProductMessages()
        {
            int localVersion = 0;
            List<InProductMessage> messages = null;
            bool checkServer = true;

            // This default is used when the registry has no check date. DateTime.MinValue never
            // equals today, so the first run always asks the server.
            string date = DateTime.MinValue.ToString("d");
            using (MachineUserPreferences pref = new MachineUserPreferences())
            {
                pref.SetCurrentKey(RegistryRootEnum.CurrentUser, PreferenceGroup.InProductMessaging, RegistryOpenMode.Read);

                localVersion = pref.GetValue(Preference.In_Product_Messaging_Last_Database_Version, localVersion);
                date = pref.GetValue(Preference.In_Product_Messaging_Last_Check_Date, date);
            }

            int serverVersion = localVersion;

            // The date was stored with ToString("d"), so it is parsed back with the same current
            // culture.
            DateTime dateChecked = Convert.ToDateTime(date);
            DateTime curDate = DateTime.Now;
            // The stored value has no time part, so it is compared with today's date at midnight.
            // Any other day, earlier or later, triggers a check.
            checkServer = !(dateChecked.CompareTo(curDate.Date) == 0);

            // we need to check with the server to see if the local database is out of date only if we haven't checked the version today.
            if (checkServer)
            {
                // GetDataBaseVersion returns 0 on any failure. Since the stored version is never
                // below 0, a failed call never triggers a download.
                serverVersion = InProductMessagingServiceAPI.Instance.GetDataBaseVersion();
                using (MachineUserPreferences pref = new MachineUserPreferences())
                {
                    pref.SetCurrentKey(RegistryRootEnum.CurrentUser, PreferenceGroup.InProductMessaging, RegistryOpenMode.Write);

                    // The check date is recorded whatever the server answered, so the server is
                    // asked at most once a day.
                    pref.SetValue(Preference.In_Product_Messaging_Last_Check_Date, System.DateTime.Now.ToString("d"));
                }
            }

            // Messages are fetched only when the server reports a newer version. Otherwise null is
            // returned and the file is left as it is.
            if (localVersion < serverVersion)
            {
                string serialNumber = Sage50ActivationService.Entitlements.GetCustomerID();
                string product = FlavorManager.GetRealFlavorBasedOnSerialNumber().ToUpper();
                string version = new Version((int)FlavorManager.GetMajorVersion(), FlavorManager.GetMinorRelease(), FlavorManager.GetServiceRelease()).ToString();

                messages = InProductMessagingServiceAPI.Instance.GetMesssages(serialNumber, product, version, SageDriveService.HasCurrentPlan().ToString().ToLower());

                // write the local database version to the registry
                SetDatabaseVersionInRegistry(serverVersion);
            }

            return messages;
        }

        private void DeleteFromMessageList(string id, XDocument doc)
        {
            // The id must appear exactly once. SingleOrDefault throws on duplicates, and with no
            // match it gives null, which Remove then throws on.
            XElement messageDeleted = doc.Element(MessagesXMLNodeName).Elements(MessageXMLNodeName).Where(x => x.Element(IDXMLNodeName).Value == id).SingleOrDefault<XElement>();
            messageDeleted.Remove();
            // The whole document is rewritten after each single change.
            doc.Save(path);
        }

        /// <summary>
        /// Delete the selected message from the list and re-serialize to the xml file.
        /// </summary>
        /// <param name="id">The message's id to delete</param>
        public void DeleteFromMessageList(int id)
        {
            // With no file, nothing happens.
            if (File.Exists(path))
            {
                XDocument doc = XDocument.Load(path);
                DeleteFromMessageList(id.ToString(), doc);
            }
        }

        /// <summary>
        /// Marks the passed in message as read
        /// </summary>
        /// <param name="id">The id of the message that has been read</param>
        public void MarkAsRead(int id)
        {
            if (File.Exists(path))
            {
                XDocument doc = XDocument.Load(path);
                XElement messageRead = doc.Element(MessagesXMLNodeName).Elements(MessageXMLNodeName).Where(x => x.Element(IDXMLNodeName).Value == id.ToString()).SingleOrDefault<XElement>();
                // Only the file changes; messages already read into memory keep their old flag.
                // The Read child must exist.
                messageRead.Element(ReadXMLNodeName).Value = "true";
                doc.Save(path);
            }
        }

        /// <summary>
        /// Marks the passed in message as dismissed
        /// </summary>
        /// <param name="id">The id of the message that has been dismissed</param>
        public void MarkAsDismissed(int id)
        {
            if (File.Exists(path))
            {
                XDocument doc = XDocument.Load(path);
                XElement messageRead = doc.Element(MessagesXMLNodeName).Elements(MessageXMLNodeName).Where(x => x.Element(IDXMLNodeName).Value == id.ToString()).SingleOrDefault<XElement>();
                messageRead.Element(DismissedXMLNodeName).Value = "true";
                doc.Save(path);
            }
        }

        /// <summary>
        /// Marks the passed in message as deleted
        /// </summary>
        /// <param name="id">The id of the message that has been deleted</param>
        public void MarkAsDeleted(int id)
        {
            if (File.Exists(path))
            {
                XDocument doc = XDocument.Load(path);
                XElement messageRead = doc.Element(MessagesXMLNodeName).Elements(MessageXMLNodeName).Where(x => x.Element(IDXMLNodeName).Value == id.ToString()).SingleOrDefault<XElement>();
                messageRead.Element(DeletedXMLNodeName).Value = "true";
                doc.Save(path);
            }
        }

        private void DeleteMessageXmlFile()
        {
            try
            {
                File.SetAttributes(path, FileAttributes.Normal); //need this as files created by xml serializer are read only and we can't delete them otherwise.
                File.Delete(path);

                // The version is reset to 0 so the next daily server check sees any positive
                // server version as newer and downloads afresh.
                SetDatabaseVersionInRegistry(0);
            }
            catch (Exception ex)
            {
                ZenvatoLogFile.Instance.Error(LogFile.LogCategory.InProductMessaging, ex.Message);
            }
        }

        /// <summary>
        /// Goes through the existing messages checking if they are relevant to the user (or there's too many to show
        /// </summary>
        /// <returns>A list of the messages that is deemed relevant to the user and will be displayed.</returns>
        public List<InProductMessage> ReadMessages()
        {
            List<InProductMessage> messages = null;
            if (File.Exists(path))
            {
                try
                {
                    // Create a serializer and file stream to read the xml
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(List<InProductMessage>));
                    using (FileStream fs = new FileStream(path, FileMode.Open))
                    {
                        // Deserialize the schedule from the xml file
                        messages = (List<InProductMessage>)xmlSerializer.Deserialize(fs);
                    }

                    // Filtering runs after deserializing, so a failure in either step sends
                    // control to the catch below.
                    RemoveOutOfDateAndDeletedMessages(messages);
                }
                catch (Exception ex)
                {
                    ZenvatoLogFile.Instance.Error(LogFile.LogCategory.InProductMessaging, ex.Message);

                    // delete and recreate the xml messages file since we could not parse it.
                    DeleteMessageXmlFile();
                }
            }

            // Create an empty message list if there wasn't a message list xml file available.
            if (messages == null)
            {
                // The caller always gets a list, empty when there is no file or it could not be
                // read.
                messages = new List<InProductMessage>();
            }

            return messages;
        }

        /// <summary>
        /// Takes a list of messages and removes out-of-range messages or deleted messages
        /// </summary>
        /// <param name="messages">Current list of messages to check</param>
        private void RemoveOutOfDateAndDeletedMessages(List<InProductMessage> messages)
        {
            // Run through the current list of messages looking for messages that don't need to be displayed
            for (int i = messages.Count - 1; i >= 0; i--)
            {
                // grab the start and end dates from the current message
                DateTime startDate = messages[i].StartDate;
                DateTime endDate = messages[i].EndDate;

                // if the current message has been deleted or is out the range of messages that should be displayed, remove it from the list
                if (messages[i].Deleted || startDate.CompareTo(DateTime.Now) > 0)
                {
                    // The loop runs from the end so that removing an item does not shift entries
                    // not yet visited. Deleted and not-yet-started messages leave only the
                    // returned list; they stay in the file, so deleted ones keep their flag and
                    // future ones show once their StartDate passes.
                    messages.Remove(messages[i]);
                }
                else if (endDate.CompareTo(DateTime.Now) < 0)
                {   // the message is out of date, delete it from our file and remove it from our list
                    // Expired messages are also removed from the file. Each removal reloads and
                    // saves the file.
                    InProductMessageManager.Instance.DeleteFromMessageList(messages[i].Id);
                    messages.Remove(messages[i]);
                }
            }
        }

        /// <summary>
        /// Returns the flags in the order Read, Dismissed, Deleted, or an empty list when the file
        /// or the message is missing. Callers index by that order.
        /// </summary>
        private List<bool> CheckMessageStatuses(int id)
        {
            List<bool> messageStatuses = new List<bool>();

            if (File.Exists(path))
            {
                XDocument doc = XDocument.Load(path);
                XElement messageStatusElement = doc.Element(MessagesXMLNodeName).Elements(MessageXMLNodeName).Where(x => x.Element(IDXMLNodeName).Value == id.ToString()).SingleOrDefault<XElement>();
                if (messageStatusElement != null)
                {
                    // A self-closing element has no children to read flags from.
                    if (!messageStatusElement.IsEmpty)
                    {

                        // Convert.ToBoolean accepts the "true" and "false" text that XmlSerializer
                        // writes.
                        messageStatuses.Add(Convert.ToBoolean(messageStatusElement.Element(ReadXMLNodeName).Value));
                        messageStatuses.Add(Convert.ToBoolean(messageStatusElement.Element(DismissedXMLNodeName).Value));
                        messageStatuses.Add(Convert.ToBoolean(messageStatusElement.Element(DeletedXMLNodeName).Value));
                    }
                }
            }

            return messageStatuses;
        }

        /// <summary>
        /// Checks the currently available messages from the web service against previous relative statuses.
        /// <para>Writes the messages to the list of messages (xml file). Serialize to an xml file.</para>
        /// </summary>
        public void WriteMessagesToFile()
        {
            // Write the messages to file
            try
            {
                // Null means no newer server version, or a failed or unverified download. The
                // existing file is then kept.
                List<InProductMessage> messages = GetInProductMessages();
                if (messages != null)
                {
                    Type[] messagesToSerialize = { typeof(InProductMessage) };

                    // check the read, dismissed, deleted statuses of the messages
                    foreach (InProductMessage messageReturn in messages)
                    {
                        List<bool> statuses = CheckMessageStatuses(messageReturn.Id);
                        // The user's flags are carried over from the old file so that
                        // re-downloaded messages do not come back as unread or undeleted. This
                        // must run before File.Create below empties the file.
                        if (statuses.Count > 0)
                        {
                            messageReturn.Read = statuses[0];
                            messageReturn.Dismissed = statuses[1];
                            messageReturn.Deleted = statuses[2];
                        }
                    }

                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(List<InProductMessage>), messagesToSerialize);

                    // File.Create truncates the file, so messages missing from the new download
                    // are dropped together with their flags.
                    using (FileStream fs = File.Create(path))
                    {
                        xmlSerializer.Serialize(fs, messages);
                        fs.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged; the previous file stays unless the truncation had
                // already happened.
                ZenvatoLogFile.Instance.Error(LogFile.LogCategory.InProductMessaging, ex.Message);
            }
        }
    }
}
