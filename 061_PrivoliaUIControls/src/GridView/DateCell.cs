using System;
using System.Windows.Forms;
using Privolia.UI.Controls;
using System.ComponentModel;

namespace Privolia.UI.Controls.GridView
{
	class DateCell:TextCell
	{
		public DateCell():base()
		{
			m_convertmethod = new ConvertInputvalue(GetDateValue);
		}
		internal static object GetDateValue(string text)
		{
			SimplyBaseDate simplyDate = new SimplyBaseDate();
			simplyDate.DateString = text;

            if (simplyDate.IsValidDate())
                return simplyDate.Date;

			// Invalid text gives new DateTime(), which is 1 January 0001. ParseFormattedValue
			// returns null for invalid text instead.
			return new DateTime(); // default

		}

		/// <summary>
		/// This is fired when the user exits the cell and the cell
		/// contents are sent back to the backing store
		/// </summary>
		/// <param name="formattedValue">formatted text from the cell</param>
		/// <param name="cellStyle">The cellstyle</param>
		/// <param name="formattedValueTypeConverter">formatted type converter</param>
		/// <param name="valueTypeConverter">The expected result type</param>
		/// <returns></returns>
		public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
		{
			string datetext = (string)formattedValue;
			DateColumn column = OwningColumn as DateColumn;
			SimplyBaseDate date = new SimplyBaseDate();
			date.DateString = datetext;

			// An invalid date is stored as null in the backing value.
			if (date.IsValidDate())
				return date.Date;
			else
				return null;

		}

	}
}
