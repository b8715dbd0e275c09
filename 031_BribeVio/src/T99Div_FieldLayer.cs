/*
 * Builds the field layer's XAML content, then clears its main grid's background so empty areas are
 * transparent and not hit-testable.
 */
using System.Windows;
using System.Windows.Controls;

namespace BribeVio
{
    /// <summary>
    /// Interaction logic for T99Div_FieldLayer.xaml
    /// </summary>
    public partial class T99Div_FieldLayer : UserControl
    {
        public T99Div_FieldLayer()
        {
            InitializeComponent();
            mainGrid.Background = null;
        }
    }
}
