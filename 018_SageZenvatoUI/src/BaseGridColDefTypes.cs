namespace Sage.Zenvato.UI
{
    /// <summary>Whether a grid column shows: hidden, shown by the user's choice, or always shown by the program.</summary>
    public enum BaseColDefVisibility { Hidden, Visible, SystemVisible }

    /// <summary>How a grid column shows its values.</summary>
    public enum BaseColDisplayFormatType { StringFormat, CheckBoxformat, CellNoteOnTipWindow }

    /// <summary>How a grid column (or its header) aligns its text.</summary>
    public enum BaseColAlignmentType { Left, Center, Right }
}
