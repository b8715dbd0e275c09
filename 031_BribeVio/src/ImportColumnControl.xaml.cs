using System.Windows.Controls;

namespace BribeVio
{
    /// <summary>
    /// One source column of the import file in the window's column list. Its DataContext is the
    /// ImportColumn; the window hooks its mouse events to drag the column onto a drop zone, and a
    /// mapped column is shaded.
    /// </summary>
    public partial class ImportColumnControl : UserControl
    {
        public ImportColumnControl()
        {
            this.InitializeComponent();
        }
    }
}
