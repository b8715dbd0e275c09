/*
 * Runs a customer search built from CustomerQuerySettings and returns the rows in a new DataSet.
 * GetQueryString joins customers to their sales-rep employee and to their address of type 0. It
 * then appends one "and" condition per filter that is set, where an empty string means the filter
 * is off. Each value is bound as a positional "?" String parameter added in the same order as its
 * placeholder. Execute opens the context, runs the query and closes the context, and creates a
 * context when none is passed.
 */
using System.Data;
using System.Text;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Common.Query;

namespace Sage.Zenvato.DataAccess.Query 
{
	public class CustomerQueryExecutor : QueryExecutor
	{
		/// <summary>
		/// The fragment and its parameter are added together, which keeps the parameter order
		/// matched to the order of the "?" placeholders in the text.
		/// </summary>
		private void AddParameter(IDataParameterCollection paramList, StringBuilder sqlString, string sql, string value)
		{
			sqlString.Append(sql);
			paramList.Add(DbManager.Instance.CreateParameter(string.Empty, value, DbType.String));
		}

		private void GetQueryString(IDbCommand dbCommand, CustomerQuerySettings settings)
		{
			StringBuilder sqlString = new StringBuilder();
			IDataParameterCollection paramList = dbCommand.Parameters;

			// The employee join is outer, so customers without a sales rep are kept. The address
			// join is inner, so customers without a type 0 address are excluded.
			sqlString.Append("select a.*, b.EmployeeID, b.EmployeeName from customers a left outer join employee b on a.EmpRecordNumber= b.EmpRecordNumber\n");
			sqlString.Append("join address c on a.customerRecordNumber=c.CustomerRecordNumber and c.addresstypenumber=0\n");
			sqlString.Append("where a.CustomerID is not null \n");
			
			if (settings.CustomerIDFrom != string.Empty)
				AddParameter(paramList, sqlString, "and a.CustomerID >= ?\n", settings.CustomerIDFrom);
			if (settings.CustomerIDTo != string.Empty)
				AddParameter(paramList, sqlString, "and a.CustomerID <= ?\n", settings.CustomerIDTo);
			
			// Delivery-mask filtering applies only to the EMail and Print choices; any other value
			// adds no delivery condition.
			if ((settings.DeliveryMethod == CustomerDeliveryMethodFilter.EMail) || (settings.DeliveryMethod == CustomerDeliveryMethodFilter.Print))
				AddFlagFilters(sqlString, settings.DeliveryMethodMasks);

			// Only Customer or Prospect adds an IsProspect condition; the other values leave both
			// kinds in the result.
			if (settings.CustomerProspect == CustomerProspectFilter.Customer)
				sqlString.Append("and a.IsProspect=0\n");
			else if (settings.CustomerProspect == CustomerProspectFilter.Prospect)
				sqlString.Append("and a.IsProspect=1\n");

			if (settings.CustomerActive == CustomerActiveFilter.Active)
				sqlString.Append("and a.CustomerIsInactive=0\n");
			else if (settings.CustomerActive == CustomerActiveFilter.Inactive)
				sqlString.Append("and a.CustomerIsInactive=1\n");

			if (settings.CustomerNameFrom != string.Empty)
				AddParameter(paramList, sqlString, "and a.Customer_Bill_Name >= ?\n", settings.CustomerNameFrom);
			if (settings.CustomerNameTo != string.Empty)
				AddParameter(paramList, sqlString, "and a.Customer_Bill_Name <= ?\n", settings.CustomerNameTo);

			if (settings.ZipCode != string.Empty)
			{
				// Each '*' becomes '_' for LIKE, so it matches exactly one character; for example,
				// "12*45" matches 12345 but not 123345.
				if (settings.ZipCode.IndexOf('*') != -1)
				{
					string tempValue = settings.ZipCode.Replace('*','_');
					AddParameter(paramList, sqlString, "and c.Zip LIKE ?\n", tempValue);
				}
				else
				{
					AddParameter(paramList, sqlString, "and c.Zip=?\n", settings.ZipCode);
				}
			}

			if (settings.CustomerTypeFrom != string.Empty)
				AddParameter(paramList, sqlString, "and a.Customer_Type >= ?\n", settings.CustomerTypeFrom);
			if (settings.CustomerTypeTo != string.Empty)
				AddParameter(paramList, sqlString, "and a.Customer_Type <= ?\n", settings.CustomerTypeTo);

			if (settings.SalesRepIdFrom != string.Empty)
				AddParameter(paramList, sqlString, "and b.EmployeeID >= ?\n", settings.SalesRepIdFrom);
			if (settings.SalesRepIdTo != string.Empty)
				AddParameter(paramList, sqlString, "and b.EmployeeID <= ?\n", settings.SalesRepIdTo);

			if (settings.CustomValue1From != string.Empty)
				AddParameter(paramList, sqlString, "and a.CustomField1 >= ?\n", settings.CustomValue1From);
			if (settings.CustomValue1To != string.Empty)
				AddParameter(paramList, sqlString, "and a.CustomField1 <= ?\n", settings.CustomValue1To);
			if (settings.CustomValue2From != string.Empty)
				AddParameter(paramList, sqlString, "and a.CustomField2 >= ?\n", settings.CustomValue2From);
			if (settings.CustomValue2To != string.Empty)
				AddParameter(paramList, sqlString, "and a.CustomField2 <= ?\n", settings.CustomValue2To);
			if (settings.CustomValue3From != string.Empty)
				AddParameter(paramList, sqlString, "and a.CustomField3 >= ?\n", settings.CustomValue3From);
			if (settings.CustomValue3To != string.Empty)
				AddParameter(paramList, sqlString, "and a.CustomField3 <= ?\n", settings.CustomValue3To);
			if (settings.CustomValue4From != string.Empty)
				AddParameter(paramList, sqlString, "and a.CustomField4 >= ?\n", settings.CustomValue4From);
			if (settings.CustomValue4To != string.Empty)
				AddParameter(paramList, sqlString, "and a.CustomField4 <= ?\n", settings.CustomValue4To);
			if (settings.CustomValue5From != string.Empty)
				AddParameter(paramList, sqlString, "and a.CustomField5 >= ?\n", settings.CustomValue5From);
			if (settings.CustomValue5To != string.Empty)
				AddParameter(paramList, sqlString, "and a.CustomField5 <= ?\n", settings.CustomValue5To);

			dbCommand.CommandText = sqlString.ToString();
		}

		/// <summary>
		/// Writes the mask values directly into an IN list. An empty list appends "and 1=0", so the
		/// query returns no rows at all.
		/// </summary>
		private void AddFlagFilters(StringBuilder sqlString, System.Collections.Generic.List<uint> list)
		{
			if (list.Count == 0)
			{
				sqlString.Append("and 1=0 ");
			}
			else 
			{
				sqlString.Append("and a.FlagsFormDelivery in (");
				// Example: masks 2 and 5 give "and a.FlagsFormDelivery in (2, 5)".
				for (int i=0; i<list.Count; i++)
				{
					if (i > 0)
						sqlString.Append(", ");
					sqlString.AppendFormat("{0}", list[i]);
				}
				sqlString.Append(")\n");
			}
		}

		public override DataSet Execute(QuerySettings settings, DbOperationContext dbOperation)
		{
			CustomerQuerySettings theSettings = settings as CustomerQuerySettings;

			if (theSettings == null)
			{
				throw new System.ArgumentException("CustomerQueryExecutor Execute method must receive a CustomerQuerySettings type parameter.");
			}

			// When no context is supplied, one is obtained with false as its argument and closed
			// in the same finally block.
			if (dbOperation == null)
				dbOperation = DbManager.Instance.GetOperationContext(false);

			try	
			{
				dbOperation.Open ();

				using (IDbCommand dbCommand = dbOperation.CreateCommand())
				{
					GetQueryString(dbCommand, theSettings);

					// Here the dbOperation will be responsible of building the
					// adapter depending on the type of adapter that the 
					// current database allows the ado.net framework to create
					IDbDataAdapter dbAdapter = dbOperation.CreateDataAdapter(dbCommand);
					DataSet outputData = new DataSet();

					dbOperation.FillDataAdapter(dbAdapter, outputData);

					return outputData;
				}
			}
			finally
			{
				dbOperation.Close ();
			}
		}
	}
}
