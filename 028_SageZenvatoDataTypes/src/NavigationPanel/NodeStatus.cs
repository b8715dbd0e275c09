namespace Sage.Zenvato.DataTypes.NavigationPanel
{
    /// <summary>
    /// Members take 0, 1 and 2 in the order listed.
    /// </summary>
    public enum NodeStatus
    {
        Selected,
        Enabled,
        Disabled
    }
}
