/*
 * Lets the user pick up to two budgets by ID, a variance calculation and whether to include zero
 * amounts. Each budget box holds a budget ID as text. The Guid properties turn that ID into a
 * budget Guid by loading a Budget record, and turn a Guid back into an ID the same way.
 * HideBothBudgets and HideBudget2 hide rows and shift the variance row up. Both set
 * mBudget2Hidden, so the shift is applied at most once.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;

using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.UI;

using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.Common;
using Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.UI.Controls.ReportOptions
{	
	[DesignTimeVisible(true)]
	public partial class BudgetOptionalControl : ReportUserControlBase
	{
		/// <summary>
		/// Set by either hide method; once true, HideBudget2 does nothing, so the variance row is
		/// never shifted twice.
		/// </summary>
		private bool mBudget2Hidden = false;

		public BudgetOptionalControl() : base()
		{
			InitializeComponent();
			// Replaces the designer's English texts and variance items with resource strings.
			InitializeTextFromResources();

			// The designer leaves both budget boxes with EditEnabled false; this turns editing
			// back on.
			mBudget1Combo1.EditEnabled = true;
			mBudget2Combo.EditEnabled = true;
		}

		#region Properties

		public Guid Budget1Guid
		{
			get
			{
				// Loads the budget whose ID is typed in the box. An unknown or empty ID ends in
				// RecordNotFoundException, and the getter then returns Guid.Empty.
				string lo_budgetStr = mBudget1Combo1.Text;
				Budget lo_budget = new Budget();

				try
				{
					lo_budget.Load(lo_budgetStr);
				}
				catch (RecordNotFoundException)
				{
					return Guid.Empty;
				}
				return lo_budget.Guid;
			}
			set
			{
				Budget lo_budget = new Budget();
				try
				{
					// If the Guid matches no budget, the exception is swallowed and the box keeps
					// its old text.
					lo_budget.Load(value);
					this.mBudget1Combo1.Text = lo_budget.ID;
				}
				catch (RecordNotFoundException)
				{
				}
			}
		}
		
		public Guid Budget2Guid
		{
			get
			{
				string lo_budgetStr = mBudget2Combo.Text;
				Budget lo_budget = new Budget();

				try
				{
					lo_budget.Load(lo_budgetStr);
				}
				catch (RecordNotFoundException)
				{
					return Guid.Empty;
				}
				return lo_budget.Guid;
			}
			set
			{
				Budget lo_budget = new Budget();
				try
				{
					lo_budget.Load(value);
					this.mBudget2Combo.Text = lo_budget.ID;
				}
				catch (RecordNotFoundException)
				{
				}
			}
		}

		public int VarianceOption
		{
			// Index into the three items added in InitializeTextFromResources: 0 actual minus
			// budget, 1 budget minus actual, 2 favorable/unfavorable.
			get { return mVarianceCombo.SelectedIndex; }
			set { mVarianceCombo.SelectedIndex = value; }
		}

		public bool IncludeZeroAmounts
		{
			get { return mZeroAmountsCheckBox.Checked; }
			set { mZeroAmountsCheckBox.Checked = value; }
		}

		#endregion
		// Properties

		#region Operations

		public void HideBothBudgets()
		{
			// Used when no budgets exist

			// Move variance option to top of control
			Point lo_varianceLoc = mVarianceCombo.Location;
			// Designer example: the label is at Y 4 and the variance label at Y 57, so the offset
			// is -53 and the combo moves from Y 76 to 23.
			lo_varianceLoc.Offset(0, mBudget1Label.Location.Y - mVarianceLabel.Location.Y);
			mVarianceCombo.Location = lo_varianceLoc;

			mVarianceLabel.Location = mBudget1Label.Location;


			this.mBudget1Label.Visible = false;
			this.mBudget2Label.Visible = false;
			mBudget1Combo1.Visible = false;
			mBudget2Combo.Visible = false;
			mBudget2Hidden = true;

		}

		/// <summary>
		/// Used when only one budget is shown; budget 1 is relabelled with the single-budget text.
		/// </summary>
		public void HideBudget2()
		{
			if (mBudget2Hidden)
			{
				return;
			}

			// Remove budget 2
			mBudget1Label.Text = ResourceManager.Instance.GetString(@"ReportOptions.BudgetOptionsControl.Budget", false);
			mBudget2Combo.Visible = false;
			mBudget2Label.Visible = false;
			mBudget2Hidden = true;

			Point lo_varianceLoc = mVarianceCombo.Location;
			// Moves the variance row up by one budget box height; at the designer size of 20, the
			// combo goes from Y 76 to 56 and the label from 57 to 37.
			lo_varianceLoc.Offset(0, -mBudget2Combo.Height);
			mVarianceCombo.Location = lo_varianceLoc;

			lo_varianceLoc = mVarianceLabel.Location;
			lo_varianceLoc.Offset(0, -mBudget2Combo.Height);
			mVarianceLabel.Location = lo_varianceLoc;

		}

		public void HideVarianceOption()
		{
			// Only hides the controls; the rows below are not moved.
			mVarianceCombo.Visible = false;
			mVarianceLabel.Visible = false;
		}

		

		#endregion
		// Operations

		#region Initialzation Helpers

		public void InitializeTextFromResources()
		{
			mZeroAmountsCheckBox.Text = ResourceManager.Instance.GetString(@"ReportOptions.BudgetOptionsControl.IncludeZeroAmounts", false);
			mVarianceLabel.Text = ResourceManager.Instance.GetString(@"ReportOptions.BudgetOptionsControl.VarianceCalculation", false);
			mBudget1Label.Text = ResourceManager.Instance.GetString(@"ReportOptions.BudgetOptionsControl.Budget1", false);
			mBudget2Label.Text = ResourceManager.Instance.GetString(@"ReportOptions.BudgetOptionsControl.Budget2", false);
			// Clears the designer's items before adding the resource texts; the adding order fixes
			// the VarianceOption index meanings.
			mVarianceCombo.Items.Clear();
			mVarianceCombo.Items.Add(ResourceManager.Instance.GetString(@"ReportOptions.BudgetOptionsControl.Variance.ActualBudget", false));
			mVarianceCombo.Items.Add(ResourceManager.Instance.GetString(@"ReportOptions.BudgetOptionsControl.Variance.BudgetActual", false));
			mVarianceCombo.Items.Add(ResourceManager.Instance.GetString(@"ReportOptions.BudgetOptionsControl.Variance.FavorableUnfavorable", false));
		}

		#endregion
		// Initialzation Helpers
	}
}
