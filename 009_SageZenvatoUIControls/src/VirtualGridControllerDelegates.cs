namespace Sage.Zenvato.UI.Controls
{
    /// <summary>How a find request matches the typed text against the searched columns.</summary>
    public enum VirtualGridControllerSearchType
    {
        BeginsWith,
        Contains
    }

    /// <summary>Asks the subscriber for the value of a cell of the virtual grid.</summary>
    public delegate void ValueNeededEventHander(object sender, VirtualGridControllerValueEventArgs e);

    /// <summary>Lets the subscriber find a row for the typed text.</summary>
    public delegate void VirtualGridControllerSearchEventHandler(object sender, VirtualGridControllerSearchEventArgs e);

    /// <summary>Lets the subscriber sort the rows itself.</summary>
    public delegate void VirtualGridControllerSortEventHandler(object sender, VirtualGridControllerSortEventArgs e);
}
