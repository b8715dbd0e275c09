using System.Windows.Controls;
namespace BribeVio
{
	/// <summary>
	/// Interaction logic for T99Patr_FieldLayer.xaml
	/// </summary>
	public partial class T99Patr_FieldLayer : UserControl
	{
		public T99Patr_FieldLayer()
		{
			this.InitializeComponent();

			// Insert code required on object creation below this point.

            this.mainGrid.Background = null;
		}
	}
}
