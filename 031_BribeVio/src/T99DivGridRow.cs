/*
 * Holds one T99DivEmployee and a string-to-string ColumnValues map, which the constructor creates
 * empty so it starts non-null.
 */
using System.Collections.Generic;
using Bratalin.NuForms.Payees.T99Div;

namespace BribeVio
{
	public class T99DivGridRow
	{
		public T99DivEmployee Employee
		{
			get;
			set;
		}

		public Dictionary<string, string> ColumnValues
		{
			get;
			set;
		}

		public T99DivGridRow()
		{
			ColumnValues = new Dictionary<string, string>();
		}
	}
}
