namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// Summary description for ISageDataGridView.
	/// </summary>
    public interface ISageDataGridView
    {
        /// <summary>
        /// Uses the grid name to update automation IDs in its personal way for
        /// each child cell/column.
        /// </summary>
        bool UseGridNameForAutomationID 
        {
            // When true, automation IDs come from GetAutomationID with the grid's name.
            get; 
            set;
        }

        /// <summary>
        /// Injects a control ID "overrrides automation ID" value with the
        /// grid's name replacing this string's first passed number of characters.
        /// </summary>
        /// <param name="controlId">A control ID unqualified with its grid's name</param>
        /// <returns>tha automation ID this grid cell wants</returns>
        string GetAutomationID(string controlId);
    }
}
