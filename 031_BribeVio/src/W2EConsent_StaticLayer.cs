/*
 * Builds the static layer's XAML content, then nulls the main grid's background so empty regions
 * are transparent and not hit-testable.
 */
using System.Windows;
using System.Windows.Controls;

namespace BribeVio
{
    /// <summary>
    /// Interaction logic for W2EConsent_StaticLayer.xaml
    /// </summary>
    public partial class W2EConsent_StaticLayer : UserControl
    {
        public W2EConsent_StaticLayer()
        {
            InitializeComponent();
            mainGrid.Background = null;
        }
    }
}
