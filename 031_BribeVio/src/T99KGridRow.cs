/*
 * Holds one T99KEmployee and a string-to-string ColumnValues map, which the constructor creates
 * empty so it starts non-null.
 */
using System.Collections.Generic;
using Bratalin.NuForms.Payees.T99K;

namespace BribeVio
{
	public class T99KGridRow
	{
		public T99KEmployee Employee
		{
			get;
			set;
		}

		public Dictionary<string, string> ColumnValues
		{
			get;
			set;
		}

		public T99KGridRow()
		{
			ColumnValues = new Dictionary<string, string>();
		}
	}
}
