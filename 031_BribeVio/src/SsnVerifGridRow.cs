/*
 * Holds one SsnVerifEmployee and a string-to-string ColumnValues map, which the constructor
 * creates empty so it starts non-null.
 */
using System.Collections.Generic;
using Bratalin.NuForms.Payees.SsnVerif;

namespace BribeVio
{
	public class SsnVerifGridRow
	{
		public SsnVerifEmployee Employee
		{
			get;
			set;
		}

		public Dictionary<string, string> ColumnValues
		{
			get;
			set;
		}

		public SsnVerifGridRow()
		{
			ColumnValues = new Dictionary<string, string>();
		}
	}
}
