/*
 * Sets up the shipment register report settings and fixed indexes for its filters; the constructor
 * opts in to sort-by-ID, as-of-date and date-range options.
 */
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic.Reports
{
    /// <summary>
    /// Set the input filters/options to generate data for Inventory Reports.
    /// </summary>
    [ReportAttribute(ReportID.ShipmentRegister)]
    [ReportViewAttribute(ReportViewId.IVView12)]
    public class RptSett_IVView12 : ReportSettings
    {
        #region Constructors

        public RptSett_IVView12()
        {
            this.AddSupportForOption(ReportOptionKind.SortByID_Short);
            this.AddSupportForOption(ReportOptionKind.AsOfDate_Short);
            this.AddSupportForOption(ReportOptionKind.DateRange_FromToDate);
        }

        #endregion
    }

    public class IVView12_Filters
    {
        public const int SHIPMENT_NUM = 0;
        public const int CUSTOMER_ID = 1;
        public const int VENDOR_ID = 2;
        public const int EMPLOYEE_ID = 3;
        /// <summary>
        /// Count of filter indexes above, one past the highest index (3), so it must grow when a
        /// filter is added.
        /// </summary>
        public const int NUM_FILTERS = 4;
    }
}
