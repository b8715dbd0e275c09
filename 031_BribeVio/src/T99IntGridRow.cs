/*
 * Holds one T99IntEmployee and a string-to-string ColumnValues map, which the constructor creates
 * empty so it starts non-null.
 */
using System.Collections.Generic;
using Bratalin.NuForms.Payees.T99Int;

namespace BribeVio
{
	public class T99IntGridRow
	{
		public T99IntEmployee Employee
		{
			get;
			set;
		}

		public Dictionary<string, string> ColumnValues
		{
			get;
			set;
		}

		public T99IntGridRow()
		{
			ColumnValues = new Dictionary<string, string>();
		}
	}
}
