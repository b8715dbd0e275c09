using System.Windows.Controls;
namespace BribeVio
{
	/// <summary>
	/// Interaction logic for T99R_StaticLayer.xaml
	/// </summary>
	public partial class T99R_StaticLayer : UserControl
	{
		public T99R_StaticLayer()
		{
			this.InitializeComponent();

			// Insert code required on object creation below this point.

            this.mainGrid.Background = null;
		}
	}
}
