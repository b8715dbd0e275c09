/*
 * Defines a serializable task that opens one report in print preview through the report interop
 * layer. The report is chosen by name from ReportId. Access is granted when the user has at least
 * read access to the analyzers report area, and the task always reports that it exists.
 */
using System;

namespace Sage.Zenvato.UI
{
	/// <summary>
	/// Class EvdaviaTask
	/// </summary>
	[Serializable()]
	public class EvdaviaTask : Task
	{
        #region Data Members

        string m_sReportId;

        public string ReportId
        {
            get { return m_sReportId; }
            set { m_sReportId = value; }
        }

        #endregion Data Members

        /// <summary>
        /// The parameterless constructor leaves ReportId null, so it must be set before
        /// InternalExecute runs.
        /// </summary>
        public EvdaviaTask()
            : base()
        {
        }

        public EvdaviaTask(string strDisplayName, string sReportId)
            : base(strDisplayName, TaskType.EvdaviaTask, DialogDataTypes.NONE, new string[] { "Evdavia" }, null)
        {
            m_sReportId = sReportId;
        }

        public override bool HasAccess()
        {
            return Sage.Zenvato.InterOp.Managed.ReportInterop.HasAtLeastReadAccessForReportArea((int)DialogAccessType.DLGREAD_ANALYZERS);
        }

        public override bool DoesExist()
        {
            return true;  // The Evdavia task is built in so always return true.
        }

        protected override void InternalExecute()
        {
            // Selection_Report_By_Name means m_sReportId is matched as a report name.
            Sage.Zenvato.InterOp.Managed.ReportInterop.OpenReport(-1, m_sReportId,
                        Sage.Zenvato.InterOp.Managed.ReportSelector.Report_Selection_Type.Selection_Report_By_Name,
                        Sage.Zenvato.InterOp.Managed.ReportSelector.Report_Output_Destination.OutputDest_PrintPreview,
                        Sage.Zenvato.InterOp.Managed.ReportSelector.Report_Output_Source.FromReportView, null); 
        }
    }
}
