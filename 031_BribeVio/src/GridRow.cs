/*
 * Pairs a W2US employee with that row's values, keyed by string, starting from an empty
 * dictionary.
 */
using Bratalin.NuForms.Payees.W2US;
using System.Collections.Generic;

namespace BribeVio
{
	public class GridRow
	{
		public W2USEmployee Employee
		{
			get;
			set;
		}
	
		public Dictionary<string, string> ColumnValues
		{
			get;
			set;
		}

		public GridRow()
		{
			this.ColumnValues = new Dictionary<string, string>();
		}
	}
}
