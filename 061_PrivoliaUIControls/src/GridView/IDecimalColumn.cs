/*
 * Settings for a numeric grid column: negatives, decimal places, format code, blank zeros and a
 * linked total control. It also converts values to text or to double.
 */
using System.Windows.Forms;

namespace Privolia.UI.Controls.GridView
{
    public interface IDecimalColumn
    {
        bool AllowNegative
        { get; set; }
        bool UseGridViewFormat
        { get; set; }
        short Decimals
        { get; set; }
        uint Format
        { get; set; }
        Control TotalBox
        { get; set; }
        bool ZeroAsBlank
        { get; set; }
        string ConvertValue(object total);
        double ConvertToDouble(object value);
    }
}
