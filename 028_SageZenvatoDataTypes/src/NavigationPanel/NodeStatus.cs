namespace Sage.Zenvato.DataTypes.NavigationPanel
{
    /// <summary>
    /// Members take 0, 1 and 2 in the order listed.
    /// </summary>
    public enum NodeStatus
    {
        Selected,
        Enabled,
        Disabled,
        // Members the callers in 009 use; their values follow the highest above.
        StatusDisabled = 3,
        StatusEnabled = 4,
        StatusSelected = 5,
    }
}
