/*
 * Holds one T99NecEmployee and a string-to-string ColumnValues map, which the constructor creates
 * empty so it starts non-null.
 */
using System.Collections.Generic;
using Bratalin.NuForms.Payees.T99Nec;

namespace BribeVio
{
	public class T99NecGridRow
	{
		public T99NecEmployee Employee
		{
			get;
			set;
		}

		public Dictionary<string, string> ColumnValues
		{
			get;
			set;
		}

		public T99NecGridRow()
		{
			ColumnValues = new Dictionary<string, string>();
		}
	}
}
