/*
 * Field layer code-behind that builds its XAML and sets mainGrid's background to null, making the
 * grid transparent.
 */
using Bratalin.NuForms;
using System.Windows;
using System.Windows.Controls;

namespace BribeVio
{
    /// <summary>
    /// Interaction logic for TinVerif_FieldLayer.xaml
    /// </summary>
	public partial class TinVerif_FieldLayer : UserControl
    {
		public TinVerif_FieldLayer() {
			this.InitializeComponent();
			this.mainGrid.Background = null;
		}
    }
}
