using System.Windows;
using System.Windows.Controls;

namespace BribeVio
{
    /// <summary>
    /// Interaction logic for T99Misc_StaticLayer.xaml
    /// </summary>
	public partial class T99Misc_StaticLayer : UserControl
    {
		/// <summary>
		/// Static layer is drawn over the form image, so its canvas must be transparent.
		/// </summary>
		public T99Misc_StaticLayer() {
			this.InitializeComponent();

            // Remove the image's background
			this.mainGrid.Background = null;
		}
    }
}
