/*
 * Two small pairs, each tying a report identifier to a string ID: one for ReportID and one for
 * FinancialID. Each pair is filled once through its constructor and exposes both values through
 * get-only properties, so neither value changes after construction.
 */
using System;

namespace Sage.Zenvato.UI
{
    #region ReportData class

    /// <summary>
    /// Represents the report id and string id.
    /// </summary>
    
    public class ReportData
    {
        private Sage.Zenvato.BusinessLogic.Reports.ReportID m_ReportId;
        private String m_ReportStrID;

        /// <summary>
        /// Neither argument is checked, so a null string ID is stored and returned as given.
        /// </summary>
        public ReportData(Sage.Zenvato.BusinessLogic.Reports.ReportID reportId, String reportStrId)
        {
            m_ReportId = reportId;
            m_ReportStrID = reportStrId;
        }

        public Sage.Zenvato.BusinessLogic.Reports.ReportID ReportId
        {
            get { return m_ReportId; }
        }

        public String ReportStrId
        {
            get { return m_ReportStrID; }
        }
    }
    #endregion

    #region FinancialReportData class

    /// <summary>
    /// Represents the financial report id and string id.
    /// </summary>

    public class FinancialReportData
    {
        private Sage.Zenvato.BusinessLogic.Reports.FinancialID m_ReportId;
        private String m_ReportStrID;

        /// <summary>
        /// Has the same shape as ReportData but is keyed by FinancialID, so a collection typed for
        /// one kind cannot hold the other.
        /// </summary>
        public FinancialReportData(Sage.Zenvato.BusinessLogic.Reports.FinancialID reportId, String reportStrId)
        {
            m_ReportId = reportId;
            m_ReportStrID = reportStrId;
        }

        public Sage.Zenvato.BusinessLogic.Reports.FinancialID ReportId
        {
            get { return m_ReportId; }
        }

        public String ReportStrId
        {
            get { return m_ReportStrID; }
        }
    }
    #endregion
}
