/*
 * Defines the result column names for the change-order list view and the map that turns a
 * list-view request into SQL over the ChangeOrder table joined to Jobs. The map's FROM text is
 * fixed and it adds no standard filters. BuildSchemaMap pairs each SQL expression with a name from
 * ChangeOrdersListViewColumns, and four flag columns are turned into Yes/No text inside the SQL
 * instead of being returned as stored numbers.
 */
using System;
using Sage.Zenvato.Common;
using Sage.Zenvato.Common.Query;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// ChangeOrders hard coded column names
    /// </summary>
    public static class ChangeOrdersListViewColumns
    {
        /// <summary>
        /// Aliases for the result columns; BuildSchemaMap maps each one, some from a differently
        /// named source column, e.g. TotalChangeExpenses comes from CO.ChangeToEstExpenses.
        /// </summary>
        public static readonly string GUID = "GUID";
        public static readonly string JobID = "JobID";
        public static readonly string ChangeOrderID = "ChangeOrderID";
        public static readonly string ChangeDescription = "ChangeDescription";
        public static readonly string RequestDate = "RequestDate";
        public static readonly string TotalChangeExpenses = "TotalChangeExpenses";
        public static readonly string TotalChangeRevenues = "TotalChangeRevenues";
        public static readonly string Approved = "Approved";
        public static readonly string ApprovalDate = "ApprovalDate";
        public static readonly string JobDescription = "JobDescription";
        public static readonly string ChangeInSchedule = "ChangeInSchedule";
        public static readonly string ProjectedEndDate = "ProjectedEndDate";
        public static readonly string ChangeNote = "ChangeNote";
        public static readonly string ApprovedBy = "ApprovedBy";
        public static readonly string AppliedToTrx = "AppliedToTrx";
        public static readonly string AppliedToJob = "AppliedToJob";
        public static readonly string JobRecordNumber = "JobRecordNumber";
       

        /// <summary>
        /// Qualified with the CO alias from FROM_FIELD_0; it names the same column that
        /// BuildSchemaMap exposes as RequestDate.
        /// </summary>
        public static readonly string ChangeOrderDateFilterFieldName = "CO.RequestDate";
    }

    /// <summary>
    /// Class ListViewChangeOrdersMap
    /// </summary>
    public class ListViewChangeOrdersMap : ListViewBaseMapper
    {
        #region Constants

        /// <summary>
        /// Constant FROM_FIELD_0
        /// </summary>
        private const string FROM_FIELD_0 = @"
                ChangeOrder CO
			    			INNER JOIN Jobs JOB ON CO.JobRecordNumber = JOB.JobRecordNumber";
                #endregion
        #region Public Members
        /// <summary>
        /// Initializes a new instance of the <see cref="T:ListViewChangeOrdersMap"/> class.
        /// </summary>
        public ListViewChangeOrdersMap()
            : base()
        {
            ViewName = "ChangeOrders";
        }

        /// <summary>
        /// Empty override: it neither adds filters nor calls base.AddStandardFilters, so none of
        /// the base class's standard filters reach this view.
        /// </summary>
        public override void AddStandardFilters(ListViewQueryFilterContainer filter)
        {
        }

        public override string FromField
        {
            get 
            {
                // The same text on every call. The INNER JOIN drops any change order whose
                // JobRecordNumber has no row in Jobs.
                return FROM_FIELD_0;
            }
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Builds the schema map.
        /// </summary>
        protected override void BuildSchemaMap()
        {
            //Convert the Boolean  to To Yes or No
            string approvedToYesORNo = string.Format(@"CASE
                                    WHEN {0} = 0 THEN '{1}'
                                    ELSE '{2}'
                                END", "CO.Approved", "No", "Yes");

            // Same CASE pattern as the Approved expression above: a stored 0 becomes No and any
            // other value, such as 1, becomes Yes.
            string changeInScheduleToYesORNo = string.Format(@"CASE
                                    WHEN {0} = 0 THEN '{1}'
                                    ELSE '{2}'
                                END", "CO.ChangeInSchedule", "No", "Yes");

            string appliedToTrxToYesOrNo = string.Format(@"CASE
                                    WHEN {0} = 0 THEN '{1}'
                                    ELSE '{2}'
                                END", "CO.AppliedToTrx", "No", "Yes");

            string appliedToJobToYesOrNo = string.Format(@"CASE
                                    WHEN {0} = 0 THEN '{1}'
                                    ELSE '{2}'
                                END", "CO.AppliedToJob", "No", "Yes");
            // The third argument is -1 for GUID and JobRecordNumber and 0 for every other column
            // here.
            AddSchemaMap("CO.GUID", ChangeOrdersListViewColumns.GUID, -1);
            AddSchemaMap("JOB.JobID", ChangeOrdersListViewColumns.JobID, 0);
            AddSchemaMap("CO.ChangeOrderID", ChangeOrdersListViewColumns.ChangeOrderID, 0);
            AddSchemaMap("CO.RequestDate", ChangeOrdersListViewColumns.RequestDate, 0);
            AddSchemaMap("CO.ChangeDescription", ChangeOrdersListViewColumns.ChangeDescription, 0);
            AddSchemaMap("CO.ChangeToEstExpenses", ChangeOrdersListViewColumns.TotalChangeExpenses, 0);
            AddSchemaMap("CO.ChangeToEstRevenues", ChangeOrdersListViewColumns.TotalChangeRevenues, 0);
            // Approved, ChangeInSchedule, AppliedToTrx and AppliedToJob return the text produced
            // by their CASE expressions rather than the stored flag.
            AddSchemaMap(approvedToYesORNo, ChangeOrdersListViewColumns.Approved, 0);
            AddSchemaMap("CO.ApprovalDate", ChangeOrdersListViewColumns.ApprovalDate, 0);
            AddSchemaMap("JOB.JobDescription", ChangeOrdersListViewColumns.JobDescription, 0);
            AddSchemaMap(changeInScheduleToYesORNo, ChangeOrdersListViewColumns.ChangeInSchedule, 0);
            AddSchemaMap("CO.ProjectedEndDate", ChangeOrdersListViewColumns.ProjectedEndDate, 0);
            AddSchemaMap("CO.ChangeNote", ChangeOrdersListViewColumns.ChangeNote, 0);
            AddSchemaMap("CO.ApprovedBy", ChangeOrdersListViewColumns.ApprovedBy, 0);
            AddSchemaMap(appliedToTrxToYesOrNo, ChangeOrdersListViewColumns.AppliedToTrx, 0);
            AddSchemaMap(appliedToJobToYesOrNo, ChangeOrdersListViewColumns.AppliedToJob, 0);
            
            // Read from JOB rather than CO; the join condition makes the two values equal.
            AddSchemaMap("JOB.JobRecordNumber", ChangeOrdersListViewColumns.JobRecordNumber, -1);
           
        }
        #endregion
    }
}
