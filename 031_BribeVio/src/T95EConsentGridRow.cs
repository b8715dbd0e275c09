/*
 * Pairs one T95EConsentEmployee with a string-keyed ColumnValues map, created empty in the
 * constructor so it is never null initially.
 */
using System.Collections.Generic;
using Bratalin.NuForms.Payees.T95EConsent;

namespace BribeVio
{
	public class T95EConsentGridRow
	{
		public T95EConsentEmployee Employee
		{
			get;
			set;
		}

		public Dictionary<string, string> ColumnValues
		{
			get;
			set;
		}

		public T95EConsentGridRow()
		{
			ColumnValues = new Dictionary<string, string>();
		}
	}
}
