/*
 * Imports a list of keyed elements from a source stream into the desktop accounting application
 * one at a time, through a COM-visible singleton. ImportElementsByKeyListEx resets state and
 * parses the key list, then ImportNextElement takes the first key, finds its element and hands it
 * to ImportCurrent, which either raises ProcessCollision and waits for
 * CompleteCollisionProcessing, or runs a silent import. Each outcome goes through
 * m_oPAW_OnImportPostEx, which moves the element to the processed or pending stream, counts it,
 * clears m_oCurrent and starts a one-shot timer. The timer posts ImportNextElement back to the
 * captured synchronization context, so elements are handled strictly in sequence. When no keys
 * remain, ShowResults reports the counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using System.Windows.Forms;
using System.Xml;
using System.Runtime.InteropServices;
using Interop.PTWeb;
using Sage.Zenvato.InternetProducts.Properties;

namespace Sage.Zenvato.InternetProducts.SyncUtils
{
    /// <summary>
    /// Raised by ShowResults with the number of elements moved to the processed stream and the
    /// number moved to pending.
    /// </summary>
    public delegate void ImportCompleteDelegate(Int32 nProcessed, Int32 nErrored);

    /// <summary>
    /// nTotal is the key count plus one and nCurrent is the 1-based position of the key being
    /// handled, so listeners can show progress as nCurrent out of nTotal.
    /// </summary>
    public delegate void ImportStatusUpdateDelegate(Int32 nTotal, Int32 nCurrent,
       String CurrentService, String sCurrentElementType);

    /// <summary>
    /// Receives the key of the element whose data collided; the import stays paused until
    /// CompleteCollisionProcessing is called.
    /// </summary>
    public delegate void ProcessCollisionDelegate(String sKey);

    /// <summary>
    /// COM callers see this class only through ItxPAWImp, because no class interface is generated.
    /// </summary>
    [Guid("7A437223-6731-4D6B-91A2-2B3187B367DA")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ItxPAWImp))]
    public class txPAWImp : ItxPAWImp, IDisposable
    {
        #region Events

        public event ImportCompleteDelegate ImportComplete;
        public event ImportStatusUpdateDelegate UpdateStatus;
        public event ProcessCollisionDelegate ProcessCollision;

        #endregion

        #region Constructiors, Singleton

        /// <summary>
        /// Created lazily by Instance and cleared by ReleaseInstance, so the next access after a
        /// release builds a fresh object.
        /// </summary>
        private static txPAWImp m_instance;

        /// <summary>
        /// Sets up the COM source application, the synchronization context, the timer and the host
        /// event subscriptions; the catch block undoes whichever of these were set up.
        /// </summary>
        private txPAWImp()
        {
            try 
            {
                m_TxApp = new TxSourceApplicationClass();
                if (null == m_TxApp) 
                {
                    throw new Exception("error creating txapp");
                }

                // Captured on the thread that first touches Instance, because timer callbacks run
                // on a thread-pool thread and must post work back here; a Windows Forms context is
                // created when the thread has none.
                m_SyncContext = System.Threading.SynchronizationContext.Current;
                if (null == m_SyncContext)
                {
                    m_SyncContext = new WindowsFormsSynchronizationContext();
                }

                // One second with AutoReset off: the timer fires once each time Enabled is set to
                // true, giving a single pause between consecutive elements.
                m_Timer = new System.Timers.Timer(1000);
                if (null == m_Timer)
                {
                    throw new Exception("error creating m_TimerForm");
                }
                m_Timer.AutoReset = false;
                m_Timer.Elapsed += new ElapsedEventHandler(m_Timer_Elapsed);

                // now wire self up to client events
                ZenvatoApp.Instance.OnCompanyClose += new VoidDelegate(m_oPAW_OnCompanyClose);
                // Host import results arrive through the same handler that ImportCurrent and
                // CompleteCollisionProcessing call directly.
                ZenvatoApp.Instance.OnImportPostEx += new OnImportPostExDelegate(m_oPAW_OnImportPostEx);


                // make sure we have our collection object created
                if (null == txStoreAdapter.Instance)
                {
                    throw new Exception("error creating m_txStoreProxy");
                }

                // start off disabled until we get a initialize call
                m_oCurrent = null;
            }
            catch (Exception)
            {
                // Unhook the handler before disposing so the timer holds no reference back to this
                // object.
                if (null != m_Timer)
                {
                    m_Timer.Elapsed -= new ElapsedEventHandler(m_Timer_Elapsed);
                    m_Timer.Dispose();
                    m_Timer = null;
                }
                
                // release COM objects
                utils.SafeComRelease(m_TxApp);
                m_TxApp = null;

               // release callback only if we registered it
               if (null != ZenvatoApp.Instance)
               {
                  ZenvatoApp.Instance.OnCompanyClose   -= new VoidDelegate(m_oPAW_OnCompanyClose);
                  ZenvatoApp.Instance.OnImportPostEx   -= new OnImportPostExDelegate(m_oPAW_OnImportPostEx);
               }
            }
        }

        /// <summary>
        /// The first caller's thread decides which synchronization context later imports run on.
        /// </summary>
        public static txPAWImp Instance
        {
            get
            {
                if (null == m_instance)
                {
                    m_instance = new txPAWImp();
                }

                return m_instance;
            }
        }

        /// <summary>
        /// Disposes, releases the COM wrapper and forgets the instance, in that order.
        /// </summary>
        public static void ReleaseInstance()
        {
            if (null != m_instance)
            {
                m_instance.Dispose();
                utils.SafeComRelease(m_instance);
                m_instance = null;
            }
        }

		#endregion

        #region Implement IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this); // in case it ever gets a destructor
        }

        /// <summary>
        /// Mirrors the constructor's setup in reverse: timer, COM application, then host event
        /// subscriptions.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (null != m_Timer)
                {
                    m_Timer.Elapsed -= new ElapsedEventHandler(m_Timer_Elapsed);
                    m_Timer.Dispose();
                    m_Timer = null;
                }

                // release COM objects
                utils.SafeComRelease(m_TxApp);
                m_TxApp = null;

                // release callback only if we registered it
                if (null != ZenvatoApp.Instance)
                {
                   ZenvatoApp.Instance.OnCompanyClose   -= new VoidDelegate(m_oPAW_OnCompanyClose);
                   ZenvatoApp.Instance.OnImportPostEx   -= new OnImportPostExDelegate(m_oPAW_OnImportPostEx);
                }
            }
        }

        #endregion

        #region Fire Events

        /// <summary>
        /// The null check skips raising when nothing has subscribed.
        /// </summary>
        protected void OnImportComplete(Int32 nProcessed, Int32 nErrored)
        {
            if (null != ImportComplete)
            {
               ImportComplete(nProcessed, nErrored);
            }
        }

        protected void OnUpdateStatus(Int32 nTotal, Int32 nCurrent, String CurrentService, String sCurrentElementType)
        {
            if (null != UpdateStatus)
            {
               UpdateStatus(nTotal, nCurrent, CurrentService, sCurrentElementType);
            }
        }

        protected void OnProcessCollision(String sKey)
        {
            if (null != ProcessCollision)
            {
               ProcessCollision(sKey);
            }
        }
        #endregion

        #region Internal Members

        private const String s_aMessageHeader = "Ledgerwise Accounting";

        private TxSourceApplication m_TxApp;
        /// <summary>
        /// Acts as the work queue: each key element is removed when taken, so the remaining count
        /// shrinks by one per element.
        /// </summary>
        private XmlDocument m_xmlKeyDoc;
        private Int32 m_nProcessed;
        private Int32 m_nErrored;
        /// <summary>
        /// Set only once per run, on the first element, and used as the denominator in every status
        /// update.
        /// </summary>
        private Int32 m_nTotal;
        private Int32 m_nCurrent;
        private Boolean m_bCanceled;
        private Boolean m_bProcessingCollision;
        /// <summary>
        /// Copied from bCollisionPreview; when set, ResetElementCRCToPAW runs on each found element
        /// before ImportCurrent checks for a collision.
        /// </summary>
        private Boolean m_bBypassCollision;

        
        /// <summary>
        /// m_sService, m_sGrouping and m_sInternalKey are filled by SplitKey and passed to
        /// MoveElement when the element is moved.
        /// </summary>
        private StreamID m_eSrcStream = StreamID.eInbox;
        private String m_sService = String.Empty;
        private String m_sdoctype = String.Empty;
        private String m_sGrouping = String.Empty;
        private String m_sInternalKey = String.Empty;
        private String m_sFullServiceName = String.Empty;
        /// <summary>
        /// Non-null only while an element is in flight; isImporting and the result handler both
        /// depend on this.
        /// </summary>
        private TxSourceElement m_oCurrent;

        private System.Timers.Timer m_Timer;
        private System.Threading.SynchronizationContext m_SyncContext;

        /// <summary>
        /// Emptying the key list makes the next ImportNextElement call find no keys and go straight
        /// to ShowResults, which suppresses the summary box because m_bCanceled is set.
        /// </summary>
        private void Cancel()
        {
           m_bCanceled = true;
          
           if (null != m_xmlKeyDoc)
           {
              m_xmlKeyDoc.LoadXml("<keys></keys>");
           }

			     // A pending collision is resolved as eNone, which sends the element to pending
			     // through the handler; otherwise the host is asked to cancel its import and close
			     // its window without saving.
			     if (m_bProcessingCollision)
			     {
				       CompleteCollisionProcessing(CollisionAction.eNone);
			     }
			     else
			     {
				       ZenvatoApp.Instance.CancelImportWithDisplay(ZenvatoApp.CancelImportOptions.cio_CancelNoSaveCloseWindow);
			     }
        }

        /// <summary>
        /// Returns true only when the user answers Yes; the prompt links to a help topic in the
        /// host's help file.
        /// </summary>
        private Boolean CanCancel()
        {
            DialogResult oResult = MessageBox.Show(null, 
                                                   Properties.Resources.txPawImp_CanCancel,
                                                  s_aMessageHeader, 
                                                  MessageBoxButtons.YesNo, 
                                                  MessageBoxIcon.Question, 
                                                  MessageBoxDefaultButton.Button1, 
                                                  0,
                                                  ZenvatoApp.Instance.HelpPath + "\\msghelp.chm",
                                                  HelpNavigator.TopicId,
                                                  "22133");

            return DialogResult.Yes == oResult;
        }

        /// <summary>
        /// Passing m_nTotal twice reports full progress before the summary box; ImportComplete is
        /// raised whether or not the run was canceled.
        /// </summary>
        private void ShowResults()
        {
            OnUpdateStatus(m_nTotal, m_nTotal, m_sFullServiceName, m_sGrouping);

            if (!m_bCanceled)
            {
               String sResultString = String.Format(Properties.Resources.txPawImp_ShowResults, m_nProcessed, m_nErrored);

               MessageBox.Show(null, 
                              sResultString, 
                              s_aMessageHeader, 
                              MessageBoxButtons.OK, 
                              MessageBoxIcon.Information, 
                              MessageBoxDefaultButton.Button1, 
                              0,
                              ZenvatoApp.Instance.HelpPath + "\\msghelp.chm",
                              HelpNavigator.TopicId,
                              "22134");
            }

            OnImportComplete(m_nProcessed, m_nErrored);
        }

        /// <summary>
        /// Example: a list of 3 keys sets m_nTotal to 4, and the three elements run at m_nCurrent
        /// 1, 2 and 3. The fourth call finds the list empty and calls ShowResults, which reports 4
        /// of 4.
        /// </summary>
        private void ImportNextElement()
        {
            if (null != m_xmlKeyDoc)
            {
                XmlNodeList oKeyNodes = m_xmlKeyDoc.GetElementsByTagName("key");

                if ((null != oKeyNodes) && (0 < oKeyNodes.Count))
                {
                    if (0 == m_nTotal)
                    {
                        // account for consolidation total
                        m_nTotal = (oKeyNodes.Count + 1);
                    }

                    ++m_nCurrent;

                    // The key elements must be direct children of the document's first child node,
                    // since removal is done on that node.
                    XmlNode oKeyNode = oKeyNodes[0];

                    m_xmlKeyDoc.ChildNodes[0].RemoveChild(oKeyNode);
                    

                    // get service from key
                    txStoreAdapter.Instance.SplitKey(oKeyNode.InnerText, out m_sService, out m_sGrouping, out m_sInternalKey);
                    
                    // split key and get element to import
                    if (txStoreAdapter.Instance.FindElementByKey(oKeyNode.InnerText, 
                                                                 txStoreAdapter.Instance.GetRootElement(m_eSrcStream), 
                                                                 out m_oCurrent))
                    {
                        // Runs for every found element in a preview run, before the collision
                        // check inside ImportCurrent.
                        if (m_bBypassCollision)
                        {
                           txStoreAdapter.Instance.ResetElementCRCToPAW(m_oCurrent);
                        }
                        ImportCurrent();
                    }
                    else // if didn't find the element, then force Import by calling PAW with options
                    {
                        // A key with no matching element takes the -1 failure path, which still
                        // restarts the timer so the remaining keys continue.
                        object pvarKey     = -1;
                        string pResponse = "Cannot find element";
                        m_oPAW_OnImportPostEx(-1, ref pvarKey, ref pResponse);
                        OnUpdateStatus(m_nTotal, m_nCurrent, m_sFullServiceName,m_sGrouping);
                    }
                }
                else
                {
                    ShowResults();
                }
            }
        }

        /// <summary>
        /// Checks for a collision and then runs a silent import. Every route except a raised
        /// collision, or a -2 import result, ends in m_oPAW_OnImportPostEx.
        /// </summary>
        private void ImportCurrent()
        {
            string sCollisonDetail = string.Empty;

            // element could be a collection, so check first
            if (!(m_oCurrent.data is TxSourceCollection))
            {
                Boolean bImportCurrent = false;

                // check if data is out of sync
                if (txStoreAdapter.Instance.DataCollision(m_oCurrent, out sCollisonDetail))
                {
                    // add custom annotations for this transaction
                    m_oCurrent.Annotations.Add("StatusDetail", sCollisonDetail);

                    // Returning here without starting the timer halts the queue until
                    // CompleteCollisionProcessing is called.
                    m_bProcessingCollision = true;
                    OnProcessCollision(txStoreAdapter.Instance.ExtractKey(m_oCurrent));
                    return;
                }
                else
                {
                    bImportCurrent = true;
                }

                if (bImportCurrent)
				       {
					        /////////////////////////
					        // no collision detected, import the record
					        m_sdoctype           = txStoreAdapter.Instance.GetDocType(m_oCurrent);
					        m_sFullServiceName   = m_oCurrent.Annotations.Item("FullServiceName").Value;

					        // If the inner silent import throws, pvarKey is set to -1 so the
					        // record is reported as failed below.
					        Object pvarKey     = null;
					        // The outer try covers the lookup of the import type, so an
					        // unrecognised document type is reported with its name; the inner try
					        // covers the import itself.
					        try
					        {
						        int nImportType = txStoreAdapter.Instance.GetPAWImportType(m_sdoctype);

						        try
						        {
							        ZenvatoApp.Instance.DoSilentImportWithDisplay(nImportType,
												        (String)m_oCurrent.data,
												        out sCollisonDetail,
												        out pvarKey,
												        0);
						        }
						        catch (Exception)
						        {
							        pvarKey = -1;
						        }
					        }
					        catch (Exception)
					        {
						        sCollisonDetail = "Unknown Tag on Import:" + m_sdoctype;
						        pvarKey = -1;
					        }

                           // A non-negative pvarKey is passed both as the result code and as the
                           // key, so the handler stores it as PAWKey. A -1 routes the element to
                           // pending. A -2 is not forwarded, so this call neither moves the
                           // element nor restarts the timer.
                           if ((int)pvarKey != -2)
                           {
                               m_oPAW_OnImportPostEx((int)pvarKey, ref pvarKey, ref sCollisonDetail);
                           }
                           OnUpdateStatus(m_nTotal, m_nCurrent, m_sFullServiceName,m_sGrouping);
                        }
            }
            else
            {
                object pvarKey = -1;
                string pResponse = "Cannot import collection element";
                m_oPAW_OnImportPostEx(-1, ref pvarKey, ref pResponse);
            }


        }

        /// <summary>
        /// Returns every per-run field to its idle value; with m_xmlKeyDoc null and m_oCurrent
        /// null, isImporting reports false.
        /// </summary>
        private void resetAll()
        {
            m_nProcessed = 0;
            m_nErrored = 0;
            m_nTotal = 0;
            m_nCurrent = 0;
            m_bCanceled = false;
            m_oCurrent = null;
        
        
            m_sService = String.Empty;
            m_sFullServiceName = String.Empty;
            m_sdoctype = String.Empty;
            m_sGrouping = String.Empty;
            m_sInternalKey = String.Empty;
            
                        
            m_xmlKeyDoc = null;            
            m_bProcessingCollision = false;
            m_bBypassCollision = false;
        }
        #endregion

        #region ItxPAWImp Members
        /// <summary>
        /// Cancels without prompting the user.
        /// </summary>
        public void SilentStopProcessing()
        {
            Cancel();
        }

        /// <summary>
        /// Cancels only after the user confirms with Yes.
        /// </summary>
        public void StopProcessing()
        {
            if (CanCancel())
            {
                Cancel();
            }
        }

        /// <summary>
        /// This method will trigger the status update event with the current
        /// state of the synchronization process.
        /// </summary>
        public void TriggerUpdate()
        {
            // Status updates are raised only while an element is in flight or keys remain.
            if (isImporting())
            {
                OnUpdateStatus(m_nTotal, m_nCurrent, m_sFullServiceName,m_sGrouping);
            }
        }

        /// <summary>
        /// Clears the collision flag first so that ImportCurrent, when re-run for eImport, can
        /// raise a new collision. eImport resets the CRC and imports again. eMoveToProcessed sends
        /// -4 with an explanation. Any other action sends -1 with the stored StatusDetail.
        /// </summary>
        public void CompleteCollisionProcessing(CollisionAction eAction)
        {
            m_bProcessingCollision = false;
            string pResponse = String.Empty;

            if (eAction == CollisionAction.eImport)
            {
               txStoreAdapter.Instance.ResetElementCRCToPAW(m_oCurrent);
               ImportCurrent();
            }
            else if (eAction == CollisionAction.eMoveToProcessed)
            {
               try
               {
                  TxSourceAnnotation AC = m_oCurrent.Annotations.Item("CollisionType");
                  // A CollisionType of "DATA" means the desktop kept an edit; any other value is
                  // reported as the desktop having kept a deletion.
                  if (AC.Value == "DATA")
                  {
                     pResponse = "During the processing of this record a conflict was found between the ";
                     pResponse += "desktop and the Web.  The user processing this record chose to keep the ";
                     pResponse += "desktop changes.  Below is the Web version that was not applied.";
                  }
                  else
                  {
                     pResponse = "During the processing of this record a conflict was found between the ";
                     pResponse += "desktop and the web.  The user processing this record chose to keep the ";
                     pResponse += "desktop change which was a deletion of the record.  Below is the Web ";
                     pResponse += "version that was not applied.";
                  }

                  object pvarKey = -1;
                  m_oPAW_OnImportPostEx(-4, ref pvarKey, ref pResponse);
               }
               catch (Exception)
               {}
            }
            else // eNone - put back in pending
            {
               // get the resonse
               try 
               {
                  // StatusDetail was added by ImportCurrent when the collision was found; if the
                  // lookup throws, the response stays empty.
                  pResponse = m_oCurrent.Annotations.Item("StatusDetail").Value;
               }
               catch (Exception)
               {
               }

               object pvarKey = -1;
               m_oPAW_OnImportPostEx(-1, ref pvarKey, ref pResponse);
            }
        }

        /// <summary>
        ///   Syncronizes (syncs) the specified element from the source stream.
        /// </summary>
        /// <param name="eSrcStream">Source SteamIDs</param>
        /// <param name="sKeyListXml">Source element key</param>
        public void ImportElementsByKeyList(StreamID eSrcStream, string sKeyListXml)
        {
            ImportElementsByKeyListEx(eSrcStream, sKeyListXml, false);
        }

        /// <summary>
        /// Bad XML is rethrown as "Bad Key List" after the state has been reset. resetAll leaves
        /// m_oCurrent null, so a successful parse always starts the first element.
        /// </summary>
        public void ImportElementsByKeyListEx(StreamID eSrcStream, string sKeyListXml, bool bCollisionPreview)
        {
            // kick off a new import clear out old state
            resetAll();

            // Set the bypass flag
            m_bBypassCollision = bCollisionPreview;

            // set state
            m_eSrcStream   = eSrcStream;
                        
            m_xmlKeyDoc = new XmlDocument();

            try
            {
                m_xmlKeyDoc.LoadXml(sKeyListXml);
            }
            catch (Exception e)
            {
                throw new Exception("Bad Key List", e);
            }

            if (null == m_oCurrent)
            {
                ImportNextElement();
            }
        }

        /// <summary>
        /// True only while an import is running and a collision decision is outstanding.
        /// </summary>
        public bool isProcessingCollision()
        {
            return (isImporting() && m_bProcessingCollision);
        }

        /// <summary>
        /// Example: between the last element's result and the next timer tick, m_oCurrent is null
        /// and no keys remain, so this returns false even though ShowResults has not run yet.
        /// </summary>
        public Boolean isImporting()
        {
            Boolean bIsImporting = (null != m_oCurrent);

            // we are importing a request to update
            // if we have a key document and key nodes
            // or if we are complete but waiting for a collision
            // resolution
            if (!bIsImporting && (null != m_xmlKeyDoc))
            {
               XmlNodeList oKeyNodes = m_xmlKeyDoc.GetElementsByTagName("key");
               bIsImporting = (0 < oKeyNodes.Count);
            }

            return bIsImporting;
        }
        #endregion

        #region PacWorks event handlers
        /// <summary>
        /// Cancel runs before resetAll because it needs m_xmlKeyDoc and m_bProcessingCollision as
        /// they were during the run.
        /// </summary>
        void m_oPAW_OnCompanyClose()
        {
            Cancel();
            resetAll();
        }

        /// <summary>
        /// Result codes: a value of 0 or more means success, so the element is stamped with PAWKey
        /// and ImportTimestamp and moved to processed. -4 moves it to processed after removing
        /// CollisionType. Any other code moves it to pending and counts an error.
        /// </summary>
        void m_oPAW_OnImportPostEx(Int32 lResultCode, ref Object pvarKey, ref String pResponse)
        {
            if (null != m_oCurrent)
            {
                if (0 <= lResultCode)
                {
                    Int32 nPAWKey = (Int32)pvarKey;
                    m_oCurrent.Annotations.Add("PAWKey", nPAWKey.ToString());
                    m_oCurrent.Annotations.Add("ImportTimestamp", utils.Now);

                    // move the item
                    txStoreAdapter.Instance.MoveElement(m_sService, m_sGrouping, m_eSrcStream, StreamID.eProcessed, m_oCurrent, pResponse);
                    ++m_nProcessed;
                }
                else if (-4 == lResultCode) // Collision was ready but decision was to post the data, move to processed
                {
                    try
                    {
                        m_oCurrent.Annotations.Remove("CollisionType");
                    }
                    catch (Exception)
                    {}

                    ////////////
                    // Move the item
                    txStoreAdapter.Instance.MoveElement(m_sService, m_sGrouping, m_eSrcStream, StreamID.eProcessed, m_oCurrent, pResponse);
                    ++m_nProcessed;
                }
                else
                {
                    ////////////
                    // even on cancel we attemp the move

                    // always make sure it gets out of inbox
                    txStoreAdapter.Instance.MoveElement(m_sService,
                                                        m_sGrouping,
                                                        m_eSrcStream,
                                                        StreamID.ePending,
                                                        m_oCurrent,
                                                        pResponse);
                    ++m_nErrored;

                    // check for fatal error and we can't cancel do to legacy check
                    if (-2 == lResultCode)
                    {
                        if (!m_bCanceled)
                        {
                            if (m_nCurrent+1 < m_nTotal)
                            {
                                if (CanCancel())
                                {
                                   Cancel();
                                }
                            }
                        }
                    }
                }
            }

            // Reset oCurrent to null;
            m_oCurrent = null;
            // m_oCurrent is cleared first, so the status reflects no element in flight.
            OnUpdateStatus(m_nTotal, m_nCurrent, m_sFullServiceName,m_sGrouping);
            
           // start the timer, with 1 second delay to emement the next record sent transfer accounting status.
           m_Timer.Enabled = true;
        }

        /// <summary>
        ///   Callback method used to start the import of the next element once the delay has passed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void m_Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The callback runs on a thread-pool thread. Posting to the captured context moves
            // ImportNextElement onto the creating thread, where the message boxes and COM calls
            // run.
            m_Timer.Enabled = false;
            m_SyncContext.Post(delegate { ImportNextElement(); }, null);
        }
        #endregion
    }
}
