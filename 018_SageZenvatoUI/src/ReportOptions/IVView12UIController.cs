using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.UI;

namespace Sage.Zenvato.UI.ReportOptions
{
    /// <summary>
    /// Class used for the user interface controller of the Shipment Listing (IVView12.rpt) UI
    /// </summary>
    public class IVView12UIController : ReportOptionsUIController
    {
        #region Data Members

        /// <summary>
        /// The report group id as defined by the report data 
        /// </summary>
        public enum IVView12ReportGroups
        {
            /// <summary>
            /// The shipment register report group
            /// </summary>
            ShipmentRegisterReport = 1,
        };

        /// <summary>
        /// Used to set the sortby values for the Shipment Listing (IVView12) report.
        /// </summary>
        public enum IVView12SortBy
        {
            /// <summary>
            /// Used to sort by the shipment number
            /// </summary>
            SortByShipmentNumber = 0,
            /// <summary>
            /// Used to sort by the shipped date
            /// </summary>
            SortByShippedDate = 1,
            /// <summary>
            /// Used to sort by the ship to ID
            /// </summary>
            SortByShipToID = 2,
        };

        /// <summary>
        /// Used to initialize the filter columns in the Filters tab of the report options dialog
        /// </summary>
        public enum IVView12Filters
        {
            /// <summary>
            /// Used to setup the filters for the shipment number
            /// </summary>
            ShipmentNumber = 0,
            /// <summary>
            /// Used to setup the filters for a the Customer ID
            /// </summary>
            CustomerID = 1,
            /// <summary>
            /// Used to setup the filters for a the Vendor ID
            /// </summary>
            VendorID = 2,
            /// <summary>
            /// Used to setup the filters for an employee ID
            /// </summary>
            EmployeeID = 3,
            /// <summary>
            /// Used to save the number of Filters supported
            /// </summary>
            NumFilters = 4,                       
        };

        #endregion Data Members

        /// <summary>
        /// Creates and initializes a new instance of the IVView12 UI Controller class
        /// </summary>
        /// <param name="rptdataModel"></param>
        public IVView12UIController(IReportDataModel rptdataModel)
            : base(rptdataModel)
        {
        }

        /// <summary>
        /// Returns the control type that will be used to create the date controls (single date picker or date range picker).
        /// </summary>
        /// <returns>Returns the control type used to create the date control. Default(DateControlTypes.DateRange)</returns>
        public override DateControlTypes GetDateControlDescription()
        {
            // A date range is used, so both a start and an end date can be chosen for shipments.
            return DateControlTypes.DateRange;
        }

        /// <summary>
        /// Initializes the date control on the Dates tab with the appropriate date selections and filters for the report.
        /// </summary>
        /// <param name="ctrl">Control that is being initialzied.</param>
        /// <param name="UIcontroller">The UI controller for this control.</param>
        protected override void InitializeDateControl(Control ctrl, object UIcontroller)
        {
            // Other controller types are ignored, so the method does nothing for them.
            DateControlController_Date dateController = UIcontroller as DateControlController_Date;

            if (dateController != null)
            {
                // The flags control which date presets appear in the date list. Dropping a flag
                // removes that choice from the dialog.
                dateController.DateSelectionListFlags = DateFilterSelections.ALL | DateFilterSelections.RANGE | DateFilterSelections.TODAY
                    | DateFilterSelections.THIS_PERIOD | DateFilterSelections.THIS_QTR | DateFilterSelections.THIS_YEAR | DateFilterSelections.THIS_WEEK_TO_DATE
                    | DateFilterSelections.THIS_MONTH_TO_DATE | DateFilterSelections.THIS_PERIOD_TO_DATE | DateFilterSelections.THIS_QTR_TO_DATE | DateFilterSelections.THIS_YEAR_TO_DATE;
            }
        }

        /// <summary>
        /// Initializes the sort/summ column on the Sort/Summ tab with the appropriate sort fields and filters for the report.
        /// </summary>
        /// <param name="ctrl">Control that is being initialized.</param>
        /// <param name="UIcontroller">The UI controller for this control.</param>
        protected override void InitializeSortSummControl(Control ctrl, object UIcontroller)
        {
            // Only the sort/summ controller is set up here. Any other controller type is left
            // unchanged.
            SortSummControlController sortController = UIcontroller as SortSummControlController;

            if (sortController != null)
            {
                List<SortSummFilterDataSource> filterList = new List<SortSummFilterDataSource>();

                // The ids come from IVView12SortBy. The report reads them as its sort keys, so the
                // enum values must stay in step with the report.
                filterList.Add(new SortSummFilterDataSource((int)IVView12SortBy.SortByShipmentNumber, 
                    ResourceManager.Instance.GetString("ReportOptionsSortField.ShipmentNumber")));
                filterList.Add(new SortSummFilterDataSource((int)IVView12SortBy.SortByShippedDate, 
                    ResourceManager.Instance.GetString("ReportOptionsSortField.ShippedDate")));  
                filterList.Add(new SortSummFilterDataSource((int)IVView12SortBy.SortByShipToID, 
                    ResourceManager.Instance.GetString("ReportOptionsSortField.ShipToID")));              

                sortController.SortFilterDataSource = filterList;
            }
        }

        /// <summary>
        /// Returns whether the sort/summ control is all sort controls, or there is a summarized sorted by on the tab.
        /// </summary>
        /// <returns>SortSummaryControlTypes - all sorted by control e.g. no summarized sort/summ</returns>
        public override SortSummaryControlTypes GetSortSummaryControlDescription()
        {
            // The Sort/Summ tab has only plain sort fields and no summarized grouping.
            return SortSummaryControlTypes.NoSummarySortBy;
        }

        /// <summary>
        /// Initializes the filters list data model with the filters from the enum list above
        /// </summary>
        /// <param name="filterListDataModel">The data model that represents the filters list</param>
        protected override void InitializeFilters(FilterListDataModel filterListDataModel)
        {       
            // Adds filter ids 0 to 3, which are ShipmentNumber, CustomerID, VendorID and EmployeeID.
            // NumFilters (4) is the exclusive upper bound.
            for (int i = (int)IVView12Filters.ShipmentNumber; i < (int)IVView12Filters.NumFilters; ++i)
            {
                filterListDataModel.AddFilter(i);
            }
        }
    }
}
