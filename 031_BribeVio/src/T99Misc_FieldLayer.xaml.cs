/*
 * Field layer code-behind that builds its XAML, then clears mainGrid's background so the grid is
 * transparent.
 */
using Bratalin.NuForms;
using System.Windows;
using System.Windows.Controls;

namespace BribeVio
{
    /// <summary>
    /// Interaction logic for T99Misc_FieldLayer.xaml
    /// </summary>
	public partial class T99Misc_FieldLayer : UserControl
	{
		public T99Misc_FieldLayer() {
			this.InitializeComponent();
			this.mainGrid.Background = null;
		}
    }
}
