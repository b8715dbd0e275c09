using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;
using Sage.Zenvato.InternetProducts.SyncUtils;

namespace Sage.Zenvato.InternetProducts.SyncUtils
{
    /// <summary>
    /// Scripted pages sink the three events below through IImportStatus_Events, so their names and
    /// signatures must match that interface.
    /// </summary>
    [ProgId("InternetProducts25.ImportStatus")]
    [GuidAttribute("39A07471-84B9-4573-84AB-935DA47CCC72")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterfaceAttribute(typeof(IImportStatus))]
    [ComSourceInterfaces(typeof(IImportStatus_Events))]
    public class ImportStatus : ActiveXControlBase, IImportStatus, IObjectSafety
    {
        /// <param name="percentage">0 to 100</param>
        /// <param name="CurrentService">current service being processed. (pivot table constants)</param>
        /// <param name="sCurrentElementType">current element being processed (Customer, Vendor, etc)</param>
        [ComVisible(true)]
        [Description("Provides status information about an import process in progress.")]
        public delegate void UpdateStatusDelegate(int percentage, string CurrentService, string sCurrentElementType);
        /// <summary>
        /// Occurs during the processing of an import file to report progress
        /// </summary>
        [Category("Behavior"), Description("")]
        public event UpdateStatusDelegate UpdateStatus;


        /// <summary>
        /// nProcessed and nErrored are the final counts passed straight through from the importer.
        /// </summary>
        [ComVisible(true)]
        [Description("Provides status information about the final count after an import process has completed.")]
        public delegate void ImportCompleteDelegate(int nProcessed, int nErrored);
        /// <summary>
        /// Occurs when the import has completed to 
        /// </summary>
        [Category("Behavior"), Description("")]
        public event ImportCompleteDelegate ImportComplete;


        /// <summary>
        /// sKey identifies the element that collided, so the page can look it up and resolve it.
        /// </summary>
        [ComVisible(true)]
        [Description("Provides detailed information about the element that was not able to be imported.")]
        public delegate void ProcessCollisionDelegate(string sKey);
        /// <summary>
        /// for notification of a collision
        /// </summary>
        [Category("Behavior"), Description("")]
        public event ProcessCollisionDelegate ProcessCollision;


        /// <summary>
        /// Forwards the shared importer's events to this control. If no importer exists yet,
        /// nothing is wired and the control stays silent.
        /// </summary>
        public ImportStatus()
            : base()
        {
            txPAWImp m_Importer = txPAWImp.Instance;

            if (m_Importer != null)
            {
                m_Importer.ImportComplete += new SyncUtils.ImportCompleteDelegate(m_Importer_ImportComplete);
                m_Importer.ProcessCollision += new SyncUtils.ProcessCollisionDelegate(m_Importer_ProcessCollision);
                // The importer reports a total and a current count, while this control publishes a
                // percentage, so the handler converts between them.
                m_Importer.UpdateStatus += new ImportStatusUpdateDelegate(m_Importer_UpdateStatus);
            }
        }

        /// <summary>
        /// Unsubscribing with new delegate instances works because delegate equality compares
        /// target and method. Any error is swallowed, since a finalizer must not throw.
        /// </summary>
        ~ImportStatus()
        {
            try
            {
                txPAWImp m_Importer = txPAWImp.Instance;

                if (m_Importer != null)
                {
                    m_Importer.ImportComplete -= new SyncUtils.ImportCompleteDelegate(m_Importer_ImportComplete);
                    m_Importer.ProcessCollision -= new SyncUtils.ProcessCollisionDelegate(m_Importer_ProcessCollision);
                    m_Importer.UpdateStatus -= new ImportStatusUpdateDelegate(m_Importer_UpdateStatus);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Detaches from the shared importer so it no longer keeps this control reachable.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    txPAWImp m_Importer = txPAWImp.Instance;

                    if (m_Importer != null)
                    {
                        m_Importer.ImportComplete -= new SyncUtils.ImportCompleteDelegate(m_Importer_ImportComplete);
                        m_Importer.ProcessCollision -= new SyncUtils.ProcessCollisionDelegate(m_Importer_ProcessCollision);
                        m_Importer.UpdateStatus -= new ImportStatusUpdateDelegate(m_Importer_UpdateStatus);
                    }
                }
                catch
                {
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Fires the ImportComplete event
        /// </summary>
        /// <param name="nProcessed"></param>
        /// <param name="nErrored"></param>
        protected void OnImportComplete(int nProcessed, int nErrored)
        {
            // Importer events can arrive on a worker thread, so they are marshalled to the
            // control's thread before the scripted handlers run.
            if (this.InvokeRequired)
            {
                this.Invoke(new ImportCompleteDelegate(OnImportComplete), new object[] { nProcessed, nErrored });
            }
            else
            {
                // With no script attached the event is null, and nothing fires.
                if (ImportComplete != null)
                    ImportComplete(nProcessed, nErrored);
            }
        }

        /// <summary>
        /// Fires the UpdateStatus event
        /// </summary>
        /// <param name="percentage"></param>
        /// <param name="CurrentService"></param>
        /// <param name="sCurrentElementType"></param>
        protected void OnUpdateStatus(int percentage, string CurrentService, string sCurrentElementType)
        {
            // Same thread marshalling as OnImportComplete.
            if (this.InvokeRequired)
            {
                this.Invoke(new UpdateStatusDelegate(OnUpdateStatus), new object[] { percentage, CurrentService, sCurrentElementType });
            }
            else
            {
                if (UpdateStatus != null)
                    UpdateStatus(percentage, CurrentService, sCurrentElementType);
            }
        }

        /// <summary>
        /// Fires the ProcessCollision event
        /// </summary>
        /// <param name="sKey"></param>
        protected void OnProcessCollision(string sKey)
        {
            // Same thread marshalling as OnImportComplete.
            if (this.InvokeRequired)
            {
                this.Invoke(new ProcessCollisionDelegate(OnProcessCollision), new object[] { sKey });
            }
            else
            {
                if (ProcessCollision != null)
                    ProcessCollision(sKey);
            }
        }


        private void m_Importer_ImportComplete(int nProcessed, int nErrored)
        {
            OnImportComplete(nProcessed, nErrored);
        }

        private void m_Importer_ProcessCollision(string sKey)
        {
            OnProcessCollision(sKey);
        }

        private void m_Importer_UpdateStatus(int nTotal, int nCurrent, string CurrentService, string sCurrentElementType)
        {
            // Floating-point division so small fractions are not lost. For example, 25 of 200
            // gives 12.5, truncated to 12. If nTotal is 0, the division yields NaN or infinity
            // instead of throwing.
            int nPercentage = (int) (((double)nCurrent / (double)nTotal) * 100.0);
            OnUpdateStatus(nPercentage, CurrentService, sCurrentElementType);
        }

        public void TriggerStatusUpdate()
        {
            // Asks the importer to re-raise its current status. With no importer this does
            // nothing.
            if (txPAWImp.Instance != null)
                txPAWImp.Instance.TriggerUpdate();
        }

        public txPAWImp getImporter()
        {
             // Any failure while fetching the instance gives null to the script instead of an
             // exception.
             txPAWImp hubImporter = null;
            try
            {
                hubImporter = txPAWImp.Instance;
            }
            catch
            {
            }
            return (hubImporter);
        }



        /// <summary>
        /// Allows controls to be marked safe for scripting. This function
        /// gets called when IE wants to find out if the control is safe.
        /// </summary>
        /// <param name="riid">The interface id that IE wants to use 
        /// to talk to the control</param>
        /// <param name="pdwSupportedOptions">Returns the options that the control supports.
        /// </param>
        /// <param name="pdwEnabledOptions">Returns the options that are current set on the control.
        /// </param>
        /// <returns>Always returns S_OK</returns>
        [ComVisible(false)]
        public int GetInterfaceSafetyOptions(ref System.Guid riid, 
            out int pdwSupportedOptions, out int pdwEnabledOptions)
        {
            return ObjectSafetyHelper.GetInterfaceSafetyOptions(ref riid, 
                out pdwSupportedOptions, out pdwEnabledOptions);
        }

        /// <summary>
        /// Sets the safety level of the control.
        /// </summary>
        /// <param name="riid">The interface id that IE wants to use 
        /// to talk to the control</param>
        /// <param name="dwOptionSetMask">Controls which options to set.</param>
        /// <param name="dwEnabledOptions">Sets the options on the control.</param>
        /// <returns>Returns S_OK if the options were supported, E_FAIL otherwise
        /// </returns>
        [ComVisible(false)]
        public int SetInterfaceSafetyOptions(ref System.Guid riid, 
            int dwOptionSetMask, int dwEnabledOptions)
        {
            return ObjectSafetyHelper.SetInterfaceSafetyOptions(ref riid, 
                dwOptionSetMask, dwEnabledOptions);
        }


    }
}
