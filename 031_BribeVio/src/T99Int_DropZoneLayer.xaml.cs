/*
 * Reads the embedded drop zone rows and gives every drop zone box directly in the grid a view
 * model taken from the row with its name. The boxes must exist before matching starts, so loading
 * the markup comes first.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Controls;

namespace BribeVio
{
    /// <summary>
    /// Interaction logic for T99Int_DropZoneLayer.xaml
    /// </summary>
    public partial class T99Int_DropZoneLayer : UserControl
    {
        /// <summary>
        /// Each read returns a new list of the grid's direct children.
        /// </summary>
        public List<DropZoneBox>  DropZones => mainGrid.Children.OfType<DropZoneBox>().ToList();

        public T99Int_DropZoneLayer()
        {
            InitializeComponent();
            // Every parsed row must have at least four fields. Each field is trimmed before use.
            var importFieldInfo = SettingsFileReader.ParseSettingsFile(Properties.Resources.T99Int_DropZoneInfo)
                .Select(l => new { DropZoneName = l[0].Trim(), DropZoneProperty = l[1].Trim(), PropertyList = l[2].Trim(), Comments = l[3].Trim() }).ToList();

            foreach (DropZoneBox dropZone in mainGrid.Children.OfType<DropZoneBox>())
            {
                // Throws when the resource has no row, or more than one row, for this box's name.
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
