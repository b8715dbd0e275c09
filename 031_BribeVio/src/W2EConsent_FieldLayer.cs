/*
 * Builds the field layer's XAML content, then nulls its main grid's background so empty regions
 * are transparent and not hit-testable.
 */
using System.Windows;
using System.Windows.Controls;

namespace BribeVio
{
    /// <summary>
    /// Interaction logic for W2EConsent_FieldLayer.xaml
    /// </summary>
    public partial class W2EConsent_FieldLayer : UserControl
    {
        public W2EConsent_FieldLayer()
        {
            InitializeComponent();
            mainGrid.Background = null;
        }
    }
}
