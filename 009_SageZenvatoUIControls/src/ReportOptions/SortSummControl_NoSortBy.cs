/*
 * Shows a no-sorting message with only a summarize checkbox. The base class reaches the checkbox
 * through SummaryCheck and toggles it through SetSummaryNotAvailable.
 */
using System.Windows.Forms;
using System.ComponentModel;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;

using Sage.Zenvato.Common;
using Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.UI.Controls.ReportOptions
{
	[DesignTimeVisible(true)]
	public partial class SortSummControl_NoSortBy : SortSummBaseReportControl
	{
		public SortSummControl_NoSortBy()
			: base()
		{ }

		public override ZenvatoCheckBox SummaryCheck
		{
			get { return m_summaryCheck; }
		}

		public override void InitializeThisControl()
		{
			// Builds the child controls first, so SummaryCheck is not null when the base
			// initialization runs.
			InitializeComponent();

			base.InitializeThisControl();
		}

		/// <summary>
		/// True shows the summarize checkbox and false hides it.
		/// </summary>
		protected override void SetSummaryNotAvailable(bool avail)
		{
			if (avail)
			{
				this.SummaryCheck.Show();
			}
			else
			{
				this.SummaryCheck.Hide();
			}
		}

		protected override void InitializeEmbeddedHelpToolTips()
		{
			// Attaches the tooltip controller, which the designer leaves without parent or content
			// provider.
			m_toolTipController.Parent = this;
			m_toolTipController.ContentProvider = new EmbeddedHelpTextProvider();
		}
	}
}
