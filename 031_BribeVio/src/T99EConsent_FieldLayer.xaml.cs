/*
 * Code-behind for the consent field layer; once its XAML is built, mainGrid's background is set to
 * null, leaving the grid transparent.
 */
using Bratalin.NuForms;
using System.Windows;
using System.Windows.Controls;

namespace BribeVio
{
    /// <summary>
    /// Interaction logic for T99EConsent_FieldLayer.xaml
    /// </summary>
    public partial class T99EConsent_FieldLayer : UserControl
    {
        public T99EConsent_FieldLayer()
        {
            this.InitializeComponent();
            this.mainGrid.Background = null;
        }
    }
}
