/*
 * Offers a sort-by selector with no summary option. SortSelector and its label are exposed to the
 * base class, and the base toggles them through the overridden availability methods. Tooltips are
 * wired once the child controls exist.
 */
using System.Windows.Forms;
using System.ComponentModel;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;

using Sage.Zenvato.Common;
using Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.UI.Controls.ReportOptions
{
	[DesignTimeVisible(true)]
	public partial class SortSummControl_NoSummary : SortSummBaseReportControl
	{
		public SortSummControl_NoSummary()
			: base()
		{ }

		public override ComboBox SortSelector
		{
			get { return m_sortSelector; }
		}

		protected Label SortSelectorLbl
		{
			get { return m_sortSelectorLbl; }
		}

		public override void InitializeThisControl()
		{
			// Child controls must exist before the base initialization uses SortSelector.
			InitializeComponent();

			base.InitializeThisControl();
		}

		/// <summary>
		/// True shows the selector and its label together; false hides both.
		/// </summary>
		protected override void SetSortNotAvailable(bool avail)
		{
			if (avail)
			{
				this.SortSelectorLbl.Show();
				this.SortSelector.Show();
			}
			else
			{
				this.SortSelectorLbl.Hide();
				this.SortSelector.Hide();
			}
		}

		protected override void SetSortDirectionNotAvailable(bool avail)
		{
			if (avail)
			{
				SortDirectionCheck.Show();
			}
			else
			{
				// This control builds no direction checkbox, so SortDirectionCheck comes from the
				// base class and may be null when hiding.
				if (SortDirectionCheck != null)
				{
					SortDirectionCheck.Hide();
				}
			}
		}

		protected override void InitializeEmbeddedHelpToolTips()
		{
			// The designer leaves the controller without parent or provider; they are set here.
			m_toolTipController.Parent = this;
			m_toolTipController.ContentProvider = new EmbeddedHelpTextProvider();
		}
	}
}
