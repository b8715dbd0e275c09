/*
 * Event argument types: one carries the clicked drop zone box, the other a dropped import column
 * and whether its link was accepted.
 */
using Bratalin.NuForms.DelimitedImporter;
using System;

namespace BribeVio
{
	public class DropZoneClickedEventArgs : EventArgs
	{
		public DropZoneBox DropZone { get; set; }
	}

	public class ColumnDroppedEventArgs : EventArgs
	{
		public ImportColumn DroppedColumn { get; set; }
		public bool IsLinkAccepted { get; set; }
	}
}
