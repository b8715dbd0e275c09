/*
 * Runs a synchronization between the local accounting company and a remote payroll or
 * direct-deposit sync service, and exposes the handlers for each data exchange through COM.
 * Syncronize_Internal prepares the transaction streams, resolves the remote company ID, runs the
 * m_oDataSync driver, logs the server's result messages and records the outcome in user
 * preferences. DataOut builds outbound XML for each type code by silent exports collected in
 * m_oAdapter. DataIn transforms inbound XML with cached XSLT, keys the resulting elements and
 * imports them through the new-transactions stream. Two pieces of state link calls: m_LastXmlXfer
 * carries DataIn's last payload into a later DataOut "-21019", and m_UpdateElements gathers
 * status-update elements that DataIn "-21020" imports and then resets.
 */
namespace Sage.Zenvato.InternetProducts.Sync.PPS
{
    using Sage.Zenvato.InternetProducts.SyncUtils;
    using System;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Web;
    using System.Xml;
    using System.Xml.Xsl;

    /// <summary>
    /// Registered for COM with no generated class interface; ISyncWizSync is the default interface
    /// and ISyncWizSync_Events is the event source, so COM clients create it through the ProgId.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(ISyncWizSync)), ComSourceInterfaces(typeof(ISyncWizSync_Events)), Guid("7815112E-AB84-4A10-8D46-CCCA44676FED"), ProgId("InternetProducts25.PPSSyncTool")]
    public class PPSSyncTool : SyncWizSync, IPPSSyncAdapter, ISyncWizSync, IObjectSafety
    {
        /// <summary>
        /// Service key used when adding, moving, purging and keying stream elements, and as the
        /// section name for the LastSyncTime and LastSyncStatus preferences.
        /// </summary>
        private static readonly string c_ServiceID = "PPS";
        /// <summary>
        /// Export sink that collects nodes from silent exports; DataOut reads its xml and
        /// NodeCollection, and must clear it between exports so earlier nodes are not carried into
        /// the next block.
        /// </summary>
        private Sage.Zenvato.InternetProducts.SyncUtils.TransformExportAdapter m_oAdapter;
        /// <summary>
        /// Compared with SyncTypeID to pick the direct-deposit employee transform and the
        /// direct-deposit wording of the "not associated" error.
        /// </summary>
        private static readonly string c_DDSync = "-10006";
        /// <summary>
        /// Holds the strData of the most recent DataIn; DataOut "-21019" builds its status reply
        /// from it, and every DataOut that completes resets it to empty.
        /// </summary>
        private string m_LastXmlXfer = string.Empty;
        /// <summary>
        /// Set by m_oDataSync_SyncSteps; while it is still zero, m_oDataSync_UpdateStatus updates
        /// only the minor status, which also avoids dividing by zero.
        /// </summary>
        private int m_nMajorStepCount;
        /// <summary>
        /// Sync driver that performs the server calls: company lookup, the sync run itself,
        /// result-message retrieval and cancellation.
        /// </summary>
        private Interop.TalneTro.CSyncDriverClass m_oDataSync;
        private static PPSSyncTool s_instance = null;
        /// <summary>
        /// Wrapper element whose data is a TxSourceCollection; UpdateList casts that data, so
        /// ClearUpdateList must have created the wrapper before anything is added to it.
        /// </summary>
        private Interop.PTWeb.TxSourceElement m_UpdateElements;

        internal static PPSSyncTool CurrentInstance
        {
            get
            {
                return s_instance;
            }
        }

        protected override string c_ServiceName
        {
            get
            {
                return ServiceName;
            }
        }

        protected override string LogFileName
        {
            get
            {
                return "PPSSync.txt";
            }
        }

        /// <summary>
        /// Runs one full sync and returns true only when the driver's Sync call reports success.
        /// Any failure, including the exception GetSyncCompanyID throws for an unlinked company,
        /// ends in the inner catch with false. The outer empty catch also swallows errors from the
        /// preference writes, so the method returns its result instead of throwing.
        /// </summary>
        protected override bool Syncronize_Internal()
        {
            bool flag = false;
            try
            {
                try
                {
                    this.UpdateMajorStatus(0);
                    this.UpdateMinorStatus("Synchronizing", -50);
                    // Before the server is contacted, new transactions are merged into the inbox
                    // stream and this service's entries are purged from the internal processed
                    // stream.
                    txStoreAdapter.Instance.MergeStreams(StreamID.eNewTransactions, StreamID.eInbox);
                    txStoreAdapter.Instance.PergeServiceFromStream(StreamID.eProcessedInternal, c_ServiceID);
                    // The fixed path is appended directly to the configured value, so that value
                    // must end with a slash for the endpoint to be well formed.
                    this.m_oDataSync.URL = ptTXServerInfo.getServiceParamAsString("SPSSYNC", "URL", "https://sync.example/") + "SNC/datasync.asmx";
                    this.m_oDataSync.UseProxy = false;
                    this.m_oDataSync.TimeOut = 600;
                    string currentCompanyGUID = ZenvatoApp.Instance.PAWApp.CurrentCompanyGUID;
                    // Braces are stripped and the text is uppercased, so "{ab12-cd34}" becomes
                    // "AB12-CD34"; this form is sent both to the company lookup and to Sync.
                    string sCompanyGUID = currentCompanyGUID.TrimStart(new char[] { '{' }).TrimEnd(new char[] { '}' }).ToUpper();
                    string syncCompanyID = this.GetSyncCompanyID(this.PackageID, sCompanyGUID);
                    if (!string.IsNullOrEmpty(syncCompanyID))
                    {
                        flag = this.m_oDataSync.Sync(base.m_sUserName, base.m_sPassword, syncCompanyID, this.SyncTypeID, sCompanyGUID, string.Empty);
                    }
                    // Called on success and in the catch below, so the server's result messages
                    // are logged whatever the outcome.
                    this.ProcessErrors();
                }
                catch (Exception exception)
                {
                    flag = false;
                    // Exceptions raised by a cancellation are not logged as errors; the Canceled
                    // branch below reports them instead.
                    if (!this.Canceled)
                    {
                        this.LogEvent("Synchronization Error:" + exception.ToString());
                    }
                    this.ProcessErrors();
                }
                // Success is checked before cancellation, so a run that finishes true is reported
                // as succeeded even if Canceled was set late.
                if (flag)
                {
                    this.UpdateMajorStatus(100);
                    this.UpdateMinorStatus("Succeeded", 0);
                    this.LogEvent("Synchronization Succeeded");
                }
                else if (this.Canceled)
                {
                    this.UpdateMajorStatus(100);
                    this.UpdateMinorStatus("Canceled", 0);
                    this.LogEvent("Synchronization Canceled");
                }
                else
                {
                    this.UpdateMajorStatus(100);
                    this.UpdateMinorStatus("Failed", 0);
                    this.LogEvent("Synchronization Failed");
                }
                // Runs after every outcome: the stored direct-deposit PIN preference is blanked,
                // and the time and result of this run are saved under the service key.
                ZenvatoApp.Instance.PAWApp.WriteUserPreference("WebSync", "DDPIN", "");
                ZenvatoApp.Instance.PAWApp.WriteUserPreference(c_ServiceID, "LastSyncTime", DateTime.Now);
                ZenvatoApp.Instance.PAWApp.WriteUserPreference(c_ServiceID, "LastSyncStatus", flag);
            }
            catch (Exception)
            {
            }
            return flag;
        }

        /// <summary>
        /// Given an element before and after its transform, derives a "sent" status update from the
        /// old XML and queues it in UpdateList, where DataIn "-21020" imports it. Text that begins
        /// with "&lt;tx:element" (11 characters, so the length check needs more than the bare
        /// prefix) is loaded as a serialized element. Any other text becomes the element's raw
        /// data. An empty result queues nothing.
        /// </summary>
        private void m_oAdapter_ElementTransformed(XmlDocument oOldXml, XmlDocument oNewXml)
        {
            try
            {
                string updateElement = this.GetUpdateElement(oOldXml);
                if (!string.IsNullOrEmpty(updateElement))
                {
                    Interop.PTWeb.TxSourceElement element = this.m_TxApp.CreateTxSourceElement();
                    if ((updateElement.Length > 11) && updateElement.ToLower().StartsWith("<tx:element"))
                    {
                        element.loadXML(updateElement);
                    }
                    else
                    {
                        element.data = updateElement;
                    }
                    this.UpdateList.Add(element);
                }
            }
            catch (Exception exception)
            {
                this.LogEvent("Error Updating Status:" + exception.ToString());
                // The failure is logged and then rethrown wrapped, so it is not lost and reaches
                // the code that invoked this handler.
                throw new Exception("Error Updating Status", exception);
            }
        }

        /// <summary>
        /// Maps the root element name of an exported document to its cached XSLT; names with no
        /// mapping, and a null name, yield a null transformer.
        /// </summary>
        private void m_oAdapter_LoadXSLTransform(string sDocElementName, out XslCompiledTransform transformer)
        {
            string elementName = sDocElementName;
            if (elementName != null)
            {
                if (!(elementName == "PAW_Company_Info"))
                {
                    if (elementName == "PAW_Employee")
                    {
                        // Employees go through the prenote transform when the sync type is the
                        // direct-deposit code, and through the payroll-service employee transform
                        // otherwise.
                        if (this.SyncTypeID == c_DDSync)
                        {
                            transformer = txStoreAdapter.Instance.GetCachedTransform(TransformID.ePAW2ACHPrenote);
                        }
                        else
                        {
                            transformer = txStoreAdapter.Instance.GetCachedTransform(TransformID.ePAW2PPSEmployee);
                        }
                    }
                    else if (elementName == "Prenote")
                    {
                        transformer = txStoreAdapter.Instance.GetCachedTransform(TransformID.eACH2PAWPrenote);
                    }
                    else if (elementName == "PAW_Paycheck")
                    {
                        transformer = txStoreAdapter.Instance.GetCachedTransform(TransformID.ePAW2ACHPaycheck);
                    }
                    else if (elementName == "PAW_Account")
                    {
                        transformer = txStoreAdapter.Instance.GetCachedTransform(TransformID.ePAW2PPSAccount);
                    }
                    else if (elementName == "PAW_Job")
                    {
                        transformer = txStoreAdapter.Instance.GetCachedTransform(TransformID.ePAW2PPSJob);
                    }
                    else if (elementName == "PAW_Phase")
                    {
                        transformer = txStoreAdapter.Instance.GetCachedTransform(TransformID.ePAW2PPSPhase);
                    }
                    else if (elementName == "PAW_Cost")
                    {
                        transformer = txStoreAdapter.Instance.GetCachedTransform(TransformID.ePAW2PPSCostCode);
                    }
                    else
                    {
                        transformer = null;
                    }
                }
                else
                {
                    // Company info uses the same prenote transform that direct-deposit employees
                    // use.
                    transformer = txStoreAdapter.Instance.GetCachedTransform(TransformID.ePAW2ACHPrenote);
                }
            }
            else
            {
                transformer = null;
            }
        }

        /// <summary>
        /// Stores one more than the driver's step count; with 4 steps the divisor becomes 5, so
        /// step 4 maps to 80% rather than 100%.
        /// </summary>
        private void m_oDataSync_SyncSteps(int lngSteps)
        {
            m_nMajorStepCount = lngSteps + 1;
        }

        private void m_oDataSync_UpdateStatus(int lngCurStep, int lngSyncType, string strStatus)
        {
            if (m_nMajorStepCount > 0)
            {
                // Step 2 of a divisor of 5 gives 100.0 * 0.4 = 40; the double cast keeps the
                // fraction from truncating to zero before scaling.
                UpdateMajorStatus((int)(100.0 * (lngCurStep / ((double)m_nMajorStepCount))));
            }
            UpdateMinorStatus(strStatus, -10);
        }

        /// <summary>
        /// Only company info, employee and paycheck documents have "to sent" transforms; any other
        /// root name, an empty transform result or any exception returns an empty string, and the
        /// caller then queues nothing.
        /// </summary>
        private string GetUpdateElement(XmlDocument oXml)
        {
            string empty = string.Empty;
            try
            {
                System.Xml.Xsl.XslCompiledTransform transformer = null;
                string xml;
                XmlDocument document;
                string name = oXml.DocumentElement.Name;
                if (name == "PAW_Company_Info")
                {
                    transformer = txStoreAdapter.Instance.GetCachedTransform(TransformID.eUpdateCompanyPrenoteToSent);
                }
                else if (name == "PAW_Employee")
                {
                    transformer = txStoreAdapter.Instance.GetCachedTransform(TransformID.eUpdateEmployeeToSent);
                }
                else if (name == "PAW_Paycheck")
                {
                    transformer = txStoreAdapter.Instance.GetCachedTransform(TransformID.eUpdatePaycheckToSent);
                }
                if (transformer != null)
                {
                    xml = utils.TransformString(oXml.OuterXml, transformer);
                    if (!string.IsNullOrEmpty(xml))
                    {
                        document = new XmlDocument();
                        document.LoadXml(xml);
                        // Only the root element's outer XML is kept, with surrounding whitespace
                        // trimmed, so the prefix test in m_oAdapter_ElementTransformed sees the
                        // element tag first.
                        empty = document.DocumentElement.OuterXml.Trim().Trim(new char[] { '\t', '\r', '\n', ' ' });
                    }
                }
            }
            catch (Exception)
            {
            }
            return empty;
        }

        /// <summary>
        /// Asks the server for company info by GUID and sync type, then picks the remote company ID
        /// matching sPackageID (case-insensitive). A non-empty LinkedCompanyId is used only if its
        /// PackageID matches; otherwise the first Company node with that PackageID supplies
        /// CompanyId. Lookup failures, missing nodes and no match all end in an exception whose
        /// wording depends on whether the sync type is direct deposit.
        /// </summary>
        private string GetSyncCompanyID(string sPackageID, string sCompanyGUID)
        {
            string companyId = string.Empty;
            try
            {
                if (this.m_oDataSync.GetCompanyInfo(base.m_sUserName, base.m_sPassword, sCompanyGUID, this.SyncTypeID))
                {
                    string xml = this.m_oDataSync.GetXML();
                    XmlDocument document = new XmlDocument();
                    document.LoadXml(xml);
                    XmlNode documentElement = document.DocumentElement;
                    // When a linked ID exists but its package differs, the Company list below is
                    // not searched, so the result stays empty and the method throws.
                    if (!string.IsNullOrEmpty(documentElement.SelectSingleNode("LinkedCompanyId").InnerText.Trim()))
                    {
                        if (string.Compare(documentElement.SelectSingleNode("PackageID").InnerText.Trim(), sPackageID, true) == 0)
                        {
                            companyId = documentElement.SelectSingleNode("LinkedCompanyId").InnerText.Trim();
                        }
                    }
                    else
                    {
                        XmlNodeList list = documentElement.SelectNodes("//Company");
                        foreach (XmlNode companyNode in list)
                        {
                            if (string.Compare(companyNode.SelectSingleNode("PackageID").InnerText.Trim(), sPackageID, true) == 0)
                            {
                                companyId = companyNode.SelectSingleNode("CompanyId").InnerText.Trim();
                                // The first matching Company wins; later nodes with the same
                                // PackageID are ignored.
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Lookup errors are logged and treated as "not found", so the caller gets the
                // association message below rather than the original exception.
                this.LogEvent("GetSyncCompanyID Error:" + exception.ToString());
                companyId = string.Empty;
            }
            if (string.IsNullOrEmpty(companyId))
            {
                if (string.Compare(this.SyncTypeID, c_DDSync) == 0)
                {
                    throw new Exception("This Sage 50 Accounting company is not associated with the Direct Deposit company you have selected.");
                }
                throw new Exception("This Sage 50 Accounting company is not associated with the Payroll Service you have selected.");
            }
            return companyId;
        }

        /// <summary>
        /// Reads the driver's result XML and logs every Error entry that has a non-empty
        /// ErrorDescription. Entries with a KeyValue child are logged in a structured form; the
        /// rest log the description text as is. All exceptions are caught and logged, so calling
        /// this from Syncronize_Internal's catch block does not raise a second error.
        /// </summary>
        private void ProcessErrors()
        {
            try
            {
                string resultXml = this.m_oDataSync.GetResultInfoXML().Trim();
                if (!string.IsNullOrEmpty(resultXml))
                {
                    XmlDocument document = new XmlDocument();
                    document.LoadXml(resultXml);
                    XmlNode documentElement = document.DocumentElement;
                    XmlNodeList list = documentElement.SelectNodes("//Error");
                    if ((list != null) && (list.Count > 0))
                    {
                        foreach (XmlNode errorNode in list)
                        {
                            if (!string.IsNullOrEmpty(errorNode.SelectSingleNode("ErrorDescription").InnerText.Trim()))
                            {
                                XmlNode keyValueNode = errorNode.SelectSingleNode("ErrorDescription").SelectSingleNode("KeyValue");
                                if (keyValueNode != null)
                                {
                                    XmlNode referenceNode = errorNode.SelectSingleNode("ErrorDescription").SelectSingleNode("Reference");
                                    XmlNode elementNode = errorNode.SelectSingleNode("ErrorDescription").SelectSingleNode("Element");
                                    XmlNode elementValueNode = errorNode.SelectSingleNode("ErrorDescription").SelectSingleNode("ElementVal");
                                    XmlNode messageNode = errorNode.SelectSingleNode("ErrorDescription").SelectSingleNode("Message");
                                    // KeyValue "E7", Reference "Rate", Element "Hours" and
                                    // ElementVal "x" produce "ID-E7  Description-Rate Field- Hours
                                    // Value- x"; the Message text and a blank line are logged
                                    // after it.
                                    string message = "ID-" + keyValueNode.InnerText + "  Description-" + referenceNode.InnerText + " Field- " + elementNode.InnerText + " Value- " + elementValueNode.InnerText;
                                    this.LogEvent(message);
                                    this.LogEvent(messageNode.InnerText);
                                    this.LogEvent(string.Empty);
                                }
                                else
                                {
                                    XmlNode descriptionNode = errorNode.SelectSingleNode("ErrorDescription");
                                    this.LogEvent(descriptionNode.InnerText);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                this.LogEvent("Error occurred while processing server messages: " + exception.ToString());
            }
        }

        /// <summary>
        /// Four type codes are treated as payroll-service exchanges; every other string, including
        /// codes that DataOut rejects, counts as direct deposit.
        /// </summary>
        private bool IsDirectDepositSync(string strType)
        {
            if (((strType == "-21006") || (strType == "-21011")) || ((strType == "-21000") || (strType == "-21005")))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the PIN preference and accepts it only when URL-encoding leaves it unchanged; "12
        /// 34" encodes to "12+34", so it is rejected with COM error 447.
        /// </summary>
        private string DDPin
        {
            get
            {
                string pin = ZenvatoApp.Instance.PAWApp.ReadUserPreference("WebSync", "DDPIN", string.Empty).ToString();
                if (pin != HttpUtility.UrlEncode(pin))
                {
                    throw new COMException("Direct Deposit Validation: Invalid Direct Deposit PIN", 447);
                }
                return pin;
            }
        }

        /// <summary>
        /// Releases the current wrapper through SafeComRelease, then creates a new one whose data
        /// is an empty collection, which resets UpdateList to zero items.
        /// </summary>
        private void ClearUpdateList()
        {
            utils.SafeComRelease(this.m_UpdateElements);
            this.m_UpdateElements = this.m_TxApp.CreateTxSourceElement();
            this.m_UpdateElements.data = this.m_TxApp.CreateTxSourceCollection();
        }

        private Interop.PTWeb.TxSourceCollection UpdateList
        {
            get
            {
                return (this.m_UpdateElements.data as Interop.PTWeb.TxSourceCollection);
            }
        }

        private Interop.PTWeb.TxSourceElement UpdateElement
        {
            get
            {
                return this.m_UpdateElements;
            }
        }

        /// <summary>
        /// Transforms inbound XML with a cached XSLT and wraps each child of the result root as a
        /// leaf in one new collection. For general journals it first tags each transaction with a
        /// Job_ID. A non-empty collection is keyed, added to the new-transactions stream as
        /// "Received", and replaced by the stream's service element, whose smart-sync CRCs are
        /// cleared. An output root without children returns null, which ImportData treats as
        /// nothing to import. Any failure is logged and rethrown as COM error 255.
        /// </summary>
        private Interop.PTWeb.TxSourceElement PrepImportData(TransformID eTransformID, string sNewDataXml, params object[] aParams)
        {
            Interop.PTWeb.TxSourceElement element = null;
            try
            {
                System.Xml.Xsl.XslCompiledTransform cachedTransform = txStoreAdapter.Instance.GetCachedTransform(eTransformID);
                System.Xml.Xsl.XsltArgumentList arguments = null;
                if (aParams != null)
                {
                    arguments = new System.Xml.Xsl.XsltArgumentList();
                    // Parameters come in name/value pairs, so { "CashAccount", "1010",
                    // "FeeAccountID", "6100" } adds two XSLT parameters; an empty array adds none
                    // but still passes an argument list.
                    for (int i = 0; i < aParams.Length; i += 2)
                    {
                        arguments.AddParam(aParams[i].ToString(), string.Empty, aParams[i + 1].ToString());
                    }
                }
                XmlDocument document = new XmlDocument();
                StringBuilder output = new StringBuilder();
                using (StringReader reader = new StringReader(sNewDataXml))
                {
                    using (XmlReader xmlReader = XmlReader.Create(reader))
                    {
                        // The writer uses the transform's own output settings, so the text loaded
                        // below is in the form the stylesheet declares.
                        using (XmlWriter writer = XmlWriter.Create(output, cachedTransform.OutputSettings))
                        {
                            cachedTransform.Transform(xmlReader, arguments, writer, null);
                        }
                    }
                }
                document.LoadXml(output.ToString());
                JobPhaseCostsCodeKeyAdapter adapter = null;
                if (eTransformID == TransformID.ePPS2PAWGeneralJournal)
                {
                    // Job, phase and cost-code lookups are loaded only for general journals; the
                    // adapter stays null otherwise and is used only inside the journal branch.
                    adapter = this.LoadJobdata();
                }
                Interop.PTWeb.TxSourceElement item = null;
                Interop.PTWeb.TxSourceCollection data = null;
                if ((document.DocumentElement != null) && document.DocumentElement.HasChildNodes)
                {
                    foreach (XmlNode childNode in document.DocumentElement.ChildNodes)
                    {
                        if (element == null)
                        {
                            element = this.m_TxApp.CreateTxSourceElement();
                            element.data = this.m_TxApp.CreateTxSourceCollection();
                            data = element.data as Interop.PTWeb.TxSourceCollection;
                        }
                        if (eTransformID == TransformID.ePPS2PAWGeneralJournal)
                        {
                            // The path is relative to childNode, so only this child's transactions
                            // are visited.
                            XmlNodeList transactions = childNode.SelectNodes("descendant-or-self::PAW_GLJournal_Entry/Transactions/Transaction");
                            foreach (XmlNode transaction in transactions)
                            {
                                string jobId = string.Empty;
                                string phaseId = string.Empty;
                                string costCodeId = string.Empty;
                                string jobKey = string.Empty;
                                XmlNode jobNode = transaction.SelectSingleNode("JobGUID");
                                XmlNode phaseNode = transaction.SelectSingleNode("PhaseGUID");
                                XmlNode costCodeNode = transaction.SelectSingleNode("CostCodeGUID");
                                // Job, phase and cost GUIDs are resolved to IDs; a GUID that is
                                // present but not found becomes placeholder text, and a missing or
                                // blank node leaves its ID empty.
                                if (((jobNode != null) && !string.IsNullOrEmpty(jobNode.InnerText.Trim())) && !adapter.GetIDFromGuid(jobNode.InnerText.Trim(), out jobId))
                                {
                                    jobId = "Unknown Job";
                                }
                                if (((phaseNode != null) && !string.IsNullOrEmpty(phaseNode.InnerText.Trim())) && !adapter.GetIDFromGuid(phaseNode.InnerText.Trim(), out phaseId))
                                {
                                    phaseId = "Unknown Phase";
                                }
                                if (((costCodeNode != null) && !string.IsNullOrEmpty(costCodeNode.InnerText.Trim())) && !adapter.GetIDFromGuid(costCodeNode.InnerText.Trim(), out costCodeId))
                                {
                                    costCodeId = "Unknown Phase";
                                }
                                // The key joins the non-empty IDs with commas: job "J1" and cost
                                // "C1" give "J1,C1", while phase "P1" alone gives ",P1" because
                                // the comma is added whether or not a job came before it.
                                if (!string.IsNullOrEmpty(jobId))
                                {
                                    jobKey = jobId;
                                }
                                if (!string.IsNullOrEmpty(phaseId))
                                {
                                    jobKey = jobKey + "," + phaseId;
                                }
                                if (!string.IsNullOrEmpty(costCodeId))
                                {
                                    jobKey = jobKey + "," + costCodeId;
                                }
                                if (!string.IsNullOrEmpty(jobKey))
                                {
                                    XmlNode newChild = document.CreateElement("Job_ID", string.Empty);
                                    newChild.InnerText = jobKey;
                                    // The Job_ID node is appended inside childNode before
                                    // childNode.OuterXml is read below, so the stored leaf
                                    // includes it.
                                    transaction.AppendChild(newChild);
                                }
                            }
                        }
                        // Each child of the transformed root becomes one leaf holding that child's
                        // XML.
                        item = this.m_TxApp.CreateTxSourceElement();
                        item.data = childNode.OuterXml;
                        data.Add(item);
                    }
                }
                if (element != null)
                {
                    data = element.data as Interop.PTWeb.TxSourceCollection;
                    if ((data != null) && (data.count > 0))
                    {
                        // Keys must be set before the element enters the stream.
                        this.PopulateKeys(element);
                        txStoreAdapter.Instance.AddElementToStream(StreamID.eNewTransactions, c_ServiceID, element, "Received");
                        // The caller receives the stream's service element rather than the locally
                        // built one, so later imports work on what the stream holds.
                        element = txStoreAdapter.Instance.GetServiceElement(StreamID.eNewTransactions, c_ServiceID);
                        txStoreAdapter.Instance.ClearSmartSyncCRCForNewElements(element);
                    }
                }
            }
            catch (Exception exception)
            {
                this.LogEvent("PrepImportData ERROR:" + exception.ToString());
                throw new COMException("PrepImportData ERROR:" + exception.ToString(), 255);
            }
            return element;
        }

        /// <summary>
        /// Exports jobs, phases and cost codes into one adapter so that PrepImportData can resolve
        /// their GUIDs; any export failure is logged and rethrown wrapped.
        /// </summary>
        private JobPhaseCostsCodeKeyAdapter LoadJobdata()
        {
            JobPhaseCostsCodeKeyAdapter poImportExportObjects = new JobPhaseCostsCodeKeyAdapter();
            try
            {
                ZenvatoApp.Instance.DoSilentExport((Interop.WelvivioServer.PeachImportExportObjects)txStoreAdapter.Instance.GetPAWImportType("PAW_Job"), poImportExportObjects);
                ZenvatoApp.Instance.DoSilentExport((Interop.WelvivioServer.PeachImportExportObjects)txStoreAdapter.Instance.GetPAWImportType("PAW_Phase"), poImportExportObjects);
                ZenvatoApp.Instance.DoSilentExport((Interop.WelvivioServer.PeachImportExportObjects)txStoreAdapter.Instance.GetPAWImportType("PAW_Cost"), poImportExportObjects);
            }
            catch (Exception exception)
            {
                this.LogEvent("Unable to Load Job Information");
                this.LogEvent(exception.ToString());
                throw new Exception("Unable to Load Job Information", exception);
            }
            return poImportExportObjects;
        }

        /// <summary>
        /// Walks the element tree depth-first and returns the AND of every leaf's result. Each leaf
        /// is imported and, unless bStatusUpdate is set, counted and moved from new transactions to
        /// Processed on success or to Pending on failure. Progress is reported against
        /// nTotalToImport, and a cancel check follows every leaf and every child. Errors are
        /// caught, logged with the element XML and turned into false rather than thrown.
        /// </summary>
        private bool ImportDataInternal(int nTotalToImport, ref int nTotalImported, Interop.PTWeb.TxSourceElement oCurrentData, bool bStatusUpdate)
        {
            bool flag = true;
            try
            {
                Interop.PTWeb.TxSourceCollection data = oCurrentData.data as Interop.PTWeb.TxSourceCollection;
                if (data != null)
                {
                    foreach (Interop.PTWeb.TxSourceElement element in data)
                    {
                        flag &= this.ImportDataInternal(nTotalToImport, ref nTotalImported, element, bStatusUpdate);
                        if (this.Canceled)
                        {
                            throw new Exception("User Cancel");
                        }
                    }
                }
                else
                {
                    string response = string.Empty;
                    // The grouping type is read before the import so it can label the move and the
                    // log line whatever the import does to the element.
                    string groupingType = txStoreAdapter.Instance.GetGroupingType(oCurrentData);
                    bool imported = txStoreAdapter.Instance.ImportElement(oCurrentData, out response);
                    if (imported)
                    {
                        // Status-update imports are neither counted nor moved between streams;
                        // only their progress and responses are recorded.
                        if (!bStatusUpdate)
                        {
                            this.m_nProcessedCount++;
                            txStoreAdapter.Instance.MoveElement(c_ServiceID, groupingType, StreamID.eNewTransactions, StreamID.eProcessed, oCurrentData, response);
                        }
                    }
                    else if (!bStatusUpdate)
                    {
                        this.m_nPendingCount++;
                        txStoreAdapter.Instance.MoveElement(c_ServiceID, groupingType, StreamID.eNewTransactions, StreamID.ePending, oCurrentData, response);
                    }
                    if (!string.IsNullOrEmpty(response))
                    {
                        if (imported)
                        {
                            this.LogEvent("Import of " + groupingType + " returned:" + response);
                        }
                        else
                        {
                            this.LogEvent("Import of " + groupingType + " failed:" + response);
                        }
                    }
                    nTotalImported++;
                    // Progress is cumulative across the whole tree: the 3rd of 12 leaves gives
                    // 100.0 * 3 / 12 = 25%.
                    this.UpdateMinorStatusPercent((int)((100.0 * nTotalImported) / nTotalToImport));
                    if (this.Canceled)
                    {
                        throw new Exception("User Cancel");
                    }
                }
                // Child failures combined into flag above are reported by this return.
            }
            catch (Exception exception)
            {
                flag = false;
                if (this.Canceled)
                {
                    this.LogEvent("Import Canceled!");
                }
                else
                {
                    this.LogEvent("Import Error:" + exception.ToString());
                    if (oCurrentData != null)
                    {
                        this.LogEvent(oCurrentData.Xml);
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// Imports a prepared element tree and returns true when there is nothing to import.
        /// Otherwise the result is the AND of all leaf imports. The minor progress is set to 100%
        /// in the finally block, whatever the outcome.
        /// </summary>
        private bool ImportData(string Status, Interop.PTWeb.TxSourceElement oCurrentData, bool bStatusUpdate)
        {
            bool flag = false;
            try
            {
                if (oCurrentData == null)
                {
                    flag = true;
                }
                else
                {
                    if (!string.IsNullOrEmpty(Status))
                    {
                        this.UpdateMinorStatus(Status, 0);
                    }
                    int nTotalImported = 0;
                    // The leaf count is taken up front so the recursive walk can report a
                    // percentage against the whole tree.
                    flag = this.ImportDataInternal(txStoreAdapter.Instance.CountLeaves(oCurrentData), ref nTotalImported, oCurrentData, bStatusUpdate);
                }
            }
            catch (Exception exception)
            {
                if (!this.Canceled)
                {
                    this.LogEvent("Import Error:" + exception.ToString());
                }
                flag = false;
            }
            finally
            {
                this.UpdateMinorStatusPercent(100);
            }
            return flag;
        }

        /// <summary>
        /// Recursively assigns a primary key to each leaf, taken from the key transform's output
        /// and prefixed with SiteID and a dash: site "S1" and key "4411" give "S1-4411". An empty
        /// key throws, which stops keying of the rest of the tree.
        /// </summary>
        private void PopulateKeys(Interop.PTWeb.TxSourceElement oData)
        {
            Interop.PTWeb.TxSourceCollection data = oData.data as Interop.PTWeb.TxSourceCollection;
            if (data != null)
            {
                foreach (Interop.PTWeb.TxSourceElement element in data)
                {
                    this.PopulateKeys(element);
                }
            }
            else
            {
                string primaryKey = utils.TransformString(oData.Xml, txStoreAdapter.Instance.GetCachedTransform(TransformID.eTrnCenterKeyTransform));
                primaryKey = primaryKey.Trim().Trim(new char[] { '\t', '\r', '\n', ' ' });
                if (string.IsNullOrEmpty(primaryKey))
                {
                    this.LogEvent("Unable to extract key from element");
                    throw new Exception("Unable to extract key from element");
                }
                primaryKey = this.SiteID + "-" + primaryKey;
                // Each leaf is annotated with the full service name at the same point its key is
                // set.
                oData.Annotations.Add("FullServiceName", ServiceName);
                txStoreAdapter.Instance.PopulatePrimaryKey(oData, c_ServiceID, primaryKey);
            }
        }

        /// <summary>
        /// Reads the direct-deposit cash and fee-expense account IDs from the company-information
        /// export, which must yield exactly one node. Any other count or a missing node throws; the
        /// error is logged and rethrown unchanged.
        /// </summary>
        private void LoadFeeAccounts(out string sCashAcctID, out string sFeeAcctID)
        {
            sCashAcctID = string.Empty;
            sFeeAcctID = string.Empty;
            try
            {
                ptSimpleExportAdapter poImportExportObjects = new ptSimpleExportAdapter();
                ZenvatoApp.Instance.DoSilentExport((Interop.WelvivioServer.PeachImportExportObjects)txStoreAdapter.Instance.GetPAWImportType("PAW_Company_Information"), poImportExportObjects);
                if (poImportExportObjects.NodeCollection.Count == 1)
                {
                    XmlDocument document = new XmlDocument();
                    document.LoadXml(poImportExportObjects.NodeCollection[0]);
                    sCashAcctID = document.SelectSingleNode("//PAW_Company_Info/DirDepCashAccountID").InnerText.Trim();
                    sFeeAcctID = document.SelectSingleNode("//PAW_Company_Info/DirDepFeeExpenseAccount").InnerText.Trim();
                }
                else
                {
                    throw new Exception("Unable to extract Account Information");
                }
            }
            catch (Exception exception)
            {
                this.LogEvent("Unable to extract Account Information" + exception.ToString());
                throw;
            }
        }

        /// <summary>
        /// Sets the base cancel state first so loops polling Canceled stop, then cancels the export
        /// adapter if one exists and the sync driver.
        /// </summary>
        public override void Cancel()
        {
            base.Cancel();
            if (this.m_oAdapter != null)
            {
                this.m_oAdapter.Cancel();
            }
            this.m_oDataSync.Cancel();
        }

        /// <summary>
        /// Handles inbound data by type code and returns the import result. The payload is stored
        /// in m_LastXmlXfer before dispatch so that a later DataOut "-21019" can build its reply
        /// from it. A null or unknown code throws COM error 446. Every exception is logged with the
        /// type and rethrown.
        /// </summary>
        public bool DataIn(string strType, string strCompanyId, string strUserDefined, string strData)
        {
            string message;
            this.m_LastXmlXfer = strData;
            bool bStatusUpdate = false;
            try
            {
                string key = strType;
                if (key != null)
                {
                    switch (key)
                    {
                        case "-21006":
                            // Journal entries go through PrepImportData, which adds the Job_ID
                            // tags, and then through ImportData with normal stream moves.
                            return this.ImportData("Importing Journal Entries", this.PrepImportData(TransformID.ePPS2PAWGeneralJournal, strData, new object[0]), bStatusUpdate);

                        case "-21013":
                            return this.ImportData("Importing Prenotes", this.PrepImportData(TransformID.eACH2PAWPrenote, strData, new object[0]), bStatusUpdate);

                        // This type is accepted and reported as successful without importing
                        // anything.
                        case "-21015":
                            return true;

                        case "-21017":
                            {
                                string sFeeAcctID = string.Empty;
                                string sCashAcctID = string.Empty;
                                // Fee imports need the company's cash and fee accounts first; they
                                // are passed to the XSLT as the CashAccount and FeeAccountID
                                // parameters.
                                this.LoadFeeAccounts(out sCashAcctID, out sFeeAcctID);
                                return this.ImportData("Importing Fees", this.PrepImportData(TransformID.ePPS2PAWFee, strData, new object[] { "CashAccount", sCashAcctID, "FeeAccountID", sFeeAcctID }), bStatusUpdate);
                            }
                        case "-21020":
                            // Imports the status updates queued by m_oAdapter_ElementTransformed
                            // with bStatusUpdate true, so they are not moved between streams. The
                            // list is cleared only after the import; if PopulateKeys throws, the
                            // queue is kept and the exception propagates.
                            if (this.UpdateList.count > 0)
                            {
                                this.PopulateKeys(this.UpdateElement);
                                bool flag = this.ImportData(string.Empty, this.UpdateElement, true);
                                this.ClearUpdateList();
                                return flag;
                            }
                            return true;
                    }
                }
                message = "DataIn(): Invalid Type [" + strType + "]";
                throw new COMException(message, 446);
            }
            catch (Exception exception)
            {
                this.LogEvent("Error importing " + strType);
                this.LogEvent(exception.ToString());
                throw;
            }
        }

        /// <summary>
        /// Builds the outbound XML for a type code in strData. Payroll-service types get their own
        /// root with closing tags. Direct-deposit types are wrapped in XMLTransport with a PIN
        /// block ahead of the data. "-21019" is instead answered with a status transform of the
        /// last inbound data.
        /// </summary>
        public bool DataOut(string strType, string strCompanyId, string strUserDefined, ref string strData)
        {
            bool flag = true;
            try
            {
                string closingTags = string.Empty;
                // Clears nodes left over from any earlier call before this export starts.
                this.m_oAdapter.Clear();
                if (this.IsDirectDepositSync(strType))
                {
                    // Direct-deposit types start with the outer transport tag; the payroll-service
                    // branches below overwrite strData with their own root.
                    strData = "<XMLTransport>";
                }
                string key = strType;
                if (key != null)
                {
                    if (!(key == "-21005"))
                    {
                        if (key == "-21011")
                        {
                            // Jobs, phases and cost codes fill three levels. The first two are
                            // appended here with a Clear between exports. The cost-code XML is
                            // appended later, only if that last export produced nodes, and is
                            // followed by the closing tags in every case.
                            strData = "<JobAllocations><Level1Rows>";
                            ZenvatoApp.Instance.DoSilentExport((Interop.WelvivioServer.PeachImportExportObjects)txStoreAdapter.Instance.GetPAWImportType("PAW_Job"), this.m_oAdapter);
                            strData = strData + this.m_oAdapter.xml + "</Level1Rows>";
                            this.m_oAdapter.Clear();
                            strData = strData + "<Level2Rows>";
                            ZenvatoApp.Instance.DoSilentExport((Interop.WelvivioServer.PeachImportExportObjects)txStoreAdapter.Instance.GetPAWImportType("PAW_Phase"), this.m_oAdapter);
                            strData = strData + this.m_oAdapter.xml + "</Level2Rows>";
                            this.m_oAdapter.Clear();
                            strData = strData + "<Level3Rows>";
                            ZenvatoApp.Instance.DoSilentExport((Interop.WelvivioServer.PeachImportExportObjects)txStoreAdapter.Instance.GetPAWImportType("PAW_Cost"), this.m_oAdapter);
                            closingTags = "</Level3Rows><Level4Rows /></JobAllocations>";
                        }
                        else if (key == "-21000")
                        {
                            strData = "<Employees>";
                            closingTags = "</Employees>";
                            ZenvatoApp.Instance.DoSilentExport((Interop.WelvivioServer.PeachImportExportObjects)txStoreAdapter.Instance.GetPAWImportType("PAW_Employee"), this.m_oAdapter);
                        }
                        else if (key == "-21019")
                        {
                            if (!string.IsNullOrEmpty(this.m_LastXmlXfer))
                            {
                                // The reply is the last DataIn payload passed through the "to
                                // sent" transform; the PIN block and the closing tag below are
                                // skipped for this type.
                                strData = utils.TransformString(this.m_LastXmlXfer, txStoreAdapter.Instance.GetCachedTransform(TransformID.eACHUpdateServerStatusToSent));
                            }
                        }
                        else if (key == "-21012")
                        {
                            ZenvatoApp.Instance.DoSilentExport((Interop.WelvivioServer.PeachImportExportObjects)txStoreAdapter.Instance.GetPAWImportType("PAW_Company_Information"), this.m_oAdapter);
                            ZenvatoApp.Instance.DoSilentExport((Interop.WelvivioServer.PeachImportExportObjects)txStoreAdapter.Instance.GetPAWImportType("PAW_Employee"), this.m_oAdapter);
                        }
                        else if (key == "-21014")
                        {
                            ZenvatoApp.Instance.DoSilentExport((Interop.WelvivioServer.PeachImportExportObjects)txStoreAdapter.Instance.GetPAWImportType("PAW_Paycheck"), this.m_oAdapter);
                        }
                        else
                        {
                            flag = false;
                            throw new Exception("DataOut(): Invalid Type [" + strType + "]");
                        }
                    }
                    else
                    {
                        strData = "<GLAccounts>";
                        closingTags = "</GLAccounts>";
                        ZenvatoApp.Instance.DoSilentExport((Interop.WelvivioServer.PeachImportExportObjects)txStoreAdapter.Instance.GetPAWImportType("PAW_Account"), this.m_oAdapter);
                    }
                }
                else
                {
                    flag = false;
                    throw new Exception("DataOut(): Invalid Type [" + strType + "]");
                }
                if (this.m_oAdapter.NodeCollection.Count > 0)
                {
                    // Payroll-service data is appended as is, followed by the closing tags below.
                    if (!this.IsDirectDepositSync(strType))
                    {
                        strData = strData + this.m_oAdapter.xml;
                    }
                    else if (strType != "-21019")
                    {
                        // For a direct-deposit export with nodes, the result looks like
                        // "<XMLTransport><XMLTransport><CompanyPIN>1234</CompanyPIN></XMLTransport><XMLTransport>data</XMLTransport></XMLTransport>";
                        // reading DDPin here can throw COM error 447.
                        strData = strData + "<XMLTransport><CompanyPIN>" + this.DDPin + "</CompanyPIN></XMLTransport>";
                        strData = strData + "<XMLTransport>" + this.m_oAdapter.xml + "</XMLTransport>";
                    }
                }
                if (this.IsDirectDepositSync(strType))
                {
                    if (strType != "-21019")
                    {
                        strData = strData + "</XMLTransport>";
                    }
                }
                else
                {
                    strData = strData + closingTags;
                }
                // Reset after every completed export, so a "-21019" reply can only reflect the
                // DataIn that came immediately before it.
                this.m_LastXmlXfer = string.Empty;
            }
            catch (Exception exception)
            {
                this.LogEvent("Error Exporting " + strType);
                this.LogEvent(exception.ToString());
                throw;
            }
            return flag;
        }

        /// <summary>
        /// Reports a fixed version number for each known type code. An unknown code throws, leaving
        /// lVersion at 0.
        /// </summary>
        public bool GetVersion(string strType, string strUserDefined, ref int lVersion)
        {
            lVersion = 0;
            string key = strType;
            switch (key)
            {
                case "-21005":
                    lVersion = 3;
                    break;

                case "-21011":
                case "-21000":
                case "-21012":
                case "-21013":
                case "-21014":
                case "-21015":
                case "-21016":
                case "-21017":
                case "-21019":
                case "-21020":
                    lVersion = 1;
                    break;

                case "-21006":
                    lVersion = 4;
                    break;

                default:
                    throw new Exception("GetVersion(): Invalid Type [" + strType + "]");
            }
            return true;
        }

        /// <summary>
        /// Both IObjectSafety methods pass straight through to ObjectSafetyHelper and return its
        /// result.
        /// </summary>
        public int GetInterfaceSafetyOptions(ref Guid riid, out int pdwSupportedOptions, out int pdwEnabledOptions)
        {
            return ObjectSafetyHelper.GetInterfaceSafetyOptions(ref riid, out pdwSupportedOptions, out pdwEnabledOptions);
        }

        public int SetInterfaceSafetyOptions(ref Guid riid, int dwOptionSetMask, int dwEnabledOptions)
        {
            return ObjectSafetyHelper.SetInterfaceSafetyOptions(ref riid, dwOptionSetMask, dwEnabledOptions);
        }

        /// <summary>
        /// COM activation through the ProgId needs this public parameterless constructor.
        /// </summary>
        public PPSSyncTool()
        {
        }
    }
}
