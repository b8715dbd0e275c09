/*
 * Serves as the base for chart executors: it fixes the 42 net-balance column names Balance0Net to
 * Balance41Net, and builds a WHERE-clause fragment from account-type and active-flag settings. The
 * fragment carries no WHERE keyword and is empty when no types are given and the filter is All.
 */
using System;
using System.Data;
using System.Text;
using Sage.Zenvato.Common;

using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess.Query
{
	public abstract class BaseChartDataExecutor : AsyncQueryExecutor
	{
		protected string[] NET_BALANCE_FIELDS = 
									{
										"Balance0Net", "Balance1Net", "Balance2Net", "Balance3Net", "Balance4Net", "Balance5Net", "Balance6Net", "Balance7Net", 
										"Balance8Net", "Balance9Net", "Balance10Net", "Balance11Net", "Balance12Net", "Balance13Net", "Balance14Net", "Balance15Net", 
										"Balance16Net", "Balance17Net", "Balance18Net", "Balance19Net", "Balance20Net", "Balance21Net", "Balance22Net", "Balance23Net", 
										"Balance24Net", "Balance25Net", "Balance26Net", "Balance27Net", "Balance28Net", "Balance29Net", "Balance30Net", "Balance31Net", 
										"Balance32Net", "Balance33Net", "Balance34Net", "Balance35Net", "Balance36Net", "Balance37Net", "Balance38Net", "Balance39Net",
										"Balance40Net", "Balance41Net",
									};
		
		protected BaseChartDataExecutor(ZenvatoThreadPool.ThreadPoolGroupIds TargetPoolId, DataSet targetDataSet) 
			: base(TargetPoolId, targetDataSet)
		{
		}

		/// <summary>
		/// Example: account types that convert to 1 and 3 with OnlyActive give " AccountType IN (1,
		/// 3) AND AccountIsInactive=0". Each part starts with a space, and " AND" is added only
		/// when text already precedes it.
		/// </summary>
		protected virtual StringBuilder GenerateFilters(BaseChartDataQuerySettings settings)
		{
			StringBuilder sbFilter = new StringBuilder();

			if (settings.AccountTypes != null && settings.AccountTypes.Count > 0)
			{
				if (sbFilter.Length > 0)
					sbFilter.Append(" AND");
				sbFilter.Append(" AccountType IN (");
				bool firstPass = true;
				foreach (AccountType accountType in settings.AccountTypes)
				{
					if (firstPass)
						firstPass = false;
					else
						sbFilter.Append(", ");
					// Each enum value is written as its integer value, not its name.
					sbFilter.AppendFormat("{0}", Convert.ToInt32(accountType));
				}
				sbFilter.Append(")");
			}
			if (settings.ActiveFlagFilter != BaseChartDataQuerySettings.ActiveFlagFilterType.All)
			{
				if (sbFilter.Length > 0)
					sbFilter.Append(" AND");
				sbFilter.Append(" AccountIsInactive=");
				// Any filter other than All and OnlyActive selects inactive accounts (1).
				if (settings.ActiveFlagFilter == BaseChartDataQuerySettings.ActiveFlagFilterType.OnlyActive)
					sbFilter.Append("0");
				else
					sbFilter.Append("1");
			}

			return sbFilter;
		}
	}
}
