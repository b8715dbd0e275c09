namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// Summary description for ISageTextBoxControl.
	/// </summary>
    public interface ISageTextBoxControl : ISageTextBox
    {
        /// <summary>
        /// An extended style and an automation ID override added to the text box members.
        /// </summary>
        SageTextBoxStyle ExtendedStyle { get; set; }
        string OverridesAutomationID { get; set;}
    }
}
