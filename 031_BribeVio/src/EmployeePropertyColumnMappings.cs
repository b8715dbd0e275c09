/*
 * Links one property path and data source type to the import columns feeding it. ToString formats
 * it as a single line, joining column names with "+".
 */
namespace BribeVio
{
	using System.Collections.Generic;
	using System.Linq;

	#region IEC2016 mapping gui

	public class EmployeePropertyColumnMappings
	{
		public string PropertyPath
		{
			get;
			set;
		}

		public DataSourceType DataSourceType
		{
			get;
			set;
		}

		public List<ImportColumn> ImportColumns
		{
			get;
			set;
		}

		public EmployeePropertyColumnMappings()
		{
			this.ImportColumns = new List<ImportColumn>();
		}

		public override string ToString()
		{
			// For columns A and B this gives "A+B". With no columns, DefaultIfEmpty yields one
			// null and Aggregate returns it, so the check below turns it into "".
			string sImportColumns = 
				this.ImportColumns
					.Select(ic=>ic.ColumnName)
					.DefaultIfEmpty()
					.Aggregate((all,iter)=>all + "+" + iter);

			if( string.IsNullOrEmpty(sImportColumns) )
			{
				sImportColumns = "";
			}

			string s = string.Format("PropertyPath={0}, DataSourceType={1}, ImportColumns={2}", this.PropertyPath, this.DataSourceType, sImportColumns);							

			return s;
		}
	}

	#endregion
}
