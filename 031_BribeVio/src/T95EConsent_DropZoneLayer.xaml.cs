/*
 * Reads the embedded drop zone rows and attaches a view model to each drop zone box in the grid,
 * pairing them by DropZoneName. The link icon starts hidden and the link text starts empty for
 * every box.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace BribeVio
{
    /// <summary>
    /// Interaction logic for T95EConsent_DropZoneLayer.xaml
    /// </summary>
    public partial class T95EConsent_DropZoneLayer : UserControl
    {
        public List<DropZoneBox> DropZones => mainGrid.Children.OfType<DropZoneBox>().ToList();

        public T95EConsent_DropZoneLayer()
        {
            InitializeComponent();
            // Every parsed row must have at least four fields. They are trimmed and read as the
            // name, the property, a comma-separated list and the comments.
            var importFieldInfo = SettingsFileReader.ParseSettingsFile(Properties.Resources.T95EConsent_DropZoneInfo)
                .Select(l => new { DropZoneName = l[0].Trim(), DropZoneProperty = l[1].Trim(), PropertyList = l[2].Trim(), Comments = l[3].Trim() }).ToList();

            foreach (DropZoneBox dropZone in mainGrid.Children.OfType<DropZoneBox>())
            {
                // Single throws unless exactly one row matches, so each box needs exactly one row
                // with its name.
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
