namespace Sage.Zenvato.Common
{
	using System;
	using System.ComponentModel;
	using System.Text;
	using DataTypes;
	using Sage.DALRONO.RALNONO.Framework.DataTypes;

	/// <summary>
	/// A wrapper class of query settings.
	/// </summary>
	public class SetMultipleRecordsInactiveQuerySettings : QuerySettings
	{
		#region member variable
		/// <summary>
		/// Builds the query that lists active customers, vendors or inventory items with no
		/// activity before a cut-off date.
		/// </summary>
		private MaintenanceTypes m_maintenanceType;
		private DateTime m_dateLastActivity;
		#endregion member variable

		#region enum
		/// <summary>
		/// Maintenance types to set inactive
		/// </summary>
		public enum MaintenanceTypes
		{
			/// <summary>
			/// Customer maintenance - set inactive
			/// </summary>
			[Description("Customer")] Customer,

			/// <summary>
			/// Vendor maintenance - set inactive
			/// </summary>
			[Description("Vendor")] Vendor,

			/// <summary>
			/// Inventory Item maintenance - set inactive
			/// </summary>
			[Description("Inventory Item")]InventoryItem,
		}
		#endregion enum

		/// <summary>
		/// Initializes a new instance of the <see cref="SetMultipleRecordsInactiveQuerySettings"/> class.
		/// </summary>
		/// <param name="maintenanceType">Type of the maintenance.</param>
		/// <param name="dateLastActivity">Last activity date.</param>
		public SetMultipleRecordsInactiveQuerySettings(MaintenanceTypes maintenanceType, DateTime dateLastActivity)
		{
			m_maintenanceType = maintenanceType;
			m_dateLastActivity = dateLastActivity;
			// The query fragments are chosen only here. The MaintenanceType setter changes the
			// field alone, so QueryString keeps the constructor's text.
			SetQueryString();
		}

		#region member variable(Query Strings)
		/// <summary>
		/// the string of query statement
		/// </summary>
		public string s_querySelect;

		/// <summary>
		/// the string of query statement
		/// </summary>
		public string s_queryFrom;

		/// <summary>
		/// the string of query statement
		/// </summary>
		public string s_queryWherePart1;

		/// <summary>
		/// the string of query statement
		/// </summary>
		public string s_queryWherePart2;

		/// <summary>
		/// the string of query statement
		/// </summary>
		public string s_queryWherePart3;

		/// <summary>
		/// the string of query statement
		/// </summary>
		public string s_queryWherePart4;

		/// <summary>
		/// the string of query statement
		/// </summary>
		public string s_queryOrderBy;
		#endregion member variable

		#region Properties

		/// <summary>
		/// Gets and sets the maintenance type
		/// </summary>
		public MaintenanceTypes MaintenanceType
		{
			get
			{
				return m_maintenanceType;
			}
			set
			{
				m_maintenanceType = value;
			}
		}

		/// <summary>
		/// Gets the last activity date
		/// </summary>
		public DateTime LastActivityDate
		{
			get
			{
				return m_dateLastActivity;
			}
		}

		/// <summary>
		/// Gets the query string based on input
		/// </summary>
		public virtual string QueryString
		{
			get
			{
				var sb = new StringBuilder(s_querySelect);
				sb.Append(s_queryFrom);
				sb.Append(s_queryWherePart1);

				// Month and day are not zero-padded, so month 3 and day 7 end in "-3-7" inside the
				// date literal.
				string queryDate = string.Format("{0}-{1}-{2}", LastActivityDate.Year, LastActivityDate.Month, LastActivityDate.Day);
				// Doubled braces in the fragments survive Format as single braces, giving an ODBC
				// date literal such as {d '2020-3-7'}. Parts 2 and 3 both use the same date as
				// {0}.
				sb.Append(string.Format(s_queryWherePart2, queryDate));       //The parameter in this query program changes
				sb.Append(string.Format(s_queryWherePart3, queryDate));       //The parameter in this query program changes
				sb.Append(s_queryWherePart4);
				sb.Append(s_queryOrderBy);

				return sb.ToString();
			}
		}
		#endregion Properties

		/// <summary>
		/// Sets query based on property settings (maintenanceType)
		/// </summary>
		private void SetQueryString()
		{
			switch (MaintenanceType)
			{
				case MaintenanceTypes.Customer:
				{
					s_querySelect = "SELECT CustomerRecordNumber, CustomerID AS 'Customer ID', Customer_Bill_Name AS 'Customer Name', Balance, IsProspect, LastInvoiceDate, Last_Pmnt_Date, CustomerSince ";
					s_queryFrom = "FROM Customers ";

					// The fragments must be joined in order. Part 1 opens the brackets that part 4
					// closes. A row matches if its last invoice and payment are both before the
					// cut-off with at least one present, if it has neither and its start date is
					// before the cut-off, or if all three are null.
					s_queryWherePart1 = "where (CustomerIsInactive = 0) AND (((LastInvoiceDate is NOT NULL OR Last_Pmnt_Date is NOT NULL) ";
					s_queryWherePart2 = "AND ((LastInvoiceDate is NULL OR LastInvoiceDate < {{d '{0}'}}) AND (Last_Pmnt_Date is NULL OR Last_Pmnt_Date < {{d '{0}'}}))) ";
					s_queryWherePart3 = "OR ((LastInvoiceDate is NULL AND Last_Pmnt_Date is NULL) AND CustomerSince < {{d '{0}'}}) ";
					s_queryWherePart4 = "OR (LastInvoiceDate is NULL AND Last_Pmnt_Date is NULL AND CustomerSince is NULL )) ";

					s_queryOrderBy = "ORDER BY CustomerID";
					break;
				}

				case MaintenanceTypes.Vendor:
				{
					s_querySelect = "SELECT VendorRecordNumber, VendorID AS 'Vendor ID', Name AS 'Vendor Name', Balance, LastInvoiceDate, LastPaymentDate, VendorSince ";
					s_queryFrom = "FROM Vendors ";

					// Vendors use the same three-way test as customers, with their own column
					// names.
					s_queryWherePart1 = "where (IsInactive = 0) AND (((LastInvoiceDate is NOT NULL OR LastPaymentDate is NOT NULL) ";
					s_queryWherePart2 = "AND ((LastInvoiceDate is NULL OR LastInvoiceDate < {{d '{0}'}}) AND (LastPaymentDate is NULL OR LastPaymentDate < {{d '{0}'}}))) ";
					s_queryWherePart3 = "OR ((LastInvoiceDate is NULL AND LastPaymentDate is NULL) AND VendorSince < {{d '{0}'}}) ";
					s_queryWherePart4 = "OR (LastInvoiceDate is NULL AND LastPaymentDate is NULL AND VendorSince is NULL )) ";

					s_queryOrderBy = "ORDER BY VendorID";
					break;
				}

				case MaintenanceTypes.InventoryItem:
				{
					s_querySelect = @"SELECT 
                                        LineItem.ItemRecordNumber, 
                                        LineItem.ItemID AS 'Item ID', 
                                        LineItem.ItemDescription AS 'Description', 
                                        CASE LineItem.ItemClass
                                           WHEN 0 THEN 'Non-stock item'
                                           WHEN 1 THEN 'Stock item'
                                           WHEN 2 THEN 'Description only'
                                           WHEN 3 THEN 'Assembly'
                                           WHEN 4 THEN 'Service'
                                           WHEN 5 THEN 'Labor'
                                           WHEN 6 THEN 'Activity item'
                                           WHEN 7 THEN 'Charge item'
                                           WHEN 8 THEN 'Master Stock item'
                                           WHEN 9 THEN 'Substock item'
                                           WHEN 10 THEN 'Serialized Stock item'
                                           WHEN 11 THEN 'Serialized Assembly'
                                        END AS 'Item Class', 
                                       LastTransactionDate ";
					// The left outer join keeps every item, with a null LastTransactionDate for items
					// with no row in the listed journals. Otherwise LastTransactionDate is the latest RowDate among those rows.
					s_queryFrom = @"FROM LineItem LEFT OUTER JOIN ( SELECT ItemRecordNumber, MAX(RowDate) AS LastTransactionDate FROM JrnlRow WHERE ItemRecordNumber <> 0 AND Journal IN (1,2,3,4,7,8,10,11,12) GROUP BY ItemRecordNumber ) AS RowActivity ON LineItem.ItemRecordNumber = RowActivity.ItemRecordNumber ";

					// Classes 6 and 7, the activity and charge items in the CASE above, are never
					// offered. The trailing AND is completed by part 2.
					s_queryWherePart1 = "WHERE ItemClass NOT IN (6,7) AND (ItemIsInactive = 0) AND ";
					s_queryWherePart2 = "( LastTransactionDate IS NULL OR LastTransactionDate < {{d '{0}'}} )";
					// Parts 3 and 4 are empty here, so formatting them adds nothing.
					s_queryWherePart3 = "";
					s_queryWherePart4 = "";

					s_queryOrderBy = "ORDER BY LineItem.ItemID";
					break;
				}
			}
		}
	}
}
