/*
 * Maps each time ticket list view column to a SQL expression over the Ticket table (alias T),
 * tagged with a column group or a complexity level. The base mapper's HighestSqlComplexityLevel
 * decides how much of the FROM clause FromField emits. Requesting any Level1 column adds all the
 * lookup joins at once. AddStandardFilters limits every query to tickets whose TicketType is 0.
 */
using Sage.Zenvato.Common;
using System.Text;

namespace Sage.Zenvato.DataAccess.Query
{
  public class ListViewTimeTicketForJobMap : ListViewBaseMapper
  {

    #region Constants

    #region Sql Clause

    #region FROM
    /// <summary>
    /// Base table alias T. Every literal column expression in BuildSchemaMap is qualified either by
    /// T or by an alias from FROM_LEVEL1.
    /// </summary>
    private const string FROM_DEFAULT = "Ticket AS T";

    /// <summary>
    /// These lookup joins are added together at Level1. Because the LineItem join is INNER, a
    /// ticket with no matching LineItem row drops out whenever a Level1 column is requested. The
    /// selector conditions let Customers match only when CustJobAdmSel is 1 and Jobs only when it
    /// is 2, and Employee only when EmpVendSel is 0 and Vendors only when it is 1. JrnlHdr is not
    /// matched when AlreadyUsedInSales is 0. General_PR is joined on AcctgModule = 3 alone, with no
    /// link to T.
    /// </summary>
    private const string FROM_LEVEL1 =
           @"
                                             INNER JOIN LineItem AS L
                                             ON L.ItemRecordNumber = T.ActLineItemIdent
                                             LEFT OUTER JOIN JrnlHdr AS Jrnl
                                             ON T.AlreadyUsedInSales = Jrnl.PostOrder AND T.AlreadyUsedInSales <> 0
                                             LEFT JOIN Customers AS C
                                             ON T.CustomerRecordNumber = C.CustomerRecordNumber AND T.CustJobAdmSel = 1
                                             LEFT JOIN Employee AS EE
                                             ON T.EmpVendRecordNumber = EE.EmpRecordNumber AND T.EmpVendSel = 0
                                             LEFT JOIN Vendors AS VV
                                             ON T.EmpVendRecordNumber = VV.VendorRecordNumber AND T.EmpVendSel = 1
                                             LEFT JOIN Jobs AS JO
                                             ON T.ProjectRecordNumber = JO.JobRecordNumber AND T.CustJobAdmSel = 2
                                             LEFT JOIN Phase AS PH
                                             ON T.PhaseRecordNumber = PH.PhaseRecordNumber
                                             LEFT JOIN CostCode AS CC
                                             ON T.CostRecordNumber = CC.CostRecordNumber
                                             LEFT OUTER JOIN General_PR AS Gpr 
                                             ON Gpr.AcctgModule = 3 ";
    #endregion FROM

    #endregion Sql Clause

    #endregion Constants

    #region Constructors


    public ListViewTimeTicketForJobMap()
    {
      this.ViewName = "Ticket";
    }

    #endregion Constructors

    #region Overrides

    /// <summary>
    /// Builds the FROM clause from the highest level the current query needs. Below Level1 it is
    /// just the base table, at Level1 or above the base table is followed by every join, and a
    /// level below Default yields an empty string.
    /// </summary>
    public override string FromField
    {
      get
      {
        System.Text.StringBuilder sbFrom = new System.Text.StringBuilder();
        // default table is required for all queries
        if (this.HighestSqlComplexityLevel >= SqlComplexityLevel.Default)
        {
          sbFrom.Append(FROM_DEFAULT);
        }

        // FROM_LEVEL1 begins with a line break, so appending it straight after the table alias
        // keeps the SQL tokens apart.
        if (this.HighestSqlComplexityLevel >= SqlComplexityLevel.Level1)
        {
          sbFrom.Append(FROM_LEVEL1);
        }

        return sbFrom.ToString();
      }
    }

    #endregion Overrides

    /// <summary>
    /// The literal expressions tagged Level1 (L.ItemID, L.ItemDescription, Jrnl.Reference) read
    /// joined aliases. Any column that uses a joined alias must be tagged Level1, or FromField will
    /// leave that alias out of the query.
    /// </summary>
    protected override void BuildSchemaMap()
    {
      this.AddSchemaMap("T.GUID",
        TimeTicketForJobListViewColumns.GUID, ColumnGroups.Favorite);

      this.AddSchemaMap("T.TicketNumber",
        TimeTicketForJobListViewColumns.TicketNo, ColumnGroups.Default);

      this.AddSchemaMap("T.TicketDate",
          TimeTicketForJobListViewColumns.TransactionDate, ColumnGroups.Default);

      this.AddSchemaMap(TimeTicketForJobListViewColumns.BillingStatusSQL,
          TimeTicketForJobListViewColumns.BillingStatus, ColumnGroups.Default);

      this.AddSchemaMap("T.BillAmount",
          TimeTicketForJobListViewColumns.BillingAmount, ColumnGroups.Default);

      this.AddSchemaMap("T.InternalMemo",
          TimeTicketForJobListViewColumns.TicketDescForInvoice, ColumnGroups.Default);

      this.AddSchemaMap(TimeTicketForJobListViewColumns.IsCustomerSQL, TimeTicketForJobListViewColumns.IsCustomer, ColumnGroups.Default);

      this.AddSchemaMap(TimeTicketForJobListViewColumns.IsEmployeeSQL, TimeTicketForJobListViewColumns.IsEmployee, ColumnGroups.Default);

      // Converts hours plus minutes into decimal hours. For example, 1 hour 30 minutes gives
      // (1*60+30)/60.0 = 1.5, and the 60.0 literal keeps the division fractional.
      this.AddSchemaMap("((T.Duration_Hours * 60) + T.Duration_Minutes) / 60.0",
        TimeTicketForJobListViewColumns.Duration, ColumnGroups.Default);

      this.AddSchemaMap(TimeTicketForJobListViewColumns.EmployeeVendorIDSQL,
        TimeTicketForJobListViewColumns.EmployeeVendorID, SqlComplexityLevel.Level1);

      this.AddSchemaMap("L.ItemID",
                TimeTicketForJobListViewColumns.ActivityItemID, SqlComplexityLevel.Level1);

      this.AddSchemaMap(TimeTicketForJobListViewColumns.CustomerJobIDSQL,
                TimeTicketForJobListViewColumns.CustomerJobID, SqlComplexityLevel.Level1);

      this.AddSchemaMap(TimeTicketForJobListViewColumns.AppliedToInvoiceSQL,
                TimeTicketForJobListViewColumns.AppliedToInvoice, ColumnGroups.Default);

      this.AddSchemaMap("Jrnl.Reference",
                TimeTicketForJobListViewColumns.InvoiceNo, SqlComplexityLevel.Level1);

      this.AddSchemaMap(TimeTicketForJobListViewColumns.WhoseTimeIsToBeBilledSQL,
                TimeTicketForJobListViewColumns.WhoseTimeIsToBeBilled, ColumnGroups.Default);

      this.AddSchemaMap(TimeTicketForJobListViewColumns.EmployeeVendorNameSQL,
                TimeTicketForJobListViewColumns.EmployeeVendorName, SqlComplexityLevel.Level1);

      this.AddSchemaMap(TimeTicketForJobListViewColumns.ToBeAppliedSQL,
                TimeTicketForJobListViewColumns.ToBeApplied, ColumnGroups.Default);

      this.AddSchemaMap(TimeTicketForJobListViewColumns.CustomerJobNameSQL,
                TimeTicketForJobListViewColumns.CustomerJobName, SqlComplexityLevel.Level1);

      this.AddSchemaMap("L.ItemDescription",
                TimeTicketForJobListViewColumns.ActivityName, SqlComplexityLevel.Level1);

      this.AddSchemaMap(TimeTicketForJobListViewColumns.StartTimeSQL,
                TimeTicketForJobListViewColumns.StartTime, ColumnGroups.Default);

      this.AddSchemaMap(TimeTicketForJobListViewColumns.EndTimeSQL,
                TimeTicketForJobListViewColumns.EndTime, ColumnGroups.Default);

      this.AddSchemaMap(TimeTicketForJobListViewColumns.BreakSQL,
                TimeTicketForJobListViewColumns.Break, ColumnGroups.Default);

      this.AddSchemaMap(TimeTicketForJobListViewColumns.BillingTypeSQL,
                TimeTicketForJobListViewColumns.BillingType, ColumnGroups.Default);

      this.AddSchemaMap("T.BillRateUnitPrice",
                TimeTicketForJobListViewColumns.BillingRate, ColumnGroups.Default);

      this.AddSchemaMap(TimeTicketForJobListViewColumns.PayLevelSQL,
                TimeTicketForJobListViewColumns.PayLevel, SqlComplexityLevel.Level1);

      this.AddSchemaMap(TimeTicketForJobListViewColumns.AppliedToPayrollSQL,
                TimeTicketForJobListViewColumns.AppliedToPayroll, ColumnGroups.Default);
    }

    public override void AddStandardFilters(ListViewQueryFilterContainer filter)
    {
      // The second argument carries the operator together with the value.
      filter.Add(new ListViewQueryFilterSettings("T.TicketType", " = 0"));
    }
  }
}
