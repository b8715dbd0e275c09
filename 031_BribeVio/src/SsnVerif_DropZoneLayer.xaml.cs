/*
 * Gives each drop zone box that sits directly in the grid its own view model, filled from rows
 * parsed from an embedded settings resource. The constructor matches each box to its row by
 * DropZoneName, and DropZones exposes those same boxes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace BribeVio
{
    /// <summary>
    /// Interaction logic for SsnVerif_DropZoneLayer.xaml
    /// </summary>
    public partial class SsnVerif_DropZoneLayer : UserControl
    {
        /// <summary>
        /// Builds a new list on every read and holds only direct children of mainGrid.
        /// </summary>
        public List<DropZoneBox> DropZones => mainGrid.Children.OfType<DropZoneBox>().ToList();

        public SsnVerif_DropZoneLayer()
        {
            // This must run first, because mainGrid has no children until the markup is loaded.
            InitializeComponent();
            var importFieldInfo = SettingsFileReader.ParseSettingsFile(Properties.Resources.SsnVerif_DropZoneInfo)
                .Select(l => new { DropZoneName = l[0].Trim(), DropZoneProperty = l[1].Trim(), PropertyList = l[2].Trim(), Comments = l[3].Trim() }).ToList();

            foreach (DropZoneBox dropZone in mainGrid.Children.OfType<DropZoneBox>())
            {
                var dzfi = importFieldInfo.Where(dzv => dzv.DropZoneName == dropZone.DropZoneName).Single();
                dropZone.DataContext = new DropZoneViewModel
                {
                    ShowLinkIcon = false,
                    LinkText = "",
                    Comments = dzfi.Comments,
                    DropZoneName = dropZone.DropZoneName,
                    SimplePropertyName = dzfi.DropZoneProperty,
                    Properties = dzfi.PropertyList.Split(",".ToCharArray()).ToList()
                };
            }
        }
    }
}
