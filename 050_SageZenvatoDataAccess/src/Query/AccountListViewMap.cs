/*
 * Maps the "Accounts" list view onto the chart table aliased C. BuildSchemaMap registers each view
 * column with its SQL expression and a complexity level, and AddStandardFilters adds an
 * inactive-account filter when the HideInactiveItems preference is on. FromField returns a fixed
 * source, so the level-based FROM assembly in the base class is not used here. The running balance
 * column sums per-period net balance columns up to the period held in RuntimeData, so RuntimeData
 * must hold a boxed uint before the map is built, or the unboxing cast throws.
 */
using System.Text;
using System.Resources;

using Sage.Zenvato.Common;

namespace Sage.Zenvato.DataAccess.Query
{
	public class AccountListViewMap : ListViewBaseMapper
	{
		public AccountListViewMap() : base()
		{
			this.ViewName = "Accounts";
		}

		public override void AddStandardFilters(ListViewQueryFilterContainer filter)
		{
			PreferenceGroup group = PreferenceGroup.DefaultsAccount;
			Preference preference = Preference.HideInactiveItems;
			bool showOnlyActive = MachineUserPreferences.GetValue(group, preference, false);

			if (showOnlyActive == true)
			{
				ListViewQueryFilterSettings settings = new ListViewQueryFilterSettings();
				settings.FieldName = "AccountIsInactive";
				// The condition carries its own leading space and operator, so the filter reads
				// AccountIsInactive = 0.
				settings.Condition = " = 0";

				filter.Add(settings);
			}
		}

		public override string FromField
		{ 
			get
			{ 
				// The complexity levels given to AddSchemaMap still decide which columns are kept,
				// even though they never select FROM fragments here.
				return "Chart as C";
			}
		}

		#region Protected Implementation
		protected override void BuildSchemaMap()
		{
			// Level 0 and 1 columns are kept only when RequireFields lists them. The level -1
			// columns (AccountIsInactive and GUID) are always selected.
			this.AddSchemaMap("C.AccountID", "AccountID", 0);
			this.AddSchemaMap("C.AccountDescription", "AccountDescription", 0);
			// A CASE with no ELSE yields NULL for any type code not listed, such as 7 or 9.
			this.AddSchemaMap(@"CASE C.AccountType 
                            WHEN 0 THEN 'Cash' 
                            WHEN 1 THEN 'Accounts Receivable' 
                            WHEN 2 THEN 'Inventory' 
                            WHEN 3 THEN 'Receivable Retainage' 
                            WHEN 4 THEN 'Other Current Assets' 
                            WHEN 5 THEN 'Fixed Assets' 
                            WHEN 6 THEN 'Accumulated Depreciation' 
                            WHEN 8 THEN 'Other Assets' 
                            WHEN 10 THEN 'Accounts Payable' 
                            WHEN 11 THEN 'Payable Retainage' 
                            WHEN 12 THEN 'Other Current Liabilities' 
                            WHEN 14 THEN 'Long Term Liabilities' 
                            WHEN 16 THEN 'Equity-does not close' 
                            WHEN 18 THEN 'Equity-Retained Earnings' 
                            WHEN 19 THEN 'Equity-gets closed' 
                            WHEN 21 THEN 'Income' 
                            WHEN 23 THEN 'Cost of Sales' 
                            WHEN 24 THEN 'Expenses' 
                           END", "AccountType", 0);
			// For example, a RuntimeData of 2 produces "Balance0Net + Balance1Net + Balance2Net".
			this.AddSchemaMap(GetRunningBalanceExpression((uint)this.RuntimeData), "RunningBalance", 1);
			this.AddSchemaMap("C.AccountIsInactive", "AccountIsInactive", -1);
			this.AddSchemaMap("C.GUID", "GUID", -1);
		} 

		private static string GetRunningBalanceExpression(uint currentPeriod)
		{
			StringBuilder sb = new StringBuilder();
			// The loop is inclusive. Periods 0 to 41 index the array; a larger value throws
			// IndexOutOfRangeException.
			for (uint i=0; i<=currentPeriod; i++)
			{
				sb.AppendFormat("{0}", NET_BALANCE_FIELDS[i]);
				// The separator goes only between terms, so period 0 gives just "Balance0Net".
				if (currentPeriod != i)
				{
					sb.Append(" + ");
				}
			}
			
			return sb.ToString();
		} 
		#endregion Protected Implementation

		#region Private Members
		/// <summary>
		/// There are 42 entries, and the index equals the period number.
		/// </summary>
		private static string[] NET_BALANCE_FIELDS = 
		{
		 "Balance0Net",
         "Balance1Net",
         "Balance2Net",
         "Balance3Net",
         "Balance4Net",
         "Balance5Net",
         "Balance6Net",
         "Balance7Net",
         "Balance8Net",
         "Balance9Net",
         "Balance10Net",
         "Balance11Net",
         "Balance12Net",
         "Balance13Net",
         "Balance14Net",
         "Balance15Net",
         "Balance16Net",
         "Balance17Net",
         "Balance18Net",
         "Balance19Net",
         "Balance20Net",
         "Balance21Net",
         "Balance22Net",
         "Balance23Net",
         "Balance24Net",
         "Balance25Net",
         "Balance26Net",
         "Balance27Net",
         "Balance28Net",
         "Balance29Net",
         "Balance30Net",
         "Balance31Net",
         "Balance32Net",
         "Balance33Net",
         "Balance34Net",
         "Balance35Net",
         "Balance36Net",
         "Balance37Net",
         "Balance38Net",
         "Balance39Net",
         "Balance40Net",
         "Balance41Net",
        }; 
		#endregion Private Members
	}
}
