using System;

namespace Sage.Zenvato.UI.ListView.FilterControl
{
    /// <summary>
    /// What a list's filter asks for, as the filter controls set it: the item (by its record number) that the
    /// title bar's item field chose (0: all items, -1: none or an unknown one).
    /// </summary>
    public class ListViewFilterCriteria
    {
        public int ItemRecordNumber { get; set; }
    }

    /// <summary>The filter a filter control has changed to.</summary>
    public class ListViewFilterChangedArgs : EventArgs
    {
        public ListViewFilterCriteria Filter { get; set; }
    }

    /// <summary>A filter control's filter has changed.</summary>
    public delegate void FilterChangedHandler(object sender, ListViewFilterChangedArgs e);
}
