/*
 * Holds one T99PatrEmployee and a string-to-string ColumnValues map, which the constructor creates
 * empty so it starts non-null.
 */
using System.Collections.Generic;
using Bratalin.NuForms.Payees.T99Patr;

namespace BribeVio
{
	public class T99PatrGridRow
	{
		public T99PatrEmployee Employee
		{
			get;
			set;
		}

		public Dictionary<string, string> ColumnValues
		{
			get;
			set;
		}

		public T99PatrGridRow()
		{
			ColumnValues = new Dictionary<string, string>();
		}
	}
}
