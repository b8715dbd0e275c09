/*
 * Holds a single as-of date, chosen by a range selector, a period combo or a date picker. The
 * period combo and date picker sit at the same spot. It serves IDateControl_PeriodDateView with
 * From properties only; the To properties return null.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic;

using Sage.DALRONO.RALNONO.Framework.BusinessLogic;

namespace Sage.Zenvato.UI.Controls.ReportOptions
{
	[DesignTimeVisible(true)]
	public partial class DateControl_AsOfPeriodDate : ReportUserControlBase, IDateControl_PeriodDateView
	{
		#region Members

		private bool mbUseCustomDates = true;

		#endregion
		#region Construction and Initilization

		/// <summary>
		/// Builds no child controls; the From and selector properties are null until
		/// InitializeThisControl runs.
		/// </summary>
		public DateControl_AsOfPeriodDate() : base()		
		{			
		}

		public override void InitializeThisControl()
		{
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
		}

		#endregion
		#region Properties

		/// <summary>
		/// One flag backs both UseCustomDates and NotUseCustomDates, which always read as
		/// opposites; the default is true.
		/// </summary>
		public bool UseCustomDates
		{
			get { return mbUseCustomDates; }
			set { mbUseCustomDates = value; }
		}

		public bool NotUseCustomDates
		{
			get { return !mbUseCustomDates; }
			set { mbUseCustomDates = !value; }
		}

		public ComboBox DateSelector
		{
			get { return m_rangeSelector; }
		}

		public ZenvatoDateTimePicker FromDate
		{
			get { return m_fromDate; }
		}

		public ZenvatoDateTimePicker ToDate
		{
			// There is no second date, so callers of the interface get null here and for ToPeriod.
			get { return null; }
		}

		public ComboBox FromPeriod
		{
			get { return m_fromPeriod; }
		}

		public ComboBox ToPeriod
		{
			get { return null; }
		}

		#endregion
	}
}
