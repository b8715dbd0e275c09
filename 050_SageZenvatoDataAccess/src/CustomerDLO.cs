using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Text;

using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

using PropEnums = Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.DataAccess
{
  /// <summary>
  /// Data Access Object (DAO) class for Customer entities.
  /// This class is designed as a singleton to minimize resource utilization by managing Data Access Objects.
  /// </summary>
  public class CustomerDLO : MaintenanceDLO
  {
    /// <summary>
    /// Constant string for getting the Customer Balance as of a date.  {0} is a date.
    /// </summary>
    const string m_currBalSQLStr =
     "SELECT IFNULL(Balance,0) - IFNULL(JRNL.FutureTrx,0) as CurrentBalance " +
     "FROM Customers AS C " +
     "LEFT OUTER JOIN " +
     "(SELECT CustVendId, IFNULL(SUM (CASE WHEN JournalEx IN (8, 9, 10) THEN MainAmount ELSE TotalInvoicePaid END ), 0) AS FutureTrx " +
     "FROM JrnlHdr " +
     "WHERE " +
     "(TrxIsPosted=1) AND " +
     "(Module = 'R') AND " +
     "(TransactionDate > '{0}') " +
     "GROUP BY CustVendId) JRNL " +
     "ON " +
     "C.CustomerRecordNumber = JRNL.CustVendId " +
     "WHERE C.CustomerID = ?";

    /// <summary>
    /// Constant string for getting the Customer Forward Balance as of a specified date.  
    /// </summary>
    const string m_calcForwardBalSQLStr =
      "SELECT IFNULL(SUM(CASE WHEN JournalEx IN (8, 9, 10) THEN MainAmount ELSE TotalInvoicePaid END), 0) FROM Customers AS C, JrnlHdr AS JRNL " +
      "WHERE C.CustomerID = ? AND " +
      "C.CustomerRecordNumber = JRNL.CustVendId AND " +
      "(TrxIsPosted=1) AND " +
      "(Module = 'R') AND " +
      "(TransactionDate <= ?)";

    /// <summary>
    /// Constant string for calculating the Forward Balance of multiple Customers at a specified date.
    /// </summary>
    const string m_calcGroupForwardBalSQLStr =
      "select CUST.CustomerID, CUST.CustomerRecordNumber, IFNULL(SUM(CASE WHEN JournalEx IN (8, 9, 10) THEN MainAmount ELSE TotalInvoicePaid END), 0) " +
      "from Customers as CUST, JrnlHdr AS JRNL " +
      "where CUST.CustomerRecordNumber = JRNL.CustVendId " +
      "and CUST.CustomerRecordNumber IN() " +
      "and JRNL.Module = 'R' " +
      "and JRNL.TrxIsPosted = 1 " +
      "and JRNL.TransactionDate <= ? " +
      "group by CUST.CustomerID, CUST.CustomerRecordNumber";

    /// <summary>
    /// Constant length for the CustomerID data field.  Used for key validations, etc.
    /// </summary>
    const uint LENGTH_CUSTOMER_ID = 20;

    /// <summary>
    /// Static DLO instance.  This variable and s_syncRoot below are used to make sure that only a 
    /// single instance of this class is instantiated at any one time.
    /// </summary>
    private static volatile CustomerDLO s_DLO = null;

    /// <summary>
    /// GetBalanceAsOf - Based on the Customer ID, it will get the balance for the customer.
    /// as of the date param.
    /// </summary>
    /// <param name="customerID"> The customer's ID, all are unique? </param>
    /// <param name="date"> The date to query with</param>
    /// <param name="dbOperation">An instance of the DB implementation class for the ACS framework.  Call 'GetDbOperationContext(false)' to get an instance of <see cref="DbOperationContext"/>.</param>
    /// <returns> decimal representation of the balance</returns>
    public virtual decimal GetBalanceAsOf(string customerID,
                                          DateTime date,
                                          DbOperationContext dbOperation)
    {
      decimal result = 0.0M;

      // The caller must pass an open context. A closed one is logged and throws
      // InvalidOperationException before any command is built.
      if (!dbOperation.IsOpen)
      {
        Debug.Assert(dbOperation.State == ConnectionState.Open);
        Log.Error(LogFile.LogCategory.DataAccess, "Connection is not open");
        throw new InvalidOperationException("The connection must already be open");
      }

      IDbCommand command = dbOperation.CreateCommand();
      // The date is formatted as yyyy-MM-dd into the {0} placeholder; the customer ID is bound to
      // the single ?. The query gives the stored Balance minus posted receivable ('R') entries
      // dated after the given date. Journal types 8, 9 and 10 count MainAmount, and all others
      // count TotalInvoicePaid. Example: Balance 500 and 120 posted after the date gives 380.
      command.CommandText = string.Format(m_currBalSQLStr, date.ToString("yyyy-MM-dd"));
      command.CommandType = CommandType.Text;

      IDbDataParameter param = command.CreateParameter();
      param.DbType = DbType.String;
      param.Value = customerID;
      param.ParameterName = "@ID";
      command.Parameters.Add(param);

      CommandBehavior behaviorFlags = CommandBehavior.SingleResult;
      behaviorFlags |= CommandBehavior.SingleRow;

      using (IDataReader reader = command.ExecuteReader(behaviorFlags))
      {
        // The query yields at most one row. An unknown customer ID gives no row and leaves the
        // result at 0.
        while (reader.Read())
        {
          result = reader.GetDecimal(0);
        }
      }

      return result;
    }

    /// <summary>
    /// CalculateForwardBalanceAsOf - Based on the Customer ID, it will calculate the Forward Balance for the customer
    /// as of the date param.  The sum of all the posted receivable transactions for the customer, on or before the
    /// specified date, is returned.
    /// </summary>
    /// <param name="customerID">The customer's ID, all are unique.</param>
    /// <param name="date">The date to query with.</param>
    /// <param name="dbOperation">An instance of the DB implementation class for the ACS framework.  Call 'GetDbOperationContext(false)' to get an instance of <see cref="DbOperationContext"/>.</param>
    /// <returns>The forward balance.</returns>
    public virtual decimal CalculateForwardBalanceAsOf(string customerID,
                                                       DateTime date,
                                                       DbOperationContext dbOperation)
    {
      decimal result = 0.0M;

      if (!dbOperation.IsOpen)
      {
        Debug.Assert(dbOperation.State == ConnectionState.Open);
        Log.Error(LogFile.LogCategory.DataAccess, "Connection is not open");
        throw new InvalidOperationException("The connection must already be open");
      }

      IDbCommand command = dbOperation.CreateCommand();
      // This sums posted receivable entries on or before the date, with no stored Balance
      // involved. IFNULL turns "no entries" into 0.
      command.CommandText = m_calcForwardBalSQLStr;
      command.CommandType = CommandType.Text;

      IDbDataParameter param = command.CreateParameter();
      param.DbType = DbType.String;
      param.Value = customerID;
      // Parameters bind by position to the ?s, so the ID must be added before the date.
      param.ParameterName = DbManager.Instance.FormatParameter("ID");
      command.Parameters.Add(param);

      param = command.CreateParameter();
      param.DbType = DbType.Date;
      param.Value = date;
      param.ParameterName = DbManager.Instance.FormatParameter("TransactionDate");
      command.Parameters.Add(param);

      CommandBehavior behaviorFlags = CommandBehavior.SingleResult;
      behaviorFlags |= CommandBehavior.SingleRow;

      using (IDataReader reader = command.ExecuteReader(behaviorFlags))
      {
        // The SUM always returns exactly one row, so the loop assigns once.
        while (reader.Read())
        {
          result = reader.GetDecimal(0);
        }
      }

      return result;
    }

    /// <summary>
    /// Calculates the forward balance of a given set of customers as of the specified date.
    /// Usually called when deleting a customer and then reverses the transactions
    /// previously applied (after the 'delete' date) to the customer.
    /// The 'balance as of' for each customer is returned in a dictionary
    /// where customerRecordNumber is the key, forward balance is the value.
    /// </summary>
    /// <param name="customerNums">A collection of <see cref="Customer"/> record numbers.</param>
    /// <param name="endDate">A specified date.</param>    
    /// <returns>Dictionary where key is customerRecordNumber, value is the forward bal for the customer as of this date param.</returns>
    public virtual Dictionary<long, decimal> CalculateAsOfBalance(ICollection<long> customerNums, DateTime endDate)
    {
        Dictionary<long, decimal> asOfForwardBalances = null;

        // This method opens and disposes its own context, unlike the other balance methods, which
        // take one from the caller.
        using (DbOperationContext dctx = this.GetDbOperationContext(true))
        {
            if (!dctx.IsOpen)
            {
                Debug.Assert(dctx.State == ConnectionState.Open);
                Log.Error(LogFile.LogCategory.DataAccess, "Connection is not open");
                throw new InvalidOperationException("The connection must already be open");
            }

            // DateTime.MinValue is rejected as a date that was never set.
            if (endDate == DateTime.MinValue)
            {
                Log.Error(LogFile.LogCategory.DataAccess, "Invalid date argument for CalculateBalanceForDates() method");
                throw new ArgumentException("Invalid date argument for CalculateBalanceForDates()", "Date");
            }

            IDbCommand command = dctx.CreateCommand();

            command.CommandText = CustomerDLO.m_calcGroupForwardBalSQLStr;
            command.CommandType = CommandType.Text;
                        
            // This finds the empty IN() list of m_calcGroupForwardBalSQLStr. The search starts at
            // the first "and", and the list is accepted only if it lies within 40 characters after
            // it, which holds for the constant as written.
            int positionTransEndDate = command.CommandText.IndexOf("and", StringComparison.CurrentCultureIgnoreCase);
            // If the markers are not found, the IN() list stays empty and nothing is inserted.
            if (positionTransEndDate > 1)
              {
                int sageIdNumList = command.CommandText.IndexOf("IN()", positionTransEndDate, StringComparison.CurrentCultureIgnoreCase);

                if ((sageIdNumList > positionTransEndDate) && (sageIdNumList - positionTransEndDate < 40))
                {
                    // Adding 3 puts the insert point between the parentheses. Example: record
                    // numbers {12, 40} build "12,40," and the trailing comma is cut, giving
                    // "IN(12,40)".
                    sageIdNumList += 3; //move cursor past 'IN('
                    string custsForSelectedBatchInStatement = null;
                    //loop through customer record numbers
                    foreach (long num in customerNums)
                    {
                        custsForSelectedBatchInStatement = custsForSelectedBatchInStatement + num.ToString() + ',';
                    }

                    //method uses buidling of string instead of parameter adding to avoid issues with passing an indeterminate (yet valid) number of args
                    command.CommandText = command.CommandText.Insert(sageIdNumList, custsForSelectedBatchInStatement.Substring(0, custsForSelectedBatchInStatement.Length - 1));                    
                }
              }     

            //last param of query
            IDbDataParameter param1 = command.CreateParameter();

            param1.DbType = DbType.Date;
            // Only the date part is bound, so "TransactionDate <= ?" takes in every transaction of
            // the end day.
            param1.Value = endDate.Date;
            param1.ParameterName = DbManager.Instance.FormatParameter("TransactionEndDate");
            command.Parameters.Add(param1);

            DataSet resultSet = new DataSet();
            IDbDataAdapter adapter = dctx.CreateDataAdapter(command);
            dctx.FillDataAdapter(adapter, resultSet);

            using (DataTableReader dtReader = resultSet.CreateDataReader())
            { //get data from returned result set
                // Customers with no matching posted receivable entries return no row and so are
                // absent from the dictionary.
                if (dtReader.HasRows)
                {
                    asOfForwardBalances = new Dictionary<long, decimal>();
                    while (dtReader.Read())
                    {
                        // CustomerID (string) is Index at position 0.  CustomerRecordNumber (int) is Index at position 1.  Balance (dec) is Index at position 2.
                        asOfForwardBalances.Add(dtReader.GetInt32(1), dtReader.GetDecimal(2));
                    }
                }
            }
        }
        // This is null, not an empty dictionary, when no customer in the set has matching entries.
        return asOfForwardBalances;
    }

    /// <summary>
    /// Disallow instantiation of a new data access object (DAO) for this object.
    /// Enforced by the singleton pattern.
    /// </summary>
    protected CustomerDLO()
    {
    }

    /// <summary>
    /// The name of the Table that maps to this data access layer.
    /// </summary>
    public override string TableName { get { return "Customers"; } }

    /// <summary>
    /// Returns the name of the column in the underlying TableName table that is used to track
    /// the revision number for rows in the table.  Formatted as a comma-delimited list of name/value
    /// pairs in the format:  "ColumnName : ColumnValue"
    /// </summary>
    public override string RevisionColumnNames
    {
      get
      {
        return "LastUpdateCounter";
      }
    }

    /// <summary>
    /// Gets the name of the column in the underlying TableName table that indicates whether
    /// the object (by key) is inactive or not.
    /// </summary>
    protected override string InactiveColumnName
    {
      get
      {
        return "CustomerIsInactive";
      }
    }

    /// <summary> 
    /// This function creates a concrete instance of a Data Holder Object (DHO) specific to this class.  Implemented
    /// by a derived class.
    /// </summary>
    /// <returns>A concrete <see cref="Sage.SBD.ACS.Framework.DataAccess.EntityDHO">EntityDHO</see> that is specific to this
    /// data access class.</returns>
    public override EntityDHO CreateDHO()
    {
      //
      // Create the derived type 
      //
      return new CustomerDHO();
    }

    /// <summary>
    /// Returns the name of a table column that corresponds to the given field.  Implemented by
    /// derived class.
    /// </summary>
    public override string ColumnNameFromEnum(Enum value)
    {
      string result = null;

      switch ((PropEnums.CustomerProperty)value)
      {
        case PropEnums.CustomerProperty.Balance:
          result = "Balance";
          break;
        case PropEnums.CustomerProperty.BillPresentmentEnabled:
          result = "BillPresentmentEnabl";
          break;
        case PropEnums.CustomerProperty.Category:
          result = "Customer_Type";
          break;
        case PropEnums.CustomerProperty.CcHolderInfo_Name:
          result = "Cardholder_Name";
          break;
        case PropEnums.CustomerProperty.CcHolderInfo_Address1:
          result = "Cardholder_Address1";
          break;
        case PropEnums.CustomerProperty.CcHolderInfo_Address2:
          result = "Cardholder_Address2";
          break;
        case PropEnums.CustomerProperty.CcHolderInfo_City:
          result = "Cardholder_City";
          break;
        case PropEnums.CustomerProperty.CcHolderInfo_State:
          result = "Cardholder_State";
          break;
        case PropEnums.CustomerProperty.CcHolderInfo_Zip:
          result = "Cardholder_ZIP";
          break;
        case PropEnums.CustomerProperty.CcHolderInfo_Country:
          result = "Cardholder_Country";
          break;
        case PropEnums.CustomerProperty.CcStoredAccountReference:
          result = "CcStoredAcctRef";
          break;
        case PropEnums.CustomerProperty.CcMaskedNumber:
          result = "CcMaskedNumber";
          break;
        case PropEnums.CustomerProperty.CcExpireDate:
          result = "CcExpireDate";
          break;
        case PropEnums.CustomerProperty.CreditStatus:
          result = "CreditStatus";
          break;
        case PropEnums.CustomerProperty.DateAdded:
          result = "CustomerSince";
          break;
        case PropEnums.CustomerProperty.DaysToPayInvoices:
          result = "DaysToPayInvoices";
          break;
        case PropEnums.CustomerProperty.DefaultCashAccount:
          result = "DefCashAcct_RecNum";
          break;
        case PropEnums.CustomerProperty.DefaultPaymentMethod:
          result = "DefaultPaymentMethod";
          break;
        case PropEnums.CustomerProperty.Description:
          result = "Customer_Bill_Name";
          break;
        case PropEnums.CustomerProperty.Email:
          result = "eMail_Address";
          break;
        case PropEnums.CustomerProperty.FaxNumber:
          result = "FAX_Number";
          break;
        case PropEnums.CustomerProperty.FormDeliveryFlags:
          result = "FlagsFormDelivery";
          break;
        case PropEnums.CustomerProperty.Guid:
          result = "GUID";
          break;
        case PropEnums.CustomerProperty.ID:
          result = "CustomerID";
          break;
        case PropEnums.CustomerProperty.IsInactive:
          result = "CustomerIsInactive";
          break;
        case PropEnums.CustomerProperty.IsProspect:
          result = "IsProspect";
          break;
        case PropEnums.CustomerProperty.LastInvoiceAmount:
          result = "Last_Invoice_Amt";
          break;
        case PropEnums.CustomerProperty.LastInvoiceDate:
          result = "LastInvoiceDate";
          break;
        case PropEnums.CustomerProperty.LastPaymentAmount:
          result = "Last_Pmnt_Amnt";
          break;
        case PropEnums.CustomerProperty.LastPaymentDate:
          result = "Last_Pmnt_Date";
          break;
        case PropEnums.CustomerProperty.LastStatementDate:
          result = "LastStatementDate";
          break;
        case PropEnums.CustomerProperty.NumberOfPaidInvoices:
          result = "NumOfPaidInvoices";
          break;
        case PropEnums.CustomerProperty.OpenPO:
          result = "OpenPO";
          break;
        case PropEnums.CustomerProperty.OurAccount:
          result = "AccountNumber";
          break;
        case PropEnums.CustomerProperty.PaymentTerms_DueDays:
          result = "Terms_DueDays";
          break;
        case PropEnums.CustomerProperty.PaymentTerms_DiscountDays:
          result = "Terms_DiscDays";
          break;
        case PropEnums.CustomerProperty.PaymentTerms_DiscountPercent:
          result = "Terms_DiscountPcnt";
          break;
        case PropEnums.CustomerProperty.PaymentTerms_CreditLimit:
          result = "Terms_CreditLimit";
          break;
        case PropEnums.CustomerProperty.PaymentTerms_ChargeInterest:
          result = "Terms_ChgInterest";
          break;
        case PropEnums.CustomerProperty.PaymentTerms_IsCOD:
          result = "Terms_COD";
          break;
        case PropEnums.CustomerProperty.PaymentTerms_IsPrepay:
          result = "Terms_Prepay";
          break;
        case PropEnums.CustomerProperty.PaymentTerms_DayIsActual:
          result = "TermsDaysAreActual";
          break;
        case PropEnums.CustomerProperty.PaymentTerms_IsDueMonthEnd:
          result = "TermsDueAtMonthEnd";
          break;
        case PropEnums.CustomerProperty.PhoneNumber:
          result = "Phone_Number";
          break;
        case PropEnums.CustomerProperty.PhoneNumber2:
          result = "PhoneNumber2";
          break;
        case PropEnums.CustomerProperty.PriceLevel:
          result = "PriceLevel";
          break;
        case PropEnums.CustomerProperty.PrimaryContactName:
          result = "Contact";
          break;
        case PropEnums.CustomerProperty.RecordNumber:
          result = "CustomerRecordNumber";
          break;
        case PropEnums.CustomerProperty.ReplaceItemIDFormOpt:
          result = "ReplaceItemIDFormOpt";
          break;
        case PropEnums.CustomerProperty.Revision:
          result = "LastUpdateCounter";
          break;
        case PropEnums.CustomerProperty.SalesRepRecordNumber:
          result = "EmpRecordNumber";
          break;
        case PropEnums.CustomerProperty.SalesTaxResaleNumber:
          result = "SalesTaxResaleNum";
          break;
        case PropEnums.CustomerProperty.ShipVia:
          result = "WhichShipVia";
          break;
        case PropEnums.CustomerProperty.UsePaymentDefaults:
          result = "UsePaymentDefaults";
          break;
        case PropEnums.CustomerProperty.UsePaymentDefaultsForPMAndCA:
          result = "UsePMAndCAPaymentDef";
          break;
        case PropEnums.CustomerProperty.UseStandardTerms:
          result = "Use_Std_Terms";
          break;
        case PropEnums.CustomerProperty.UsualSalesAccount:
          result = "GLAcntNumber";
          break;
        case PropEnums.CustomerProperty.WebAddress:
          result = "WEB_Address";
          break;
       case PropEnums.CustomerProperty.LastSavedAt:
          result = "LastSavedAt";
          break;
       case PropEnums.CustomerProperty.CreditStatusMsg:
          result = "CreditStatusMsg";
          break;
       case PropEnums.CustomerProperty.ACHStoredAccountReference:
          result = "ACHStoredAcctRef";
          break;
       case PropEnums.CustomerProperty.ACHMaskedBankAccountNumber:
          result = "MaskedBankAcctNum";
          break;
      }

      // This returns null for any property not listed.
      return result;
    }

    /// <summary>
    /// Returns the name of a table column that corresponds to the given property.  Implemented by
    /// derived class.
    /// </summary>
    public override string ColumnNameFromProperty(string propertyName)
    {
      string result = null;

      switch (propertyName)
      {
        case "Balance":
          result = "Balance";
          break;
        case "BillPresentmentEnabled":
          result = "BillPresentmentEnabl";
          break;
        case "Category":
          result = "Customer_Type";
          break;
        case "CcHolderInfo_Name":
          result = "Cardholder_Name";
          break;
        case "CcHolderInfo_Address1":
          result = "Cardholder_Address1";
          break;
        case "CcHolderInfo_Address2":
          result = "Cardholder_Address2";
          break;
        case "CcHolderInfo_City":
          result = "Cardholder_City";
          break;
        case "CcHolderInfo_State":
          result = "Cardholder_State";
          break;
        case "CcHolderInfo_Zip":
          result = "Cardholder_ZIP";
          break;
        case "CcHolderInfo_Country":
          result = "Cardholder_Country";
          break;
        case "CcStoredAccountReference":
          result = "CcStoredAcctRef";
          break;
        case "CcMaskedNumber":
          result = "CcMaskedNumber";
          break;
        case "CcExpireDate":
          result = "CcExpireDate";
          break;
        case "CreditStatus":
          result = "CreditStatus";
          break;
        case "DateAdded":
          result = "CustomerSince";
          break;
        case "DaysToPayInvoices":
          result = "DaysToPayInvoices";
          break;
        case "DefaultCashAccount":
          result = "DefCashAcct_RecNum";
          break;
        case "DefaultPaymentMethod":
          result = "DefaultPaymentMethod";
          break;
        case "Description":
          result = "Customer_Bill_Name";
          break;
        case "Email":
          result = "eMail_Address";
          break;
        case "FaxNumber":
          result = "FAX_Number";
          break;
        case "FormDeliveryFlags":
          result = "FlagsFormDelivery";
          break;
        case "Guid":
          result = "GUID";
          break;
        case "ID":
          result = "CustomerID";
          break;
        case "IsInactive":
          result = "CustomerIsInactive";
          break;
        case "IsProspect":
          result = "IsProspect";
          break;
        case "LastInvoiceAmount":
          result = "Last_Invoice_Amt";
          break;
        case "LastInvoiceDate":
          result = "LastInvoiceDate";
          break;
        case "LastPaymentAmount":
          result = "Last_Pmnt_Amnt";
          break;
        case "LastPaymentDate":
          result = "Last_Pmnt_Date";
          break;
        case "LastStatementDate":
          result = "LastStatementDate";
          break;
        case "NumberOfPaidInvoices":
          result = "NumOfPaidInvoices";
          break;
        case "OpenPO":
          result = "OpenPO";
          break;
        case "OurAccount":
          result = "AccountNumber";
          break;
        case "PaymentTerms_DueDays":
          result = "Terms_DueDays";
          break;
        case "PaymentTerms_DiscountDays":
          result = "Terms_DiscDays";
          break;
        case "PaymentTerms_DiscountPercent":
          result = "Terms_DiscountPcnt";
          break;
        case "PaymentTerms_CreditLimit":
          result = "Terms_CreditLimit";
          break;
        case "PaymentTerms_ChargeInterest":
          result = "Terms_ChgInterest";
          break;
        case "PaymentTerms_IsCOD":
          result = "Terms_COD";
          break;
        case "PaymentTerms_IsPrepay":
          result = "Terms_Prepay";
          break;
        case "PaymentTerms_DayIsActual":
          result = "TermsDaysAreActual";
          break;
        case "PaymentTerms_IsDueMonthEnd":
          result = "TermsDueAtMonthEnd";
          break;
        case "PhoneNumber":
          result = "Phone_Number";
          break;
        case "PhoneNumber2":
          result = "PhoneNumber2";
          break;
        case "PriceLevel":
          result = "PriceLevel";
          break;
        case "PrimaryContactName":
          result = "Contact";
          break;
        case "RecordNumber":
          result = "CustomerRecordNumber";
          break;
        case "ReplaceItemIDFormOpt":
          result = "ReplaceItemIDFormOpt";
          break;
        case "Revision":
          result = "LastUpdateCounter";
          break;
        case "SalesRepRecordNumber":
          result = "EmpRecordNumber";
          break;
        case "SalesTaxResaleNumber":
          result = "SalesTaxResaleNum";
          break;
        case "ShipVia":
          result = "WhichShipVia";
          break;
        case "UsePaymentDefaults":
          result = "UsePaymentDefaults";
          break;
        case "UsePaymentDefaultsForPMAndCA":
          result = "UsePMAndCAPaymentDef";
          break;
        case "UseStandardTerms":
          result = "Use_Std_Terms";
          break;
        case "UsualSalesAccount":
          result = "GLAcntNumber";
          break;
        case "WebAddress":
          result = "WEB_Address";
          break;
        case "LastSavedAt":
         result = "LastSavedAt";
          break;
        case "CreditStatusMsg":
         result = "CreditStatusMsg";
          break; 
        case "ACHStoredAccountReference":
         result = "ACHStoredAcctRef";
          break;
        case "ACHMaskedBankAccountNumber":
         result = "MaskedBankAcctNum";
          break;
      }

      // This returns null for any name not listed. Matching is case-sensitive.
      return result;
    }

    /// <summary>
    /// Creates a new query parameter in the given parameterized query command using the given 
    /// table column.  Handles the conversion of the given DHO object property to the correct data type
    /// to be inserted into the parameterized query.  The DHO value will be appended to the end of the 
    /// collection of parameters for the given command.  Implemented by derived class.
    /// </summary>
    /// <param name="command">A <see cref="IDbCommand" /> to append the new parameter to.  The 
    /// command's 'CommandType' property should already be set to CommandType.Text.</param>
    /// <param name="parameterName">The name to give the new parameter.  This parameter is usually in
    /// the form: "PropertyName", without quotes.  If the name of the parameter must be overridden, this argument
    /// allows the caller to specify a new name for it.</param>
    /// <param name="sortOrder">A <see cref="PropertySortOrder" /> containing the property that
    /// the parameter corresponds to.  This will then be the column into which the DHO object values
    /// are stored.</param>
    /// <param name="dho">The concrete <see cref="EntityDHO" /> object containing a value to send to 
    /// the parameterized query.</param>
    /// <returns>An <see cref="IDbDataParameter" /> that was created and added to the given
    /// <see cref="IDbCommand" />.</returns>
    protected override IDbDataParameter AppendValueParameter(IDbCommand command,
                                                             string parameterName,
                                                             PropertySortOrder sortOrder,
                                                             EntityDHO dho)
    {
      CustomerDHO customerDHO = (CustomerDHO)dho;
      IDbDataParameter param = command.CreateParameter();
      switch ((PropEnums.CustomerProperty)sortOrder.Property)
      {
        case PropEnums.CustomerProperty.Balance:
          param.Value = customerDHO.Balance;
          param.DbType = DbType.Decimal;
          // Every money and percent field uses precision 39 and scale 19 across insert, update and
          // value parameters.
          param.Precision = 39;
          param.Scale = 19;
          break;
        case PropEnums.CustomerProperty.BillPresentmentEnabled:
          param.Value = customerDHO.BillPresentmentEnabled;
          param.DbType = DbType.Byte;
          break;
        case PropEnums.CustomerProperty.Category:
          param.Value = customerDHO.Category;
          param.DbType = DbType.String;
          param.Size = 8;
          break;
        case PropEnums.CustomerProperty.CcHolderInfo_Name:
          param.Value = customerDHO.CcHolderInfo.Name;
          param.DbType = DbType.String;
          param.Size = 39;
          break;
        case PropEnums.CustomerProperty.CcHolderInfo_Address1:
          param.Value = customerDHO.CcHolderInfo.Address1;
          param.DbType = DbType.String;
          param.Size = 50;
          break;
        case PropEnums.CustomerProperty.CcHolderInfo_Address2:
          param.Value = customerDHO.CcHolderInfo.Address2;
          param.DbType = DbType.String;
          param.Size = 50;
          break;
        case PropEnums.CustomerProperty.CcHolderInfo_City:
          param.Value = customerDHO.CcHolderInfo.City;
          param.DbType = DbType.String;
          param.Size = 20;
          break;
        case PropEnums.CustomerProperty.CcHolderInfo_State:
          param.Value = customerDHO.CcHolderInfo.State;
          param.DbType = DbType.String;
          param.Size = 2;
          break;
        case PropEnums.CustomerProperty.CcHolderInfo_Zip:
          param.Value = customerDHO.CcHolderInfo.Zip;
          param.DbType = DbType.String;
          param.Size = 12;
          break;
        case PropEnums.CustomerProperty.CcHolderInfo_Country:
          param.Value = customerDHO.CcHolderInfo.Country;
          param.DbType = DbType.String;
          param.Size = 15;
          break;
        case PropEnums.CustomerProperty.CcStoredAccountReference:
          param.Value = customerDHO.CcStoredAccountReference.ToByteArray();
          param.DbType = DbType.Binary;
          param.Size = 16;
          break;
        case PropEnums.CustomerProperty.CcMaskedNumber:
          param.Value = customerDHO.CcMaskedNumber;
          param.DbType = DbType.String;
          param.Size = 30;
          break;
        case PropEnums.CustomerProperty.CcExpireDate:
          param.Value = customerDHO.CcExpireDate;
          param.DbType = DbType.Date;
          break;
        case PropEnums.CustomerProperty.CreditStatus:
          param.Value = customerDHO.CreditStatus;
          param.DbType = DbType.UInt32;
          break;
        case PropEnums.CustomerProperty.DateAdded:
          param.Value = customerDHO.DateAdded;
          param.DbType = DbType.Date;
          break;
        case PropEnums.CustomerProperty.DaysToPayInvoices:
          param.Value = customerDHO.DaysToPayInvoices;
          param.DbType = DbType.Int32;
          break;
        case PropEnums.CustomerProperty.DefaultCashAccount:
          param.Value = customerDHO.DefaultCashAccount;
          param.DbType = DbType.UInt32;
          break;
        case PropEnums.CustomerProperty.DefaultPaymentMethod:
          param.Value = customerDHO.DefaultPaymentMethod;
          param.DbType = DbType.String;
          param.Size = 20;
          break;
        case PropEnums.CustomerProperty.Description:
          param.Value = customerDHO.Description;
          param.DbType = DbType.String;
          param.Size = 39;
          break;
        case PropEnums.CustomerProperty.Email:
          param.Value = customerDHO.Email;
          param.DbType = DbType.String;
          param.Size = 64;
          break;
        case PropEnums.CustomerProperty.FaxNumber:
          param.Value = customerDHO.FaxNumber;
          param.DbType = DbType.String;
          param.Size = 20;
          break;
        case PropEnums.CustomerProperty.FormDeliveryFlags:
          param.Value = customerDHO.FormDeliveryFlags;
          param.DbType = DbType.UInt32;
          break;
        case PropEnums.CustomerProperty.Guid:
          param.Value = customerDHO.Guid.ToByteArray();
          param.DbType = DbType.Binary;
          param.Size = 16;
          break;
        case PropEnums.CustomerProperty.ID:
          param.Value = customerDHO.ID;
          param.DbType = DbType.String;
          param.Size = 20;
          break;
        case PropEnums.CustomerProperty.IsInactive:
          param.Value = customerDHO.IsInactive;
          param.DbType = DbType.Byte;
          break;
        case PropEnums.CustomerProperty.IsProspect:
          param.Value = customerDHO.IsProspect;
          param.DbType = DbType.Byte;
          break;
        case PropEnums.CustomerProperty.LastInvoiceAmount:
          param.Value = customerDHO.LastInvoiceAmount;
          param.DbType = DbType.Decimal;
          param.Precision = 39;
          param.Scale = 19;
          break;
        case PropEnums.CustomerProperty.LastInvoiceDate:
          param.Value = customerDHO.LastInvoiceDate;
          param.DbType = DbType.Date;
          break;
        case PropEnums.CustomerProperty.LastPaymentAmount:
          param.Value = customerDHO.LastPaymentAmount;
          param.DbType = DbType.Decimal;
          param.Precision = 39;
          param.Scale = 19;
          break;
        case PropEnums.CustomerProperty.LastPaymentDate:
          param.Value = customerDHO.LastPaymentDate;
          param.DbType = DbType.Date;
          break;
        case PropEnums.CustomerProperty.LastStatementDate:
          param.Value = customerDHO.LastStatementDate;
          param.DbType = DbType.Date;
          break;
        case PropEnums.CustomerProperty.NumberOfPaidInvoices:
          param.Value = customerDHO.NumberOfPaidInvoices;
          param.DbType = DbType.UInt32;
          break;
        case PropEnums.CustomerProperty.OpenPO:
          param.Value = customerDHO.OpenPO;
          param.DbType = DbType.String;
          param.Size = 20;
          break;
        case PropEnums.CustomerProperty.OurAccount:
          param.Value = customerDHO.OurAccount;
          param.DbType = DbType.String;
          param.Size = 25;
          break;
        case PropEnums.CustomerProperty.PaymentTerms_DueDays:
          param.Value = customerDHO.PaymentTerms.DueDays;
          param.DbType = DbType.UInt16;
          break;
        case PropEnums.CustomerProperty.PaymentTerms_DiscountDays:
          param.Value = customerDHO.PaymentTerms.DiscountDays;
          param.DbType = DbType.UInt16;
          break;
        case PropEnums.CustomerProperty.PaymentTerms_DiscountPercent:
          param.Value = customerDHO.PaymentTerms.DiscountPercent;
          param.DbType = DbType.Decimal;
          param.Precision = 39;
          param.Scale = 19;
          break;
        case PropEnums.CustomerProperty.PaymentTerms_CreditLimit:
          param.Value = customerDHO.PaymentTerms.CreditLimit;
          param.DbType = DbType.Decimal;
          param.Precision = 39;
          param.Scale = 19;
          break;
        case PropEnums.CustomerProperty.PaymentTerms_ChargeInterest:
          param.Value = customerDHO.PaymentTerms.ChargeInterest;
          param.DbType = DbType.Byte;
          break;
        case PropEnums.CustomerProperty.PaymentTerms_IsCOD:
          param.Value = customerDHO.PaymentTerms.IsCOD;
          param.DbType = DbType.Byte;
          break;
        case PropEnums.CustomerProperty.PaymentTerms_IsPrepay:
          param.Value = customerDHO.PaymentTerms.IsPrepay;
          param.DbType = DbType.Byte;
          break;
        case PropEnums.CustomerProperty.PaymentTerms_DayIsActual:
          param.Value = customerDHO.PaymentTerms.DayIsActual;
          param.DbType = DbType.Byte;
          break;
        case PropEnums.CustomerProperty.PaymentTerms_IsDueMonthEnd:
          param.Value = customerDHO.PaymentTerms.IsDueMonthEnd;
          param.DbType = DbType.Byte;
          break;
        case PropEnums.CustomerProperty.PhoneNumber:
          param.Value = customerDHO.PhoneNumber;
          param.DbType = DbType.String;
          param.Size = 20;
          break;
        case PropEnums.CustomerProperty.PhoneNumber2:
          param.Value = customerDHO.PhoneNumber2;
          param.DbType = DbType.String;
          param.Size = 20;
          break;
        case PropEnums.CustomerProperty.PriceLevel:
          param.Value = customerDHO.PriceLevel;
          param.DbType = DbType.UInt16;
          break;
        case PropEnums.CustomerProperty.RecordNumber:
          param.Value = customerDHO.RecordNumber;
          param.DbType = DbType.Int32;
          break;
        case PropEnums.CustomerProperty.ReplaceItemIDFormOpt:
          param.Value = customerDHO.ReplaceItemIDFormOpt;
          param.DbType = DbType.UInt32;
          break;
        case PropEnums.CustomerProperty.Revision:
          param.Value = customerDHO.Revision;
          param.DbType = DbType.UInt32;
          break;
        case PropEnums.CustomerProperty.SalesRepRecordNumber:
          param.Value = customerDHO.SalesRepRecordNumber;
          param.DbType = DbType.UInt32;
          break;
        case PropEnums.CustomerProperty.SalesTaxResaleNumber:
          param.Value = customerDHO.SalesTaxResaleNumber;
          param.DbType = DbType.String;
          param.Size = 20;
          break;
        case PropEnums.CustomerProperty.ShipVia:
          param.Value = customerDHO.ShipVia;
          param.DbType = DbType.String;
          param.Size = 20;
          break;
        case PropEnums.CustomerProperty.UsePaymentDefaults:
          param.Value = customerDHO.UsePaymentDefaults;
          param.DbType = DbType.UInt32;
          break;
        case PropEnums.CustomerProperty.UsePaymentDefaultsForPMAndCA:
          param.Value = customerDHO.UsePaymentDefaultsForPMAndCA;
          param.DbType = DbType.UInt32;
          break;
        case PropEnums.CustomerProperty.UseStandardTerms:
          param.Value = customerDHO.UseStandardTerms;
          param.DbType = DbType.Byte;
          break;
        case PropEnums.CustomerProperty.UsualSalesAccount:
          param.Value = customerDHO.UsualSalesAccount;
          param.DbType = DbType.UInt32;
          break;
        case PropEnums.CustomerProperty.WebAddress:
          param.Value = customerDHO.WebAddress;
          param.DbType = DbType.String;
          param.Size = 255;
          break;
       case PropEnums.CustomerProperty.LastSavedAt:
          param.Value = customerDHO.LastSavedAt;
          param.DbType = DbType.DateTime;
          break;
       case PropEnums.CustomerProperty.CreditStatusMsg:
          param.Value = customerDHO.CreditStatusMsg;
          param.DbType = DbType.String;
          param.Size = 250;
          break;
       case PropEnums.CustomerProperty.ACHStoredAccountReference:
          param.Value = customerDHO.ACHStoredAccountReference.ToByteArray();
          param.DbType = DbType.Binary;
          param.Size = 16;
          break;
       case PropEnums.CustomerProperty.ACHMaskedBankAccountNumber:
          param.Value = customerDHO.ACHMaskedBankAccountNumber;
          param.DbType = DbType.String;
          param.Size = 30;
          break;
        default:
          // Unmapped properties throw here, while the column-name lookups return null for the same
          // case.
          throw new InvalidCastException("Unknown property given.");
      }

      //
      // Last, assign the parameter a name, add it, and return it
      //
      param.ParameterName = parameterName;
      command.Parameters.Add(param);
      return param;
    }

    /// <summary>
    /// Determines the table column(s) equivalents for the fields in the given key.  Implemented
    /// by derived class, assuming derived class provides its own implementation of 
    /// <see cref="KeyInfoBase" />.
    /// </summary>
    /// <param name="key">A derived <see cref="KeyInfoBase" /> that contains at least one key
    /// field.</param>
    /// <returns>One or more string names that correspond to column names in the TableName
    /// table.</returns>
    protected override string[] LookupKeyColumnNames(KeyInfoBase key)
    {
      string[] result = null;

      // This is matched by exact generic key type. The column order returned must match the order
      // of the values in the key.
      if (key is KeyInfo<bool, string>)
      {
        result = new string[] { "CustomerIsInactive",
                                 "CustomerID"
        };
      }
      else if (key is KeyInfo<int>)
      {
        result = new string[] { "CustomerRecordNumber" };
      }
      else if (key is KeyInfo<Guid>)
      {
        result = new string[] { "GUID" };
      }
      else if (key is KeyInfo<string>)
      {
        result = new string[] { "CustomerID" };
      }
      else
      {
        Log.Error(LogFile.LogCategory.DataAccess, "Bad key type given for Customer");
        // Unsupported key types are logged and rejected rather than returning null.
        throw new ArgumentException("Unknown key type", "key");
      }

      return result;
    }

    /// <summary>
    /// Determines whether the key values of the given key are within the bounds of the column lengths 
    /// of the TableName table.
    /// </summary>
    /// <param name="key">The <see cref="KeyInfoBase" /> to validate the lengths for.</param>
    /// <returns>'true' if the key's values are appropriate for the column lengths.  'false' if not.</returns>
    protected override bool ValidateKeyLengths(KeyInfoBase key)
    {
      bool result = true;
      //
      // Validation needed for the CustomerID field.
      //
      string[] columnNames = LookupKeyColumnNames(key);
      for (int i = 0; i < columnNames.Length; ++i)
      {
        string columnName = columnNames[i];
        if (columnName == "CustomerID")
        {
          // CustomerID is limited to 20 characters (LENGTH_CUSTOMER_ID). For the (bool, string)
          // key, the ID is at index 1, matching its place in LookupKeyColumnNames.
          result = (key.KeyValue(i) as string).Length <= CustomerDLO.LENGTH_CUSTOMER_ID;
        }
        // The loop stops at the first failing column, so result stays false.
        if (!result)
        {
          //
          // Invalid key given
          //
          break;
        }
      }

      return result;
    }

    /// <summary>
    /// Builds an appropriate <see cref="KeyInfoBase" /> object using the record contents found in the
    /// given <see cref="IDataRecord" />.  The key composition is determined by the given 
    /// keyInfoType parameter, which will be used internally.
    /// </summary>
    /// <param name="reader">An <see cref="IDataRecord" /> containing one row of data.</param>
    /// <param name="keyInfoType">Indicates the type of <see cref="KeyInfoBase" /> object to create, 
    /// and how to parse the result set.</param>
    /// <returns>An appropriate <see cref="KeyInfoBase" /> based on the result set
    /// available in the given reader.</returns>
    protected override KeyInfoBase GetKeyFromReader(IDataRecord reader,
                                                    KeyInfoBase keyInfoType)
    {
      KeyInfoBase key = null;

      if (keyInfoType is KeyInfo<bool, string>)
      {
        // CustomerIsInactive                            bit
        bool isInactive = GetBooleanByte(reader, 0);
        // CustomerID: nvarchar(20)
        string ID = GetString(reader, 1);

        key = new KeyInfo<bool, string>(isInactive, ID);
      }
      else
      {
        // Other key types are built by the base class.
        key = base.GetKeyFromReader(reader, keyInfoType);
      }

      return key;
    }

    /// <summary>
    /// An implementation of the <see cref="EntityDLO" /> class's virtual function PostExecuteCommand.  
    /// This implementation is specific to the Customer DLO because of the DHO specific return parameter.
    /// </summary>
    protected override void PostExecuteCommand(DbOperationType operation,
                                               EntityDHO dho,
                                               int groupNumber,
                                               DbOperationContext dbOperation,
                                               IDbCommand command)
    {
      // The base class runs first so its own post-processing is done before the record number is
      // copied.
      base.PostExecuteCommand(operation, dho, groupNumber, dbOperation, command);

      if (operation == DbOperationType.Insert)
      {
        CustomerDHO customerDHO = (CustomerDHO)dho;
        // Only group 0 of a newly added DHO takes the record number back. Later groups and other
        // operations leave RecordNumber as it is.
        if (groupNumber == 0 && customerDHO.IsAdded)
        {
          // After an insert, the first parameter is read as the new CustomerRecordNumber. This
          // relies on that output parameter being at index 0 of the command.
          IDbDataParameter param = command.Parameters[0] as IDbDataParameter;
          if (param != null)
          {
            //
            // Set RecordNumber on DHO from stored proc
            //
            customerDHO.RecordNumber = Convert.ToInt32(param.Value);
          }
        }
      }
    }

    /// <summary>
    /// An implementation of the virtual function in <see cref="EntityDLO">EntityDLO</see>.  This
    /// function fills a given data holder object with the information from a data record.
    /// </summary>
    /// <param name="groupNumber"></param>
    /// <param name="record"></param>
    /// <param name="baseDHO"></param>
    /// <param name="currentColumn"></param>
    protected override void FillDHOFromReader(int groupNumber,
                                              IDataRecord record,
                                              EntityDHO baseDHO,
                                              ref int currentColumn)
    {
      //
      // Always call base to fill the administrative section of the DHO.
      //
      base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

      CustomerDHO customerDHO = (CustomerDHO)baseDHO;

      switch (groupNumber)
      {
        case 0:
          // Every read here takes the next column in order, so this sequence must follow the group
          // 0 list in SelectFieldsForGroup exactly. currentColumn already points past the columns
          // filled by the base class.
          customerDHO.Balance = GetDecimal(record, currentColumn++);
          customerDHO.BillPresentmentEnabled = GetBooleanByte(record, currentColumn++);
          customerDHO.Category = GetString(record, currentColumn++);
          customerDHO.CcHolderInfo.Name = GetString(record, currentColumn++);
          customerDHO.CcHolderInfo.Address1 = GetString(record, currentColumn++);
          customerDHO.CcHolderInfo.Address2 = GetString(record, currentColumn++);
          customerDHO.CcHolderInfo.City = GetString(record, currentColumn++);
          customerDHO.CcHolderInfo.State = GetString(record, currentColumn++);
          customerDHO.CcHolderInfo.Zip = GetString(record, currentColumn++);
          customerDHO.CcHolderInfo.Country = GetString(record, currentColumn++);
          customerDHO.CcStoredAccountReference = GetGuid(record, currentColumn++);
          customerDHO.CcMaskedNumber = GetString(record, currentColumn++);
          customerDHO.CcExpireDate = GetNullableDateTime(record, currentColumn++);
          customerDHO.CreditStatus = (CustomerCreditStatus)GetUInt32(record, currentColumn++);
          // CustomField1..5 sit between CreditStatus and CustomerSince in the select list and fill
          // CustomFields[0..4].
          for (int i = 0; i < 5; ++i)
          {
            customerDHO.CustomFields[i] = GetString(record, currentColumn++);
          }
          customerDHO.DateAdded = GetNullableDateTime(record, currentColumn++);
          customerDHO.DaysToPayInvoices = GetInt32(record, currentColumn++);
          customerDHO.DefaultCashAccount = (int)GetUInt32(record, currentColumn++);
          customerDHO.DefaultPaymentMethod = GetString(record, currentColumn++);
          customerDHO.Description = GetString(record, currentColumn++);
          customerDHO.Email = GetString(record, currentColumn++);
          customerDHO.FaxNumber = GetString(record, currentColumn++);
          customerDHO.FormDeliveryFlags = GetUInt32(record, currentColumn++);
          customerDHO.Guid = GetGuid(record, currentColumn++);
          customerDHO.ID = GetString(record, currentColumn++);
          customerDHO.IsInactive = GetBooleanByte(record, currentColumn++);
          customerDHO.IsProspect = GetBooleanByte(record, currentColumn++);
          customerDHO.LastInvoiceAmount = GetDecimal(record, currentColumn++);
          customerDHO.LastInvoiceDate = GetNullableDateTime(record, currentColumn++);
          customerDHO.LastPaymentAmount = GetDecimal(record, currentColumn++);
          customerDHO.LastPaymentDate = GetNullableDateTime(record, currentColumn++);
          customerDHO.LastStatementDate = GetNullableDateTime(record, currentColumn++);
          customerDHO.NumberOfPaidInvoices = GetUInt32(record, currentColumn++);
          customerDHO.OpenPO = GetString(record, currentColumn++);
          customerDHO.OurAccount = GetString(record, currentColumn++);
          customerDHO.PaymentTerms.DueDays = GetUInt16(record, currentColumn++);
          customerDHO.PaymentTerms.DiscountDays = GetUInt16(record, currentColumn++);
          customerDHO.PaymentTerms.DiscountPercent = GetDecimal(record, currentColumn++);
          customerDHO.PaymentTerms.CreditLimit = GetDecimal(record, currentColumn++);
          customerDHO.PaymentTerms.ChargeInterest = GetBooleanByte(record, currentColumn++);
          customerDHO.PaymentTerms.IsCOD = GetBooleanByte(record, currentColumn++);
          customerDHO.PaymentTerms.IsPrepay = GetBooleanByte(record, currentColumn++);
          customerDHO.PaymentTerms.DayIsActual = GetBooleanByte(record, currentColumn++);
          customerDHO.PaymentTerms.IsDueMonthEnd = GetBooleanByte(record, currentColumn++);
          customerDHO.PhoneNumber = GetString(record, currentColumn++);
          customerDHO.PhoneNumber2 = GetString(record, currentColumn++);
          customerDHO.PriceLevel = GetUInt16(record, currentColumn++);
          customerDHO.PrimaryContactName = GetString(record, currentColumn++);
          customerDHO.RecordNumber = GetInt32(record, currentColumn++);
          customerDHO.ReplaceItemIDFormOpt = (ItemIDReplacement)GetUInt32(record, currentColumn++);
          // Revision is read into MyRevision. The update and where-parameter methods later compare
          // against and increment this value.
          customerDHO.MyRevision.RevisionNumber = GetUInt32(record, currentColumn++);
          customerDHO.SalesRepRecordNumber = (int)GetUInt32(record, currentColumn++);
          customerDHO.SalesTaxResaleNumber = GetString(record, currentColumn++);
          customerDHO.ShipVia = GetString(record, currentColumn++);
          // Stored as UInt32; any nonzero value reads as true.
          customerDHO.UsePaymentDefaults = GetUInt32(record, currentColumn++) != 0;
          customerDHO.UsePaymentDefaultsForPMAndCA = GetUInt32(record, currentColumn++) != 0;
          customerDHO.UseStandardTerms = GetBooleanByte(record, currentColumn++);
          customerDHO.UsualSalesAccount = (int)GetUInt32(record, currentColumn++);
          customerDHO.WebAddress = GetString(record, currentColumn++);
          customerDHO.LastSavedAt = GetDateTime(record, currentColumn++);
          customerDHO.CreditStatusMsg = GetString(record, currentColumn++);
          customerDHO.ACHStoredAccountReference = GetGuid(record, currentColumn++);
          customerDHO.ACHMaskedBankAccountNumber = GetString(record, currentColumn++);


          //
          // Reset the master IsDirty flag on the DHO, since we have retrieved fresh data for this
          // object and the DHO is in a 'clean' state.
          //
          customerDHO.IsUnchanged = true;
          break;


        case 1:
          // Payments are read before Sales because SelectFieldsForGroup lists Payments1..42 first
          // in group 1. The 42 entries per array must match the column count there.
          for (int i = 0; i < 42; ++i)
          {
            customerDHO.Payments[i] = GetDecimal(record, currentColumn++);
          }
          for (int i = 0; i < 42; ++i)
          {
            customerDHO.Sales[i] = GetDecimal(record, currentColumn++);
          }
          break;

        default:
          // Only groups 0 and 1 exist for customers; any other group throws.
          throw new ApplicationException(String.Format("Group {0} is not supported by {1}.",
                                                       groupNumber.ToString(),
                                                       this.GetType().Name));
      }
    }

    /// <summary>
    /// Determines the columns to select from the TableName table based on the given
    /// group number.  Presumes all mandatory entity data fields will be selected first
    /// by the base (EntityDLO) class.  This function should complete the comma-delimited select
    /// statement for the fields specific to this entity.
    /// </summary>
    /// <returns>Selection string fragment for the selection section of a
    /// SQL command statement.</returns>
    protected override string SelectFieldsForGroup(int groupNumber)
    {
      string result = base.SelectFieldsForGroup(groupNumber);
      // The separator is added only when the base class returned columns, so an empty base part
      // does not leave a leading comma.
      if (result != null && result.Length > 0)
      {
        result += ", ";
      }

      switch (groupNumber)
      {
        case 0:
          // Columns are read by position in FillDHOFromReader, so adding, removing or moving a
          // name here needs the same change there.
          result += @"""Balance"", ""BillPresentmentEnabl"", ""Customer_Type"", ""Cardholder_Name"", ""Cardholder_Address1"", ""Cardholder_Address2"", ""Cardholder_City"", ""Cardholder_State"", ""Cardholder_ZIP"", ""Cardholder_Country"", ""CcStoredAcctRef"", ""CcMaskedNumber"", ""CcExpireDate"", ""CreditStatus"", ""CustomField1"", ""CustomField2"", ""CustomField3"", ""CustomField4"", ""CustomField5"", ""CustomerSince"", ""DaysToPayInvoices"", ""DefCashAcct_RecNum"", ""DefaultPaymentMethod"", ""Customer_Bill_Name"", ""eMail_Address"", ""FAX_Number"", ""FlagsFormDelivery"", ""GUID"", ""CustomerID"", ""CustomerIsInactive"", ""IsProspect"", ""Last_Invoice_Amt"", ""LastInvoiceDate"", ""Last_Pmnt_Amnt"", ""Last_Pmnt_Date"", ""LastStatementDate"", ""NumOfPaidInvoices"", ""OpenPO"", ""AccountNumber"", ""Terms_DueDays"", ""Terms_DiscDays"", ""Terms_DiscountPcnt"", ""Terms_CreditLimit"", ""Terms_ChgInterest"", ""Terms_COD"", ""Terms_Prepay"", ""TermsDaysAreActual"", ""TermsDueAtMonthEnd"", ""Phone_Number"", ""PhoneNumber2"", ""PriceLevel"", ""Contact"", ""CustomerRecordNumber"", ""ReplaceItemIDFormOpt"", ""LastUpdateCounter"", ""EmpRecordNumber"", ""SalesTaxResaleNum"", ""WhichShipVia"", ""UsePaymentDefaults"", ""UsePMAndCAPaymentDef"", ""Use_Std_Terms"", ""GLAcntNumber"", ""WEB_Address"", ""LastSavedAt"", ""CreditStatusMsg"", ""ACHStoredAcctRef"", ""MaskedBankAcctNum""";
          break;

        case 1:
          result += @"""Payments1"", ""Payments2"", ""Payments3"", ""Payments4"", ""Payments5"", ""Payments6"", ""Payments7"", ""Payments8"", ""Payments9"", ""Payments10"", ""Payments11"", ""Payments12"", ""Payments13"", ""Payments14"", ""Payments15"", ""Payments16"", ""Payments17"", ""Payments18"", ""Payments19"", ""Payments20"", ""Payments21"", ""Payments22"", ""Payments23"", ""Payments24"", ""Payments25"", ""Payments26"", ""Payments27"", ""Payments28"", ""Payments29"", ""Payments30"", ""Payments31"", ""Payments32"", ""Payments33"", ""Payments34"", ""Payments35"", ""Payments36"", ""Payments37"", ""Payments38"", ""Payments39"", ""Payments40"", ""Payments41"", ""Payments42"", ""Sales1"", ""Sales2"", ""Sales3"", ""Sales4"", ""Sales5"", ""Sales6"", ""Sales7"", ""Sales8"", ""Sales9"", ""Sales10"", ""Sales11"", ""Sales12"", ""Sales13"", ""Sales14"", ""Sales15"", ""Sales16"", ""Sales17"", ""Sales18"", ""Sales19"", ""Sales20"", ""Sales21"", ""Sales22"", ""Sales23"", ""Sales24"", ""Sales25"", ""Sales26"", ""Sales27"", ""Sales28"", ""Sales29"", ""Sales30"", ""Sales31"", ""Sales32"", ""Sales33"", ""Sales34"", ""Sales35"", ""Sales36"", ""Sales37"", ""Sales38"", ""Sales39"", ""Sales40"", ""Sales41"", ""Sales42""";
          break;

        default:
          throw new ApplicationException(String.Format("Group {0} is not supported by {1}.",
                                                       groupNumber.ToString(),
                                                       this.GetType().Name));
      }

      return result;
    }

    /// <summary>
    /// An implementation of the virtual function in <see cref="EntityDLO">EntityDLO</see>.
    /// </summary>
    protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO,
                                                             IDbCommand command,
                                                             DbOperationContext dbOperation,
                                                             bool isReusingCmd)
    {
      base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

      IDbDataParameter param;

      CustomerDHO customerDHO = (CustomerDHO)baseDHO;

      // This is an output parameter bound with 0. The real record number comes back through it and
      // PostExecuteCommand copies it to the DHO.
      param = AddParameter(command, isReusingCmd, ":CustomerRecordNumber", DbType.UInt32, 0);
      param.Direction = ParameterDirection.Output;

      param = AddParameter(command, isReusingCmd, ":CustomerID", DbType.String, customerDHO.ID);
      param = AddParameter(command, isReusingCmd, ":Customer_Type", DbType.String, customerDHO.Category);
      param = AddParameter(command, isReusingCmd, ":Contact", DbType.String, customerDHO.PrimaryContactName);
      param = AddParameter(command, isReusingCmd, ":Phone_Number", DbType.String, customerDHO.PhoneNumber);
      param = AddParameter(command, isReusingCmd, ":FAX_Number", DbType.String, customerDHO.FaxNumber);
      param = AddParameter(command, isReusingCmd, ":SalesTaxResaleNum", DbType.String, customerDHO.SalesTaxResaleNumber);
      param = AddParameter(command, isReusingCmd, ":AccountNumber", DbType.String, customerDHO.OurAccount);
      param = AddParameter(command, isReusingCmd, ":Use_Std_Terms", DbType.Byte, customerDHO.UseStandardTerms);
      // The signed DHO fields are cast to uint to fit UInt32 columns. A negative value would wrap
      // to a large unsigned number.
      param = AddParameter(command, isReusingCmd, ":GLAcntNumber", DbType.UInt32, (uint)customerDHO.UsualSalesAccount);
      param = AddGuidParameter(command, isReusingCmd, ":GUID", customerDHO.Guid);
      param = AddParameter(command, isReusingCmd, ":Balance", DbType.Decimal, customerDHO.Balance);
      param.Precision = 39;
      param.Scale = 19;
      param = AddParameter(command, isReusingCmd, ":CustomerSince", DbType.Date, customerDHO.DateAdded);
      param = AddParameter(command, isReusingCmd, ":LastInvoiceDate", DbType.Date, customerDHO.LastInvoiceDate);
      param = AddParameter(command, isReusingCmd, ":Last_Invoice_Amt", DbType.Decimal, customerDHO.LastInvoiceAmount);
      param.Precision = 39;
      param.Scale = 19;
      param = AddParameter(command, isReusingCmd, ":Last_Pmnt_Date", DbType.Date, customerDHO.LastPaymentDate);
      param = AddParameter(command, isReusingCmd, ":Last_Pmnt_Amnt", DbType.Decimal, customerDHO.LastPaymentAmount);
      param.Precision = 39;
      param.Scale = 19;
      param = AddParameter(command, isReusingCmd, ":LastStatementDate", DbType.Date, customerDHO.LastStatementDate);
      param = AddParameter(command, isReusingCmd, ":Terms_DueDays", DbType.UInt16, customerDHO.PaymentTerms.DueDays);
      param = AddParameter(command, isReusingCmd, ":Terms_DiscDays", DbType.UInt16, customerDHO.PaymentTerms.DiscountDays);
      param = AddParameter(command, isReusingCmd, ":Terms_DiscountPcnt", DbType.Decimal, customerDHO.PaymentTerms.DiscountPercent);
      param.Precision = 39;
      param.Scale = 19;
      param = AddParameter(command, isReusingCmd, ":Terms_CreditLimit", DbType.Decimal, customerDHO.PaymentTerms.CreditLimit);
      param.Precision = 39;
      param.Scale = 19;
      param = AddParameter(command, isReusingCmd, ":Terms_ChgInterest", DbType.Byte, customerDHO.PaymentTerms.ChargeInterest);
      param = AddParameter(command, isReusingCmd, ":Terms_COD", DbType.Byte, customerDHO.PaymentTerms.IsCOD);
      param = AddParameter(command, isReusingCmd, ":Terms_Prepay", DbType.Byte, customerDHO.PaymentTerms.IsPrepay);
      param = AddParameter(command, isReusingCmd, ":TermsDaysAreActual", DbType.Byte, customerDHO.PaymentTerms.DayIsActual);
      param = AddParameter(command, isReusingCmd, ":TermsDueAtMonthEnd", DbType.Byte, customerDHO.PaymentTerms.IsDueMonthEnd);
      param = AddParameter(command, isReusingCmd, ":CustomerIsInactive", DbType.Byte, customerDHO.IsInactive);
      param = AddParameter(command, isReusingCmd, ":PhoneNumber2", DbType.String, customerDHO.PhoneNumber2);
      param = AddParameter(command, isReusingCmd, ":Customer_Bill_Name", DbType.String, customerDHO.Description);

      for (int i = 1; i <= 5; ++i)
      {
        param = AddParameter(command, isReusingCmd, String.Format(":CustomField{0}", i),
                             DbType.String, customerDHO.CustomFields[i - 1]);
      }
      param = AddParameter(command, isReusingCmd, ":EmpRecordNumber", DbType.UInt32, (uint)customerDHO.SalesRepRecordNumber);
      param = AddParameter(command, isReusingCmd, ":OpenPO", DbType.String, customerDHO.OpenPO);
      param = AddParameter(command, isReusingCmd, ":WhichShipVia", DbType.String, customerDHO.ShipVia);
      param = AddParameter(command, isReusingCmd, ":IsProspect", DbType.Byte, customerDHO.IsProspect);
      param = AddParameter(command, isReusingCmd, ":PriceLevel", DbType.UInt16, customerDHO.PriceLevel);
      param = AddParameter(command, isReusingCmd, ":eMail_Address", DbType.String, customerDHO.Email);
      param = AddParameter(command, isReusingCmd, ":WEB_Address", DbType.String, customerDHO.WebAddress);
      param = AddParameter(command, isReusingCmd, ":BillPresentmentEnabl", DbType.Byte, customerDHO.BillPresentmentEnabled);
      param = AddParameter(command, isReusingCmd, ":UsePaymentDefaults", DbType.UInt32, customerDHO.UsePaymentDefaults);

      param = AddParameter(command, isReusingCmd, ":Cardholder_Name", DbType.String, customerDHO.CcHolderInfo.Name);
      param = AddParameter(command, isReusingCmd, ":Cardholder_Address1", DbType.String, customerDHO.CcHolderInfo.Address1);
      param = AddParameter(command, isReusingCmd, ":Cardholder_Address2", DbType.String, customerDHO.CcHolderInfo.Address2);
      param = AddParameter(command, isReusingCmd, ":Cardholder_City", DbType.String, customerDHO.CcHolderInfo.City);
      param = AddParameter(command, isReusingCmd, ":Cardholder_State", DbType.String, customerDHO.CcHolderInfo.State);
      param = AddParameter(command, isReusingCmd, ":Cardholder_ZIP", DbType.String, customerDHO.CcHolderInfo.Zip);
      param = AddParameter(command, isReusingCmd, ":Cardholder_Country", DbType.String, customerDHO.CcHolderInfo.Country);
      param = AddGuidParameter(command, isReusingCmd, ":CcStoredAcctRef", customerDHO.CcStoredAccountReference);
      param = AddParameter(command, isReusingCmd, ":CcMaskedNumber", DbType.String, customerDHO.CcMaskedNumber);
      param = AddParameter(command, isReusingCmd, ":CcExpireDate", DbType.Date, customerDHO.CcExpireDate);
      param = AddParameter(command, isReusingCmd, ":UsePMAndCAPaymentDef", DbType.UInt32, customerDHO.UsePaymentDefaultsForPMAndCA);

      param = AddParameter(command, isReusingCmd, ":DefaultPaymentMethod", DbType.String, customerDHO.DefaultPaymentMethod);
      param = AddParameter(command, isReusingCmd, ":DefCashAcct_RecNum", DbType.UInt32, (uint)customerDHO.DefaultCashAccount);
      param = AddParameter(command, isReusingCmd, ":FlagsFormDelivery", DbType.UInt32, customerDHO.FormDeliveryFlags);

      // Format the LastUpdateCounter we want to use for this insert; remember that the stored proc will overwrite 
      // what we provide here and increment it itself.  We just take out the uncertainty.
      param = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, customerDHO.MyRevision.RevisionNumber + 1);

      param = AddParameter(command, isReusingCmd, ":CreditStatus", DbType.UInt32, (uint)customerDHO.CreditStatus);
      param = AddParameter(command, isReusingCmd, ":ReplaceItemIDFormOpt", DbType.UInt32, (uint)customerDHO.ReplaceItemIDFormOpt);

      param = AddParameter(command, isReusingCmd, ":NumOfPaidInvoices", DbType.UInt32, customerDHO.NumberOfPaidInvoices);
      param = AddParameter(command, isReusingCmd, ":DaysToPayInvoices", DbType.Int32, customerDHO.DaysToPayInvoices);

      param = AddParameter(command, isReusingCmd, ":LastSavedAt", DbType.DateTime, customerDHO.LastSavedAt);
      param = AddParameter(command, isReusingCmd, ":CreditStatusMsg", DbType.String, customerDHO.CreditStatusMsg);
      param = AddGuidParameter(command, isReusingCmd, ":ACHStoredAcctRef", customerDHO.ACHStoredAccountReference);
      param = AddParameter(command, isReusingCmd, ":MaskedBankAcctNum", DbType.String, customerDHO.ACHMaskedBankAccountNumber);


    }

    /// <summary>
    /// An implementation of the virtual function in <see cref="EntityDLO">EntityDLO</see>.
    /// </summary>
    /// <remarks>NOTE that the update statement for MaintenanceDLOs change the LastUpdateCounter
    /// so that it is LastUpdateCounter+1; we have to do the same thing here.  Also remember
    /// that our backoff strategy dictates that a and c group data have the same revision number,
    /// while b group data has LastUpdateCounter+1 (the value from a and c groups).</remarks>
    protected override void AddUpdateCommandParametersForDHO(int groupNumber,
                                                              EntityDHO baseDHO,
                                                              IDbCommand command,
                                                              DbOperationContext dbOperation,
                                                              bool isReusingCmd)
    {
      base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

      IDbDataParameter param;
      CustomerDHO customerDHO = (CustomerDHO)baseDHO;

      switch (groupNumber)
      {
        case 0:
          param = AddParameter(command, isReusingCmd, ":CustomerID", DbType.String, customerDHO.ID);
          param = AddParameter(command, isReusingCmd, ":Customer_Type", DbType.String, customerDHO.Category);
          param = AddParameter(command, isReusingCmd, ":Contact", DbType.String, customerDHO.PrimaryContactName);
          param = AddParameter(command, isReusingCmd, ":Phone_Number", DbType.String, customerDHO.PhoneNumber);
          param = AddParameter(command, isReusingCmd, ":FAX_Number", DbType.String, customerDHO.FaxNumber);
          param = AddParameter(command, isReusingCmd, ":SalesTaxResaleNum", DbType.String, customerDHO.SalesTaxResaleNumber);
          param = AddParameter(command, isReusingCmd, ":AccountNumber", DbType.String, customerDHO.OurAccount);
          param = AddParameter(command, isReusingCmd, ":Use_Std_Terms", DbType.Byte, customerDHO.UseStandardTerms);
          param = AddParameter(command, isReusingCmd, ":GLAcntNumber", DbType.UInt32, (uint)customerDHO.UsualSalesAccount);
          param = AddGuidParameter(command, isReusingCmd, ":GUID", customerDHO.Guid);
          param = AddParameter(command, isReusingCmd, ":Balance", DbType.Decimal, customerDHO.Balance);
          param.Precision = 39;
          param.Scale = 19;
          param = AddParameter(command, isReusingCmd, ":CustomerSince", DbType.Date, customerDHO.DateAdded);
          param = AddParameter(command, isReusingCmd, ":LastInvoiceDate", DbType.Date, customerDHO.LastInvoiceDate);
          param = AddParameter(command, isReusingCmd, ":Last_Invoice_Amt", DbType.Decimal, customerDHO.LastInvoiceAmount);
          param.Precision = 39;
          param.Scale = 19;
          param = AddParameter(command, isReusingCmd, ":Last_Pmnt_Date", DbType.Date, customerDHO.LastPaymentDate);
          param = AddParameter(command, isReusingCmd, ":Last_Pmnt_Amnt", DbType.Decimal, customerDHO.LastPaymentAmount);
          param.Precision = 39;
          param.Scale = 19;
          param = AddParameter(command, isReusingCmd, ":LastStatementDate", DbType.Date, customerDHO.LastStatementDate);
          param = AddParameter(command, isReusingCmd, ":Terms_DueDays", DbType.UInt16, customerDHO.PaymentTerms.DueDays);
          param = AddParameter(command, isReusingCmd, ":Terms_DiscDays", DbType.UInt16, customerDHO.PaymentTerms.DiscountDays);
          param = AddParameter(command, isReusingCmd, ":Terms_DiscountPcnt", DbType.Decimal, customerDHO.PaymentTerms.DiscountPercent);
          param.Precision = 39;
          param.Scale = 19;
          param = AddParameter(command, isReusingCmd, ":Terms_CreditLimit", DbType.Decimal, customerDHO.PaymentTerms.CreditLimit);
          param.Precision = 39;
          param.Scale = 19;
          param = AddParameter(command, isReusingCmd, ":Terms_ChgInterest", DbType.Byte, customerDHO.PaymentTerms.ChargeInterest);
          param = AddParameter(command, isReusingCmd, ":Terms_COD", DbType.Byte, customerDHO.PaymentTerms.IsCOD);
          param = AddParameter(command, isReusingCmd, ":Terms_Prepay", DbType.Byte, customerDHO.PaymentTerms.IsPrepay);
          param = AddParameter(command, isReusingCmd, ":TermsDaysAreActual", DbType.Byte, customerDHO.PaymentTerms.DayIsActual);
          param = AddParameter(command, isReusingCmd, ":TermsDueAtMonthEnd", DbType.Byte, customerDHO.PaymentTerms.IsDueMonthEnd);
          param = AddParameter(command, isReusingCmd, ":CustomerIsInactive", DbType.Byte, customerDHO.IsInactive);
          param = AddParameter(command, isReusingCmd, ":PhoneNumber2", DbType.String, customerDHO.PhoneNumber2);
          param = AddParameter(command, isReusingCmd, ":Customer_Bill_Name", DbType.String, customerDHO.Description);

          for (int i = 1; i <= 5; ++i)
          {
            param = AddParameter(command, isReusingCmd, String.Format(":CustomField{0}", i),
                                 DbType.String, customerDHO.CustomFields[i - 1]);
          }
          param = AddParameter(command, isReusingCmd, ":EmpRecordNumber", DbType.UInt32, (uint)customerDHO.SalesRepRecordNumber);
          param = AddParameter(command, isReusingCmd, ":OpenPO", DbType.String, customerDHO.OpenPO);
          param = AddParameter(command, isReusingCmd, ":WhichShipVia", DbType.String, customerDHO.ShipVia);
          param = AddParameter(command, isReusingCmd, ":IsProspect", DbType.Byte, customerDHO.IsProspect);
          param = AddParameter(command, isReusingCmd, ":PriceLevel", DbType.UInt16, customerDHO.PriceLevel);
          param = AddParameter(command, isReusingCmd, ":eMail_Address", DbType.String, customerDHO.Email);
          param = AddParameter(command, isReusingCmd, ":WEB_Address", DbType.String, customerDHO.WebAddress);
          param = AddParameter(command, isReusingCmd, ":BillPresentmentEnabl", DbType.Byte, customerDHO.BillPresentmentEnabled);
          param = AddParameter(command, isReusingCmd, ":UsePaymentDefaults", DbType.UInt32, customerDHO.UsePaymentDefaults);

          param = AddParameter(command, isReusingCmd, ":Cardholder_Name", DbType.String, customerDHO.CcHolderInfo.Name);
          param = AddParameter(command, isReusingCmd, ":Cardholder_Address1", DbType.String, customerDHO.CcHolderInfo.Address1);
          param = AddParameter(command, isReusingCmd, ":Cardholder_Address2", DbType.String, customerDHO.CcHolderInfo.Address2);
          param = AddParameter(command, isReusingCmd, ":Cardholder_City", DbType.String, customerDHO.CcHolderInfo.City);
          param = AddParameter(command, isReusingCmd, ":Cardholder_State", DbType.String, customerDHO.CcHolderInfo.State);
          param = AddParameter(command, isReusingCmd, ":Cardholder_ZIP", DbType.String, customerDHO.CcHolderInfo.Zip);
          param = AddParameter(command, isReusingCmd, ":Cardholder_Country", DbType.String, customerDHO.CcHolderInfo.Country);
          param = AddGuidParameter(command, isReusingCmd, ":CcStoredAcctRef", customerDHO.CcStoredAccountReference);
          param = AddParameter(command, isReusingCmd, ":CcMaskedNumber", DbType.String, customerDHO.CcMaskedNumber);
          param = AddParameter(command, isReusingCmd, ":CcExpireDate", DbType.Date, customerDHO.CcExpireDate);
          param = AddParameter(command, isReusingCmd, ":UsePMAndCAPaymentDef", DbType.UInt32, customerDHO.UsePaymentDefaultsForPMAndCA);

          param = AddParameter(command, isReusingCmd, ":DefaultPaymentMethod", DbType.String, customerDHO.DefaultPaymentMethod);
          param = AddParameter(command, isReusingCmd, ":DefCashAcct_RecNum", DbType.UInt32, (uint)customerDHO.DefaultCashAccount);
          param = AddParameter(command, isReusingCmd, ":FlagsFormDelivery", DbType.UInt32, customerDHO.FormDeliveryFlags);

          // Put the actual LastUpdateCounter here; the update statement sets the column to this
          // value plus one.
          param = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, customerDHO.MyRevision.RevisionNumber);
          param = AddParameter(command, isReusingCmd, ":CreditStatus", DbType.UInt32, (uint)customerDHO.CreditStatus);
          param = AddParameter(command, isReusingCmd, ":ReplaceItemIDFormOpt", DbType.UInt32, (uint)customerDHO.ReplaceItemIDFormOpt);

          param = AddParameter(command, isReusingCmd, ":NumOfPaidInvoices", DbType.UInt32, customerDHO.NumberOfPaidInvoices);
          param = AddParameter(command, isReusingCmd, ":DaysToPayInvoices", DbType.Int32, customerDHO.DaysToPayInvoices);

          param = AddParameter(command, isReusingCmd, ":LastSavedAt", DbType.DateTime, customerDHO.LastSavedAt);
          param = AddParameter(command, isReusingCmd, ":CreditStatusMsg", DbType.String, customerDHO.CreditStatusMsg);
          param = AddGuidParameter(command, isReusingCmd, ":ACHStoredAcctRef", customerDHO.ACHStoredAccountReference);
          param = AddParameter(command, isReusingCmd, ":MaskedBankAcctNum", DbType.String, customerDHO.ACHMaskedBankAccountNumber);

          break;

        case 1:

          // Sales are bound before Payments to match the group 1 SET list in
          // GetUpdateColumnsForGroup. Arrays are 0-based and columns are 1-based, so Sales[i - 1]
          // goes to Sales{i}.
          for (int i = 1; i <= 42; ++i)
          {
            param = AddParameter(command, isReusingCmd, String.Format(":Sales{0}", i),
                                 DbType.Decimal, customerDHO.Sales[i - 1]);
            param.Precision = 39;
            param.Scale = 19;
          }
          for (int i = 1; i <= 42; ++i)
          {
            param = AddParameter(command, isReusingCmd, String.Format(":Payments{0}", i),
                                 DbType.Decimal, customerDHO.Payments[i - 1]);
            param.Precision = 39;
            param.Scale = 19;
          }
          break;

        default:
          throw new ApplicationException(String.Format("Group {0} is not supported by {1}.",
                                                       groupNumber.ToString(),
                                                       this.GetType().Name));
      }
    }

    /// <summary>
    /// Parameters for constraining results of an Update operation.
    /// </summary>
    /// <param name="groupNumber"></param>
    /// <param name="baseDHO"></param>
    /// <param name="command"></param>
    /// <param name="dbOperation"></param>
    /// <param name="isReusingCmd"></param>
    protected override void AddUpdateWhereParametersForDHO(int groupNumber,
                                                           EntityDHO baseDHO,
                                                           IDbCommand command,
                                                           DbOperationContext dbOperation,
                                                           bool isReusingCmd)
    {
      base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

      IDbDataParameter param;
      CustomerDHO customerDHO = (CustomerDHO)baseDHO;

      param = AddGuidParameter(command, isReusingCmd, ":WhGUID", customerDHO.Guid);

      // The first group's update is constrained by the revision number as it is.  Later groups
      // run after the first group has already incremented the LastUpdateCounter, so they expect
      // the revision number plus one.
      uint revisionNumber = customerDHO.MyRevision.RevisionNumber;
      // Only group 0 is checked against the revision number as loaded. Group 0's update sets
      // LastUpdateCounter to that value plus one, so groups 1 and up must match the incremented
      // value. Without this step every later group would match no row once group 0 had run.
      if (1 <= groupNumber)
      {
        revisionNumber++;
      }

      // This binds the second positional ? of the WHERE clause, "GUID" = ? AND "LastUpdateCounter"
      // = ?, after :WhGUID. If a row was changed elsewhere since it was read, the counter differs
      // and the update matches zero rows.
      param = AddParameter(command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32, revisionNumber);
    }

    /// <summary>
    /// An implementation of the virtual function in <see cref="EntityDLO">EntityDLO</see>.  
    /// </summary>
    /// <remarks>The counter is incremented by the group 0 update.</remarks>
    protected override string GetUpdateColumnsForGroup(int groupNumber)
    {
      // The separator is added only when the base class returned SET columns of its own.
      string result = base.GetUpdateColumnsForGroup(groupNumber);
      if (result != null && result.Length > 0)
      {
        result += ", ";
      }

      switch (groupNumber)
      {
        case 0:
          // The parameters are positional ? markers, so this column order must match, one for one,
          // the order in which AddUpdateCommandParametersForDHO adds group 0 parameters. Any
          // reordering here or there writes values into the wrong columns.
          result += @"""CustomerID"" = ?, ""Customer_Type"" = ?, ""Contact"" = ?, ""Phone_Number"" = ?, ""FAX_Number"" = ?, ""SalesTaxResaleNum"" = ?, ""AccountNumber"" = ?, ""Use_Std_Terms"" = ?, ""GLAcntNumber"" = ?, ""GUID"" = ?, ""Balance"" = ?, ""CustomerSince"" = ?, ""LastInvoiceDate"" = ?, ""Last_Invoice_Amt"" = ?, ""Last_Pmnt_Date"" = ?, ""Last_Pmnt_Amnt"" = ?, ""LastStatementDate"" = ?, ""Terms_DueDays"" = ?, ""Terms_DiscDays"" = ?, ""Terms_DiscountPcnt"" = ?, ""Terms_CreditLimit"" = ?, ""Terms_ChgInterest"" = ?, ""Terms_COD"" = ?, ""Terms_Prepay"" = ?, ""TermsDaysAreActual"" = ?, ""TermsDueAtMonthEnd"" = ?, ""CustomerIsInactive"" = ?, ""PhoneNumber2"" = ?, ""Customer_Bill_Name"" = ?, ""CustomField1"" = ?, ""CustomField2"" = ?, ""CustomField3"" = ?, ""CustomField4"" = ?, ""CustomField5"" = ?, ""EmpRecordNumber"" = ?, ""OpenPO"" = ?, ""WhichShipVia"" = ?, ""IsProspect"" = ?, ""PriceLevel"" = ?, ""eMail_Address"" = ?, ""WEB_Address"" = ?, ""BillPresentmentEnabl"" = ?, ""UsePaymentDefaults"" = ?, ""Cardholder_Name"" = ?, ""Cardholder_Address1"" = ?, ""Cardholder_Address2"" = ?, ""Cardholder_City"" = ?, ""Cardholder_State"" = ?, ""Cardholder_ZIP"" = ?, ""Cardholder_Country"" = ?, ""CcStoredAcctRef"" = ?, ""CcMaskedNumber"" = ?, ""CcExpireDate"" = ?, ""UsePMAndCAPaymentDef"" = ?, ""DefaultPaymentMethod"" = ?, ""DefCashAcct_RecNum"" = ?, ""FlagsFormDelivery"" = ?, ""LastUpdateCounter"" = ?+1, ""CreditStatus"" = ?, ""ReplaceItemIDFormOpt"" = ?, ""NumOfPaidInvoices"" = ?, ""DaysToPayInvoices"" = ?, ""LastSavedAt"" = ?, ""CreditStatusMsg"" = ?, ""ACHStoredAcctRef"" = ?, ""MaskedBankAcctNum"" = ?";
          break;

        case 1:
          // Sales1..42 come before Payments1..42 here, and AddUpdateCommandParametersForDHO adds
          // them in that same order. The SELECT list for group 1 is the reverse: Payments first,
          // then Sales.
          result += @"""Sales1"" = ?, ""Sales2"" = ?, ""Sales3"" = ?, ""Sales4"" = ?, ""Sales5"" = ?, ""Sales6"" = ?, ""Sales7"" = ?, ""Sales8"" = ?, ""Sales9"" = ?, ""Sales10"" = ?, ""Sales11"" = ?, ""Sales12"" = ?, ""Sales13"" = ?, ""Sales14"" = ?, ""Sales15"" = ?, ""Sales16"" = ?, ""Sales17"" = ?, ""Sales18"" = ?, ""Sales19"" = ?, ""Sales20"" = ?, ""Sales21"" = ?, ""Sales22"" = ?, ""Sales23"" = ?, ""Sales24"" = ?, ""Sales25"" = ?, ""Sales26"" = ?, ""Sales27"" = ?, ""Sales28"" = ?, ""Sales29"" = ?, ""Sales30"" = ?, ""Sales31"" = ?, ""Sales32"" = ?, ""Sales33"" = ?, ""Sales34"" = ?, ""Sales35"" = ?, ""Sales36"" = ?, ""Sales37"" = ?, ""Sales38"" = ?, ""Sales39"" = ?, ""Sales40"" = ?, ""Sales41"" = ?, ""Sales42"" = ?, ""Payments1"" = ?, ""Payments2"" = ?, ""Payments3"" = ?, ""Payments4"" = ?, ""Payments5"" = ?, ""Payments6"" = ?, ""Payments7"" = ?, ""Payments8"" = ?, ""Payments9"" = ?, ""Payments10"" = ?, ""Payments11"" = ?, ""Payments12"" = ?, ""Payments13"" = ?, ""Payments14"" = ?, ""Payments15"" = ?, ""Payments16"" = ?, ""Payments17"" = ?, ""Payments18"" = ?, ""Payments19"" = ?, ""Payments20"" = ?, ""Payments21"" = ?, ""Payments22"" = ?, ""Payments23"" = ?, ""Payments24"" = ?, ""Payments25"" = ?, ""Payments26"" = ?, ""Payments27"" = ?, ""Payments28"" = ?, ""Payments29"" = ?, ""Payments30"" = ?, ""Payments31"" = ?, ""Payments32"" = ?, ""Payments33"" = ?, ""Payments34"" = ?, ""Payments35"" = ?, ""Payments36"" = ?, ""Payments37"" = ?, ""Payments38"" = ?, ""Payments39"" = ?, ""Payments40"" = ?, ""Payments41"" = ?, ""Payments42"" = ?";
          break;

        default:
          throw new ApplicationException(String.Format("Group {0} is not supported by {1}.",
                                                       groupNumber.ToString(),
                                                       this.GetType().Name));
      }

      return result;
    }


    /// <summary>
    /// This function determines the WHERE clause for the group to which it is based on the DLO type, it returns a string in the form
    /// e.g. ("GUID" = ? AND "LastUpdateCounter" = ?)
    /// </summary>    
    /// <returns>An AND-joined list of WHERE constraints.</returns>
    protected override string GetWhereClause()
    {
      // base clause includes whereclause AND "IsDeleted" = 0
      string baseWhereClause = base.GetWhereClause();

      // finish producing the where clause
      string localWhereClauseCode = "\"GUID\" = ? AND \"LastUpdateCounter\" = ?";

      // ensures the WHERE is constructed properly from base to child impl
      if (baseWhereClause == null || baseWhereClause.Length == 0)
      {
        // With no base clause, only the GUID and counter constraint is used.
        baseWhereClause = localWhereClauseCode;
      }
      else
      {
        // Each part is wrapped in parentheses so that an OR inside the base clause cannot bind
        // across the AND.
        baseWhereClause = String.Format("({0}) AND ({1})", baseWhereClause, localWhereClauseCode);
      }
      return baseWhereClause;
    }

    /// <summary>
    /// An implementation of the virtual function in <see cref="EntityDLO">EntityDLO</see>.
    /// </summary>
    /// <param name="parentKeys">A collection of <see cref="KeyInfoBase" /> objects to delete children 
    /// for.  The key types given here should be the same type as created through CreateKey().</param>
    /// <param name="dbOperation">An instance of the DB implementation class for the ACS framework.
    /// Call 'GetDbOperationContext(false)' to get an instance of <see cref="DbOperationContext" />.
    /// </param>
    /// <returns>Number of children deleted.</returns>
    public override int DeleteChildrenOf(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
    {
      int rowsAffected = 0;

      //
      // Each Customer has children, addresses and contacts, that must be deleted before the 
      // parent can be, otherwise a Foreign Key violation will occur.
      // For each, call the appropriate DLO instance to make the call to the DB.
      //
      if (parentKeys.Count > 0)
      {
        Log.Debug(LogFile.LogCategory.DataAccess,
                  "Deleting children of Customer parents");

        //
        // Address children need to be selected from customer base table before we know
        // how many we wish to delete, thus the alterations to the flow here.
        // We first select the child record numbers, then use the records we have
        // to tell the address and contact DLOs which children to delete.
        //
        List<KeyInfoBase> recordNumberKeys = new List<KeyInfoBase>();

        using (IDbCommand recordNumCmd = dbOperation.CreateCommand())
        {
          StringBuilder sqlStatement = new StringBuilder();
          sqlStatement.AppendFormat("SELECT \"CustomerRecordNumber\" FROM {0}",
                                    DbManager.Instance.FormatTableName(TableName));

          recordNumCmd.CommandType = CommandType.Text;
          KeyInfoBase lastKey = null;
          bool isFirst = true;

          foreach (KeyInfoBase key in parentKeys)
          {
            lastKey = key;

            if (isFirst)
            {
              // The clause is opened once, before the first key. AppendKeyToWhereClause clears
              // isFirst, so later keys are appended to the same clause.
              AppendStartOfWhereClause(sqlStatement, key);
            }

            AppendKeyToWhereClause(sqlStatement, false, key, recordNumCmd, ref isFirst);
          }

          // The last key is passed so the clause can be closed to match how it was opened.
          AppendEndOfWhereClause(sqlStatement, lastKey);

          recordNumCmd.CommandText = sqlStatement.ToString();

          // Pre- and PostExecuteCommand bracket the select the same way as other framework
          // commands.
          PreExecuteCommand(DbOperationType.Select, null, 0, dbOperation, recordNumCmd);

          using (IDataReader recReader = recordNumCmd.ExecuteReader())
          {
            while (recReader.Read())
            {
              KeyInfo<int> recordNumberKey = new KeyInfo<int>(EntityDLO.GetInt32(recReader, 0));
              recordNumberKeys.Add(recordNumberKey);
            }
          }

          PostExecuteCommand(DbOperationType.Select, null, 0, dbOperation, recordNumCmd);
        }

        //
        // Now we actually delete
        //
        if (recordNumberKeys.Count > 0)
        {
          rowsAffected += AddressDLO.Instance.DeleteForParents(this.GetType(), recordNumberKeys, dbOperation);
        }

        //
        // Now do the contacts
        //
        List<KeyInfoBase> recordNumberKeys2 = new List<KeyInfoBase>();

        // This repeats the same record-number select for contacts. The customer rows are still
        // present, so it returns the same set.
        using (IDbCommand recordNumCmd = dbOperation.CreateCommand())
        {
          StringBuilder sqlStatement = new StringBuilder();
          sqlStatement.AppendFormat("SELECT \"CustomerRecordNumber\" FROM {0}",
                                    DbManager.Instance.FormatTableName(TableName));

          recordNumCmd.CommandType = CommandType.Text;
          KeyInfoBase lastKey = null;
          bool isFirst = true;

          foreach (KeyInfoBase key in parentKeys)
          {
            lastKey = key;

            if (isFirst)
            {
              AppendStartOfWhereClause(sqlStatement, key);
            }

            AppendKeyToWhereClause(sqlStatement, false, key, recordNumCmd, ref isFirst);
          }

          AppendEndOfWhereClause(sqlStatement, lastKey);

          recordNumCmd.CommandText = sqlStatement.ToString();

          PreExecuteCommand(DbOperationType.Select, null, 0, dbOperation, recordNumCmd);

          using (IDataReader recReader = recordNumCmd.ExecuteReader())
          {
            while (recReader.Read())
            {
              KeyInfo<int> recordNumberKey = new KeyInfo<int>(EntityDLO.GetInt32(recReader, 0));
              recordNumberKeys2.Add(recordNumberKey);
            }
          }

          PostExecuteCommand(DbOperationType.Select, null, 0, dbOperation, recordNumCmd);
        }

        //
        // Now we actually delete the contacts
        //
        if (recordNumberKeys2.Count > 0)
        {
          rowsAffected += ContactDLO.Instance.DeleteForParents(this.GetType(), recordNumberKeys2, dbOperation);
        }
      }

      // The count is addresses plus contacts only. The customer rows themselves are deleted by the
      // caller.
      return rowsAffected;
    }

    /// <summary>
    /// Thread region lock which is used to make certain the instance is thread-safe.
    /// </summary>
    private static object s_syncRoot = new Object();

    /// <summary>
    /// An instance of this class as a singleton.  In the C#, singleton classes must be thread-safe, so
    /// s_syncRoot is locked to provide that safety.  This instance can be referenced
    /// from other classes by using the Instance property.
    /// </summary>
    public static CustomerDLO Instance
    {
      get
      {
        // This is double-checked locking. The volatile field lets the unlocked read see a fully
        // built instance, and the second check inside the lock stops two threads from both
        // creating one.
        if (s_DLO == null)
        {
          lock (s_syncRoot)
          {
            if (s_DLO == null)
            {
              //
              // Instance must be created
              //
              s_DLO = new CustomerDLO();
            }
          }
        }

        return s_DLO;
      }
    }
  }
}
