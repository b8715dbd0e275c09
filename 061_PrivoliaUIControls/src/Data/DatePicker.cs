using System;
using System.Windows.Forms;

namespace Privolia.UI.Controls.Data
{
	/// <summary>
	/// Drops a month calendar below a control to pick a date within a date's allowed range; the
	/// handler receives the calendar (as sender) and the picked date, then the calendar closes.
	/// </summary>
	public class DatePicker
	{
		private ToolStripDropDown m_dropDown;
		private MonthCalendar m_calendar;

		/// <summary>The calendar currently shown, or null.</summary>
		public MonthCalendar Calendar
		{
			get { return m_calendar; }
		}

		public void ShowCalendar(Control anchor, DateRangeEventHandler dateSelected, SimplyBaseDate selection)
		{
			ShowCalendar(anchor, dateSelected, selection, null);
		}

		public void ShowCalendar(Control anchor, DateRangeEventHandler dateSelected, SimplyBaseDate selection, DateTime? circledDate)
		{
			m_calendar = new MonthCalendar { MaxSelectionCount = 1 };
			if (selection != null)
			{
				if (selection.StartDate.HasValue && selection.StartDate.Value > m_calendar.MinDate)
					m_calendar.MinDate = selection.StartDate.Value;
				if (selection.EndDate.HasValue && selection.EndDate.Value < m_calendar.MaxDate)
					m_calendar.MaxDate = selection.EndDate.Value;
				DateTime start = (selection.Date ?? selection.DefaultDate ?? DateTime.Today).Date;
				if (start >= m_calendar.MinDate && start <= m_calendar.MaxDate)
					m_calendar.SetDate(start);
			}
			if (circledDate.HasValue)
				m_calendar.TodayDate = circledDate.Value;

			m_calendar.DateSelected += delegate(object sender, DateRangeEventArgs e)
			{
				if (dateSelected != null)
					dateSelected(sender, e);
				m_dropDown.Close(ToolStripDropDownCloseReason.ItemClicked);
			};

			m_dropDown = new ToolStripDropDown { Padding = Padding.Empty };
			m_dropDown.Items.Add(new ToolStripControlHost(m_calendar) { Padding = Padding.Empty, Margin = Padding.Empty });
			m_dropDown.Closed += delegate { m_calendar = null; };
			m_dropDown.Show(anchor, 0, anchor.Height);
		}
	}
}
