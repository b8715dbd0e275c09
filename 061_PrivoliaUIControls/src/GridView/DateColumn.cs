/*
 * A text column for dates. Its cells are DateCell, and stored DateTime values are formatted for
 * display by the CellFormatting handler, with or without the time depending on ShowTime. Pasted
 * text and text being validated are turned into dates. AlertOnBadFormat, CheckFormatWhenNull and
 * DefaultImageSize are only stored here.
 */
using System;
using System.Windows.Forms;
using Privolia.UI.Controls;

namespace Privolia.UI.Controls.GridView
{
	public class DateColumn: TextColumn
	{
		private bool m_alertOnBadFormat = false;
		private bool m_checkFormatWhenNull = true;
		private int m_defaultImageSize = -1;
		public DateColumn():base()
		{
			CellTemplate = new DateCell();
            // Subscribed in the constructor, so every DateColumn formats its DateTime values.
            CellFormatting += new GridEventHandler(DateColumn_Formatting);
		}

		public bool AlertOnBadFormat
		{
			get { return m_alertOnBadFormat;}
			set { m_alertOnBadFormat = value;}
		}

		public bool CheckFormatWhenNull
		{
			get{return m_checkFormatWhenNull;}
			set { m_checkFormatWhenNull = value;}
		}

		public int DefaultImageSize
		{
			get { return m_defaultImageSize; }
			set { m_defaultImageSize = value; }
		}

        public bool ShowTime { get; set; }
		
		#region ISimplyPastableGridColumn implementations
        public override bool ConvertPasteString(String pastedText, out Object outValue)
        {
            //first call te base to check for alt
            base.ConvertPasteString(pastedText, out outValue);

            // The base call fills outValue first. Only when that result parses as a DateTime is
            // outValue replaced with the FormatDate string, not the DateTime itself. On failure,
            // false is returned and outValue keeps the base result.
            DateTime temp;
            
            //now attempt the conversion
            if (DateTime.TryParse(outValue as string, out temp))
            {                
                outValue = new DateFormat().FormatDate(temp);
                return true;
            }
            else
                return false;
        }

		#endregion

		protected override object ConvertCellValidatingValue(object value)
		{
			// Text that is not a valid date becomes a default DateTime (DateTime.MinValue), not
			// null, through DateCell.GetDateValue.
			return DateCell.GetDateValue(value as string);
		}

		/// <summary>
		/// Refresh the texbox to show the cell value in the right format
		/// the grid will not do that by itself since event.cancel is set
		/// </summary>
		/// <param name="e"></param>
		protected override void ResetText(DataGridViewCellValidatingEventArgs e, GridValidEventArgs args)
		{
			// When validation is cancelled the editing text is not refreshed, so the formatted
			// value is written back into the editing control here.
			DataGridView.EditingControl.Text = e.FormattedValue.ToString();
		}

        void DateColumn_Formatting(object sender, GridEventArgs e)
        {
            // Only DateTime values are reformatted, and anything else, such as null, passes
            // through unchanged.
            if (e.CurrentItem is DateTime)
            {
                DateTime? temp = (DateTime?)e.CurrentItem;
                if (ShowTime)
                    e.CurrentItem = new DateFormat().FormatDateWithTime(temp);
                else
                    e.CurrentItem = new DateFormat().FormatDate(temp);
            }
        }
	}
}
