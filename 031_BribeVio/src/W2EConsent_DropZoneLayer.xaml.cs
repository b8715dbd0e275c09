/*
 * Sets up the layer's drop zone boxes from rows of the W2EConsent_DropZoneInfo resource. Each box
 * in mainGrid gets a new DropZoneViewModel built from the row whose first field matches its
 * DropZoneName.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BribeVio
{
	public partial class W2EConsent_DropZoneLayer
	{
		/// <summary>
		/// A new list is built on each read and includes only boxes that are direct children of
		/// mainGrid.
		/// </summary>
		public List<DropZoneBox> DropZones => mainGrid.Children.OfType<DropZoneBox>().ToList();

		public W2EConsent_DropZoneLayer()
		{
			InitializeComponent();

			// Every row needs at least four fields: name, property, comma-separated property list,
			// and comments. Indexing throws if a row has fewer.
			var allInfo =
				SettingsFileReader
				.ParseSettingsFile(Properties.Resources.W2EConsent_DropZoneInfo)
				.Select((List<string> l) => new { DropZoneName = l[0].Trim(), DropZoneProperty = l[1].Trim(), PropertyList = l[2].Trim(), Comments = l[3].Trim() })
				.ToList();

			foreach (var dropZone in mainGrid.Children.OfType<DropZoneBox>())
			{
				// Single throws unless exactly one row names this box.
				var dzi = allInfo.Where(dzv => dzv.DropZoneName == dropZone.DropZoneName).Single();

				dropZone.DataContext = new DropZoneViewModel()
				{
					ShowLinkIcon = false,
					LinkText = "",
					Comments = dzi.Comments,
					DropZoneName = dropZone.DropZoneName,
					SimplePropertyName = dzi.DropZoneProperty,
					Properties = dzi.PropertyList.Split(",".ToCharArray()).ToList()
				};
			}


		}
	}
}
