using System;
using System.Windows.Forms;

namespace Sage.Zenvato.UI.Controls.RalnefenGridView
{
    /// <summary>A grid cell that validates its own editing control when the grid validates the cell.</summary>
    public interface IZenvatoGridCellValidation
    {
        void CellValidation(ref DataGridViewCellValidatingEventArgs e);
    }

    /// <summary>A column that may change the cell type of each row as the row is added.</summary>
    public interface IGridVarColumn
    {
        bool HasOnAdjustCellTypeRowAddedHandler { get; }
        void OnAdjustCellTypeRowAdded(ref AdjustRowCellTypeEventArgs e);
    }

    /// <summary>A column or cell that is called before a cell is entered and may replace the cell.</summary>
    public interface IGridCallPreCellEnter
    {
        bool WantsOnPreCellEnter(PreCellEnterEventArgs e);
        void CallOnPreCellEnter(ref PreCellEnterEventArgs e);
    }

    /// <summary>Which borders the grid's text editing control draws itself.</summary>
    [Flags]
    public enum CustomEditCtrlBordersToDraw
    {
        None = 0,
        Left = 1,
        Right = 2,
        Top = 4,
        Bottom = 8
    }

    /// <summary>Raised by the grid print controller when a page has been printed.</summary>
    public delegate void EndPage(System.Drawing.Printing.PrintPageEventArgs e);

    /// <summary>Passes a progress message to the print status dialog.</summary>
    public delegate void UpdateStatusDialog(string msg);

    /// <summary>Raised by the status dialog thread once its dialog exists.</summary>
    public delegate void StatusDialogCreated();
}
