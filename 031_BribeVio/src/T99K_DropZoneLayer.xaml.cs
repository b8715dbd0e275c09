/*
 * Attaches a view model to each drop zone box in the grid, built from the embedded settings row
 * that has the same name. DropZones gives callers those bound boxes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Controls;

namespace BribeVio
{
    /// <summary>
    /// Interaction logic for T99K_DropZoneLayer.xaml
    /// </summary>
    public partial class T99K_DropZoneLayer : UserControl
    {
        /// <summary>
        /// The list is rebuilt on each access, so later changes to the grid's children show up.
        /// </summary>
        public List<DropZoneBox>  DropZones => mainGrid.Children.OfType<DropZoneBox>().ToList();

        public T99K_DropZoneLayer()
        {
            // Loads the markup, which creates mainGrid and its boxes. The loop below needs them.
            InitializeComponent();
            var importFieldInfo = SettingsFileReader.ParseSettingsFile(Properties.Resources.T99K_DropZoneInfo)
                .Select(l => new { DropZoneName = l[0].Trim(), DropZoneProperty = l[1].Trim(), PropertyList = l[2].Trim(), Comments = l[3].Trim() }).ToList();

            foreach (DropZoneBox dropZone in mainGrid.Children.OfType<DropZoneBox>())
            {
                // Single requires exactly one matching row and throws otherwise.
                var dzfi = importFieldInfo.Where(dzv => dzv.DropZoneName == dropZone.DropZoneName).Single();
                // The property list is split on commas without trimming the parts. For example,
                // "x,y" gives two entries.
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
