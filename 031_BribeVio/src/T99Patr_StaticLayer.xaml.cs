using System.Windows.Controls;
namespace BribeVio
{
    /// <summary>
    /// Interaction logic for T99Patr_StaticLayer.xaml
    /// </summary>
    public partial class T99Patr_StaticLayer : UserControl
	{
		public T99Patr_StaticLayer()
		{
			this.InitializeComponent();

			// Insert code required on object creation below this point.

            this.mainGrid.Background = null;
		}
	}
}
