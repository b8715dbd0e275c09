using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Privolia.UI.Controls.Data;

namespace Privolia.UI.Controls
{
	/// <summary>
	/// A date entry: a text box holding the date in the user's date format and a button dropping a
	/// calendar. Typed text is parsed when the box is left (DateFormat rules, via the SimplyBaseDate
	/// it edits); the form's own check (<see cref="SetValidateDate"/>) can refuse it; a changed date
	/// raises <see cref="DatePickerDateChanged"/>.
	/// </summary>
	public class DatePickerText : UserControl
	{
		private readonly TextBox m_text;
		private readonly Button m_button;
		private SimplyBaseDate m_date;
		private DateTime m_circledDate = DateTime.Today;
		private Func<bool> m_validateDate;

		public event EventHandler DatePickerDateChanged;

		public DatePickerText()
		{
			m_text = new TextBox { Dock = DockStyle.Fill };
			m_button = new Button { Dock = DockStyle.Right, Width = 20, Text = "\u2026", TabStop = false };
			Controls.Add(m_text);
			Controls.Add(m_button);
			Height = m_text.PreferredHeight;
			m_text.Validating += Text_Validating;
			m_button.Click += Button_Click;
		}

		/// <summary>The text box holding the typed date.</summary>
		[Browsable(false)]
		public TextBox DateControl
		{
			get { return m_text; }
		}

		/// <summary>The date shown (with its allowed range); its DateString is the text as typed.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SimplyBaseDate Date
		{
			get { return m_date; }
			set
			{
				m_date = value;
				m_text.Text = (value == null || !value.Date.HasValue) ? string.Empty : value.DateString;
			}
		}

		/// <summary>The date the calendar circles as today.</summary>
		public DateTime CircledDate
		{
			get { return m_circledDate; }
			set { m_circledDate = value; }
		}

		/// <summary>The form's check run when a typed date is left; false keeps the focus in the box.</summary>
		public void SetValidateDate(Func<bool> validateDate)
		{
			m_validateDate = validateDate;
		}

		protected virtual void OnDatePickerDateChanged(EventArgs e)
		{
			if (DatePickerDateChanged != null)
				DatePickerDateChanged(this, e);
		}

		private void Text_Validating(object sender, CancelEventArgs e)
		{
			if (m_date == null)
				m_date = new SimplyBaseDate();
			DateTime? before = m_date.Date;
			m_date.DateString = m_text.Text;
			if (m_date.IsValidDate())
			{
				// Re-set the parsed date so the text takes the user's date format.
				m_date.Date = m_date.Date;
				if (m_date.Date.HasValue)
					m_text.Text = m_date.DateString;
			}
			if (m_validateDate != null && !m_validateDate())
			{
				e.Cancel = true;
				return;
			}
			if (before != m_date.Date)
				OnDatePickerDateChanged(EventArgs.Empty);
		}

		private void Button_Click(object sender, EventArgs e)
		{
			if (m_date == null)
				m_date = new SimplyBaseDate();
			new DatePicker().ShowCalendar(m_text, Calendar_DateSelected, m_date, m_circledDate);
		}

		private void Calendar_DateSelected(object sender, DateRangeEventArgs e)
		{
			DateTime? before = m_date.Date;
			m_date.Date = e.Start;
			m_text.Text = m_date.DateString;
			if (before != m_date.Date)
				OnDatePickerDateChanged(EventArgs.Empty);
		}
	}
}
