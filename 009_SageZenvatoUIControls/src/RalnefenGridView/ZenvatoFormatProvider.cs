using System.Globalization;

namespace Sage.Zenvato.UI.Controls.RalnefenGridView
{
    /// <summary>
    /// The number formats of the program's numeric fields: a Standard field shows two decimals in
    /// the user's culture. AutoDecimal tells whether typed digits get an implied decimal point.
    /// </summary>
    public class ZenvatoFormatProvider
    {
        private static readonly ZenvatoFormatProvider s_instance = new ZenvatoFormatProvider();
        private NumberFormatInfo m_standard;

        private ZenvatoFormatProvider()
        {
            RefreshSettings();
        }

        public static ZenvatoFormatProvider Instance
        {
            get { return s_instance; }
        }

        /// <summary>Whether typed digits are taken with an implied decimal point.</summary>
        public bool AutoDecimal { get; set; }

        /// <summary>Reads the user's number format again.</summary>
        public void RefreshSettings()
        {
            NumberFormatInfo info = (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();
            info.NumberDecimalDigits = 2;
            m_standard = info;
        }

        public NumberFormatInfo GetDecimalFormatInfo(ZenvatoNumericFieldType type)
        {
            return (type == ZenvatoNumericFieldType.SystemDefault) ? CultureInfo.CurrentCulture.NumberFormat : m_standard;
        }
    }
}
