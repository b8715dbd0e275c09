using System.Windows;

namespace BribeVio.Support
{
    /// <summary>
    /// Interaction logic for DataPreview.xaml
    /// </summary>
    public partial class DataPreview : Window
    {
        /// <summary>
        /// Fills nothing itself. The list and the column label keep their XAML content until they
        /// are set from outside.
        /// </summary>
        public DataPreview()
        {
            InitializeComponent();
        }

    }
}
