/*
 * Configures the drop-zone boxes in mainGrid from an embedded table. Each row gives a box name, a
 * property, a comma-separated property list and comments, and the row is matched to a box by exact
 * name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace BribeVio
{
    /// <summary>
    /// Interaction logic for T99R_DropZoneLayer.xaml
    /// </summary>
    public partial class T99R_DropZoneLayer : UserControl
    {
        /// <summary>
        /// Each read builds a new list from mainGrid's direct children only.
        /// </summary>
        public List<DropZoneBox> DropZones => mainGrid.Children.OfType<DropZoneBox>().ToList();

        public T99R_DropZoneLayer()
        {
            // Must run first so mainGrid and its boxes exist.
            InitializeComponent();

            var settings = SettingsFileReader.ParseSettingsFile(Properties.Resources.T99R_DropZoneInfo)
                .Select(l => new { DropZoneName = l[0].Trim(), DropZoneProperty = l[1].Trim(), PropertyList = l[2].Trim(), Comments = l[3].Trim() })
                .ToList();

            foreach (var dropZone in mainGrid.Children.OfType<DropZoneBox>())
            {
                // Throws if no row or more than one row has this box's name. The comparison is
                // exact and case-sensitive.
                var setting = settings.Where(dzv => dzv.DropZoneName == dropZone.DropZoneName).Single();
                // Property names keep any spaces that follow their commas.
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
