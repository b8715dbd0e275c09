/*
 * Defines the grid column paired with RalnefenGridSDECell: its template cell holds the control
 * type, and the column stores the extended-text and drop-button flags that each cell reads through
 * OwningColumn.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.UI.Controls.RalnefenGridView
{
  [ToolboxItem(false)]
  public class RalnefenGridSDEColumn : DataGridViewTextBoxColumn
  {
      public RalnefenGridSDEColumn() : base()
      {
        CellTemplate = new RalnefenGridSDECell();
        // The drop button is off by default, matching its DefaultValue attribute.
        PaintDropButton = false;
      }

      #region
      [Description("Gets or sets the type of SDE control used for user input."), Category("Behavior")]
      public RalnefenGridSDECell.ControlType CellControlType
      {
        get 
        { 
          return (this.CellTemplate as RalnefenGridSDECell).CellControlType;
        }
        // Writes the template, then every existing cell in the column; the loop relies on each of
        // those cells being a RalnefenGridSDECell.
        set
        {
          (this.CellTemplate as RalnefenGridSDECell).CellControlType = value;
          if (this.DataGridView != null)
          {
            foreach (DataGridViewRow dgvRow in this.DataGridView.Rows)
            {
              RalnefenGridSDECell dgvCell = (dgvRow.Cells[this.Index] as RalnefenGridSDECell);
              dgvCell.CellControlType = value;
            }
          }
        }
      }

      [DefaultValue(false), Description("should the extended text be painted when the control is not in focus"), Category("Appearance")]
    [Localizable(false)]
      public bool ShowExtendedText
      {
	      get{	return m_ShowExtendedText;}
	      set{	m_ShowExtendedText = value;}
      }	      
      private bool m_ShowExtendedText;

      [DefaultValue(false), Description("should the drop button be painted when the control is not in focus"), Category("Appearance")]
    [Localizable(false)]
      public bool PaintDropButton
      {
        get;set;
      }
		
	#endregion
      #region
      /// <summary>
      /// The clone is not yet in a grid, so setting CellControlType on it updates only its
      /// template.
      /// </summary>
      public override object Clone()
      {
        RalnefenGridSDEColumn textBoxColumn = base.Clone() as RalnefenGridSDEColumn;
	    textBoxColumn.ShowExtendedText	   = ShowExtendedText; 
	    textBoxColumn.PaintDropButton	   = PaintDropButton; 
	    textBoxColumn.CellControlType      = CellControlType;
        return textBoxColumn; 
      }
      #endregion	
  }//end class
}
