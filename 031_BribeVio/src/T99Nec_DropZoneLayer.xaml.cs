/*
 * Reads an embedded settings table whose rows hold name, property, property list and comments.
 * Each drop-zone box in mainGrid gets a view model built from its matching row, and rows that
 * match no box are ignored.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace BribeVio
{
    /// <summary>
    /// Interaction logic for T99Nec_DropZoneLayer.xaml
    /// </summary>
    public partial class T99Nec_DropZoneLayer : UserControl
    {
        /// <summary>
        /// Only direct children of mainGrid are returned, and a fresh list is built on each access.
        /// </summary>
        public List<DropZoneBox> DropZones => mainGrid.Children.OfType<DropZoneBox>().ToList();

        public T99Nec_DropZoneLayer()
        {
            // The grid must be built here before its boxes can be enumerated below.
            InitializeComponent();

            var settings = SettingsFileReader.ParseSettingsFile(Properties.Resources.T99Nec_DropZoneInfo)
                .Select(l => new { DropZoneName = l[0].Trim(), DropZoneProperty = l[1].Trim(), PropertyList = l[2].Trim(), Comments = l[3].Trim() })
                .ToList();

            foreach (var dropZone in mainGrid.Children.OfType<DropZoneBox>())
            {
                // A missing or duplicated row name makes Single throw, which stops the control
                // from being built.
                var setting = settings.Where(dzv => dzv.DropZoneName == dropZone.DropZoneName).Single();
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
