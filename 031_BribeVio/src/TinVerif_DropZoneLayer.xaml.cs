/*
 * Builds the view models for the drop-zone boxes in mainGrid. Rows of an embedded settings table
 * are parsed into four trimmed fields and matched to boxes by name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace BribeVio
{
    /// <summary>
    /// Interaction logic for TinVerif_DropZoneLayer.xaml
    /// </summary>
    public partial class TinVerif_DropZoneLayer : UserControl
    {
        /// <summary>
        /// A new list is made on every read, in child order, and it excludes boxes nested inside
        /// other panels.
        /// </summary>
        public List<DropZoneBox> DropZones => mainGrid.Children.OfType<DropZoneBox>().ToList();

        public TinVerif_DropZoneLayer()
        {
            InitializeComponent();

            var settings = SettingsFileReader.ParseSettingsFile(Properties.Resources.TinVerif_DropZoneInfo)
                .Select(l => new { DropZoneName = l[0].Trim(), DropZoneProperty = l[1].Trim(), PropertyList = l[2].Trim(), Comments = l[3].Trim() })
                .ToList();

            // Rows whose names match no box in mainGrid are read and then unused.
            foreach (var dropZone in mainGrid.Children.OfType<DropZoneBox>())
            {
                // Single needs exactly one matching row and throws otherwise. Only the table side
                // of the comparison is trimmed.
                var setting = settings.Where(dzv => dzv.DropZoneName == dropZone.DropZoneName).Single();
                // The split keeps blank and space-led entries, so "A,,B" gives three items.
                dropZone.DataContext = new DropZoneViewModel()
                {
                    ShowLinkIcon = false,
                    LinkText = "",
                    Comments = setting.Comments,
                    DropZoneName = dropZone.DropZoneName,
                    SimplePropertyName = setting.DropZoneProperty,
                    Properties = setting.PropertyList.Split(",".ToCharArray()).ToList()
                };
            }
        }
    }
}
