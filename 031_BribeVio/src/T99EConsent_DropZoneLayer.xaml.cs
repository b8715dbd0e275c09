/*
 * Binds each drop zone box in the grid to a view model made from the matching row of an embedded
 * settings resource, matched by DropZoneName. The rows are parsed once, and each box is then
 * looked up by name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace BribeVio
{
    /// <summary>
    /// Interaction logic for T99EConsent_DropZoneLayer.xaml
    /// </summary>
    public partial class T99EConsent_DropZoneLayer : UserControl
    {
        public List<DropZoneBox> DropZones => mainGrid.Children.OfType<DropZoneBox>().ToList();

        public T99EConsent_DropZoneLayer()
        {
            InitializeComponent();
            // ToList keeps the parsed rows in memory, so the lookups in the loop do not parse the
            // resource again.
            var importFieldInfo = SettingsFileReader.ParseSettingsFile(Properties.Resources.T99EConsent_DropZoneInfo)
                .Select(l => new { DropZoneName = l[0].Trim(), DropZoneProperty = l[1].Trim(), PropertyList = l[2].Trim(), Comments = l[3].Trim() }).ToList();

            foreach (DropZoneBox dropZone in mainGrid.Children.OfType<DropZoneBox>())
            {
                // Each box needs exactly one row with its name, because Single throws when none or
                // several rows match.
                var dzfi = importFieldInfo.Where(dzv => dzv.DropZoneName == dropZone.DropZoneName).Single();
                // The comments, the property name and the property list all come from the matched
                // row. The link fields start cleared.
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
