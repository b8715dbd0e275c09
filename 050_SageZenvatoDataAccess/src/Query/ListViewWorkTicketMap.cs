/*
 * Maps work ticket list view columns to SQL expressions over the Worktkt table (alias WT). The
 * constructor registers FROM fragments by level: the base table always, the assembly item join at
 * Level1, and the employee join at Level2. BuildSchemaMap tags each column with the level whose
 * fragment its alias needs. Actual hours and completed component counts come from
 * BuildComponentFieldSumSQL, which adds up per-component fields. Several Level3 columns return
 * fixed placeholder values instead of data.
 */
using System.Text;
using Sage.Zenvato.Common;


namespace Sage.Zenvato.DataAccess.Query
{
  /// <summary>
  /// Holds result column names used as keys in the schema map. AssemblyRecordNumber is different:
  /// it holds a table-qualified field, WT.ItemRecordNumber, rather than a result column name.
  /// </summary>
  public static class WorkTicketListViewColumns
  {
    public static readonly string WorkTicketNumber = "Number";
    public static readonly string NeededDate = "DateNeededBy";
    public static readonly string Closed = "Closed";
    public static readonly string Status = "Status";
    public static readonly string QuantityToBuild = "QtyToBuild";
    public static readonly string PercentComplete = "PercentComplete";
    public static readonly string StartDate = "DateStarted";
    public static readonly string TransactionDate = "TransactionDate";
    public static readonly string CompleteDate = "DateComplete";
    public static readonly string EmployeeID = "EmpID";
    public static readonly string EmployeeName = "EmpName";
    public static readonly string EmployeeEmail = "EmpEmail";
    public static readonly string EmployeePhone = "EmpTelephone";
    public static readonly string EstimatedHours = "TotalEstHours";
    public static readonly string ActualHours = "TotalActualHours";
    public static readonly string Note = "Note";
    public static readonly string AssemblyRevNo = "AssemblyRevNo";
    public static readonly string ComponentCount = "NoOfComponents";
    public static readonly string RecordNumber = "RecordNumber";
    public static readonly string GUID = "GUID";
    public static readonly string AssemblyRecordNumber = "WT.ItemRecordNumber";
    public static readonly string ComponentsCompleted = "ComponentsCompleted";
    public static readonly string FormattedOverEstimatedHours = "FormattedOverEstHours";
    public static readonly string FormattedEstimatedHours = "FormattedTotalEstHours";
    public static readonly string FormattedActualHours = "FormattedTotalActualHours";
    public static readonly string AssemblyID = "AssemblyID";
    public static readonly string AssemblyDescription = "AssemblyDescription";
  }


  public class ListViewWorkTicketMap : ListViewBaseMapper
  {

    #region Constants
    #region Sql Clause

    #region FROM
    /// <summary>
    /// Registered under ColumnGroups.Favorite, so the base table is present at every level. The
    /// joins below both refer to its alias WT.
    /// </summary>
    private static readonly string FROM_BASE = @"Worktkt as WT ";

    private static readonly string EMPLOYEE_JOIN = "LEFT JOIN Employee Emp ON Emp.EmpRecordNumber = WT.EmpRecordNumber ";

    private static readonly string ITEM_JOIN = "LEFT JOIN LineItem ITM ON WT.ItemRecordNumber = ITM.ItemRecordNumber ";
    #endregion FROM

    #endregion Sql Clause

    #endregion Constants

    #region Constructors

    public ListViewWorkTicketMap()
    {
      this.ViewName = "WorkTickets";

      // Each fragment is tied to the lowest level that needs it. ITM columns are tagged Level1 and
      // EMP columns Level2 to match, and retagging a column without moving its join would drop the
      // alias it uses.
      this.AddFromFieldMap(ColumnGroups.Favorite, FROM_BASE);
      this.AddFromFieldMap(SqlComplexityLevel.Level1, ITEM_JOIN);
      this.AddFromFieldMap(SqlComplexityLevel.Level2, EMPLOYEE_JOIN);
    }

    #endregion Constructors

    /// <summary>
    /// Returns one SQL expression that sums a field across component slots 1 to 300 and counts only
    /// slots within NoOfComponents. For suffix Hrs it yields
    /// IF(NoOfComponents&gt;=1,C1Hrs,0)+...+IF(NoOfComponents&gt;=300,C300Hrs,0), so a ticket with
    /// NoOfComponents 2 gets C1Hrs+C2Hrs. A count of 0 gives 0.
    /// </summary>
    protected string BuildComponentFieldSumSQL(string fieldSuffix)
    {
      System.Text.StringBuilder sqlComponentFieldSum = new System.Text.StringBuilder();

      for (int i = 1; i <= 300; i++)
      {
        sqlComponentFieldSum.AppendFormat(
            "IF(NoOfComponents>={0},C{0}{1},0)",
            i.ToString(),
            fieldSuffix);
        // Adds a plus sign only between terms, so the expression never ends with a dangling
        // operator.
        if (i < 300)
        {
          sqlComponentFieldSum.Append("+");
        }
      }
      return sqlComponentFieldSum.ToString();

    }
    #region ASchemaMap Abstract Implementations

    /// <summary>
    /// Level3 has no FROM fragment registered in this class, so its columns read Worktkt fields
    /// only.
    /// </summary>
    protected override void BuildSchemaMap()
    {
      this.AddSchemaMap(
          "WT.Number",
          WorkTicketListViewColumns.WorkTicketNumber,
          SqlComplexityLevel.Default);
      this.AddSchemaMap(
          "WT.DateNeededBy",
          WorkTicketListViewColumns.NeededDate,
          SqlComplexityLevel.Default);
      this.AddSchemaMap(
          "WT.Closed",
          WorkTicketListViewColumns.Closed,
          SqlComplexityLevel.Default);

      this.AddSchemaMap(
          "WT.QtyToBuild",
          WorkTicketListViewColumns.QuantityToBuild,
          SqlComplexityLevel.Default);
      this.AddSchemaMap(
          "WT.DateStarted",
          WorkTicketListViewColumns.StartDate,
          SqlComplexityLevel.Default);
      this.AddSchemaMap(
          "WT.Date",
          WorkTicketListViewColumns.TransactionDate,
          SqlComplexityLevel.Default);
      this.AddSchemaMap(
          "WT.DateComplete",
          WorkTicketListViewColumns.CompleteDate,
          SqlComplexityLevel.Default);
      this.AddSchemaMap(
          "WT.TotalEstHours",
          WorkTicketListViewColumns.EstimatedHours,
          SqlComplexityLevel.Default);
      this.AddSchemaMap(
          "WT.Note",
          WorkTicketListViewColumns.Note,
          SqlComplexityLevel.Default);
      this.AddSchemaMap(
          "WT.AssemblyRevNo",
          WorkTicketListViewColumns.AssemblyRevNo,
          SqlComplexityLevel.Default);
      this.AddSchemaMap(
          "WT.NoOfComponents",
          WorkTicketListViewColumns.ComponentCount,
          SqlComplexityLevel.Default);

      this.AddSchemaMap(
          "WT.RecordNumber",
          WorkTicketListViewColumns.RecordNumber,
          ColumnGroups.Favorite);
      this.AddSchemaMap(
          "WT.GUID",
          WorkTicketListViewColumns.GUID,
          ColumnGroups.Favorite);
      this.AddSchemaMap(
          "ITM.ItemID",
          WorkTicketListViewColumns.AssemblyID,
          SqlComplexityLevel.Level1);
      this.AddSchemaMap(
          "ITM.ItemDescription",
          WorkTicketListViewColumns.AssemblyDescription,
          SqlComplexityLevel.Level1);
      this.AddSchemaMap(
          "EMP.EmployeeID",
          WorkTicketListViewColumns.EmployeeID,
          SqlComplexityLevel.Level2);
      this.AddSchemaMap(
          "EMP.EmployeeName",
          WorkTicketListViewColumns.EmployeeName,
          SqlComplexityLevel.Level2);
      this.AddSchemaMap(
          "EMP.Email",
          WorkTicketListViewColumns.EmployeeEmail,
          SqlComplexityLevel.Level2);
      this.AddSchemaMap(
          "EMP.PhoneNumber",
          WorkTicketListViewColumns.EmployeePhone,
          SqlComplexityLevel.Level2);

      // Complex SUM columns.  
      this.AddSchemaMap(
        BuildComponentFieldSumSQL("Hrs"),
        WorkTicketListViewColumns.ActualHours,
        SqlComplexityLevel.Level3);
      // With the Fin suffix the same slot-by-slot sum is applied to the C1Fin through C300Fin
      // fields.
      this.AddSchemaMap(
        BuildComponentFieldSumSQL("Fin"),
        WorkTicketListViewColumns.ComponentsCompleted,
        SqlComplexityLevel.Level3);
      // Simplify this column so the UI won't break...leave the logic
      // in the UI as is.
      this.AddSchemaMap(
          "CAST(0.00 as DECIMAL(23,9))",
           WorkTicketListViewColumns.PercentComplete,
          SqlComplexityLevel.Level3);
      // The formatted hour columns and Status return an empty string literal, so the query always
      // yields these columns, each holding an empty value.
      this.AddSchemaMap(
          "''",
          WorkTicketListViewColumns.FormattedOverEstimatedHours,
          SqlComplexityLevel.Level3);
      this.AddSchemaMap(
         "''",
         WorkTicketListViewColumns.FormattedEstimatedHours,
         SqlComplexityLevel.Level3);

      this.AddSchemaMap(
                    "''",
                    WorkTicketListViewColumns.FormattedActualHours,
                    SqlComplexityLevel.Level3);
      this.AddSchemaMap(
        "''",
        WorkTicketListViewColumns.Status,
        SqlComplexityLevel.Level3);
    }
    #endregion ASchemaMap Abstract Implementations
  }
}
