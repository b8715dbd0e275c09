/*
 * Gives every DropZoneBox on the layer's grid a DropZoneViewModel. Each view model is built from
 * the DropZoneInfo settings entry whose name matches the box's DropZoneName.
 */
namespace BribeVio
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows;
	using System.Windows.Controls;

	/// <summary>
	/// Interaction logic for W2_DropZoneLayer.xaml
	/// </summary>
	public partial class W2_DropZoneLayer : UserControl
	{
		#region Constructors

		public W2_DropZoneLayer()
		{
			this.InitializeComponent();

			// Each settings entry must have at least four fields (name, property, property list,
			// comments), or the indexing throws; each field is trimmed.
			var dropZoneViewModels = 
				SettingsFileReader.ParseSettingsFile(BribeVio.Properties.Resources.DropZoneInfo)
					.Select
					(
						l => new
						{
							DropZoneName = l[0].Trim(), 
							DropZoneProperty = l[1].Trim(), 
							PropertyList = l[2].Trim(), 
							Comments = l[3].Trim()
						}
					)
					.ToList();

			foreach( DropZoneBox dropZone in this.mainGrid.Children.OfType<DropZoneBox>() )
			{
				// Single throws when no entry, or more than one, matches, so every box on the grid
				// needs exactly one settings entry.
				var dropZoneViewModel = 
					dropZoneViewModels.Where(dzv => dzv.DropZoneName == dropZone.DropZoneName).Single();

				dropZone.DataContext = new DropZoneViewModel()
				{
					ShowLinkIcon = false,
					LinkText = "",
					Comments = dropZoneViewModel.Comments,
					DropZoneName = dropZone.DropZoneName,
					SimplePropertyName = dropZoneViewModel.DropZoneProperty,
					Properties = dropZoneViewModel.PropertyList.Split(",".ToCharArray()).ToList(),
				};
			}
		}

		#region Properties

		/// <summary>
		/// Builds a new list on each read, so adding to it does not change the grid.
		/// </summary>
		public List<DropZoneBox> DropZones
		{
			get
			{
				return this.mainGrid.Children.OfType<DropZoneBox>().ToList();
			}
		}

		#endregion Properties

		#endregion Constructors
	}
}
