/*
 * Reads the embedded drop zone rows once and assigns each drop zone box a view model built from
 * the row that shares its name. DropZones returns the boxes the constructor has already bound.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Controls;

namespace BribeVio
{
    /// <summary>
    /// Interaction logic for T99Div_DropZoneLayer.xaml
    /// </summary>
    public partial class T99Div_DropZoneLayer : UserControl
    {
        /// <summary>
        /// Queries the grid again on every access and ignores boxes nested inside other panels.
        /// </summary>
        public List<DropZoneBox>  DropZones => mainGrid.Children.OfType<DropZoneBox>().ToList();

        public T99Div_DropZoneLayer()
        {
            InitializeComponent();
            var importFieldInfo = SettingsFileReader.ParseSettingsFile(Properties.Resources.T99Div_DropZoneInfo)
                .Select(l => new { DropZoneName = l[0].Trim(), DropZoneProperty = l[1].Trim(), PropertyList = l[2].Trim(), Comments = l[3].Trim() }).ToList();

            foreach (DropZoneBox dropZone in mainGrid.Children.OfType<DropZoneBox>())
            {
                // A duplicate or missing name in the resource makes Single throw, which stops the
                // constructor.
                var dzfi = importFieldInfo.Where(dzv => dzv.DropZoneName == dropZone.DropZoneName).Single();
                // The split does not trim its parts, so "a, b" gives "a" and " b", and an empty
                // list gives one empty string.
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
