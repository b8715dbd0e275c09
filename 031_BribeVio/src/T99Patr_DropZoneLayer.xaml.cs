/*
 * Links each drop-zone box in mainGrid to a view model built from its row in an embedded settings
 * table. Every row must give at least four fields.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace BribeVio
{
    /// <summary>
    /// Interaction logic for T99Patr_DropZoneLayer.xaml
    /// </summary>
    public partial class T99Patr_DropZoneLayer : UserControl
    {
        /// <summary>
        /// A new list on every call, ordered as the grid's children; boxes nested deeper are left
        /// out.
        /// </summary>
        public List<DropZoneBox> DropZones => mainGrid.Children.OfType<DropZoneBox>().ToList();

        public T99Patr_DropZoneLayer()
        {
            InitializeComponent();

            var settings = SettingsFileReader.ParseSettingsFile(Properties.Resources.T99Patr_DropZoneInfo)
                .Select(l => new { DropZoneName = l[0].Trim(), DropZoneProperty = l[1].Trim(), PropertyList = l[2].Trim(), Comments = l[3].Trim() })
                .ToList();

            // Boxes placed outside mainGrid's direct children get no view model.
            foreach (var dropZone in mainGrid.Children.OfType<DropZoneBox>())
            {
                // Exactly one row must match, or Single throws. Trailing spaces in the table's
                // name column are trimmed away before comparing.
                var setting = settings.Where(dzv => dzv.DropZoneName == dropZone.DropZoneName).Single();
                // Commas separate the property names. An empty list field gives one empty entry.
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
