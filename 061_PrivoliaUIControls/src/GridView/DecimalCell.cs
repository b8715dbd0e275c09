using System;
using System.Windows.Forms;

using Sage.DALRONO.RALNONO.Framework.BusinessLogic;

using Privolia.UI.Controls.Data;

namespace Privolia.UI.Controls.GridView
{
    /// <summary>
    /// A cell which can be used to display a Decimal in a DataGridView.
    /// This cell supports formatting in addition to the functionality provided by
    /// <see cref="T:System.Windows.Forms.DataGridViewTextBoxCell"/>. 
    /// </summary>
    public class DecimalCell : TextCell
    {
        /// <summary>
        /// Creates default DecimalCell
        /// </summary>
        public DecimalCell()
        {
            // Typed input is turned back into a double before it reaches the model, instead of
            // staying as the displayed text.
            m_convertmethod = new ConvertInputvalue(GetDoubleValue);
        }

        /// <summary>
        /// Formats the current value.
        /// </summary>
        /// <remarks>Overrides method in <see cref="TextCell"/></remarks>
        /// <return>
        /// The <see cref="T:System.String"/> for the formatted value.
        /// </return>
        /// <param name="value">
        /// A <see cref="T:System.Object"/> value.
        /// </param>
        protected override string GetStringToConvert(object value)
        {
            // All calculation applies to string format only. Skip this code is data is already in formatted string format.
            if (value is String)
                return value.ToString();
            // An empty non-string value formats as an empty cell; any other non-string value is
            // cast to double, so the column must be a DecimalColumn holding a boxed double.
            if (value.ToString().Length == 0) 
                return "";
            else
                return SimplyFormat.FormatNegFloat((double)value, (this.OwningColumn as DecimalColumn).Decimals, (this.OwningColumn as DecimalColumn).Format);
        }

        /// <summary>
        /// Convert the value to number when it is stored in model.
        /// </summary>
        internal static Object GetDoubleValue(string text)
        {
            // convert the input into the format that's supported by system hence when we store it in model it's not going to miss-format the value.
            return Sage50UIControlSupport.StringToDouble(text, Sage50UIControlSupport.Instance.GetHomeCurrency().DecSep.ToString());
        }
        /// <summary>
        /// The formatted value is handed back unchanged; turning the text into a number is left to
        /// the conversion method set in the constructor.
        /// </summary>
        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, System.ComponentModel.TypeConverter formattedValueTypeConverter, System.ComponentModel.TypeConverter valueTypeConverter)
        {
            return formattedValue;
        }
    }
}
