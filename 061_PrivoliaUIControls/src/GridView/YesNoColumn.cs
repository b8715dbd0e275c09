namespace Privolia.UI.Controls.GridView
{
    public class YesNoColumn : BooleanColumn
    {
        /// <summary>
        /// The yes/no text replaces the checkmark as the way the cell shows its value.
        /// </summary>
        public YesNoColumn()
        {
            // By default the checkmark is hidden ... Grids that have yes/no columns
            // would be confusing if they had a checkmark in them, so the checkmark
            // is hidden here for a YesNoColumn
            DrawMark = false;

            // These are only used for non-filter, as in only used for the sheet control
            TrueString = Sage50UIControlSupport.Instance.GetString("Misc", "MISCYES");
            FalseString = Sage50UIControlSupport.Instance.GetString("Misc", "MISCNO");
        }
    }
}
