using System;
using System.Collections.Specialized;
using System.IO;
using System.Xml;
using System.Xml.Xsl;
using System.Runtime.InteropServices;
using System.Web;
using System.Windows.Forms;
using System.Resources;
using System.Collections.Generic;

using Sage.Zenvato.InternetProducts.Properties;
using Sage.Zenvato.InternetProducts.SyncUtils;


namespace Sage.Zenvato.InternetProducts.SyncUtils
{
    /// <summary>
    /// COM clients see this class only through ItxStoreAdapter, because ClassInterfaceType.None
    /// suppresses the generated class interface. The Guid is the class id that COM registration
    /// records, so existing registrations stop finding the class if it changes.
    /// </summary>
    [
        Guid("289D22EE-7DE3-482E-ACAB-A916F70FE46A"),
        ComDefaultInterface(typeof(ItxStoreAdapter)),
        ClassInterface(ClassInterfaceType.None)
    ]
    public class txStoreAdapter : ItxStoreAdapter, IDisposable
    {
        /// <summary>
        /// Version written into the FileVersion annotation of new stream roots.
        /// CheckAndConvertStream accepts a stream whose version equals this string and otherwise
        /// asks ConvertElement to step it forward.
        /// </summary>
        private const string g_nFileVersion = "1.2";
        /// <summary>
        /// Format for the seed transform file that LoadStreams reads. The {0} slot receives the
        /// first three characters of the host product id, so an id beginning "X12" gives
        /// "TransCenterX12.xml".
        /// </summary>
        private const string g_SeedFileName = "TransCenter{0}.xml";
        /// <summary>
        /// Name of the separate CRC storage file in the company folder. OpenCRCFileForService opens
        /// it lazily, and CloseCRCFile releases it.
        /// </summary>
        private const string c_CRCFile = "sync.pwp";

        #region MEMBER DATA

        /// <summary>
        /// Lookups index this array by (int)StreamID, so positions must agree with StreamID's
        /// numeric values, and slot 0 is a placeholder. LoadStreams matches a stream's Description
        /// against these names case-insensitively and uses the same names when it creates a missing
        /// stream.
        /// </summary>
        private static string[] m_StreamNames = {
                                                    "unused",
                                                    "Inbox",
                                                    "Pending",
                                                    "Processed",
                                                    "newTransactions",
                                                    "ProcessedInternal",
                                                    "Transforms" 
                                                };

        /// <summary>
        /// Int id passed by LoadStreams for the Transforms stream (it passes
        /// (int)StreamID.eTransforms). ConvertElement compares against this value, so the 1.1 rule
        /// for the Transforms stream only holds while the two agree, and both agree with
        /// "Transforms" being at index 6 above.
        /// </summary>
        private const int eTransforms = 6;
        /// <summary>
        /// Indexed by (int)TransformID. GetTransformByID compares a transform leaf's "ID"
        /// annotation, ignoring case, with the name at that index, so the order here must track
        /// TransformID. It is public but hidden from COM.
        /// </summary>
        [ComVisible(false)]
        public static string[] m_TransformNames = { 
                                                      "unused",
                                                      "INBOXINFO",
                                                      "EXCEPTINFO", 
                                                      "PROCESEDINFO",
                                                      "TRNLIST",
                                                      "PREVIEW",
                                                      "GROUPING",
                                                      "CLIENTCRC",
                                                      "EXTRACTKEYS",
                                                      "TrnCenterKeyTransform", 
                                                      "UpdateCompanyPrenoteToSent",
                                                      "UpdateEmployeeToSent",
                                                      "UpdatePaycheckToSent",
                                                      "ACH2PAWFee",
                                                      "ACH2PAWPrenote",
                                                      "PAW2ACHPrenote",
                                                      "PAW2ACHPaycheck",
                                                      "PPS2PAWGeneralJournal",
                                                      "PAW2PPSAccount",
                                                      "PAW2PPSJob",
                                                      "PAW2PPSEmployee",
                                                      "ACHUpdateServerStatusToSent",
                                                      "PAW2PPSPhase",
                                                      "PAW2PPSCostCode",
                                                      "PPS2PAWFee"
                                                  };


        /// <summary>
        /// Open handle on sync.pwp. It stays null until OpenCRCFileForService first needs it and
        /// returns to null in CloseCRCFile.
        /// </summary>
        private Interop.PTWeb.TxSourceStorage m_oCRCStorageFile = null;
        /// <summary>
        /// Service whose CRC stream is currently attached to m_oTxSync. OpenCRCFileForService
        /// compares against it to avoid reopening the same stream.
        /// </summary>
        private string m_sCurrentCRCServiceID = null;
        /// <summary>
        /// Per-service storage inside sync.pwp and its "Sync" stream. OpenServiceCRCStream sets
        /// both, and CloseServiceCRCStream releases both.
        /// </summary>
        private Interop.PTWeb.TxServiceStorage m_oCRCServiceStorage = null;
        private Interop.PTWeb.TxServiceStream m_oCRCStream = null;

        /// <summary>
        /// Full path of the open services file. OpenStorage compares it with the current company
        /// path to decide whether a different company's file must be opened.
        /// </summary>
        private string m_sTransactionStorageName = null;
        /// <summary>
        /// Open services file. Null means closed. Most public members dereference it and the stream
        /// fields without checking, so they need OpenStorage to have succeeded.
        /// </summary>
        private Interop.PTWeb.TxSourceStorage m_oTransactionStorageFile = null;

        /// <summary>
        /// Stream handles filled in by LoadStreams, and created there when absent. Each stream's
        /// element is a root whose data is a TxSourceCollection of service elements.
        /// </summary>
        private Interop.PTWeb.TxSourceStream m_oInbox = null;
        private Interop.PTWeb.TxSourceStream m_oPending = null;
        private Interop.PTWeb.TxSourceStream m_oProcessed = null;
        private Interop.PTWeb.TxSourceStream m_onewTransactions = null;
        private Interop.PTWeb.TxSourceStream m_oProcessedInternal = null;
        private Interop.PTWeb.TxSourceStream m_oTransforms = null;

        /// <summary>
        /// Sync object that computes CRCs and records or clears entries in the attached CRC stream.
        /// CloseServiceCRCStream releases it and creates a new one, so it is not the same object
        /// for the adapter's whole lifetime.
        /// </summary>
        private Interop.PTWeb.TxSync m_oTxSync = null;
        /// <summary>
        /// Primary keys of the leaves in Inbox, Pending, Processed and newTransactions, mapped to
        /// themselves. HybridDictionary.Add throws ArgumentException on a key that is already
        /// present, and AddElementToStreamInternal relies on that to refuse duplicates.
        /// </summary>
        private System.Collections.Specialized.HybridDictionary m_colKeys = null; 
        /// <summary>
        /// Factory for storages, elements, collections and sync objects. Dispose releases it last.
        /// </summary>
        private Interop.PTWeb.TxSourceApplication m_TxApp = null;
        /// <summary>
        /// Compiled XSL transforms keyed by TransformID, built on first use by GetCachedTransform.
        /// CloseStorage drops the whole cache because its entries were compiled from that file's
        /// Transforms stream.
        /// </summary>
        private Dictionary<TransformID, XslCompiledTransform> m_oXslTransformColl = null;
        #endregion

        /// <summary>
        /// Shared instance returned by Instance. ReleaseInstance disposes it and sets it back to
        /// null.
        /// </summary>
        private static txStoreAdapter m_instance = null;


        #region	CONSTRUCTORS/INITIALIZERS

        /// <summary>
        /// Private, so instances come only from InitInstance. It builds the COM application object
        /// and a sync object from it.
        /// </summary>
        private txStoreAdapter()
        {
            try
            {
                // If CreateTxSync throws after this succeeds, the catch below releases the
                // application object so no COM reference leaks before the exception is rethrown.
                m_TxApp = new Interop.PTWeb.TxSourceApplicationClass();
                m_oTxSync = m_TxApp.CreateTxSync(); 
            }
            catch
            {
                if (m_TxApp != null)
                {
                    utils.SafeComRelease(m_TxApp);
                    m_TxApp = null;
                }

                if (m_oTxSync != null)
                {
                    utils.SafeComRelease(m_oTxSync);
                    m_oTxSync = null;
                }
                
                // Rethrows the original exception, so InitInstance's message checks see the COM
                // error text.
                throw;
            }
        }


        //--------------------------------------------------------------------
        // private void InitInstance()
        //
        // Called from 'Instance'property
        //
        //--------------------------------------------------------------------
        private static void InitInstance(bool bInRetry)
        {
            // Creates the shared instance if needed and opens the company's storage. On failure it
            // disposes the instance and tells the user, choosing the message by text found in the
            // exception.
            try
            {
                if (m_instance == null)
                {
                    m_instance = new txStoreAdapter();
                }
                // Runs on every call, even for an existing instance. OpenStorage does nothing
                // while the same file is open, and switches files when the company path has
                // changed.
                m_instance.OpenStorage();
            }
            catch (Exception ex)
            {
                // Releases first so the next Instance access starts from a fresh object; after
                // this m_instance is null.
                ReleaseInstance();
                //check for a sharing violation.
                if (ex.Message.Contains("Sharing"))
                {
                    // Passes the help file and a help topic id so the dialog can open the matching
                    // help page.
                    MessageBox.Show((IWin32Window)null, 
                                                  Resources.txStoreAdapter_SharingViolation,
                                                  "Northwind Ledger",
                                                  MessageBoxButtons.OK,
                                                  MessageBoxIcon.Error,MessageBoxDefaultButton.Button1,
                                                  0,
                                                  ZenvatoApp.Instance.HelpPath + "\\msghelp.chm",
                                                  HelpNavigator.TopicId,
                                                  "20088");
                }
                //check for a corrupt file
                else if (ex.Message.Contains("Corrupt"))
                {
                    // The corrupt branch deletes services.pwp and retries once with bInRetry set
                    // to true. If the retry fails with a corrupt error as well, no dialog is shown
                    // for it and m_instance stays null. LoadStreams throws "Corrupt Services
                    // File", which lands here.
                    if (!bInRetry)
                    {
                        MessageBox.Show(Resources.txStoreAdapter_FileCorrupt,
                                        "Service File Manager",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                        //Delete the corrupted file.
                        try
                        {
                            // Same path that OpenStorage builds. A failed delete is ignored, and
                            // the retry then meets whatever file is still there.
                            System.IO.File.Delete(ZenvatoApp.Instance.CompanyPath + "services.pwp");
                        }
                        catch { }
                        // call this function again to create a new sync file.
                        InitInstance(true);
                    }
                }
                else
                {
                    // Any other failure, such as "Missing File Version" from LoadStreams or the
                    // no-company error from OpenStorage, is shown with its raw message.
                    MessageBox.Show(ex.Message,
                                    "Service File Manager",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);

                }
            }
        }


        //---------------------------------------------------------------
        // private void Dispose(bool disposing)
        //
        // Called from our dispose function...
        //
        //---------------------------------------------------------------
        private void Dispose(bool disposing)
        {
            // Order matters: cached CRC and key transforms are dropped, the CRC file is closed,
            // then CloseStorage commits and releases the services file, and the application object
            // that created all of these goes last.
            if (disposing)
            {
                ClearSmartSyncStreams();
                CloseCRCFile();
                CloseStorage();

                if (m_TxApp != null)
                {
                    utils.SafeComRelease(m_TxApp);
                    m_TxApp = null;
                }
            }
        }

        #endregion


        #region	PROPERIES

        //--------------------------------------------------
        // public static txStoreAdapter Instance
        //--------------------------------------------------
        public static txStoreAdapter Instance
        {
            // Every read calls InitInstance, so the property can reopen storage, show dialogs and
            // return null when initialisation failed.
            get 
            {
                InitInstance(false);

                // When this flag is false the user sees the security message and the instance is
                // released, so the property returns null.
                if (!ZenvatoApp.Instance.HasFullImportExportRights)
                {
                    MessageBox.Show((IWin32Window)null,
                                                  Resources.txStoreAdapter_Security,
                                                  "Northwind Ledger",
                                                  MessageBoxButtons.OK,
                                                  MessageBoxIcon.Information,
                                                  MessageBoxDefaultButton.Button1,
                                                  0,
                                                  ZenvatoApp.Instance.HelpPath + "\\msghelp.chm",
                                                  HelpNavigator.TopicId,
                                                  "6595");
                    ReleaseInstance();
                }

                // May be null, either after a failed InitInstance or after the rights check
                // released the instance.
                return m_instance;
            }
        }

		//---------------------------------------
		// public static void ReleaseInstance()
		//---------------------------------------
		public static void ReleaseInstance()
		{
			// Disposes the COM-held resources, releases the instance's own COM reference through
			// utils.SafeComRelease and clears the singleton. Calling it again while m_instance is
			// null does nothing.
			if (m_instance != null)
			{
				m_instance.Dispose();
				utils.SafeComRelease(m_instance);
				m_instance = null;
			}
		}


		  #endregion


		#region	PUBLICS

		//---------------------------------------------------------------
		// public void Dispose()
		//
		// Called only by our own runtime release function... 
		//---------------------------------------------------------------
		public void Dispose() 
        {
            // Finalization is suppressed because Dispose(true) has already released the COM
            // objects.
            Dispose(true);
            GC.SuppressFinalize(this); 
        }


       //---------------------------------------------------------------
       // public void CommitTransactionChanges()
       //---------------------------------------------------------------
        public void CommitTransactionChanges()
        {
            // Does nothing when no services file is open. The storage flag asks for a commit to
            // the disk cache rather than a forced write.
            if (m_oTransactionStorageFile != null)
            {
                m_oTransactionStorageFile.Commit(Interop.PTWeb.tag_ptSTORAGE_STGC.ptSTORAGE_STGC_DANGEROUSLYCOMMITMERELYTODISKCACHE);
            }
        }
        


        //---------------------------------------------------------------
        // public void PergeServiceFromStream(StreamID eSrcStream, string sService)
        //---------------------------------------------------------------
        public void PergeServiceFromStream(StreamID eSrcStream, string sService)
        {
            // GetServiceElement creates the service element if it is missing, so purging an absent
            // service adds an empty one. Replacing its data with a new empty collection drops
            // every type group and leaf under it in one step, then the file is committed.
            Interop.PTWeb.TxSourceElement xelStream = this.GetServiceElement(eSrcStream, sService);
            Interop.PTWeb.TxSourceCollection colNewColl = m_TxApp.CreateTxSourceCollection();
            xelStream.data = colNewColl;
            m_oTransactionStorageFile.Commit(Interop.PTWeb.tag_ptSTORAGE_STGC.ptSTORAGE_STGC_DANGEROUSLYCOMMITMERELYTODISKCACHE);
        }



        //---------------------------------------------------------------
        // public void MergeStreams(StreamID eSrcStream, StreamID eDstStream)
        //---------------------------------------------------------------
        public void MergeStreams(StreamID eSrcStream, StreamID eDstStream)
        {
            // Copies every leaf of the source stream into the destination and then empties the
            // source. Nothing happens when the source root collection has no entries.
            Interop.PTWeb.TxSourceCollection oData = this.GetRootCollection(eSrcStream);

            if (oData.count > 0)
            {
                Interop.PTWeb.TxSourceElement xelRoot = this.GetRootElement(eSrcStream);
                // Leaves are added without the duplicate-key check, and each leaf commits as it is
                // added through AddElementToStreamBypassDupCheck. For example, three leaves in
                // Inbox merged into Pending give three clones in Pending and three commits.
                MergeStreamsInternal(eDstStream, xelRoot);

                Interop.PTWeb.TxSourceCollection colNewColl = m_TxApp.CreateTxSourceCollection();
                // Clearing happens only after the copy loop returns. If MergeStreamsInternal
                // throws partway, the source is left intact and some leaves may already be in the
                // destination.
                xelRoot.data = colNewColl;
                m_oTransactionStorageFile.Commit(Interop.PTWeb.tag_ptSTORAGE_STGC.ptSTORAGE_STGC_DANGEROUSLYCOMMITMERELYTODISKCACHE);
            }
        }



        //---------------------------------------------------------------
        // public void CleanupAfterSync()
        //---------------------------------------------------------------
        public void CleanupAfterSync()
        {
            // Removes empty service and type collections from the five transaction streams;
            // Transforms is not touched. It commits once at the end rather than per stream.
            this.CleanupStream(m_oInbox.element);
            this.CleanupStream(m_oPending.element);
            this.CleanupStream(m_oProcessed.element);
            this.CleanupStream(m_onewTransactions.element);
            this.CleanupStream(m_oProcessedInternal.element);
            m_oTransactionStorageFile.Commit(Interop.PTWeb.tag_ptSTORAGE_STGC.ptSTORAGE_STGC_DANGEROUSLYCOMMITMERELYTODISKCACHE);
        }
       


        //---------------------------------------------------------------
        // public Interop.PTWeb.TxSourceElement GetRootElement(StreamID WhichCol)
        //---------------------------------------------------------------
        public Interop.PTWeb.TxSourceElement GetRootElement(StreamID WhichCol)
        {
            Interop.PTWeb.TxSourceElement oResult = null;

            // Maps a stream id to its root element. eTransforms and any other value not listed
            // leave the result null, and callers such as FindElementByKey would then fail on it.
            switch (WhichCol)
            {
                case StreamID.eInbox:
                    oResult = m_oInbox.element;
                    break;
                case StreamID.eNewTransactions:
                    oResult = m_onewTransactions.element;
                    break;
                case StreamID.ePending:
                    oResult = m_oPending.element;
                    break;
                case StreamID.eProcessed:
                    oResult = m_oProcessed.element;
                    break;
                case StreamID.eProcessedInternal:
                    oResult = m_oProcessedInternal.element;
                    break;
            }
            return oResult;
        }



        //---------------------------------------------------------------
        // public Interop.PTWeb.TxSourceCollection GetRootCollection(StreamID WhichCol)
        //---------------------------------------------------------------
        public Interop.PTWeb.TxSourceCollection GetRootCollection(StreamID WhichCol)
        {
            Interop.PTWeb.TxSourceCollection oResult = null;

            // Same mapping as GetRootElement, returning the root's data. The 'as' cast gives null
            // if that data is not a collection, and unlisted ids also give null.
            switch (WhichCol)
            {
                case StreamID.eInbox:
                    oResult = m_oInbox.element.data as Interop.PTWeb.TxSourceCollection;
                    break;
                case StreamID.eNewTransactions:
                    oResult = m_onewTransactions.element.data as Interop.PTWeb.TxSourceCollection;
                    break;
                case StreamID.ePending:
                    oResult = m_oPending.element.data as Interop.PTWeb.TxSourceCollection;
                    break;
                case StreamID.eProcessed:
                    oResult = m_oProcessed.element.data as Interop.PTWeb.TxSourceCollection;
                    break;
                case StreamID.eProcessedInternal:
                    oResult = m_oProcessedInternal.element.data as Interop.PTWeb.TxSourceCollection;
                    break;
            }
            return oResult;
        }


        //---------------------------------------------------------------
        // public Interop.PTWeb.TxSourceElement GetServiceElement(StreamID WhichCol, string sWhichService)
        //---------------------------------------------------------------
        public Interop.PTWeb.TxSourceElement GetServiceElement(StreamID WhichCol, string sWhichService)
        {
            Interop.PTWeb.TxSourceElement oResult = null;
            Interop.PTWeb.TxSourceCollection oBaseCollection = this.GetRootCollection(WhichCol);

            // Linear scan of the root collection comparing the ServiceName annotation with ==, so
            // the match is exact and case-sensitive.
            foreach (Interop.PTWeb.TxSourceElement xel in oBaseCollection)
            {
                Interop.PTWeb.TxSourceAnnotation annServices = xel.Annotations.Item("ServiceName");
                if (annServices.Value == sWhichService)
                {
                    oResult = xel;
                    break;
                }
            }

            // Get-or-create: a lookup for an unknown service adds an empty service element and
            // commits. Read-only callers like GetElementFromStream can therefore change the file.
            if (oResult == null)
            {
                oResult = m_TxApp.CreateTxSourceElement();
                oResult.data = m_TxApp.CreateTxSourceCollection();
                oResult.Annotations.Add("ServiceName", sWhichService);
                oBaseCollection.Add(oResult);
                m_oTransactionStorageFile.Commit(Interop.PTWeb.tag_ptSTORAGE_STGC.ptSTORAGE_STGC_DANGEROUSLYCOMMITMERELYTODISKCACHE);
            }

            return oResult;
        }

        //---------------------------------------------------------------
        // public Interop.PTWeb.TxSourceCollection GetServiceCollection(StreamID WhichCol, string sWhichService)
        //---------------------------------------------------------------
        public Interop.PTWeb.TxSourceCollection GetServiceCollection(StreamID WhichCol, string sWhichService)
        {
            Interop.PTWeb.TxSourceCollection oResult = null;
            Interop.PTWeb.TxSourceElement xelService = this.GetServiceElement(WhichCol, sWhichService);
            // Returns the service's collection of type elements, creating the service first if
            // needed.
            oResult = xelService.data as Interop.PTWeb.TxSourceCollection;

            return oResult;
        }


        //---------------------------------------------------------------
        // public Interop.PTWeb.TxSourceElement GetServiceElementByType(StreamID WhichCol,
        //                                                            string sWhichService,
        //                                                            string sWhichtype)
        //---------------------------------------------------------------
        public Interop.PTWeb.TxSourceElement GetServiceElementByType(StreamID WhichCol,
                                                                     string sWhichService,
                                                                     string sWhichtype)
        {
            Interop.PTWeb.TxSourceElement oResult = null;
            Interop.PTWeb.TxSourceCollection oBaseCollection = this.GetServiceCollection(WhichCol, sWhichService);

            // Second level of the tree: within one service, finds the type element whose
            // TransactionType annotation equals sWhichtype exactly.
            foreach (Interop.PTWeb.TxSourceElement xel in oBaseCollection)
            {
                Interop.PTWeb.TxSourceAnnotation annServices = xel.Annotations.Item("TransactionType");
                if (annServices.Value == sWhichtype)
                {
                    oResult = xel;
                    break;
                }
            }

            // Creates the type element with an empty collection and commits when none matched,
            // just as GetServiceElement does for services.
            if (oResult == null)
            {
                oResult = m_TxApp.CreateTxSourceElement();
                oResult.data = m_TxApp.CreateTxSourceCollection();
                oResult.Annotations.Add("TransactionType", sWhichtype);
                oBaseCollection.Add(oResult);
                m_oTransactionStorageFile.Commit(Interop.PTWeb.tag_ptSTORAGE_STGC.ptSTORAGE_STGC_DANGEROUSLYCOMMITMERELYTODISKCACHE);
            }

            return oResult;
        }

        //---------------------------------------------------------------
        // public Interop.PTWeb.TxSourceCollection GetServiceCollectionbyType(StreamID WhichCol,
        //                                                                   string sWhichService,
        //                                                                   string sWhichtype)
        //---------------------------------------------------------------
        public Interop.PTWeb.TxSourceCollection GetServiceCollectionbyType(StreamID WhichCol,
                                                                           string sWhichService,
                                                                           string sWhichtype)
        {
            Interop.PTWeb.TxSourceCollection oResult = null;
            // Walks root, then service, then type, creating missing levels. Add, remove and move
            // operations all find the collection that holds leaves through this path.
            Interop.PTWeb.TxSourceElement xelService = this.GetServiceElementByType(WhichCol,
                                                                                    sWhichService,
                                                                                    sWhichtype);
            oResult = xelService.data as Interop.PTWeb.TxSourceCollection;

            return oResult;
        }


        //---------------------------------------------------------------
        // public void AddElementToStream(StreamID WhichCol,
        //                                string sWhichService,
        //                                Interop.PTWeb.TxSourceElement oData)
        //---------------------------------------------------------------
        public void AddElementToStream(StreamID WhichCol,
                                       string sWhichService,
                                       Interop.PTWeb.TxSourceElement oData,
                                       string sStatus)
        {
            // Registers each leaf's key to block duplicates, adds clones of the leaves and then
            // commits. A collection argument is walked and its leaves are added one by one.
            AddElementToStreamInternal(WhichCol, sWhichService, oData, sStatus, false);
            m_oTransactionStorageFile.Commit(Interop.PTWeb.tag_ptSTORAGE_STGC.ptSTORAGE_STGC_DANGEROUSLYCOMMITMERELYTODISKCACHE);
        }


        //---------------------------------------------------------------
        // public void RemoveElementFromStream(StreamID WhichCol,
        //                                     string sWhichService,
        //                                     Interop.PTWeb.TxSourceElement oData)
        //---------------------------------------------------------------
        public void RemoveElementFromStream(StreamID WhichCol,
                                            string sWhichService,
                                            Interop.PTWeb.TxSourceElement oData)
        {
            // The grouping comes from the ElementType annotation or, failing that, from the
            // GROUPING transform, which also stores the annotation on oData. It must match the
            // type level where the leaf was filed, or the collection looked up next is a
            // different, possibly new, one.
            string sWhichType = GetGroupingType(oData);
            Interop.PTWeb.TxSourceCollection oCollForService = this.GetServiceCollectionbyType(WhichCol, sWhichService, sWhichType);

            //Delete key from the key list  
            string sKey = string.Empty;
            // Each step below has its own try block, so a failure in one step does not stop the
            // later ones. A leaf with no readable key is still removed from its collection.
            try
            {
                sKey = this.ExtractKeyFromElement(oData);
            }
            catch { }

            try
            {
                // HybridDictionary.Remove ignores keys that are not present, so a key that was
                // never registered is harmless here.
                m_colKeys.Remove(sKey);
            }
            catch { }
            
            try
            {
                oCollForService.Remove(oData);
            }
            catch { }

            try
            {
                // Removes the type element, and then the service element, once they have no
                // children left.
                PurgeEmptyCollections(oCollForService);
            }
            catch{}

            try
            {
                // Recomputes the Count annotations from the type element upward after the removal.
                if (oCollForService.parent != null)
                    UpdateCount(oCollForService.parent); // Decrement count by one
            }
            catch { }
            
            try
            {
                // A failed commit is swallowed, so the change may only be in memory until a later
                // commit succeeds.
                m_oTransactionStorageFile.Commit(Interop.PTWeb.tag_ptSTORAGE_STGC.ptSTORAGE_STGC_DANGEROUSLYCOMMITMERELYTODISKCACHE);
            }
            catch { }
        }

        //---------------------------------------------------------------
        // public void RemoveElementFromStream(StreamID WhichCol,
        //                                     string sWhichService,
        //                                     string sWhichtype,
        //                                     int nIndex)
        //---------------------------------------------------------------

        public void RemoveElementFromStream(StreamID WhichCol,
                                     string sWhichService,
                                     string sWhichtype,
                                     int nIndex)
        {
            // this function is left for COM clients since we don't remove by index anymore
            // get element at index and remove
            Interop.PTWeb.TxSourceCollection oCollForService = this.GetServiceCollectionbyType(WhichCol, sWhichService, sWhichtype);
            // The element is fetched by position within the type collection and then removed
            // through the element-based overload, which works out the grouping again from the
            // element itself.
            Interop.PTWeb.TxSourceElement xel = oCollForService.Item(nIndex);
            this.RemoveElementFromStream(WhichCol, sWhichService, xel);                       
        }


        //---------------------------------------------------------------
        // public void GetElementFromStream(StreamID WhichCol,
        //                                  string sWhichService,
        //                                  string sWhichtype,
        //                                  int nIndex)
        //---------------------------------------------------------------
        public Interop.PTWeb.TxSourceElement GetElementFromStream(StreamID WhichCol, string sWhichService, string sWhichtype, int nIndex)
        {
            // Uses the get-or-create lookup, so asking for an unknown service or type creates
            // empty levels and commits before Item is called on the empty collection.
            Interop.PTWeb.TxSourceCollection oCollForService = this.GetServiceCollectionbyType(WhichCol, sWhichService, sWhichtype);
            return oCollForService.Item(nIndex);
        }


        //---------------------------------------------------------------
        // public void MoveElement(string sWhichService,
        //                         string sWhichtype,
        //                         StreamID SrcCol,
        //                         StreamID DstCol,
        //                         Interop.PTWeb.TxSourceElement oSrcElem)
        //---------------------------------------------------------------
        public void MoveElement(string sWhichService,
                                string sWhichtype,
                                StreamID SrcCol,
                                StreamID DstCol,
                                Interop.PTWeb.TxSourceElement oSrcElem,
                                string sStatus)
        {
            // Annotations are stamped on the source element first, so they are saved even when
            // source and destination are the same stream and only the commit below runs.
            try
            {
                oSrcElem.Annotations.Add("StatusDetail", sStatus);
                oSrcElem.Annotations.Add("Timestamp", utils.Now);

                if (SrcCol != DstCol)
                {
                    Interop.PTWeb.TxSourceCollection oCollSrcForService = this.GetServiceCollectionbyType(SrcCol, sWhichService, sWhichtype);

                    //when moving to the Processed collection we save meta data in Annotations added by the
                    //accounting system.  When we add back to processed this meta data is automatically 
                    //passed onto for security.  The process is handled below.  Here we are storing off
                    //a copy of what we are going to add to processed after we finish with this element
                    //temoraily for loging and re-verifying sync information.
                    if (DstCol == StreamID.eProcessed)
                    {
                        try
                        {
                            // CollisionType is removed from the source before either clone is
                            // made, so neither the ProcessedInternal copy nor the element placed
                            // in Processed carries it. Remove throws when the annotation is
                            // absent, which is why it is wrapped.
                            oSrcElem.Annotations.Remove("CollisionType");
                        }
                        catch
                        {
                        }
                        // AddElementToStream skips key registration for eProcessedInternal, so
                        // this copy never counts as a duplicate of the live element. That call
                        // also commits on its own.
                        AddElementToStream(StreamID.eProcessedInternal, sWhichService, utils.CloneElement(m_TxApp, oSrcElem), "");
                    }

                    // A clone goes to the destination because the original is still attached to
                    // its source collection. The status annotations are set again on the clone.
                    Interop.PTWeb.TxSourceElement xelNew = utils.CloneElement(m_TxApp, oSrcElem);
                    xelNew.Annotations.Add("StatusDetail", sStatus);
                    xelNew.Annotations.Add("Timestamp", utils.Now);

                    // Removal, purge and recount on the source finish before the destination
                    // lookup. The key stays in m_colKeys because the leaf still exists, just in
                    // another stream.
                    oCollSrcForService.Remove(oSrcElem);

                    PurgeEmptyCollections(oCollSrcForService);
                    
                    if (oCollSrcForService.parent != null)
                        UpdateCount(oCollSrcForService.parent); // Decrement count by one

                    //Add element to dst, Add() will incremtn new count
                    Interop.PTWeb.TxSourceCollection oCollDstForService = this.GetServiceCollectionbyType(DstCol, sWhichService, sWhichtype);
                    // The destination lookup may create the service and type levels. The count is
                    // then recomputed upward from the type element that received the clone.
                    oCollDstForService.Add(xelNew);
                    if (oCollDstForService.parent != null)
                        UpdateCount(oCollDstForService.parent);
                }
                m_oTransactionStorageFile.Commit(Interop.PTWeb.tag_ptSTORAGE_STGC.ptSTORAGE_STGC_DANGEROUSLYCOMMITMERELYTODISKCACHE);
            }
            catch (Exception)
            {
                // Exceptions reach the caller unchanged, and anything already removed or added
                // before the failure stays that way in memory.
                throw;
            }
        }


        //---------------------------------------------------------------
        // public int CountLeaves(Interop.PTWeb.TxSourceElement oData)
        //---------------------------------------------------------------
        public int CountLeaves(Interop.PTWeb.TxSourceElement oData)
        {
            // Recursive count of leaves, where a leaf is an element whose data is not a
            // collection. An empty collection counts 0 and a leaf counts 1, so a service with type
            // groups of 2 and 3 leaves returns 5.
            int nResult = 0;
            Interop.PTWeb.TxSourceCollection oNode = oData.data as Interop.PTWeb.TxSourceCollection;

            if (oNode != null)
            {
                foreach (Interop.PTWeb.TxSourceElement xel in oNode)
                {
                    nResult += CountLeaves(xel);
                }
            }
            else
            {
                nResult = 1;
            }

            return nResult;
        }



        //---------------------------------------------------------------
        // public void OpenStorage()
        //---------------------------------------------------------------
        public void OpenStorage()
        {
            // The services file lives directly in the company folder. CompanyPath has the file
            // name appended with no separator, so the path is expected to end with one.
            string sNewTransactionStorageName = ZenvatoApp.Instance.CompanyPath + "services.pwp";

            // The case-insensitive comparison treats paths differing only in case as the same
            // file. A different company's path closes the current file, which commits it first.
            if ((m_oTransactionStorageFile != null) && (String.Compare(m_sTransactionStorageName, sNewTransactionStorageName, true) != 0))
            {
                CloseStorage();
            }

            if (m_oTransactionStorageFile == null)
            {
                // Opening is refused outside an open company. The exception text reaches the user
                // through InitInstance's generic branch.
                if (ZenvatoApp.Instance.CompanyIsOpen)
                {
                    try
                    {
                        // The name is recorded before the open call, so after a successful open it
                        // always names the open file.
                        m_sTransactionStorageName = sNewTransactionStorageName;
                        m_oTransactionStorageFile = m_TxApp.CreateTxSourceStorage();
                        m_oTransactionStorageFile.OpenStorage(m_sTransactionStorageName);

                    }
                    catch (Exception)
                    {
                        throw;
                    }

                    // Loads or creates the streams and rebuilds the key dictionary. It runs only
                    // when a file was actually opened, not when the same file was already open.
                    LoadStreams();
                }
                else
                    throw new Exception("You must be in a company to use the Syncronize Tool");
            }
        }

        //---------------------------------------------------------------
        // public Interop.PTWeb.TxSourceElement GetTxElementByKey(StreamID WhichCol, string sXmlKey)
        //---------------------------------------------------------------
        public Interop.PTWeb.TxSourceElement GetTxElementByKey(StreamID WhichCol, string sXmlKey)
        {
            //this function takes the StreamID and the XML of the 'Key' element.
            Interop.PTWeb.TxSourceElement oResult;

            //just in case, strip the '<key>'...'</key>' off of the param.
            int pos1 = sXmlKey.IndexOf('>');
            // Strips a wrapping tag by taking the text between the first '>' and the next '<'. For
            // "<key>A|B|C</key>", '>' is at 4, so pos1 becomes 5 and pos2 is 10, giving "A|B|C".
            // Input without such a pair makes Substring throw, so the key must arrive tagged.
            pos1++;
            int pos2 = sXmlKey.IndexOf('<', pos1);
            string sPrimaryKey = sXmlKey.Substring(pos1, pos2 - pos1);

            //need a marker to know when it's found...
            Interop.PTWeb.TxSourceElement oData = this.GetRootElement(WhichCol);
            Interop.PTWeb.TxSourceElement oResultElem = null;

            // Searches the whole stream tree depth-first for a leaf whose primarykey equals the
            // stripped key, and takes the first match.
            FindElementByKey(sPrimaryKey, GetRootElement(WhichCol), out oResultElem);

            oResult = oResultElem;

            return oResult;
        }



       //---------------------------------------------------------------
       // public string GetElementByKey(StreamID WhichCol, string sXmlKey)
       //---------------------------------------------------------------
        public string GetElementByKey(StreamID WhichCol, string sXmlKey)
        {
            //this function takes the StreamID and the XML of the 'Key' element.
            string sResult = string.Empty;

            // Returns the element's XML including its annotations, or an empty string when nothing
            // matches.
            Interop.PTWeb.TxSourceElement txelt = GetTxElementByKey(WhichCol, sXmlKey);

            if (txelt != null)
            {
                sResult = txelt.Xml;
            }

            return sResult;
        }



		//---------------------------------------------------------------
		// public bool FindElementByKey(string sKey,
		//                              Interop.PTWeb.TxSourceElement oData,
		//                              out Interop.PTWeb.TxSourceElement oResult)
		//---------------------------------------------------------------
        public bool FindElementByKey(string sKey, Interop.PTWeb.TxSourceElement oData, out Interop.PTWeb.TxSourceElement oResult)
        {
            //recurse through the given collection looking for the key element. When found
            //return the particular element from the collection and return true.
            bool bResult = false;   
            // Depth-first search. A collection recurses into its children and stops at the first
            // hit, while a leaf compares its primarykey annotation. On no match it returns false
            // and oResult is null.
            oResult = null;
            Interop.PTWeb.TxSourceCollection oNode = oData.data as Interop.PTWeb.TxSourceCollection;

            if (oNode != null)
            {
                foreach (Interop.PTWeb.TxSourceElement xel in oNode)
                {
                    bResult = FindElementByKey(sKey, xel, out oResult);
                    if (bResult)
                        break;
                }
            }
            else
            {
                bResult = ExtractKeyFromElement(oData) == sKey;
                if (bResult)
                {
                    oResult = oData;
                }
            }
            return bResult;
        }




		//---------------------------------------------------------------
		// public void DeleteElementByKey(StreamID eSrcStream, string sKey)
		//---------------------------------------------------------------
        public void DeleteElementByKey(StreamID eSrcStream, string sKey)
        {
            Interop.PTWeb.TxSourceElement xelFoundDataElement = null;

            // Does nothing when the key is not found. Otherwise it removes the leaf from its own
            // parent collection, so the service and type given in the key are not needed here.
            if (this.FindElementByKey(sKey, this.GetRootElement(eSrcStream), out xelFoundDataElement))
            {
                Interop.PTWeb.TxSourceCollection oColl = xelFoundDataElement.parent;
                oColl.Remove(xelFoundDataElement);
                m_colKeys.Remove(sKey);
                
                // Purges the type and service levels if they emptied, recounts upward from the
                // type element that held the leaf and commits once.
                PurgeEmptyCollections(oColl);
                if (oColl.parent != null)
                    UpdateCount(oColl.parent); // Decrement count by one

                m_oTransactionStorageFile.Commit(Interop.PTWeb.tag_ptSTORAGE_STGC.ptSTORAGE_STGC_DANGEROUSLYCOMMITMERELYTODISKCACHE);
            }
        }


		//---------------------------------------------------------------
		// public void DeleteElementsByKeyList(StreamID eSrcStream, string sKeyListXml)
		//---------------------------------------------------------------
        public void DeleteElementsByKeyList(StreamID eSrcStream, string sKeyListXml)
        {
            // Accepts any XML and acts on every element named exactly "key", at any depth. For
            // example "<keys><key>S|T|1</key><key>S|T|2</key></keys>" deletes two leaves. Keys
            // that match nothing are skipped.
            XmlDocument xmlDoc = new XmlDocument();

            try
            {
                xmlDoc.LoadXml(sKeyListXml);
            }
            catch (Exception e)
            {
                // Parse errors are wrapped with the message "Bad Key List" and the original as the
                // inner exception, and nothing is deleted.
                throw new Exception("Bad Key List", e);
            }

            XmlNodeList xmlnodelKeys = xmlDoc.GetElementsByTagName("key");

            foreach (XmlNode nod in xmlnodelKeys)
            {
                // Deletes one key at a time, and each deletion commits, so an exception mid-list
                // leaves the earlier deletions in place.
                this.DeleteElementByKey(eSrcStream, nod.InnerText);
            }
        }


		//---------------------------------------------------------------
		// public void MoveElementByKey(StreamID eSrcStream,
		//                              StreamID eDstStream,
		//                              string sKey)
		//---------------------------------------------------------------
        public void MoveElementByKey(StreamID eSrcStream, StreamID eDstStream, string sKey)
        {
            Interop.PTWeb.TxSourceElement xelFoundDataElement = null;

            string sService, sType, sDocKey;
            // The service and type for MoveElement come from the key's text, not from the tree
            // position of the found leaf. SplitKey throws unless the key holds two '|' separators.
            SplitKey(sKey, out sService, out sType, out sDocKey);

            if (this.FindElementByKey(sKey, this.GetRootElement(eSrcStream), out xelFoundDataElement))
            {
                string sStatus = string.Empty;
                try
                {
                    // Carries over the leaf's existing StatusDetail. A leaf without one moves with
                    // an empty status.
                    sStatus = xelFoundDataElement.Annotations.Item("StatusDetail").Value;
                }
                catch { }
                this.MoveElement(sService, sType, eSrcStream, eDstStream, xelFoundDataElement, sStatus);
            }
        }


        /// <summary>
        /// Same as MoveElementByKey except that the caller supplies the status instead of the
        /// leaf's current StatusDetail.
        /// </summary>
        public void MoveElementByKeyEx(StreamID eSrcStream, StreamID eDstStream, string sKey, string sStatus)
        {
            Interop.PTWeb.TxSourceElement xelFoundDataElement = null;

            string sService, sType, sDocKey;
            SplitKey(sKey, out sService, out sType, out sDocKey);

            if (this.FindElementByKey(sKey, this.GetRootElement(eSrcStream), out xelFoundDataElement))
            {              
                this.MoveElement(sService, sType, eSrcStream, eDstStream, xelFoundDataElement, sStatus);
            }
        }


		//---------------------------------------------------------------
		// public void MoveElementsByKeyList(StreamID eSrcStream,
		//                                   StreamID eDstStream,
		//                                   string sKeyListXml)
		//---------------------------------------------------------------
		public void MoveElementsByKeyList(StreamID eSrcStream, StreamID eDstStream, string sKeyListXml)
        {
            // Same parsing rules as DeleteElementsByKeyList. Each key is moved separately and
            // commits on its own, and keys not found in the source are skipped.
            XmlDocument xmlDoc = new XmlDocument();

            try
            {
                xmlDoc.LoadXml(sKeyListXml);
            }
            catch (Exception e)
            {
                throw new Exception("Bad Key List", e);
            }

            XmlNodeList xmlnodelKeys = xmlDoc.GetElementsByTagName("key");
            foreach (XmlNode nod in xmlnodelKeys)
            {
                this.MoveElementByKey(eSrcStream, eDstStream, nod.InnerText);
            }
        }

        /// <summary>
        /// Looks up the host application's import/export view id for a document root tag name. That
        /// id drives the silent import and export calls below.
        /// </summary>
        public int GetPAWImportType(string sTagName)
        {
            return ZenvatoApp.Instance.GetSyncViewIDFromName(sTagName);
        }


        /// <summary>
        /// Returns the text of the first Document_Title element in the leaf's XML. Data that is not
        /// a string, XML that fails to parse, or no title all give an empty string.
        /// </summary>
        public string GetDocTypeDisplayName(Interop.PTWeb.TxSourceElement oCurrent)
        {
            string sInfo = string.Empty;

            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml((string)oCurrent.data);

                XmlNodeList listTitle = xmlDoc.GetElementsByTagName("Document_Title");

                if (listTitle.Count > 0)
                    sInfo = listTitle.Item(0).InnerText;
            }
            catch { }

            return sInfo;
        }


        /// <summary>
        /// Finds a leaf by its full primary key in the given stream and re-bases its CRC. Nothing
        /// happens when the key is not found.
        /// </summary>
        public void ResetElementCRCToPAWByKey(StreamID eSrcStream, string sKey)
        {
            Interop.PTWeb.TxSourceElement xelFoundDataElement = null;

            string sService, sType, sDocKey;
            SplitKey(sKey, out sService, out sType, out sDocKey);

            if (this.FindElementByKey(sKey, this.GetRootElement(eSrcStream), out xelFoundDataElement))
            {
                ResetElementCRCToPAW(xelFoundDataElement);
            }
        }


        /// <summary>
        /// Re-bases a leaf's ClientCRC on the host application's current copy of the record, so
        /// that a later DataCollision sees no difference.
        /// </summary>
        public void ResetElementCRCToPAW(Interop.PTWeb.TxSourceElement oCurrentData)
        {
            bool bDone = false;
            //Create a Simple Export Adapter for Callback
            ptSimpleExportAdapter oAdapter = new ptSimpleExportAdapter();

            //we are going to export the element from PAW that matches the server's element.
            //this way, we can be guaranteed that even if the user performed a save without
            //changing anything, we will get the same CRC because the DB form, when exported
            //will normalize very well, so if something is screwed up, it will show up as a 
            //collision.
            string sDocType = this.GetDocType(oCurrentData);
            // The EXTRACTKEYS transform gives the local key that the silent export uses to pick
            // one record.
            string sXml = this.ExtractClientKey((string)oCurrentData.data);

            // The export calls back into oAdapter, which collects the exported XML nodes. How many
            // it collects selects the branch below.
            ZenvatoApp.Instance.DoSilentExportByGUID(this.GetPAWImportType(sDocType),
                                                       oAdapter,
                                                       sXml);


            // Exactly one record: its CRC is computed on a scratch element through the CLIENTCRC
            // transform and copied onto the stored leaf.
            if (oAdapter.NodeCollection.Count == 1)
            {
                //get the only node.
                string sPAWXml = oAdapter.NodeCollection[0];

                //Load this up into a collection.

                Interop.PTWeb.TxSourceElement xelPAWElement = m_TxApp.CreateTxSourceElement();
                xelPAWElement.data = sPAWXml;
                //add a clientCRC to this new element.
                this.UpdateElementWithClientCRC(xelPAWElement);
                string CRC = this.ExtractClientCRCFromElement(xelPAWElement);
                //if we successfully extracted that element...
                if (CRC.Length != 0)
                {
                    //update this on to the server's element.
                    UpdateElementWithCRC(oCurrentData, CRC);

                }
                else
                {
                    // An empty CRC means the transform gave nothing for the exported record. bDone
                    // then skips the CollisionType clean-up and the commit below.
                    bDone = true;
                }
            }
            else if (oAdapter.NodeCollection.Count == 0)
            {
                //the element must have been deleted in one direction or another
                RemoveElementCRC(oCurrentData);
                // No record: the stored CRC is removed and a ResetElementCRCToPAW annotation is
                // added. DataCollision and ClearSmartSyncCRCForNewElements treat its presence as
                // "not new" and skip the CRC comparison.
                oCurrentData.Annotations.Add("ResetElementCRCToPAW", "DELETE");

            }
            else
            {
                // More than one exported record leaves no single CRC to copy, so the method
                // throws.
                throw new Exception("Collision Check: Too many exported results");
            }

            if (!bDone)
            {
                try
                {
                    // Once the CRC matches the current record, any previous collision mark no
                    // longer applies. Remove throws when the annotation is absent, which is why it
                    // is wrapped.
                    oCurrentData.Annotations.Remove("CollisionType");
                }
                catch
                { }
                try
                {
                    CommitTransactionChanges();
                }
                catch { }
            }

        }


        public void ClearSmartSyncCRCForNewElements(Interop.PTWeb.TxSourceElement oCurrentData)
        {
            // Walks a subtree and, for SmartSync leaves that count as new, clears their CRC
            // entries in the sync file.
            Interop.PTWeb.TxSourceCollection xelHead = oCurrentData.data as Interop.PTWeb.TxSourceCollection;

            if (xelHead != null)
            {
                // this is a collection, so call ourselves recursively.
                foreach (Interop.PTWeb.TxSourceElement xel in xelHead)
                {
                    ClearSmartSyncCRCForNewElements(xel);
                }
            }
            else 
            {
                string sCurrentCRC = ExtractClientCRCFromElement(oCurrentData);
               
                Interop.PTWeb.TxSourceAnnotation annReset = null;
                try
                {
                    annReset = oCurrentData.Annotations.Item("ResetElementCRCToPAW");
                }
                catch { }

                // A leaf is new when it has no ClientCRC and has not been re-based by
                // ResetElementCRCToPAW.
                bool bIsNew = string.IsNullOrEmpty(sCurrentCRC) && (annReset == null);

                bool bIsCollision = this.isCollisionElement(oCurrentData);

                // ExtractKeys decides from the EXTRACTKEYS transform output whether this document
                // type takes part in SmartSync at all.
                KeyInfo ki = ExtractKeys(oCurrentData.data.ToString());

                if (ki.isSmartSyncElement)
                {
                    if (bIsNew)
                    {
                        // Clears the entry in the CRC stream of the service named in the leaf's
                        // primarykey.
                        ClearSmartSyncCRC(oCurrentData);
                    }
                }
            }

        }


        /// <summary>
        /// Returns true when a SmartSync leaf has a stored CRC that disagrees with the host
        /// application's current copy, or when that copy no longer exists. It records the result as
        /// a CollisionType annotation and returns a user-facing message in sStatus.
        /// </summary>
        public bool DataCollision(Interop.PTWeb.TxSourceElement oCurrentData, out string sStatus)
        {
            sStatus = string.Empty;
            //return value, use to indicate collision only
            bool bResult = false;

            bool bDelete = false;//sometimes we have 'deleted' elements that we also wish to know about. 

            // The CRC stored when the leaf last matched the host record, or empty if it never did.
            string sOrigCRC = this.ExtractClientCRCFromElement(oCurrentData);
            Interop.PTWeb.TxSourceAnnotation annReset = null;
            try
            {
                annReset = oCurrentData.Annotations.Item("ResetElementCRCToPAW");
            }
            catch { }

            // A leaf counts as new when it has no stored CRC and no reset marker. New leaves skip
            // the check entirely and report no collision.
            bool bIsNew = string.IsNullOrEmpty(sOrigCRC) && (annReset == null);

            // True only when the CLIENTCRC transform yields a document for this leaf's data, which
            // marks types whose CRC can be compared.
            bool bIsCollision = this.isCollisionElement(oCurrentData);

            KeyInfo ki = ExtractKeys(oCurrentData.data.ToString());

            //a new element may have come from online storage, but it definitely is new
            //in terms of locally.  Any collision with locally created data will be caught
            //when we try to insert this element, so only existing SmartSync elements are checked here.
            if (ki.isSmartSyncElement && !bIsNew)
            {
                // A leaf re-based by ResetElementCRCToPAW is not checked again, so forcing an
                // import through ImportElementEx with the bypass flag gets past this test.
                if (bIsCollision && (annReset == null))
                {
                    //we need to see if we have a collision.  Export what is nominally the same element
                    //from the desktop product and calculate its CRC and see if it is different.  1198827

                    //Create a Simple Export Adapter for Callback
                    ptSimpleExportAdapter oAdapter = new ptSimpleExportAdapter();

                    //we are going to export the element from PAW that matches the server's element.
                    //this way, we can be guaranteed that even if the user performed a save without
                    //changing anything, we will get the same CRC because the DB form, when exported
                    //will normalize very well, so if something is screwed up, it will show up as a 
                    //collision.

                    string sDocType = this.GetDocType(oCurrentData);
                    string sXml = this.ExtractClientKey((string)oCurrentData.data);

                    // Exports the host application's record matching the leaf's local key. Its
                    // normalised XML is what the CRC is computed from.
                    ZenvatoApp.Instance.DoSilentExportByGUID(this.GetPAWImportType(sDocType),
                                                               oAdapter,
                                                               sXml);


                    if (oAdapter.NodeCollection.Count == 1)
                    {
                        //get the only node.
                        string sPAWXml = oAdapter.NodeCollection[0];

                        //Load this up into a collection.

                        Interop.PTWeb.TxSourceElement xelPAWElement = m_TxApp.CreateTxSourceElement();
                        xelPAWElement.data = sPAWXml;
                        //add a clientCRC to this new element.
                        this.UpdateElementWithClientCRC(xelPAWElement);
                        string CRC = this.ExtractClientCRCFromElement(xelPAWElement);
                        // if we successfully extracted that element...
                        if (string.Compare(CRC, sOrigCRC) != 0)
                        {
                            bResult = true;
                        }

                    }
                    else if (oAdapter.NodeCollection.Count == 0)
                    {
                        //the element must have been deleted in one direction or another
                        bDelete = true;

                    }
                    else
                    {
                        // More than one exported record means the key is not unique, and the
                        // method throws before anything is annotated or committed.
                        throw new Exception("Collision Check: Too many exported results");
                    }

                    if (bDelete)
                    {
                        // A deleted host record marks DELETE and keeps the stored CRC in place.
                        oCurrentData.Annotations.Add("CollisionType", "DELETE");
                        //We are leaving the CRC in place, we will clear it on rollback

                    }
                    else if (bResult)
                    {
                        //mark that we have a collision.
                        oCurrentData.Annotations.Add("CollisionType", "DATA");
                        // A DATA collision also clears the leaf's entry in the service CRC stream.
                        ClearSmartSyncCRC(oCurrentData);
                    }
                    else
                    {
                        try
                        {
                            // No difference found, so an older collision mark is removed. Remove
                            // throws when the annotation is absent, which is why it is wrapped.
                            oCurrentData.Annotations.Remove("CollisionType");
                        }
                        catch { }
                    }

                    if (bDelete || bResult)
                    {
                        string sTypeDisplay = GetDocTypeDisplayName(oCurrentData);
                        // also provide the status string for display to the user
                        try
                        {

                            // The message is chosen from the annotation just written: DATA gets
                            // the changed-in-both text, and DELETE gets the deleted-and-changed
                            // text.
                            Interop.PTWeb.TxSourceAnnotation annType = oCurrentData.Annotations.Item("CollisionType");
                            if (annType.Value == "DATA")
                            {
                                // modify the status message
                                sStatus = "The " + sTypeDisplay + " changed in both Zenvato Accounting and in Zenvato Web Accounting.";
                            }
                            else
                            {
                                //modify the status message
                                sStatus = "The " + sTypeDisplay + " was deleted from Zenvato Accounting and changed in Zenvato Web Accounting.";
                            }
                        }
                        catch { }
                    }

                }
            }

            // Commits whether or not a check ran, so calling this method also saves earlier
            // pending changes.
            CommitTransactionChanges();

            // A delete collision returns true even though bResult stayed false.
            if (bDelete)
                return true;
            else
                return bResult;
        }


        /// <summary>
        /// For a colliding leaf, returns a preview element that carries the leaf's annotations and
        /// wraps both versions; for any other leaf, it returns the leaf's own XML.
        /// </summary>
        public string GetXMLForPreview(Interop.PTWeb.TxSourceElement oCurrentData)
        {
            string sResult = string.Empty;

            string sStatus;

            // DataCollision annotates and commits as a side effect, and for DATA collisions it
            // also clears the CRC entry, so building a preview changes stored state.
            if (this.DataCollision(oCurrentData, out sStatus))
            {
                // if we are here then we know that the dataCollision did find a compare....
                // Set the display values
                oCurrentData.Annotations.Add("StatusDetail", sStatus);

                Interop.PTWeb.TxSourceAnnotation annCollision = null;
                try
                {
                    annCollision = oCurrentData.Annotations.Item("CollisionType");

                    string sType = this.GetDocType(oCurrentData);
                    string sPWAXml = (string)oCurrentData.data;
                    string sPAWXml = string.Empty;

                    // Only DATA collisions export the host record. For DELETE, the PAW section
                    // stays empty because the record no longer exists.
                    if (annCollision.Value == "DATA")
                    {
                        ptSimpleExportAdapter oAdapter = new ptSimpleExportAdapter();

                        string sXml = this.ExtractClientKey((string)oCurrentData.data);

                        ZenvatoApp.Instance.DoSilentExportByGUID(this.GetPAWImportType(sType),
                                                                   oAdapter,
                                                                   sXml);

                        if (oAdapter.NodeCollection.Count == 1)
                        {
                            //get the only node.
                            sPAWXml = oAdapter.NodeCollection[0];
                        }
                    }

                    Interop.PTWeb.TxSourceElement xelPreviewElement = m_TxApp.CreateTxSourceElement();

                    // Copies every annotation, including the StatusDetail just set, so the preview
                    // element shows the same status and keys as the stored leaf.
                    foreach (Interop.PTWeb.TxSourceAnnotation ann in oCurrentData.Annotations)
                    {
                        xelPreviewElement.Annotations.Add(ann.Name, ann.Value);
                    }

                    // Shape: <Preview doctype='T'><PAW>host XML</PAW><PWA>stored
                    // XML</PWA></Preview>. The two XML strings are concatenated raw, so they must
                    // be well-formed fragments for the result to parse.
                    xelPreviewElement.data = "<Preview doctype='" +
                                             sType +
                                             "'>" +
                                             "<PAW>" +
                                             sPAWXml +
                                             "</PAW>" +
                                             "<PWA>" +
                                             sPWAXml +
                                             "</PWA>" +
                                             "</Preview>";
                    // Any failure while building, such as a missing CollisionType, leaves sResult
                    // empty rather than throwing.
                    sResult = xelPreviewElement.Xml;
                }
                catch { }
            }
            else
                sResult = oCurrentData.Xml;

            return sResult;
        }


		//---------------------------------------------------------------
        // public bool ImportElement(Interop.PTWeb.TxSourceElement oCurrentData)
        //
		// Used internally by ImportElementByKey()...
		//---------------------------------------------------------------
        public bool ImportElement(Interop.PTWeb.TxSourceElement oCurrentData, out string sStatus)
        {
            // Imports with the collision check enabled.
            return ImportElementEx(oCurrentData, out sStatus, false);
        }


        /// <summary>
        /// Imports one leaf into the host application unless DataCollision reports a conflict. It
        /// returns true only when the host returns a usable key, and explains any outcome through
        /// sStatus.
        /// </summary>
        public bool ImportElementEx(Interop.PTWeb.TxSourceElement oCurrentData, out string sStatus, bool bBypassDataCollisionCheck)
        {
            bool bResult = false;
            sStatus = string.Empty;

            //not every single element is going to be processed, like 'collection' elements
            //for example.  Check for it here before processing.
            Interop.PTWeb.TxSourceCollection oCheckIfCollection = oCurrentData.data as Interop.PTWeb.TxSourceCollection;
            // Collection elements carry no document, so they return false with an empty status.
            if (oCheckIfCollection != null)
                return bResult;

            // Throws "Bad XML DocType" outside the try block below, so a leaf whose data is not
            // XML reaches the caller as an exception.
            string sDocType = this.GetDocType(oCurrentData);

            try
            {
                // The preset status is replaced by the exception message if the id lookup throws,
                // and cleared if it succeeds.
                sStatus = "Unknown Tag on Import:" + sDocType;
                int nImportType = this.GetPAWImportType(sDocType);

                sStatus = string.Empty;

                if ( bBypassDataCollisionCheck )
                {
                    // With the bypass flag, the CRC is re-based before the check. A matching
                    // record then compares equal, and a missing one gets the reset marker that
                    // makes DataCollision skip the comparison, so the import goes ahead in both
                    // cases.
                    this.ResetElementCRCToPAW(oCurrentData);
                }

                //detect collision with the user data.
                bool bCheckAllowed = !DataCollision(oCurrentData, out sStatus);

                object nImportResult = null;

                if (bCheckAllowed)
                {

                    try
                    {
                        // An exception from the import becomes the status text and nImportResult
                        // stays null, so the leaf is reported as not imported.
                        ZenvatoApp.Instance.DoSilentImport(nImportType,
                                                         oCurrentData.data.ToString(),
                                                         out sStatus,
                                                         out nImportResult);
                    }
                    catch (Exception ex)
                    {
                        sStatus = ex.Message;
                    }

                    // Success needs a non-empty string result or an int other than -1. For example
                    // 42 succeeds and -1 fails, and so do null, "" or any other result type.
                    if( ( nImportResult != null ) && ( ( ( nImportResult is String ) && !string.IsNullOrEmpty((String)nImportResult) ) || ( ( nImportResult is int ) && ( (int)nImportResult != -1 ) ) ) )
                    {
                        bResult = true;
                        // PAWKey is the host's id for the imported record. DrillToElementByKey
                        // reads it back from the Processed stream to open that record.
                        oCurrentData.Annotations.Add("PAWKey", nImportResult.ToString());
                        oCurrentData.Annotations.Add("ImportTimestamp", utils.Now);
                    }
                }
                else
                {
                    // Builds the same collision messages as DataCollision, replacing the status
                    // that DataCollision returned.
                    string sType = this.GetDocTypeDisplayName(oCurrentData);
                    try
                    {

                        Interop.PTWeb.TxSourceAnnotation annType = oCurrentData.Annotations.Item("CollisionType");
                        if (annType.Value == "DATA")
                        {
                            // modify the status message
                            sStatus = "The " + sType + " changed in both Zenvato Accounting and in Zenvato Web Accounting.";
                        }
                        else
                        {
                            //modify the import status message
                            sStatus = "The " + sType + " was deleted from Zenvato Accounting and changed in Zenvato Web Accounting.";
                        }
                    }
                    catch { }

                }

            }

            catch (Exception ex)
            {
                // Any earlier exception, for example from the view-id lookup or from
                // DataCollision's multiple-result check, leaves bResult false with the exception's
                // message as status.
                sStatus = ex.Message;
            }

            return bResult;

        }



		//---------------------------------------------------------------
		// public bool ImportElementByKey(StreamID eSrcStream,
		//                                string sKey)
		//---------------------------------------------------------------
		public bool ImportElementByKey(StreamID eSrcStream, string sKey)
        {
            // Imports the leaf with the given key and files it by outcome: success goes to
            // Processed, and failure or collision goes to Pending with the status text.
            bool bResult = false;
            Interop.PTWeb.TxSourceElement xelFoundDataElement = null;

            //need service name for later...
            string sService, sType, docKey;
            // SplitKey needs a key with two '|' separators and throws otherwise, even before the
            // search.
            SplitKey(sKey, out sService, out sType, out docKey);

            if (this.FindElementByKey(sKey, this.GetRootElement(eSrcStream), out xelFoundDataElement))
            {
                string sStatus;
                //do the import...

                if (this.ImportElement(xelFoundDataElement,out sStatus))
                {
                    // A move into Processed also stores a clone in ProcessedInternal, so the
                    // imported leaf ends up in both streams.
                    bResult = true;
                    // move this element to processed.
                    this.MoveElement(sService, sType, eSrcStream, StreamID.eProcessed, xelFoundDataElement, sStatus);
                }
                else
                {
                    this.MoveElement(sService, sType, eSrcStream, StreamID.ePending, xelFoundDataElement, sStatus);
                }

            }

            return bResult;
        }



		//---------------------------------------------------------------
		// public int CountKeys(string sKeys)
        //
		// Already screened...
		//---------------------------------------------------------------
		public int CountKeys(string sKeys)
        {
            // Counts occurrences of the exact lowercase text "<key>", resuming one character after
            // each hit. "<key>a</key><key>b</key>" gives 2, while "<Key>" is not counted. Null or
            // empty input gives 0.
            int nResult = 0;

            if (!string.IsNullOrEmpty(sKeys))
            {
                // cout the number of <Key></Key>
                for (int i = sKeys.IndexOf("<key>"); i != -1; i = sKeys.IndexOf("<key>", i + 1))
                {
                    nResult++;
                }
            }

            return nResult;
        }


		//---------------------------------------------------------------
		// public string StripKeyTags(string xmlKey)
        //---------------------------------------------------------------
		public string StripKeyTags(string xmlKey)
        {
            // Returns the text between the first '>' and the next '<', or the input unchanged when
            // it has no '>'. "<key>S|T|1</key>" becomes "S|T|1". A '>' with no later '<' makes
            // Substring throw.
            string returnKey = xmlKey;
            //find the location of the key element close tag.
            int pos1 = xmlKey.IndexOf('>');
            if (pos1 != -1)
            {
                int pos2 = xmlKey.IndexOf('<', pos1 + 1);
                returnKey = xmlKey.Substring(pos1 + 1, pos2 - pos1 - 1);
            }

            return returnKey;
        }



        //---------------------------------------------------------------
        // public void SplitKey(string sPrimaryKey, out string sService, out string sGrouping, out string sKey)
        //---------------------------------------------------------------
        public void SplitKey(string sPrimaryKey, out string sService, out string sGrouping, out string sKey)
        {
            //find the location of the two '|' separators.
            int pos1 = sPrimaryKey.IndexOf('|');
            // Splits at the first two '|'. For "SVC|Invoice|123", pos1 is 3 and pos2 is 11, giving
            // "SVC", "Invoice" and "123", and any further '|' stay in the last part. Fewer than
            // two separators make Substring throw ArgumentOutOfRangeException.
            int pos2 = sPrimaryKey.IndexOf('|', pos1+1);
            sService = sPrimaryKey.Substring(0, pos1);
            sGrouping = sPrimaryKey.Substring(pos1+1, pos2 - pos1-1);
            sKey = sPrimaryKey.Substring(pos2+1, sPrimaryKey.Length - (pos2+1));
        }



        /// <summary>
        /// Public form of ExtractKeyFromElement. It returns the leaf's primarykey annotation, or an
        /// empty string.
        /// </summary>
        public string ExtractKey(Interop.PTWeb.TxSourceElement oData)
        {
            return ExtractKeyFromElement(oData);
        }




        //---------------------------------------------------------------
        // public void PopulatePrimaryKey(Interop.PTWeb.TxSourceElement oData, string sServiceID)
        //
        // This function creates an unqiue annotation for the caller, used
        // internally. We do this so that the javascript can have a uniform
        // way that it can examine each xel.
        //
        //---------------------------------------------------------------
        public void PopulatePrimaryKey(Interop.PTWeb.TxSourceElement oData, string sServiceID, string sElementKey)
        {
            // Only leaves get a primary key. Its form "service|grouping|key", for example
            // "S1|Invoice|42", is what SplitKey parses and what FindElementByKey and m_colKeys
            // compare.
            Interop.PTWeb.TxSourceCollection oCollection = oData.data as Interop.PTWeb.TxSourceCollection;
            if (oCollection == null)
            {
                // GetGroupingType may run the GROUPING transform and write an ElementType
                // annotation, and it throws when no grouping can be found.
                oData.Annotations.Add("primarykey", sServiceID + "|" + GetGroupingType(oData) + "|" + sElementKey);
            }
        }


        //---------------------------------------------------------------
        // public string GetGroupingType(Interop.PTWeb.TxSourceElement oData)
        //
        // This function creates an unqiue grouping type for this xel.
        // We need this for assigning the incoming elem.
        //
        //---------------------------------------------------------------
        public string GetGroupingType(Interop.PTWeb.TxSourceElement oData)
        {
            // Uses the cached ElementType annotation when present; otherwise the GROUPING
            // transform's output becomes the grouping and is cached as that annotation.
            string sResult = string.Empty;
            try
            {
                Interop.PTWeb.TxSourceAnnotation ann = oData.Annotations.Item("ElementType");
                sResult = ann.Value;
            }
            catch { }

            if (string.IsNullOrEmpty(sResult))
            {
                string sTagName = string.Empty;
                try
                {
                    sTagName = utils.TransformString(oData.data.ToString(),
                        this.GetCachedTransform(TransformID.eGroupingTypeTrx));

                    // Empty transform output counts as failure and is reported through the
                    // wrapping exception below, so callers never get an empty grouping from this
                    // path.
                    if (string.IsNullOrEmpty(sTagName))
                        throw new ArgumentNullException("sTagName");

                    oData.Annotations.Add("ElementType", sTagName);
                    sResult = sTagName;
                }
                catch (Exception ex)
                {
                    throw new Exception("Cannot find grouping type", ex);
                }
            }
            return sResult;
        }


        //---------------------------------------------------------------
        // public string GetDocType(Interop.PTWeb.TxSourceElement oData)
        //
        // This function finds the Element Name for the current xel.
        // We need this for assigning the incoming elem.
        //
        //---------------------------------------------------------------
        public string GetDocType(Interop.PTWeb.TxSourceElement oData)
        {
            // Uses the cached DocumentType annotation when present; otherwise the root element's
            // local name is used and cached, so "<Invoice>…</Invoice>" gives "Invoice".
            string sResult = string.Empty;
            try
            {
                Interop.PTWeb.TxSourceAnnotation ann = oData.Annotations.Item("DocumentType");
                sResult = ann.Value;
            }
            catch { }

            if (string.IsNullOrEmpty(sResult))
            {
                XmlDocument doc = new XmlDocument();
                try
                {
                    doc.LoadXml(oData.data.ToString());
                    string sTagName = doc.DocumentElement.LocalName;
                    oData.Annotations.Add("DocumentType", sTagName);
                    sResult = sTagName;
                }
                catch (Exception ex)
                {
                    // Data that does not parse as XML, including a collection's ToString text, is
                    // reported as "Bad XML DocType".
                    throw new Exception("Bad XML DocType", ex);
                }
            }

            return sResult;
        }


		//---------------------------------------------------------------
		// public void DrillToElementByKey(string sPrimaryKey)
		//---------------------------------------------------------------
        public void DrillToElementByKey(string sPrimaryKey)
        {
            // Opens the host application window for a processed leaf. Only the Processed stream is
            // searched, and the leaf needs the PAWKey written by a successful import.
            try
            {
                //strip the key tags...
                sPrimaryKey = this.StripKeyTags(sPrimaryKey);

                string sService, sType, sDocKey;
                // Malformed keys throw here and end in the final empty catch, so nothing is shown
                // to the user.
                SplitKey(sPrimaryKey, out sService, out sType, out sDocKey);

                //find the element
                Interop.PTWeb.TxSourceElement oFound = null;
                if (this.FindElementByKey(sPrimaryKey, this.GetRootElement(StreamID.eProcessed), out oFound))
                {
                    //get the PAWKey Annotation
                    Interop.PTWeb.TxSourceAnnotation anno;
                    try
                    {
                        anno = oFound.Annotations.Item("PAWKey");
                    }
                    catch
                    {
                        // A processed leaf without PAWKey was not imported by ImportElementEx.
                        // KeyNotFoundException routes it to the dialog about manual processing
                        // below.
                        throw new KeyNotFoundException();
                    }
                    //get the docType
                    string tagName = GetDocType(oFound);

                    object obj = null;
                    try
                    {
                        // Numeric keys are passed as int, and anything else stays a string.
                        obj = int.Parse(anno.Value);
                    }
                    catch
                    {
                        //could be a server key for a customer
                        obj = anno.Value;
                    }

                    // The document tag name picks the business object type. -1 means the host
                    // knows no window for it, and a message built from the resource text and tag
                    // name is shown instead.
                    int busObjID = ZenvatoApp.Instance.GetBusObjIDFromName(tagName);
                    if ( busObjID == -1)
                    {
                        string msg = String.Format(null, 
                            Resources.txStoreAdapter_DrillFail,
                            tagName);
                        System.Windows.Forms.MessageBox.Show(msg, "Northwind Ledger", MessageBoxButtons.OK);
                    }
                    else
                        ZenvatoApp.Instance.OpenWindow(busObjID, obj);
                }
            }
            catch (KeyNotFoundException)
            {
                // Shown when the processed leaf carries no PAWKey. The help file and topic id let
                // the dialog open its help page.
                System.Windows.Forms.MessageBox.Show((IWin32Window)null,
                                                     Resources.txStoreAdapter_ManualProcess,
                                                     "Northwind Ledger",
                                                     MessageBoxButtons.OK,
                                                     MessageBoxIcon.Information,
                                                     MessageBoxDefaultButton.Button1,
                                                     0,
                                                     ZenvatoApp.Instance.HelpPath + "\\msghelp.chm",
                                                     HelpNavigator.TopicId,
                                                     "22135");
            }
            catch
            { }
        }



        //---------------------------------------------------------------
        // public void CloseForBackup()
        //
        // Part of the service backup cycle...
        //---------------------------------------------------------------
        public void CloseForBackup()
        {
            // Commits and releases the services file so it can be copied. The next Instance access
            // reopens it through OpenStorage, because the file handle is null again.
            this.CloseStorage();
        }



        //---------------------------------------------------------------
		// public string GetTransform(TransformID eTrxID)
        //---------------------------------------------------------------
        public string GetTransform(TransformID eTrxID)
        {
            // Finds the Transforms leaf whose ID matches, and returns its root's inner XML
            // HTML-decoded. Stylesheets are thus stored as entity-encoded text, so
            // "&lt;xsl:stylesheet…&gt;" comes back as "<xsl:stylesheet…>". It returns an empty
            // string when no leaf matches.
            string sResult = string.Empty;
            Interop.PTWeb.TxSourceElement xelTransform = null;

            if (this.GetTransformByID(m_oTransforms.element, eTrxID, out xelTransform))
            {
                XmlDocument xmlDoc = new XmlDocument();
                try
                {
                    xmlDoc.LoadXml(xelTransform.data.ToString());
                    sResult = HttpUtility.HtmlDecode(xmlDoc.DocumentElement.InnerXml);
                }
                catch (Exception)
                {
                    throw;
                }
            }
            return sResult;
        }

        
        /// <summary>
        /// Replaces the whole Transforms stream element with the given element's XML and copies its
        /// TIMESTAMP. A failure, such as a missing TIMESTAMP, is ignored, and whatever was already
        /// loaded stays.
        /// </summary>
        public void UpdateTransformData(Interop.PTWeb.TxSourceElement oData)
        {

            try
            {
                m_oTransforms.element.loadXML(oData.Xml);
                m_oTransforms.element.Annotations.Add("TIMESTAMP", oData.Annotations.Item("TIMESTAMP").Value);//setting the time.
                
            }
            catch (Exception)
            {
            
            }
            // After the commit, the cached key and CRC transforms are dropped so they recompile
            // from the new data. Other cached transforms stay compiled until CloseStorage.
            this.CommitTransactionChanges();
            ClearSmartSyncStreams();
        }


        public string GetTransformTimeStamp()
        {
            // Returns "Unknown" when the Transforms stream has no TIMESTAMP annotation.
            string sTime = "Unknown";
            try
            {
                sTime = m_oTransforms.element.Annotations.Item("TIMESTAMP").Value;
            }
            catch (Exception)
            {
            }
            return sTime;
        }

        /// <summary>
        /// True when the CLIENTCRC transform yields an XML document for the leaf's data, which
        /// marks it as a type whose CRC can be compared.
        /// </summary>
        public bool isCollisionElement(Interop.PTWeb.TxSourceElement onewElement)
        {
            bool bResult = false;
            //catch all for when we get a new install
            LoadSmartSyncStreams();

            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(utils.TransformString(onewElement.data.ToString(),GetCachedTransform(TransformID.eClientCRCTrx)));

                // Empty transform output makes LoadXml throw, which the catch turns into false.
                bResult = xmlDoc.DocumentElement != null;
            }
            catch
            {
            }

            return bResult;
        }

        /// <summary>
        /// Computes a CRC over the CLIENTCRC transform's output for the leaf and stores it in the
        /// leaf's ClientCRC child. When the transform yields nothing, the leaf is left unchanged.
        /// </summary>
        public void UpdateElementWithClientCRC(Interop.PTWeb.TxSourceElement onewElement)
        {
            //catch all for when we get a new install
            LoadSmartSyncStreams();

            XmlDocument xmlDoc = new XmlDocument();

            try
            {
                string sXml = utils.TransformString(onewElement.data.ToString(),GetCachedTransform(TransformID.eClientCRCTrx));
                if (sXml.Length != 0)
                {
                    xmlDoc.LoadXml(sXml);
                }
            }
            catch
            {
            }

            if (xmlDoc.DocumentElement != null)
            {
                string entity = xmlDoc.DocumentElement.OuterXml;
                // The CRC is taken over the transformed fragment's OuterXml, not the whole
                // document, so only the parts the transform selects affect it.
                string sCRC = m_oTxSync.CalcCRC(entity);

                UpdateElementWithCRC(onewElement, sCRC);
            }
        }

        /// <summary>
        /// Removes the ClientCRC child of the root element and writes the XML back. Nothing changes
        /// if there is none or the data is not XML.
        /// </summary>
        public void RemoveElementCRC(Interop.PTWeb.TxSourceElement onewElement)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.LoadXml(onewElement.data.ToString());
                XmlNode node = doc.DocumentElement.SelectSingleNode("ClientCRC");

                if (node != null)
                {
                    doc.DocumentElement.RemoveChild(node);
                    //assuming an setter onto an interface call... copy back into the data source
                    onewElement.data = doc.DocumentElement.OuterXml;
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes sCRC into the root's ClientCRC child, appending one at the end if absent, so
        /// "&lt;Invoice&gt;&lt;Id&gt;7&lt;/Id&gt;&lt;/Invoice&gt;" with "ABC" becomes
        /// "&lt;Invoice&gt;&lt;Id&gt;7&lt;/Id&gt;&lt;ClientCRC&gt;ABC&lt;/ClientCRC&gt;&lt;/Invoice&gt;".
        /// Only the root's OuterXml is written back, so any XML declaration is dropped. Failures
        /// leave the data unchanged.
        /// </summary>
        public void UpdateElementWithCRC(Interop.PTWeb.TxSourceElement onewElement, string sCRC)
        {
            XmlDocument doc = new XmlDocument();
            
            try
            {
                doc.LoadXml(onewElement.data.ToString());
                XmlNode node = doc.DocumentElement.SelectSingleNode("ClientCRC");

                if (node == null)
                {
                    node = doc.CreateElement("ClientCRC");
                    doc.DocumentElement.AppendChild(node);
                }

                node.InnerText = sCRC;
                //assuming an setter onto an interface call... copy back into the data source
                onewElement.data = doc.DocumentElement.OuterXml;

            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads the root's ClientCRC child text, giving an empty string when it is absent or the
        /// data is not XML. DataCollision treats empty as "no stored CRC".
        /// </summary>
        public string ExtractClientCRCFromElement(Interop.PTWeb.TxSourceElement onewElement)
        {
            string sCRC = string.Empty;

            XmlDocument doc = new XmlDocument();
            
            try
            {
                doc.LoadXml(onewElement.data.ToString());
                XmlNode node = doc.DocumentElement.SelectSingleNode("ClientCRC");

                if (node != null)
                {
                    sCRC = node.InnerText;
                }

            }
            catch
            {
            }

            return sCRC;
        }


        //internal use only.
        internal KeyInfo ExtrapolateIdentity(string sDocType, string ServerKey)
        {
            //special use to get the client key for a given shared key and document type.
            return this.ExtractKeys("<" + sDocType +
                ">" + ServerKey + "</" + sDocType + ">");
        }



        //internal use only, used to populate SmartSync data for cross calculations.
        internal KeyInfo ExtractKeys(string sXml)
        {
            // Runs the EXTRACTKEYS transform over the XML and loads the result into a KeyInfo,
            // which gives the SmartSync flag, the entity type and the local and server keys. On
            // any failure, the KeyInfo comes back as newly constructed.
            KeyInfo ki = new KeyInfo();

            try
            {
                //always try a resync
                LoadSmartSyncStreams();
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(utils.TransformString(sXml,
                                                     GetCachedTransform(TransformID.eExtractKeysTrx)));
                ki.LoadXml(xmlDoc.OuterXml);
            }
            catch
            {
            }
            return ki;
        }


        public string ExtractClientKey(string sXml)
        {
            // Returns the RESULT/LocalKey text from the EXTRACTKEYS transform output, which is the
            // key the silent export uses to select a record. Any failure, including a missing
            // LocalKey node, gives an empty string.
            string sResult = string.Empty;

            try
            {
                //always try a resync
                LoadSmartSyncStreams();
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(utils.TransformString(sXml,
                                                     GetCachedTransform(TransformID.eExtractKeysTrx)));
                if (xmlDoc.ChildNodes.Count > 0)
                {
                    XmlNode xnAttr = xmlDoc.SelectSingleNode("RESULT/LocalKey");
                    sResult = xnAttr.InnerText;
                }

            }
            catch { }

            return sResult;
        }


        public void ClearSmartSyncCRC(Interop.PTWeb.TxSourceElement onewElement)
        {
            // Clears the CRC entries for every SmartSync leaf under the element. Collections
            // recurse, and leaves of other types are left alone.
            Interop.PTWeb.TxSourceCollection xelHead = onewElement.data as Interop.PTWeb.TxSourceCollection;

            if (xelHead != null)
            {
                // this is a collection, so call ourselves recursively.
                foreach (Interop.PTWeb.TxSourceElement xel in xelHead)
                {
                    ClearSmartSyncCRC(xel);
                }
            }
            else //it's an element...
            {
                KeyInfo ki = this.ExtractKeys(onewElement.data.ToString());

                if( ki.isSmartSyncElement)
                {
                    // Clear/Delete
                    this.OpenCRCFileForElement(onewElement);
                    m_oTxSync.ClearEntry(ki.EntityType, ki.LocalKey, ki.ServerKey, onewElement.Xml);
                }

            }

        }


        public void OpenCRCFileForService(string sServiceID)
        {
            // Opens sync.pwp on first use and keeps it open until CloseCRCFile.
            if (m_oCRCStorageFile == null)
            {
                m_oCRCStorageFile = m_TxApp.CreateTxSourceStorage();
                m_oCRCStorageFile.OpenStorage(ZenvatoApp.Instance.CompanyPath + c_CRCFile);
            }

            // Switches the attached CRC stream only for a non-empty service id that differs,
            // case-sensitively, from the current one. A repeated call for the same service does
            // not reopen the stream.
            if (String.Compare(m_sCurrentCRCServiceID, sServiceID) != 0 && !string.IsNullOrEmpty(sServiceID) )
            {
                OpenServiceCRCStream(sServiceID);
            }
        }


        public void CloseCRCFile()
        {
            // The stream and service storage go first, and the file handle is released after them.
            CloseServiceCRCStream();

            utils.SafeComRelease(m_oCRCStorageFile);
            m_oCRCStorageFile = null;
        }


        /// <summary>
        /// Does nothing while sync.pwp is not open. The commit uses the same disk-cache flag as the
        /// services file.
        /// </summary>
        public void CommitCRCFile()
        {
            if (m_oCRCStorageFile != null)
            {
                m_oCRCStorageFile.Commit(Interop.PTWeb.tag_ptSTORAGE_STGC.ptSTORAGE_STGC_DANGEROUSLYCOMMITMERELYTODISKCACHE);
            }
        }

        /// <summary>
        /// Returns the current sync object. CloseServiceCRCStream releases it and creates a new one
        /// when the CRC stream changes, so a reference held from before a switch points to a
        /// released object.
        /// </summary>
        public Interop.PTWeb.TxSync TxSync
        {
            get { return m_oTxSync; }
        }

        #endregion

        #region PRIVATES

        /// <summary>
        /// Recursively copies each leaf under oData into the destination stream, filing it under
        /// the service named in its own primarykey.
        /// </summary>
        private void MergeStreamsInternal(StreamID eDstStream, Interop.PTWeb.TxSourceElement oData)
        {
            //iterate through oData, getting the collection of leaf nodes.
            Interop.PTWeb.TxSourceCollection oNode = oData.data as Interop.PTWeb.TxSourceCollection;

            if (oNode != null)
            {
                //Get the service name attribute and recurse...
                foreach (Interop.PTWeb.TxSourceElement xel in oNode)
                {
                    MergeStreamsInternal(eDstStream, xel);
                }
            }
			// This should be a leaf node (at least, its supposed to be)...
			else 
			{
				//Find the service that needs to be added to this data
				string sKey = this.ExtractKeyFromElement(oData);
				// A leaf without primarykey gives an empty key, which SplitKey cannot split, so
				// the exception ends the merge before the source is cleared.
				string sService, sType, skey;
				SplitKey(sKey, out sService, out sType, out skey);

                //inline above to prevent partial element
                AddElementToStreamBypassDupCheck(eDstStream, sService, oData, "");
			}
		}


		//---------------------------------------------------------------
		// private void CleanupStream(Interop.PTWeb.TxSourceElement oData)
		//---------------------------------------------------------------
        private void CleanupStream(Interop.PTWeb.TxSourceElement oData)
        {
            // if not a collection abort
            Interop.PTWeb.TxSourceCollection oCheckIfCollection = oData.data as Interop.PTWeb.TxSourceCollection;
            // Purges this level first, then recurses into whatever children remain. Leaves have
            // nothing to clean.
            if (oCheckIfCollection != null)
            {
                PurgeEmptyCollections(oCheckIfCollection);

                //recursion
                foreach (Interop.PTWeb.TxSourceElement xel in oCheckIfCollection)
                {                
                    CleanupStream(xel);
                }
            }
        }
        

        //---------------------------------------------------------------
        // private void PurgeEmptyCollections(Interop.PTWeb.TxSourceElement oData)
        //
        // Walk up the parent stack cleaning out empty containers.
        //---------------------------------------------------------------
        private void PurgeEmptyCollections(Interop.PTWeb.TxSourceCollection oData)
        {
            // Climbs the tree removing the element that owns an empty collection. When the last
            // leaf of type T in service S goes, T is removed; if S is then empty it is removed
            // too; the climb stops at the stream root, whose element has no parent.
            if (oData.count == 0 && oData.parent != null )
            {
                //grab the parent element
                Interop.PTWeb.TxSourceElement oElt = oData.parent;

                if (oElt.parent != null)
                {
                    //if the parent has a parent (can't remove head) then wipe that parent clean and 
                    //check it's parents for recursive delete.
                    Interop.PTWeb.TxSourceCollection oPar = oElt.parent;
                    oPar.Remove(oElt);
                    PurgeEmptyCollections(oPar);

                    // After a removal, counts are recomputed from the element that owns the shrunk
                    // collection upward.
                    if (oPar.parent != null)
                    {
                        UpdateCount(oPar.parent);
                    }
                }
            }
        }

		//---------------------------------------------------------------
		// private void AddElementToStreamInternal(StreamID WhichCol,
		//                                         string sWhichService,
		//                                         Interop.PTWeb.TxSourceElement oData,
		//                                         bool bNoDupCheck)
		//---------------------------------------------------------------
        private void AddElementToStreamInternal(StreamID WhichCol,
                                       string sWhichService,
                                       Interop.PTWeb.TxSourceElement oData,
                                       string sStatus,
                                       bool bNoDupCheck)
        {
            // Adds the leaves under oData to the stream, each filed by its own grouping type.
            // Collections recurse, and leaves are added as clones.
            Interop.PTWeb.TxSourceCollection oNode = oData.data as Interop.PTWeb.TxSourceCollection;
            if (oNode != null)
            {
                foreach (Interop.PTWeb.TxSourceElement xel in oNode)
                {
                    AddElementToStreamInternal(WhichCol, sWhichService, xel, sStatus, bNoDupCheck);
                }
            }
            else
            {
                try
                {
                    // Get the key from the element, 
                    // check for a key already existing then return if so.
                    if (!bNoDupCheck)
                    {
                        // The key is registered before anything is added. A key already present
                        // makes HybridDictionary.Add throw ArgumentException, and the leaf is
                        // skipped in the catch below. ProcessedInternal keys are never registered,
                        // matching LoadKeys.
                        if (WhichCol != StreamID.eProcessedInternal)
                        {
                            string sDeleteMe = this.ExtractKeyFromElement(oData);
                            m_colKeys.Add(sDeleteMe, sDeleteMe);
                        }
                    }


                    // Finds or creates the service and type levels, and the grouping lookup may
                    // add an ElementType annotation to oData.
                    Interop.PTWeb.TxSourceCollection oCollForService = this.GetServiceCollectionbyType(WhichCol, sWhichService, this.GetGroupingType(oData));

                    //add the status annotation to the element.
                    if (!string.IsNullOrEmpty(sStatus))
                    {
                        // Status and time are stamped on oData before cloning, so the clone
                        // carries them; oData itself is changed as well.
                        oData.Annotations.Add("StatusDetail", sStatus);
                        oData.Annotations.Add("Timestamp", utils.Now);
                    }
                    // as long as the count is correct, send clones downstream to prevent
                    // an orphaned elements issue (where we try to add an element to a 
                    // second collection.
                    Interop.PTWeb.TxSourceElement xelClone = utils.CloneElement(m_TxApp, oData);
                    
                    // Counts are recomputed from the type element upward. Other exceptions from
                    // these steps are swallowed, so the leaf is silently not added.
                    oCollForService.Add(xelClone);
                    if (oCollForService.parent != null)
                        UpdateCount(oCollForService.parent);
                }
                catch (ArgumentException)
                {
                    // the key is already present; the element is not added again.
                }
                catch (Exception)
                {
                }
            }
        }

		//---------------------------------------------------------------
		// private void AddElementToStreamBypassDupCheck (StreamID WhichCol,
		//                                         string sWhichService,
		//                                         Interop.PTWeb.TxSourceElement oData)
		//---------------------------------------------------------------
		private void AddElementToStreamBypassDupCheck(StreamID WhichCol,
									   string sWhichService,
									   Interop.PTWeb.TxSourceElement oData,
                                       string sStatus)
		{
			// Used by merging, so keys are not registered and a leaf already present can be added
			// again. It commits after each call.
			AddElementToStreamInternal(WhichCol, sWhichService, oData, sStatus, true);
			m_oTransactionStorageFile.Commit(Interop.PTWeb.tag_ptSTORAGE_STGC.ptSTORAGE_STGC_DANGEROUSLYCOMMITMERELYTODISKCACHE);
		}


        /// <summary>
        /// Recounts the leaves under oElem into its Count annotation, then climbs to the element
        /// that owns oElem's parent collection. A type element with 3 leaves gets "3", then its
        /// service element gets the total for the service, and so on up to the stream root.
        /// </summary>
        private void UpdateCount(Interop.PTWeb.TxSourceElement oElem)
        {
            // count can become corrupt as we merge in streams. Lets make sure its in synch before writing.
            if (oElem != null)
            {
                    // collection, we need to recount the number of leaves
                    int count = this.CountLeaves(oElem);
                    // A full recount rather than an increment, so Count stays right even after a
                    // merge adds leaves without per-level updates.
                    oElem.Annotations.Add("Count", count.ToString());

                // oElem.parent is a collection, and its parent is the next element up.
                if (oElem.parent != null)
                        UpdateCount(oElem.parent.parent);
            }
        }


        //---------------------------------------------------------------
        // private void CloseStorage()
        //---------------------------------------------------------------
        private void CloseStorage()
        {
            // Commits before releasing anything, so pending changes reach the file. Streams are
            // released before the file that owns them.
            if (m_oTransactionStorageFile != null)
            {
                CommitTransactionChanges();

                utils.SafeComRelease(m_oInbox);
                m_oInbox = null;

                utils.SafeComRelease(m_oPending);
                m_oPending = null;

                utils.SafeComRelease(m_oProcessed);
                m_oProcessed = null;

                utils.SafeComRelease(m_onewTransactions);
                m_onewTransactions = null;

                utils.SafeComRelease(m_oProcessedInternal);
                m_oProcessedInternal = null;

                utils.SafeComRelease(m_oTransforms);
                m_oTransforms = null;

                utils.SafeComRelease(m_oTransactionStorageFile);
                m_oTransactionStorageFile = null;

                // Cleared so that OpenStorage's path comparison never matches a closed file.
                m_sTransactionStorageName = string.Empty;

                // Cached transforms came from this file's Transforms stream, so they are discarded
                // and recompiled after the next open. m_colKeys is kept and rebuilt by LoadKeys.
                m_oXslTransformColl = null;
            }
        }


		//---------------------------------------------------------------
		// private bool CheckAndConvertStream(int eStream, Interop.PTWeb.TxSourceElement RootElement)
		//---------------------------------------------------------------
        private bool CheckAndConvertStream(int eStream, Interop.PTWeb.TxSourceElement RootElement)
        {
            // Returns true when the stream root is at version 1.2 or ConvertElement can step it
            // forward. A missing FileVersion annotation is treated as "1.0".
            bool bResult = false;

            string strFileVer = string.Empty;

            try
            {
                strFileVer = RootElement.Annotations.Item("FileVersion").Value;
            }
            catch
            {
                strFileVer = "1.0";
            }

            // A stream at "1.0" is raised only to "1.1" on this open and reaches "1.2" on a later
            // one, because ConvertElement moves one step per call.
            bResult = strFileVer == g_nFileVersion;
            if (!bResult)
            {
                bResult = ConvertElement(eStream, RootElement, strFileVer);
            }
            return bResult;
        }



		//---------------------------------------------------------------
		// private bool ConvertElement(int eStream, Interop.PTWeb.TxSourceElement RootElement, string sVersion)
		//---------------------------------------------------------------
        private bool ConvertElement(int eStream, Interop.PTWeb.TxSourceElement RootElement, string sVersion)
        {
            bool bResult = false;
            // "1.0" becomes "1.1". Setting Value on Item throws if the annotation is missing, and
            // LoadStreams turns that into "Corrupt Services File".
            if (sVersion == "1.0")
            {
                RootElement.Annotations.Item("FileVersion").Value = "1.1";
                bResult = true;
            }
            else if (sVersion == "1.1")
            {
                // A Transforms stream at 1.1 is not upgraded. LoadStreams then leaves
                // m_oTransforms unset and builds a fresh Transforms stream from the seed file.
                if (eStream == eTransforms)
                {
                    bResult = false;
                }
                else
                {
                    RootElement.Annotations.Item("FileVersion").Value = g_nFileVersion;
                    bResult = true;
                }
            }
            // Any other version, such as "2.0", returns false. For a transaction stream this makes
            // LoadStreams throw "Missing File Version".
            return bResult;
        }


		//---------------------------------------------------------------
		// private void LoadStreams()
		//---------------------------------------------------------------
        private void LoadStreams()
        {
            // Binds each stream in the file to its field by Description, checks versions, creates
            // missing streams, then rebuilds the key dictionary. Transaction streams with an
            // unusable version stop the load.
            Interop.PTWeb.TxSourceElement xelElement = null;
            bool bGreatSuccess = true;
            foreach (Interop.PTWeb.TxSourceStream xelStream in m_oTransactionStorageFile.Streams)
            {
                // Any exception while reading a stream becomes "Corrupt Services File", which
                // InitInstance answers by deleting services.pwp and retrying once.
                try
                {
                    xelElement = xelStream.element;

                    // Streams with descriptions that match no name are ignored. The comparison
                    // ignores case.
                    if (string.Compare(xelStream.Description, m_StreamNames[(int)StreamID.eInbox], true) == 0)
                    {
                        bGreatSuccess &= this.CheckAndConvertStream((int)StreamID.eInbox, xelElement);
                        m_oInbox = xelStream;
                    }
                    else if (string.Compare(xelStream.Description, m_StreamNames[(int)StreamID.ePending], true) == 0)
                    {
                        bGreatSuccess &= this.CheckAndConvertStream((int)StreamID.ePending, xelElement);
                        m_oPending = xelStream;
                    }
                    else if (string.Compare(xelStream.Description, m_StreamNames[(int)StreamID.eProcessed], true) == 0)
                    {
                        bGreatSuccess &= this.CheckAndConvertStream((int)StreamID.eProcessed, xelElement);
                        m_oProcessed = xelStream;
                    }
                    else if (string.Compare(xelStream.Description, m_StreamNames[(int)StreamID.eNewTransactions], true) == 0)
                    {
                        bGreatSuccess &= this.CheckAndConvertStream((int)StreamID.eNewTransactions, xelElement);
                        m_onewTransactions = xelStream;
                    }
                    else if (string.Compare(xelStream.Description, m_StreamNames[(int)StreamID.eProcessedInternal], true) == 0)
                    {
                        bGreatSuccess &= this.CheckAndConvertStream((int)StreamID.eProcessedInternal, xelElement);
                        m_oProcessedInternal = xelStream;
                    }
                    else if (string.Compare(xelStream.Description, m_StreamNames[(int)StreamID.eTransforms], true) == 0)
                    {
                        // The Transforms version result does not affect bGreatSuccess. An
                        // unconvertible Transforms stream is simply left unbound and recreated
                        // below.
                        if (this.CheckAndConvertStream((int)StreamID.eTransforms, xelElement))
                        {
                            m_oTransforms = xelStream;
                        }
                    }
                }
                catch
                {
                    throw new Exception("Corrupt Services File");
                }
            }

            // Streams still unset are created with a current FileVersion and an empty collection,
            // so later code can treat element.data as a collection.
            if (bGreatSuccess)
            {
                // be sure that the underlying xel collection objects are properaly cast into
                // collections. (TKT # 390356)
                Interop.PTWeb.TxSourceCollection xel = null;

                if (m_oInbox == null)
                {
                    xelElement = m_TxApp.CreateTxSourceElement();
                    xelElement.Annotations.Add("FileVersion", g_nFileVersion);

                    xel = m_TxApp.CreateTxSourceCollection();
                    xelElement.data = xel;

                    m_oInbox = m_oTransactionStorageFile.Streams.Add(m_StreamNames[(int)StreamID.eInbox], xelElement);
                }
                if (m_oPending == null)
                {
                    xelElement = m_TxApp.CreateTxSourceElement();
                    xelElement.Annotations.Add("FileVersion", g_nFileVersion);

                    xel = m_TxApp.CreateTxSourceCollection();
                    xelElement.data = xel;

                    m_oPending = m_oTransactionStorageFile.Streams.Add(m_StreamNames[(int)StreamID.ePending], xelElement);
                }
                if (m_oProcessed == null)
                {
                    xelElement = m_TxApp.CreateTxSourceElement();
                    xelElement.Annotations.Add("FileVersion", g_nFileVersion);

                    xel = m_TxApp.CreateTxSourceCollection();
                    xelElement.data = xel;

                    m_oProcessed = m_oTransactionStorageFile.Streams.Add(m_StreamNames[(int)StreamID.eProcessed], xelElement);
                }
                if (m_onewTransactions == null)
                {
                    xelElement = m_TxApp.CreateTxSourceElement();
                    xelElement.Annotations.Add("FileVersion", g_nFileVersion);

                    xel = m_TxApp.CreateTxSourceCollection();
                    xelElement.data = xel;

                    m_onewTransactions = m_oTransactionStorageFile.Streams.Add(m_StreamNames[(int)StreamID.eNewTransactions], xelElement);
                }
                if (m_oProcessedInternal == null)
                {
                    xelElement = m_TxApp.CreateTxSourceElement();
                    xelElement.Annotations.Add("FileVersion", g_nFileVersion);

                    xel = m_TxApp.CreateTxSourceCollection();
                    xelElement.data = xel;

                    m_oProcessedInternal = m_oTransactionStorageFile.Streams.Add(m_StreamNames[(int)StreamID.eProcessedInternal], xelElement);
                }
                if (m_oTransforms == null)
                {
                    xelElement = m_TxApp.CreateTxSourceElement();
                    xelElement.Annotations.Add("FileVersion", g_nFileVersion);

                    xel = m_TxApp.CreateTxSourceCollection();
                    xelElement.data = xel;

                    // A newly created Transforms stream is seeded from the installed seed file.
                    // The transforms it supplies drive grouping, key extraction and CRC checks.
                    m_oTransforms = m_oTransactionStorageFile.Streams.Add(m_StreamNames[(int)StreamID.eTransforms], xelElement);
                    //Read something like TransCenter14.xml.  This will be default transforms
                    //in a seed file when the sync.pwp  does not yet exist.


                    XmlDocument xmlDoc = new XmlDocument();

                    try
                    {
                        // Trims trailing backslashes so the appended folder does not produce a
                        // doubled separator.
                        string filePath = ZenvatoApp.Instance.ApplicationPath.TrimEnd(new Char[] { '\\' });
                        filePath += "\\ProductServices\\TransactionCenter\\";
                        // A product id shorter than three characters makes Substring throw. That
                        // failure lands in the catch, like a missing seed file.
                        filePath += String.Format(null, 
                                                  g_SeedFileName,
                                                  ZenvatoApp.Instance.PAWApp.ProductID.Substring(0, 3));


                        xmlDoc.Load(filePath);
                        xelElement.loadXML(xmlDoc.OuterXml);
                    }
                    catch (Exception)
                    {
                        //the seed file could not be read; continue with the empty transform stream.
                    }

                    // Loads the seed data into the stream, commits and drops cached key and CRC
                    // transforms. If the seed could not be read, the stream stays as created, with
                    // no transforms in it.
                    this.UpdateTransformData(xelElement);
                }

                // Commits the version changes and any created streams before the key dictionary is
                // rebuilt from them.
                this.CommitTransactionChanges();
                LoadKeys();
            }
            else
                throw new Exception("Missing File Version");
        }



        /// <summary>
        /// Registers the primarykey of each leaf under oData. Duplicate or unreadable keys are
        /// ignored, so the first occurrence found wins.
        /// </summary>
        private void LoadKeysInternal(Interop.PTWeb.TxSourceElement oData)
        {
            Interop.PTWeb.TxSourceCollection oNode = oData.data as Interop.PTWeb.TxSourceCollection;
			if (oNode != null)
			{
				//Get the service name attribute and recurse...
				foreach (Interop.PTWeb.TxSourceElement xel in oNode)
				{
					LoadKeysInternal(xel);
				}
			}
			// This should be a leaf node (at least, its supposed to be)...
			else
			{
				//Add the key found to the HybridDictionary
				try
				{
					string sKey = this.ExtractKeyFromElement(oData);
					m_colKeys.Add(sKey, sKey);
				}
				catch { }
			}
		}



		//---------------------------------------------------------------
		// private void LoadKeys()
		//---------------------------------------------------------------
		private void LoadKeys()
        {
            //0. Initialize our HybridDictionary object
            if (m_colKeys == null)
            {
                // Cleared on reopen so that keys from a previously open file do not block adds to
                // the new one.
                m_colKeys = new HybridDictionary();
            }
            else
            {
                m_colKeys.Clear();
            }

            //1. Go through everything in Inbox, Pending, Processed and newTransactions
            LoadKeysInternal(m_oInbox.element);
            // ProcessedInternal is left out, matching the rule in AddElementToStreamInternal that
            // its leaves are not registered.
            LoadKeysInternal(m_oPending.element);
            LoadKeysInternal(m_oProcessed.element);
            LoadKeysInternal(m_onewTransactions.element);
        }


		//---------------------------------------------------------------
		// private string ExtractKeyFromElement(Interop.PTWeb.TxSourceElement oData)
		//---------------------------------------------------------------
		private string ExtractKeyFromElement(Interop.PTWeb.TxSourceElement oData)
        {
            // Returns the primarykey annotation of a leaf. Collections and leaves without the
            // annotation give an empty string.
            string sResult = string.Empty;
            if (!(oData.data is Interop.PTWeb.TxSourceCollection))
            {
                try
                {
                    Interop.PTWeb.TxSourceAnnotation ann = oData.Annotations.Item("primarykey");
                    sResult = ann.Value;
                }
                catch { }

            }
            return sResult;
        }


		//---------------------------------------------------------------
		// private bool GetTransformByID(Interop.PTWeb.TxSourceElement oData,
		//                               TransformID eTrxID,
		//                               out Interop.PTWeb.TxSourceElement oTransformElement)
		//---------------------------------------------------------------
		private bool GetTransformByID(Interop.PTWeb.TxSourceElement oData, TransformID eTrxID, out Interop.PTWeb.TxSourceElement oTransformElement)
        {
            // Depth-first search of the Transforms stream for the first leaf whose ID annotation
            // matches the transform's name, ignoring case. Leaves without an ID are skipped.
            bool bResult = false;
            oTransformElement = null;
            Interop.PTWeb.TxSourceCollection oNode = oData.data as Interop.PTWeb.TxSourceCollection;

            if (oNode != null)
            {
                foreach (Interop.PTWeb.TxSourceElement xel in oNode)
                {
                    bResult = this.GetTransformByID(xel, eTrxID, out oTransformElement);
                    if (bResult)
                        break;
                }
            }
            else
            {
                try
                {
                    bResult = (String.Compare(oData.Annotations.Item("ID").Value.ToString(), m_TransformNames[(int)eTrxID], true) == 0);
                }
                catch { }
                if (bResult)
                {
                    oTransformElement = oData;
                }
            }
            return bResult;
        }

        /// <summary>
        /// Returns the compiled transform for an id, compiling it from the Transforms stream on
        /// first request and caching it until CloseStorage or ClearSmartSyncStreams removes it.
        /// </summary>
        public XslCompiledTransform GetCachedTransform(TransformID eTransformID)
        {
            XslCompiledTransform result = null;
            if (m_oXslTransformColl == null)
            {
                m_oXslTransformColl = new Dictionary<TransformID, XslCompiledTransform>();
            }

            if (m_oXslTransformColl.ContainsKey(eTransformID))
            {
                result = m_oXslTransformColl[eTransformID];
            }
            else
            {
                XmlDocument xmlDoc1 = new XmlDocument();
               
                // GetTransform returns an empty string for an unknown id, and LoadXml then throws.
                // Nothing is cached in that case, so the next call tries again.
                xmlDoc1.LoadXml(GetTransform(eTransformID));
                // The true argument enables XSLT debugging support for the compiled transform.
                result = new XslCompiledTransform(true);
                
                // The null resolver stops the stylesheet from loading imported or included
                // documents.
                result.Load(xmlDoc1, utils.XslSettings, null);
                m_oXslTransformColl.Add(eTransformID, result);
            }

            return result;
        }

        void ClearSmartSyncStreams()
        {
            // Dictionary.Remove ignores absent keys, so this is harmless when neither transform
            // has been compiled yet.
            if (m_oXslTransformColl != null)
            {
                m_oXslTransformColl.Remove(TransformID.eExtractKeysTrx);
                m_oXslTransformColl.Remove(TransformID.eClientCRCTrx);
            }
        }
        
        /// <summary>
        /// Compiles the key-extraction and CRC transforms ahead of use. A missing transform makes
        /// this throw.
        /// </summary>
        void LoadSmartSyncStreams()
        {
            GetCachedTransform(TransformID.eExtractKeysTrx);
            GetCachedTransform(TransformID.eClientCRCTrx);
        }


        void OpenCRCFileForElement(Interop.PTWeb.TxSourceElement oData)
        {
            // An element without primarykey leaves the current CRC stream unchanged.
            string sKey = ExtractKeyFromElement(oData);
            if (!string.IsNullOrEmpty(sKey))
            {
                string sWhichService, sWhichGrouping, sWhichKey;
                SplitKey(sKey, out sWhichService, out sWhichGrouping, out sWhichKey);
                OpenCRCFileForService(sWhichService);
            }
        }

       
        void CloseServiceCRCStream()
        {
            // The sync object is replaced rather than reused, and m_TxApp must still be alive to
            // create the new one. The new object is attached to a stream again only by
            // OpenServiceCRCStream.
            utils.SafeComRelease(m_oTxSync);
            m_oTxSync = null;
            m_oTxSync = m_TxApp.CreateTxSync(); //need to replace our main stream
            
            // Releases the stream before the service storage that owns it.
            utils.SafeComRelease(m_oCRCStream);
            m_oCRCStream = null;
            
            utils.SafeComRelease(m_oCRCServiceStorage);
            m_oCRCServiceStorage = null;

        }

        /// <summary>
        /// Attaches m_oTxSync to the "Sync" stream of the given service inside sync.pwp.
        /// m_oCRCStorageFile must already be open, which OpenCRCFileForService ensures.
        /// </summary>
        void OpenServiceCRCStream(string sServiceID)
        {
            // Closing first gives a fresh sync object with no stream, which is then bound to the
            // new service's stream.
            CloseServiceCRCStream();

            m_sCurrentCRCServiceID = sServiceID;
            
            m_oCRCServiceStorage = m_oCRCStorageFile.OpenServiceStorage(sServiceID);
            m_oCRCStream = m_oCRCServiceStorage.OpenStream("Sync");
           
            // From here on, CalcCRC and ClearEntry on m_oTxSync act on this service's stream until
            // another service is opened.
            m_oTxSync.Stream = m_oCRCStream;
        }



        #endregion

    }
}
