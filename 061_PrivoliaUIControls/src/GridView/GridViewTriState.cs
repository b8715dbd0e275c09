namespace Privolia.UI.Controls.GridView
{
    /// <summary>
    /// This enables the ability to set a parameter to True / False / Not Set
    /// </summary>
    public enum GridViewTriState
    {
        /// <summary>
        /// NotSet is 0, so a default value means "not set" rather than false.
        /// </summary>
        NotSet,
        True,
        False
    }
}
