/*
 * Collects usage rows, counted log messages, license activation entries and hidden fields into a
 * PEPData, serializes the parts to XML and gives them to a PEPClient that uploads them; in
 * collect-only mode it writes the preview to a local file instead. The static Upload drives the
 * flow: the constructor gathers data through SetUsageData, the instance Upload configures and
 * fills the client and sends, and only after a successful real send are the activation entries
 * marked transmitted. The activation dictionary is shared state: it both adds error records and
 * decides what gets marked. Outcomes go into a caller-supplied PEPUploadResult, and most failures
 * end up in its ErrorMessage rather than as exceptions.
 */
using System;
using System.Text;
using System.IO;
using System.IO.IsolatedStorage;
using System.Xml;
using System.Collections;
using System.Xml.Serialization;

using Sage.PEP.Client;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.InterOp.Managed;
using Sage.Zenvato.BusinessLogic.Collections;
using ApplicationLogic = Sage.Zenvato.BusinessLogic.ApplicationLogic;
using System.Collections.Generic;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.PEP
{
    public class PEPDataUpload
    {
        /// <summary>
        /// Filled in by the instance Upload. Successful is true for a Success response or in
        /// collect-only mode. StopPEP is true for a trademark or obsolete-version response.
        /// ErrorMessage takes certain header responses or any caught exception message.
        /// </summary>
        public class PEPUploadResult
        {
            public bool Successful;
            public bool StopPEP;
            public bool OptOut;
            public String ErrorMessage;
        }

        /// <summary>
        /// Appended to the product registry key; GetPEPApplicationID reads the
        /// AlternateApplicationID value under the resulting key.
        /// </summary>
        private static readonly String PEP_REGISTRY_SUBKEY = "PEP";
        private static readonly String PEP_ALTERNATE_APPLICATION_ID = "AlternateApplicationID";

        /// <summary>
        /// WriteToLogFile appends here only when this file already exists; it never creates it.
        /// </summary>
        private const String LOG_FILENAME = "c:\\ZenvatoWebServiceLog.txt";
        private PEPData m_usageData;
        private PEPClient m_pepClient;
        private CompanyContext m_companyContext;
        /// <summary>
        /// Kept from SetUsageData so the same entries that became error records are the ones marked
        /// transmitted after a successful upload.
        /// </summary>
        private Dictionary<LicenseActivation.LicenseActivationData.KeyType, LicenseActivation.LicenseActivationData> m_activationData;

        /// <summary>
        /// SetUsageData runs before the client exists and can throw, for example when there are no
        /// usage rows; the static Upload catches that.
        /// </summary>
        private PEPDataUpload(CompanyContext companyContext, HiddenFieldRecord[] hiddenFieldsData)
        {
            m_companyContext = companyContext;
            SetUsageData(hiddenFieldsData);
            m_pepClient = new PEPClient();
        }

        /// <summary>
        /// Static method to create the ProductEnhancementProgram data file.
        /// </summary>
        /// <returns></returns>
        static public bool Upload( CompanyContext companyContext, HiddenFieldRecord[] hiddenFieldsData, String PEP_URL, bool collectOnly, PEPUploadResult pepUploadResult )
        {
            bool result = false;
            // Thrown before the try block, so unlike the other failures this reaches the caller
            // instead of landing in ErrorMessage.
            if( hiddenFieldsData == null )
            {
                throw new System.InvalidOperationException( "No hidden field data was set to send" );
            }

            try
            {
                // Construction gathers all the data; if it throws, the catch below records the
                // message and the method returns false without logging.
                PEPDataUpload pepDataUpload = new PEPDataUpload( companyContext, hiddenFieldsData );
                result = pepDataUpload.Upload( PEP_URL, collectOnly, pepUploadResult );
                // only mark them as uploaded if we've receieved a response
                if (pepUploadResult.Successful && !collectOnly)
                {
                    // Activation records are marked only after a successful response; in
                    // collect-only mode nothing is sent, so nothing is marked.
                    LicenseActivation.MarkTransmitted(pepDataUpload.m_activationData);
                }
                // Runs in collect-only mode too, logging whatever the client would send.
                WriteToLogFile("Webservice Request", pepDataUpload.PreviewUpload());
            }
            catch (Exception e)
            {
                // Catches failures from construction, marking or logging; the instance Upload
                // already records its own exceptions.
                pepUploadResult.ErrorMessage = e.Message;
            }

            return result;
        }

        /// <summary>
        /// Method that allows hidden field value to be uploaded.
        /// </summary>
        /// <returns>True - Aleast one row of data was able to be uploaded.</returns>
        private bool Upload( String PEP_URL, bool collectOnly, PEPUploadResult pepUploadResult )
        {
            bool result = false;

            if( m_usageData == null )
            {
                throw new System.InvalidOperationException( "No pep data was set to send" );
            }

            try
            {
                // Uses the registry override when present, otherwise the default ID from
                // GenericPEPNames.
                m_pepClient.SetApplicationID( GetPEPApplicationID() );
                // An empty URL is only logged; it is still passed to SetURL and the upload is
                // attempted.
                if (string.IsNullOrEmpty(PEP_URL))
                {
                    WriteToLogFile("Webservice Request", "No URL was specified");
                }
                m_pepClient.SetURL( PEP_URL );
                m_pepClient.SetTag1( FlavorManager.GetMarketingProductNumber().ToString() );

                // Serializes the header by its runtime type into XML text, which is sent as the
                // PEPHeader application field.
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer( m_usageData.PEPHeader.GetType() );
                StringWriter stringWriter = new StringWriter( new System.Text.StringBuilder() );
                serializer.Serialize( stringWriter, m_usageData.PEPHeader );
                m_pepClient.AddApplicationDataField( "PEPHeader", stringWriter.GetStringBuilder().ToString() );

                // usage data will go into a repeating field
                System.Xml.Serialization.XmlSerializer usageDataSerializer = new System.Xml.Serialization.XmlSerializer( m_usageData.UsageRecords.GetType() );
                // Each field gets a new StringWriter so its text does not include the XML written
                // for the previous field.
                stringWriter = new StringWriter( new System.Text.StringBuilder() );
                usageDataSerializer.Serialize( stringWriter, m_usageData.UsageRecords );
                m_pepClient.AddApplicationDataField( "UsageData1", stringWriter.GetStringBuilder().ToString() );

                // error data will go into a repeating field
                System.Xml.Serialization.XmlSerializer errorDataSerializer = new System.Xml.Serialization.XmlSerializer( m_usageData.Errors.GetType() );
                stringWriter = new StringWriter( new System.Text.StringBuilder() );
                errorDataSerializer.Serialize( stringWriter, m_usageData.Errors );
                m_pepClient.AddApplicationDataField( "ErrorData1", stringWriter.GetStringBuilder().ToString() );

                // These were already filtered in SetUsageData, so names that are system
                // environment fields are not added again as custom fields.
                foreach( HiddenFieldRecord hiddenField in this.m_usageData.HiddenFields )
                {
                    m_pepClient.AddCustomEnvironmentField( hiddenField.Name, hiddenField.Value );
                }

                // Starts as Success so collect-only mode reports success without contacting the
                // server.
                UploadResponse uploadResponse = UploadResponse.Success;
                if( !collectOnly )
                {
                    uploadResponse = this.m_pepClient.Upload();
                }

                pepUploadResult.Successful = uploadResponse == UploadResponse.Success;
                pepUploadResult.StopPEP = uploadResponse == UploadResponse.TrademarkRequest || uploadResponse == UploadResponse.VersionObsolete;
                // Only these three header-related responses set a message, holding the enum name;
                // other failed responses leave Successful false with no message.
                if(uploadResponse == UploadResponse.PartnerDelistedFromHeader ||
                    uploadResponse == UploadResponse.VersionNotSpecifiedInHeader ||
                    uploadResponse == UploadResponse.ProductNotSpecifiedInHeader)
                {
                    pepUploadResult.ErrorMessage = uploadResponse.ToString();
                }

                if( collectOnly)
                {
                    // The relative path puts the file in the current working directory,
                    // overwriting any earlier copy.
                    File.WriteAllText("PEPDataUpload.xml", this.m_pepClient.PreviewUpload(), Encoding.UTF8);
                }

                // True means every step ran without an exception, even if the server did not
                // answer Success; callers must check Successful separately.
                result = true;
            }
            catch( Exception ex )
            {
                pepUploadResult.ErrorMessage = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Activation data is loaded before the errors because LoadPEPMessages sizes its array to
        /// hold those entries too. The header values are read from the filtered hidden-field list,
        /// so a name removed as a system field would give a null header value.
        /// </summary>
        private void SetUsageData( HiddenFieldRecord[] hiddenFieldsData )
        {
            m_usageData = new PEPData();
            // Throws PEPDataUploadException when the usage table is empty, which aborts the whole
            // upload.
            m_usageData.UsageRecords = UsageRecord.GetUsageData( m_companyContext );
            this.m_activationData = LicenseActivation.GetLicenseActivationMessages();
            m_usageData.Errors = ErrorRecord.LoadPEPMessages(this.m_activationData);
            m_usageData.HiddenFields = HiddenFieldRecord.FilterSystemEnvData(hiddenFieldsData);
            // Prepare the header information.
            m_usageData.PEPHeader = new PEPRecord();
            m_usageData.PEPHeader.BuildNumber = HiddenFieldRecord.FindRecordValue( m_usageData.HiddenFields, "BuildNumber" );
            m_usageData.PEPHeader.CompanyGuid = m_companyContext.CompanyGuid;
            m_usageData.PEPHeader.ProductFlavor = HiddenFieldRecord.FindRecordValue( m_usageData.HiddenFields, "ProductFlavor" );
            m_usageData.PEPHeader.SerialNumber = HiddenFieldRecord.FindRecordValue( m_usageData.HiddenFields, "ProductSerialNumber" );
            // Local time, not UTC.
            m_usageData.PEPHeader.UploadDateTime = DateTime.Now;
        }

        /// <summary>
        /// Returns the client's current preview, which includes only the fields added so far;
        /// before the instance Upload runs, none of the data fields have been added.
        /// </summary>
        public String PreviewUpload()
        {
            return m_pepClient.PreviewUpload();
        }

        public static void WriteToLogFile(String caption, String message )
        {
            FileStream fileStream = null;
            StreamWriter logFileWriter = null;
            try
            {
                // This will throw an Unauthorized Access if file is read only.
                // In this case, there is no point in writing to the log file since
                // We can't touch it anyway
                if (File.Exists(LOG_FILENAME))
                {
                    // Opening and closing is only a write-access probe; nothing is written through
                    // this stream.
                    fileStream = File.OpenWrite(LOG_FILENAME);
                    fileStream.Close();

                    // Opening with append set to true keeps earlier entries. Each call adds the
                    // caption line, a line with a month/day/year 24-hour timestamp and the
                    // message, then a blank line.
                    logFileWriter = new StreamWriter(LOG_FILENAME, true);
                    logFileWriter.WriteLine(string.Format("{0}:", caption));
                    logFileWriter.WriteLine(String.Format("-----{0}-----:{1}", DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss"), message));
                    logFileWriter.WriteLine(string.Empty);
                }
            }
            catch (System.UnauthorizedAccessException)
            {
                return;
            }
            catch
            {
                // Every other failure is swallowed as well, so logging never interrupts an upload.
                return;
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                }

                if (logFileWriter != null)
                {
                    logFileWriter.Close();
                }
            }

        }

        /// <summary>
        /// Used for testing the deserialization of an xml blob of error records.
        /// </summary>
        /// <param name="xmlString"></param>
        private void VerifyErrorMessageText( String xmlString )
        {
            try
            {
                // Deserializes with the same array type used for Errors, so the input must be XML
                // that XmlSerializer produced for an ErrorRecord array.
                System.Xml.Serialization.XmlSerializer errorDataSerializer = new System.Xml.Serialization.XmlSerializer(m_usageData.Errors.GetType());
                StringReader stringReader = new StringReader( xmlString );
                ErrorRecord[] errorData = (ErrorRecord[])errorDataSerializer.Deserialize( stringReader );

                int index = 0;
                foreach( ErrorRecord errorRecord in errorData )
                {
                    string messageText = errorRecord.MessageText;
                    if( String.IsNullOrEmpty( messageText ) == false )
                    {
                    }

                    index++;
                }
            }
            catch( Exception ex )
            {
                String explain = ex.Message;
            }
        }
        /// <summary>
        /// Reads AlternateApplicationID under the product key plus "PEP", falling back to the
        /// GenericPEPNames default when the value is absent.
        /// </summary>
        public static string GetPEPApplicationID()
        {
            return RegistryUtility.GetStringValue(FlavorManager.GetProductRegKey() + PEP_REGISTRY_SUBKEY, PEP_ALTERNATE_APPLICATION_ID, GenericPEPNames.PEACTHREE_APPLICATION_ID);
        }
    }

    /// <summary>
    /// Filled by SetUsageData. Its header, usage records and errors are serialized as application
    /// fields, and its hidden fields become custom environment fields.
    /// </summary>
    public class PEPData
    {
        public HiddenFieldRecord[] HiddenFields { get; set; }
        public UsageRecord[] UsageRecords { get; set; }
        public ErrorRecord[] Errors { get; set; }
        public PEPRecord PEPHeader { get; set; }
        public HashSet<Guid> LicenseActivationEnvironmentRecsTransmitted { get; set; }
    }

    /// <summary>
    /// Header sent with every upload; the build number, flavor and serial number come from the
    /// hidden fields.
    /// </summary>
    public class PEPRecord
    {
        public String BuildNumber { get; set; }
        public String ProductFlavor { get; set; }
        public String SerialNumber { get; set; }
        public Guid CompanyGuid { get; set; }
        public DateTime UploadDateTime { get; set; }
    }

    public class UsageRecord
    {
        public String CompanyId { get; set; }
        public String ComputerName { get; set; }
        public String UserId { get; set; }
        public DateTime Date { get; set; }
        public PepTrackingTypes ResourceType { get; set; }
        public String ResourceId { get; set; }
        public int ActivationCount { get; set; }
        public int ActivationTime { get; set; }
        public int HelpPresses { get; set; }
        public Guid PTUserGuid { get; set; }

        /// <summary>
        /// Loads every stored usage row and copies each one into a UsageRecord, logging the count
        /// first. CompanyId is the same company GUID for every record, whatever the row holds, and
        /// TotalTime becomes ActivationTime.
        /// </summary>
        public static UsageRecord[] GetUsageData( CompanyContext companyContext )
        {
            PEPUsageList pepUsageList = new PEPUsageList();
            pepUsageList.LoadAll();

            PEPDataUpload.WriteToLogFile("UsageRecord.GetUsageData()", String.Format("Number of records to upload {0}", pepUsageList.Count) );
            if (pepUsageList.Count == 0)
            {
                throw new PEPDataUploadException("No records in PEP data table");
            }

            UsageRecord[] pepData = new UsageRecord[pepUsageList.Count];

            for( int index = 0; index < pepData.Length; ++index )
            {
                PEPUsage pepUsage = pepUsageList[index];

                pepData[index] = new UsageRecord();
                pepData[index].ActivationCount = pepUsage.ActivationCount;
                pepData[index].ActivationTime = pepUsage.TotalTime;
                pepData[index].CompanyId = companyContext.CompanyGuid.ToString(); // Company GUID
                pepData[index].ComputerName = pepUsage.MachineId;
                pepData[index].Date = pepUsage.UsageDate;
                pepData[index].HelpPresses = pepUsage.HelpPresses;
                pepData[index].ResourceId = pepUsage.TrackingId;
                pepData[index].ResourceType = ( PepTrackingTypes )pepUsage.TrackingType;
                pepData[index].UserId = pepUsage.UserId;
                pepData[index].PTUserGuid = pepUsage.PTUserGuid;
            }

            return pepData;
        }
    }

    public class HiddenFieldRecord
    {
        public String Name { get; set; }
        public String Value { get; set; }
        /// <summary>
        /// Returns the value of the first record whose Name matches exactly (case-sensitive), or
        /// null if none matches; a null array throws.
        /// </summary>
        public static String FindRecordValue( HiddenFieldRecord[] hiddenFieldList, String name )
        {
            String result = null;
            foreach( HiddenFieldRecord hiddenRecord in hiddenFieldList )
            {
                if( hiddenRecord.Name == name )
                {
                    result = hiddenRecord.Value;
                    break;
                }
            }

            return result;
        }
        /// <summary>
        /// Keeps the records whose names are not system environment field names, in their original
        /// order. For example, fields A, B and C where B is a system field give A and C.
        /// </summary>
        public static HiddenFieldRecord[] FilterSystemEnvData(HiddenFieldRecord[] oldArray)
        {
            // The first use of Instance builds the system field map, which calls the PEPClient
            // preview.
            IEnumerator<EnvironmentField> lstSysEnvFields = GenericPEPSysEnvFields.Instance.GetEnumerator();
            HashSet<string> filterSet = new HashSet<string>();
            while (lstSysEnvFields.MoveNext())
            {
                filterSet.Add(lstSysEnvFields.Current.Name);
            }
            ArrayList workingList = new ArrayList();
            foreach(HiddenFieldRecord hiddenFieldRec in oldArray )
            {
                if (!filterSet.Contains(hiddenFieldRec.Name))
                {
                    workingList.Add(hiddenFieldRec);
                }
            }
            return (HiddenFieldRecord[])workingList.ToArray(typeof(HiddenFieldRecord));
        }

    }

    /// <summary>
    /// Month holds the TimeUtility.DateTime2time32_t value of a date: the first of the month for
    /// logged messages, or the activation day for activation entries.
    /// </summary>
    public class ErrorRecord
    {
        public String MessageText { get; set; }
        public long Month { get; set; }
        public int Count { get; set; }

        /// <summary>
        /// Loads uploaded messages from the PEPMessages.XML file
        /// </summary>
        /// <returns></returns>
        internal static ErrorRecord[] LoadPEPMessages(Dictionary<LicenseActivation.LicenseActivationData.KeyType, LicenseActivation.LicenseActivationData> activationData)
        {
            Dictionary< MessageKey,int> messageMapCount = new Dictionary<MessageKey, int>() ;

            LoadMessageXML(messageMapCount);

            // Sized for the message groups plus the activation entries. For example, 3 groups and
            // 2 activations give length 5: the groups fill slots 0 to 2 and CopyToErrorRecords
            // fills 3 and 4 starting at index.
            ErrorRecord[] pepMessages = new ErrorRecord[messageMapCount.Count + activationData.Count];

            int index = 0;
            foreach (KeyValuePair<MessageKey,int> keyValuePair in messageMapCount)
            {
                pepMessages[index] = new ErrorRecord();
                pepMessages[index].MessageText = keyValuePair.Key.Message;
                // The key Date is a string; a key whose parse failed before setting it has a null
                // Date, which Convert.ToInt64 turns into 0.
                pepMessages[index].Month = Convert.ToInt64(keyValuePair.Key.Date);
                pepMessages[index].Count = keyValuePair.Value;
                index ++;
            }
            LicenseActivation.CopyToErrorRecords(activationData, pepMessages, index);
            return pepMessages;
        }
        /// <summary>
        /// Reads PEPMessages.XML under a read lock. If the lock is not granted or the file is
        /// missing, it returns with the map unchanged. Lines are read in code page 1252 and joined
        /// without separators until the joined text ends with the closing tag; that text is then
        /// counted as one message.
        /// </summary>
        private static void LoadMessageXML(Dictionary< MessageKey,int> messageMap)
        {
            const String FILENAME = "PEPMessages.XML";
            const String MESSAGE_CLOSING_TAG = "]]></Message>";

            SingleUserAccess singleUserAccess = new SingleUserAccess(SingleUserAccess.Area.EEAccPgr6);
            if (!singleUserAccess.Start(0, SingleUserAccess.LockMode.Read, ZenvatoPaths.DataPath))
            {
                return;
            }

            String filePath = Path.Combine(ZenvatoPaths.DataPath, FILENAME);

            StreamReader logFileReader = null;
            try
            {
                logFileReader = new StreamReader(filePath, Encoding.GetEncoding(1252));
            }
            catch (FileNotFoundException)
            {
                singleUserAccess.End();
                return;
            }

            int lineCount = 0;
            try
            {
                string logMessage = string.Empty;
                while (logFileReader.EndOfStream == false)
                {
                    logMessage += logFileReader.ReadLine();
                    lineCount++;

                    // Only text that ends with the closing tag counts, so a line with more text
                    // after a closing tag keeps accumulating into the next message, and an
                    // unfinished message at the end of the file is dropped.
                    if ((logMessage.IndexOf(MESSAGE_CLOSING_TAG) >= 0) &&
                        (logMessage.EndsWith(MESSAGE_CLOSING_TAG) == true))
                    {
                        CountSingleMessageXML(messageMap, logMessage);
                        logMessage = string.Empty;
                        lineCount = 0;
                    }
                }
            }
            finally
            {
                logFileReader.Close();
            }
            singleUserAccess.End();
        }

        /// <summary>
        /// Pairs with the same month and text share one key, so repeats only raise its count.
        /// Messages that fail to parse also share keys and are counted together.
        /// </summary>
        private static void CountSingleMessageXML(Dictionary<MessageKey, int> messageMapCount, String message )
        {
            MessageKey mapKey = ParseMessageXML(message);
            // Count it
            if (messageMapCount.ContainsKey(mapKey))
            {
                messageMapCount[mapKey] = messageMapCount[mapKey] + 1;
            }
            else
            {
                messageMapCount[mapKey] = 1; 
            }
        }

        /// <summary>
        /// The first node must be an element with a time attribute; its value is read as an
        /// unsigned 32-bit number, converted to a DateTime, moved back to the first day of that
        /// month at midnight, and converted back. So two times in the same month give the same
        /// Date. The text comes from the element's first child. On any failure the fields set so
        /// far are kept and the rest stay null.
        /// </summary>
        private static MessageKey ParseMessageXML(String message)
        {
            const String TIME_ATTRIBUTE = "time";

            // retrieve time and message text
            MessageKey key = new MessageKey();
            
            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                // With no resolver, external resources referenced by the message are not fetched
                // while loading.
                xmlDocument.XmlResolver = null;
                xmlDocument.LoadXml(message);
                XmlNode firstChild = xmlDocument.FirstChild;

                DateTime dateTime = TimeUtility.time32_t2DateTime(Convert.ToUInt32(firstChild.Attributes[TIME_ATTRIBUTE].Value));
                dateTime = new DateTime(dateTime.Year, dateTime.Month, 1); // truncate the day so the upper stuff don't see it
                key.Date = TimeUtility.DateTime2time32_t(dateTime.Date).ToString();
                XmlNode messageText = firstChild.FirstChild;
                key.Message = messageText.Value;
	        }
	        catch
	        {
	        }
            return key;
        }

        /// <summary>
        /// Used as a dictionary key; default struct equality compares Date and Message by value.
        /// </summary>
        private struct MessageKey
        {
            public String Date;
            public String Message;
        }
    }

    internal class LicenseActivation
    {
        /// <summary>
        /// Key pairs the record's date-time with "ValueName:TextValue"; ValueNameIdentifier and
        /// ValueText are kept so MarkTransmitted can address the original record.
        /// </summary>
        internal struct LicenseActivationData
        {
            public struct KeyType
            {
                public DateTime Date;
                public string Message;
            }
            public KeyType Key;
            public String ValueNameIdentifier;
            public String ValueText;
            public String PepMsgText;
            public int PepMsgDictionaryValue;
        }

        /// <summary>
        /// Builds one entry per distinct date and message pair from the workstation activation
        /// records, each with a count of 1; for repeats, the first record wins.
        /// </summary>
        internal static Dictionary< LicenseActivationData.KeyType, LicenseActivationData >GetLicenseActivationMessages()
        {
            Dictionary<LicenseActivationData.KeyType, LicenseActivationData> dictionary = new Dictionary<LicenseActivationData.KeyType, LicenseActivationData>();
            // Reused for every record; since it is a struct, Add stores a copy, so later changes
            // do not alter entries already added.
            LicenseActivationData laData = new LicenseActivationData();

            EnvironmentSetting[] workstationRecords = ApplicationLogic.ActivationModel.GetWorkstationActivationRecordsForPEP();
            foreach (EnvironmentSetting workstationRecord in workstationRecords)
            {
                laData.Key.Date = workstationRecord.DateTimeValue.Value;
                // For example, ValueName "X" and TextValue "Y" give "X:Y", and the PEP message
                // becomes "Internal_LicenseActivation: Info - X:Y".
                laData.Key.Message = string.Format("{0}:{1}", workstationRecord.ValueName, workstationRecord.TextValue);
                if (dictionary.ContainsKey(laData.Key) == false)
                {
                    laData.ValueNameIdentifier = workstationRecord.ValueName;
                    laData.ValueText = workstationRecord.TextValue;
                    laData.PepMsgText = string.Format("Internal_LicenseActivation: Info - {0}", laData.Key.Message);
                    laData.PepMsgDictionaryValue = 1;
                    dictionary.Add(laData.Key, laData);
                }
            }
            return dictionary;
        }

        /// <summary>
        /// Fills errRecords from startAt onward, one record per entry, so the array must have room
        /// for every entry; a null argument writes nothing.
        /// </summary>
        internal static void CopyToErrorRecords(Dictionary<LicenseActivationData.KeyType, LicenseActivationData> activationData, ErrorRecord[] errRecords, int startAt)
        {
            if (activationData == null || errRecords == null)
            {
                return;
            }

            int index = startAt;
            foreach ( KeyValuePair<LicenseActivationData.KeyType, LicenseActivationData> keyValuePair in activationData)
            {
                errRecords[index] = new ErrorRecord();
                errRecords[index].MessageText = keyValuePair.Value.PepMsgText;
                // Drops the time of day but keeps the day, unlike logged messages, which are cut
                // back to the first of the month.
                DateTime dt = new DateTime(keyValuePair.Key.Date.Year, keyValuePair.Key.Date.Month, keyValuePair.Key.Date.Day);
                errRecords[index].Month = Convert.ToInt64(TimeUtility.DateTime2time32_t(dt.Date));
                errRecords[index].Count = keyValuePair.Value.PepMsgDictionaryValue;
                index++;
            }
        }

        /// <summary>
        /// Marks each entry's workstation record by its value name and text; a null dictionary
        /// marks nothing.
        /// </summary>
        internal static void MarkTransmitted(Dictionary<LicenseActivationData.KeyType, LicenseActivationData> activationData)
        {
            if (activationData == null)
            {
                return;
            }

            foreach(KeyValuePair<LicenseActivationData.KeyType, LicenseActivationData> keyValuePair in activationData)
            {
                ApplicationLogic.ActivationModel.SetWorkstationTransmittedToPEP(keyValuePair.Value.ValueNameIdentifier, keyValuePair.Value.ValueText );
            }
        }
    }




    /// <summary>
    /// Convenience exception class to track an exception happens from here.
    /// </summary>
    public class PEPDataUploadException : Exception
    {
        public PEPDataUploadException()
            : base()
        {

        }
        /// <summary>
        /// GetUsageData throws this with a message when the usage table has no rows.
        /// </summary>
        public PEPDataUploadException( string message )
            : base( message )
        {
        }
        public PEPDataUploadException( string message, Exception innerException )
            : base( message, innerException )
        {
        }

    }
}
