/*
 * Holds one TinVerifEmployee and a string-to-string ColumnValues map, which the constructor
 * creates empty so it starts non-null.
 */
using System.Collections.Generic;
using Bratalin.NuForms.Payees.TinVerif;

namespace BribeVio
{
	public class TinVerifGridRow
	{
		public TinVerifEmployee Employee
		{
			get;
			set;
		}

		public Dictionary<string, string> ColumnValues
		{
			get;
			set;
		}

		public TinVerifGridRow()
		{
			ColumnValues = new Dictionary<string, string>();
		}
	}
}
