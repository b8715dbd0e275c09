/*
 * Gives each drop-zone box placed directly in mainGrid a view model. The view model is filled from
 * the row in an embedded settings table that has the box's name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace BribeVio
{
    /// <summary>
    /// Interaction logic for T99Misc_DropZoneLayer.xaml
    /// </summary>
    public partial class T99Misc_DropZoneLayer : UserControl
    {
        /// <summary>
        /// Builds a new list on each read, in grid child order, so changes to it do not affect the
        /// grid.
        /// </summary>
        public List<DropZoneBox> DropZones => mainGrid.Children.OfType<DropZoneBox>().ToList();

        public T99Misc_DropZoneLayer()
        {
            InitializeComponent();

            var settings = SettingsFileReader.ParseSettingsFile(Properties.Resources.T99Misc_DropZoneInfo)
                .Select(l => new { DropZoneName = l[0].Trim(), DropZoneProperty = l[1].Trim(), PropertyList = l[2].Trim(), Comments = l[3].Trim() })
                .ToList();

            foreach (var dropZone in mainGrid.Children.OfType<DropZoneBox>())
            {
                // Single throws unless exactly one row has this name. The row's name is trimmed,
                // but the box's name is compared as it is.
                var setting = settings.Where(dzv => dzv.DropZoneName == dropZone.DropZoneName).Single();
                // The property list is split on commas without trimming, so "A, B" gives "A" and "
                // B".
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
