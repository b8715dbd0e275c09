using System.ComponentModel;
using System.Windows.Forms;

namespace Privolia.UI.Controls.GridView
{
  /// <summary>
  /// Link column that takes part in the grid's column interface. It has no drill info and never
  /// allows tabbing onto read-only cells.
  /// </summary>
  public class SimplyLinkColumn : LinkColumn, ISimplyGridColumn
  {
    #region Contructors
    public SimplyLinkColumn()
    {
      
    }
    #endregion Contructors

    #region Properties
    public DataGridViewColumn DataGridViewColumn
    {
        // The column is its own DataGridViewColumn for callers that use the interface.
        get { return this; }
    }

    private int m_columnID = 0;
    public int ColumnID
    {
        get { return m_columnID; }
        set { m_columnID = value; }
    }

    private bool m_required = false;
    public bool Required
    {
        get { return m_required; }
        set { m_required = value;}
    }

    /// <summary>
    /// Grey out if read only.  
    /// </summary>
    private bool m_greyoutReadOnly = false;
    public bool GreyoutReadOnly
    {
        get { return m_greyoutReadOnly; }
        set { m_greyoutReadOnly = value; }
    }

    private bool m_originalReadOnly = false;
    public bool OriginalReadOnly
    {
        get { return m_originalReadOnly; }
        set { m_originalReadOnly = value; }
    }

    /// <summary>
    /// Drill-down is not supported here: the getter always returns null and the setter ignores the
    /// value.
    /// </summary>
    public ColumnDrillInfo ColumnDrillInfo
    {
        get { return null; }
        set { }
    }

    /// <summary>
    /// Sets the alignment of the cells in all rows.
    /// </summary>
    public HorizontalAlignment DataAlignment
    {
        // Applies to the cell template, so only cells created after the change pick up the
        // alignment.
        set { this.CellTemplate.Style.Alignment = Sage50UIControlSupport.ConvertAlignment(value, false); }
    }

    /// <summary>
    /// Sets the alignment in the column header.
    /// </summary>
    public HorizontalAlignment HeaderAlignment
    {
        set { this.HeaderCell.Style.Alignment = Sage50UIControlSupport.ConvertAlignment(value, false); }
    }

    private string m_headerTextFile;
    /// <summary>
    /// Provide the string lib file name when we need to read the header text from the string lib
    /// </summary>
    public string HeaderTextStringFile
    {
        set
        {
            m_headerTextFile = value;
            // The header text changes only when both the file and the ID are non-empty, so the
            // order in which they are set does not matter.
            UpdateHeaderText();
        }
        get { return m_headerTextFile; }
    }

    private string m_headerTextID;
    /// <summary>
    /// Provide the string lib ID when we need to read the header text from the string lib
    /// </summary>
    public string HeaderTextStringID
    {
        set
        {
            m_headerTextID = value;
            UpdateHeaderText();
        }
        get { return m_headerTextID; }
    }
    #endregion Properties

    #region Action Controls
    public GridEventHandler CellClicked;
    #endregion Action Controls

    #region Virtual Functions

    public bool CanTabWhenReadOnly(int rowIndex)
    {
        if (rowIndex >= 0 && rowIndex < this.DataGridView.Rows.Count)
            return this.CanTabWhenReadOnly(this.DataGridView.Rows[rowIndex].DataBoundItem);
        return false;
    }

    public bool CanTabWhenReadOnly(object rowData)
    {
        // Read-only link cells are never tab stops.
        return false;
    }

    /// <summary>
    /// Check if the specific row or the column is read only.
    /// </summary>
    /// <param name="rowIndex"></param>
    /// <returns></returns>
    public bool IsReadOnly(int rowIndex)
    {
        // Any lookup failure, such as a row index out of range or no grid, is reported as not
        // read-only.
        try
        {
            return this.IsReadOnly(this.DataGridView.Rows[rowIndex].DataBoundItem);
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Check if the specific row or the column is read only.
    /// </summary>
    /// <param name="rowData"></param>
    /// <returns></returns>
    public bool IsReadOnly(object rowData)
    {
      // Read-only at grid level, then column level, then row level, through IDataGridRow.ReadOnly.
      if (this.DataGridView.ReadOnly) return true;
      else if (ReadOnly) return true;
      else if (rowData is IDataGridRow && (rowData as IDataGridRow).ReadOnly) return true;
      return false;
    }
    #endregion Virtual Functions

    #region Non-Virtual Functions

    private void UpdateHeaderText()
    {
        if (m_headerTextID != null && m_headerTextID != "" && m_headerTextFile != null && m_headerTextFile != "")
            this.HeaderText = Sage50UIControlSupport.Instance.GetString(m_headerTextFile, m_headerTextID);
    }
    #endregion Non-Virtual Functions
  }
}
