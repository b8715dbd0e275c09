using System.Windows.Controls;

namespace BribeVio
{
    /// <summary>
    /// Static form-line layer of the W-2 window, drawn over the form image like the other forms'
    /// static layers, so its canvas is transparent.
    /// </summary>
    public partial class W2_StaticLayer : UserControl
    {
        public W2_StaticLayer()
        {
            this.InitializeComponent();
            this.mainGrid.Background = null;
        }
    }
}
