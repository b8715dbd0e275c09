/*
 * Holds one W2EConsentEmployee and a string-to-string ColumnValues map, which the constructor
 * creates empty so it starts non-null.
 */
using System.Collections.Generic;
using Bratalin.NuForms.Payees.W2EConsent;

namespace BribeVio
{
	public class W2EConsentGridRow
	{
		public W2EConsentEmployee Employee
		{
			get;
			set;
		}

		public Dictionary<string, string> ColumnValues
		{
			get;
			set;
		}

		public W2EConsentGridRow()
		{
			ColumnValues = new Dictionary<string, string>();
		}
	}
}
