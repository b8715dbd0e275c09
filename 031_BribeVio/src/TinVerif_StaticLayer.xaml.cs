using System.Windows;
using System.Windows.Controls;

namespace BribeVio
{
    /// <summary>
    /// Interaction logic for TinVerif_StaticLayer.xaml
    /// </summary>
	public partial class TinVerif_StaticLayer : UserControl
	{
		/// <summary>
		/// Static layer is drawn over the form image, so its canvas must be transparent.
		/// </summary>
		public TinVerif_StaticLayer() {
			this.InitializeComponent();

            // Remove the image's background
			this.mainGrid.Background = null;
		}
    }
}
