/*
 * Holds one T99MiscEmployee and a string-to-string ColumnValues map, which the constructor creates
 * empty so it starts non-null.
 */
using System.Collections.Generic;
using Bratalin.NuForms.Payees.T99Misc;

namespace BribeVio
{
	public class T99MiscGridRow
	{
		public T99MiscEmployee Employee
		{
			get;
			set;
		}

		public Dictionary<string, string> ColumnValues
		{
			get;
			set;
		}

		public T99MiscGridRow()
		{
			ColumnValues = new Dictionary<string, string>();
		}
	}
}
