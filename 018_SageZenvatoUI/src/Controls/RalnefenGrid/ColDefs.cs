namespace Sage.Zenvato.UI
{
    /// <summary>Whether a grid column shows; SystemVisible columns show and can't be hidden by the user.</summary>
    public enum BaseColDefVisibility { Hidden, Visible, SystemVisible }

    /// <summary>How a grid column shows its value.</summary>
    public enum BaseColDisplayFormatType { StringFormat, CheckBoxformat, CellNoteOnTipWindow }

    public enum BaseColAlignmentType { Left, Center, Right }
}

namespace Sage.Zenvato.UI.Controls.RalnefenGrid
{
    public enum GenericColSortType { None, Ascending, Descending }

    /// <summary>A column that shows the value of its field as text (or a check box).</summary>
    public class GenericColDefData : BaseGridColDefData
    {
        public GenericColDefData(int pos, string columnTitle, string dataField, int percentWidth,
            bool canResize, bool isSortable, BaseColDefVisibility visibleState, bool readOnly)
            : base(pos, columnTitle, dataField, percentWidth, canResize, isSortable, visibleState, readOnly)
        {
        }

        public GenericColSortType SortType { get; set; }
    }

    /// <summary>A column whose text is a link; a click raises the grid's HyperlinkClicked.</summary>
    public class HyperLinkColDefData : GenericColDefData
    {
        public HyperLinkColDefData(int pos, string columnTitle, string dataField, int percentWidth,
            bool canResize, bool isSortable, BaseColDefVisibility visibleState, bool readOnly)
            : base(pos, columnTitle, dataField, percentWidth, canResize, isSortable, visibleState, readOnly)
        {
        }
    }

    /// <summary>A column edited by a drop-down; the grid asks for each row's choices through AddingCombo.</summary>
    public class ComboBoxColDefData : GenericColDefData
    {
        public ComboBoxColDefData(int pos, string columnTitle, string dataField, int percentWidth,
            bool canResize, bool isSortable, BaseColDefVisibility visibleState, bool readOnly)
            : base(pos, columnTitle, dataField, percentWidth, canResize, isSortable, visibleState, readOnly)
        {
        }
    }
}
