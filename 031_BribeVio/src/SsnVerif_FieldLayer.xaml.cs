/*
 * Code-behind for a field layer that clears mainGrid's background after loading its XAML, leaving
 * it transparent.
 */
using Bratalin.NuForms;
using System.Windows;
using System.Windows.Controls;

namespace BribeVio
{
    /// <summary>
    /// Interaction logic for SsnVerif_FieldLayer.xaml
    /// </summary>
	public partial class SsnVerif_FieldLayer : UserControl
	{
		public SsnVerif_FieldLayer()
        {
			this.InitializeComponent();
			this.mainGrid.Background = null;
		}
    }
}
