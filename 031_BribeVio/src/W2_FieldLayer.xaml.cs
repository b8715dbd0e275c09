using System.Windows;
using System.Windows.Controls;


namespace BribeVio
{
	/// <summary>
	/// Interaction logic for W2_FieldLayer.xaml
	/// </summary>
	public partial class W2_FieldLayer : UserControl
	{
		public W2_FieldLayer()
		{
			this.InitializeComponent();

			// A null background is transparent and does not hit-test empty areas.
			this.mainGrid.Background = null;
		}
	}
}
