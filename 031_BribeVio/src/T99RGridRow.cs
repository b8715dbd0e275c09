/*
 * Holds one T99REmployee and a string-to-string ColumnValues map, which the constructor creates
 * empty so it starts non-null.
 */
using System.Collections.Generic;
using Bratalin.NuForms.Payees.T99R;

namespace BribeVio
{
	public class T99RGridRow
	{
		public T99REmployee Employee
		{
			get;
			set;
		}

		public Dictionary<string, string> ColumnValues
		{
			get;
			set;
		}

		public T99RGridRow()
		{
			ColumnValues = new Dictionary<string, string>();
		}
	}
}
