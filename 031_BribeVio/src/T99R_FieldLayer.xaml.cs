/*
 * Sets up a field-layer control with its grid background cleared, and adds a converter that turns
 * a boolean binding value into a blue brush when true and a gray one when false.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Globalization;
using SystemWindows = System.Windows;


namespace BribeVio
{
	/// <summary>
	/// Interaction logic for T99R_FieldLayer.xaml
	/// </summary>
	public partial class T99R_FieldLayer : UserControl
	{
		public T99R_FieldLayer()
		{
			this.InitializeComponent();

			// Insert code required on object creation below this point.

            this.mainGrid.Background = null;
		}

    }
    public class DropBoxLinkedToBackgroundColorConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// The bound value must be a bool; ConvertBack throws, so only one-way bindings can use
        /// this converter.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if ((bool)value)
                return System.Windows.Media.Brushes.Blue;
            return System.Windows.Media.Brushes.Gray;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
