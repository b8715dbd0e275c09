/*
 * Pairs one T99EConsentEmployee with a string-keyed ColumnValues map, created empty in the
 * constructor so it is never null initially.
 */
using System.Collections.Generic;
using Bratalin.NuForms.Payees.T99EConsent;

namespace BribeVio
{
	public class T99EConsentGridRow
	{
		public T99EConsentEmployee Employee
		{
			get;
			set;
		}

		public Dictionary<string, string> ColumnValues
		{
			get;
			set;
		}

		public T99EConsentGridRow()
		{
			ColumnValues = new Dictionary<string, string>();
		}
	}
}
