using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// Implements the data-access methods that are specific to Quotes.
	/// </summary>
	public class QuoteDLO : InvoiceDLO
	{
		#region Singleton code

		/// <summary>
		/// Creates a new instance of <see cref="QuoteDLO"/>.
		/// </summary>
		protected QuoteDLO()
			: base()
		{ }

		/// <summary>
		/// Lock object that guards the one-time creation of s_DLO.
		/// </summary>
		private static object	s_syncRoot	= new object();
		/// <summary>
		/// Holds the single shared instance. It is written only under s_syncRoot in Instance.
		/// </summary>
		private static volatile QuoteDLO	s_DLO;

		#endregion

		#region DateColumnNameDataMember manipulation

		/// <summary>
		/// Gets the WHERE filter used to restrict query results to only those
		/// that are quotes.
		/// </summary>
		protected override string WhereFilter
		{
			get
			{
				// Every query through this DLO is limited to rows whose journal column equals the
				// numeric Quote journal type. For example, a value of 3 for Quote would give
				// "JrnlKey_Journal" = 3. The number is written into the SQL text directly, not
				// passed as a parameter.
				return
					String.Format("\"{0}\" = {1}",
						this.ColumnNameFromEnum(
							PropertyEnums.QuoteProperty.JournalKey_Journal),
						(ushort)JournalType.JrnlQuotes);
			}
		}

		#endregion

		#region EntityDLO Members

		/// <summary>
		/// Instantiate a new EntityDHO of the appropriate type.
		/// </summary>
		/// <returns>An EntityDHO of the appropriate type.</returns>
		public override EntityDHO CreateDHO()
		{
			// Rows read through this DLO fill QuoteDHO objects, which the casts in the fill and
			// parameter methods rely on.
			return new QuoteDHO();
		}
			
		/// <summary>
		/// Translate from a property's enumerational ID to the database
		/// column name.
		/// </summary>
		/// <param name="value">
		/// The enumerational value of the desired property.
		/// </param>
		/// <returns>
		/// The name of the database column that corresponds to the given
		/// property enumeration.
		/// </returns>
		public override string ColumnNameFromEnum(Enum value)
		{
			string	columnName	= null;

			// Properties with no case here leave the result null, and callers get null rather than
			// an exception. The string-keyed map in ColumnNameFromProperty must be kept in step
			// with this one.
			switch ((PropertyEnums.QuoteProperty)value)
			{
				#region Constants defined in class Invoice
				case PropertyEnums.QuoteProperty.GLAcntNumber:
					columnName	= "GLAcntNumber";
					break;
				case PropertyEnums.QuoteProperty.IsBegBal:
					columnName	= "IsBegBal";
					break;
				case PropertyEnums.QuoteProperty.JournalGUID:
					columnName	= "JournalGUID";
					break;
				case PropertyEnums.QuoteProperty.JournalKey_Journal:
					columnName	= "JrnlKey_Journal";
					break;
				case PropertyEnums.QuoteProperty.JournalKey_Partner:
					columnName	= "JrnlKey_Partner";
					break;
				case PropertyEnums.QuoteProperty.JournalKey_Period:
					columnName	= "JrnlKey_Per";
					break;
				case PropertyEnums.QuoteProperty.JournalKey_Shadow:
					columnName	= "JrnlKey_Shadow";
					break;
				case PropertyEnums.QuoteProperty.JournalKey_TrxNumber:
					columnName	= "JrnlKey_TrxNumber";
					break;
				// Several properties map to columns with different names, for example
				// LedgerKey_Date to TransactionDate, LedgerKey_RecordNumber to CustVendId and
				// Revision to LastUpdateCounter.
				case PropertyEnums.QuoteProperty.LedgerKey_Date:
					columnName	= "TransactionDate";
					break;
				case PropertyEnums.QuoteProperty.LedgerKey_Module:
					columnName	= "Module";
					break;
				case PropertyEnums.QuoteProperty.LedgerKey_RecordNumber:
					columnName	= "CustVendId";
					break;
				case PropertyEnums.QuoteProperty.MainAmount:
					columnName	= "MainAmount";
					break;
				case PropertyEnums.QuoteProperty.PostOrder:
					columnName	= "PostOrder";
					break;
				case PropertyEnums.QuoteProperty.RecurNumber:
					columnName	= "RecurNumber";
					break;
				case PropertyEnums.QuoteProperty.Recurr2:
					columnName	= "Recurr2";
					break;
				case PropertyEnums.QuoteProperty.Reference:
					columnName	= "Reference";
					break;
				case PropertyEnums.QuoteProperty.Revision:
					columnName	= "LastUpdateCounter";
					break;
				case PropertyEnums.QuoteProperty.SalesTaxCode:
					columnName	= "SalesTaxCode";
					break;
				case PropertyEnums.QuoteProperty.TrxIsPosted:
					columnName	= "TrxIsPosted";
					break;
				case PropertyEnums.QuoteProperty.TrxVoidedBy:
					columnName	= "TrxVoidedBy";
					break;

				// LastSavedAt is stored in the LastPostedAt column.
				case PropertyEnums.QuoteProperty.LastSavedAt:
					columnName	= "LastPostedAt";
					break;
				case PropertyEnums.QuoteProperty.ExtendedType:
					columnName	= "JrnlTypeEx";
					break;
				case PropertyEnums.QuoteProperty.JournalEx:
					columnName	= "JournalEx";
					break;
				case PropertyEnums.QuoteProperty.Description:
					columnName	= "Description";
					break;
				case PropertyEnums.QuoteProperty.AmountPaid:
					columnName	= "AmountPaid";
					break;
				case PropertyEnums.QuoteProperty.AppName:
					columnName	= "AppName";
					break;
				case PropertyEnums.QuoteProperty.Comment2:
					columnName	= "Comment2";
					break;
				case PropertyEnums.QuoteProperty.CompletedDate:
					columnName	= "CompletedDate";
					break;
				case PropertyEnums.QuoteProperty.CustomerInvoiceNo:
					columnName	= "CustomerInvoiceNo";
					break;
				case PropertyEnums.QuoteProperty.CustomerSONo:
					columnName	= "CustomerSONo";
					break;
				case PropertyEnums.QuoteProperty.DiscountAmount:
					columnName	= "DiscountAmount";
					break;
				case PropertyEnums.QuoteProperty.DiscountDate:
					columnName	= "DiscountDate";
					break;
				case PropertyEnums.QuoteProperty.DropShipRecordNumber:
					columnName	= "DropShipRecordNumber";
					break;
				case PropertyEnums.QuoteProperty.HasPartner:
					columnName	= "HasPartner";
					break;
				case PropertyEnums.QuoteProperty.INV_POSOOrderNumber:
					columnName	= "INV_POSOOrderNumber";
					break;
				case PropertyEnums.QuoteProperty.IsDropShip:
					columnName	= "IsDropShip";
					break;
				case PropertyEnums.QuoteProperty.LastActivityDate:
					columnName	= "LastActivityDate";
					break;
				case PropertyEnums.QuoteProperty.LastUsedDistNumber:
					columnName	= "LastUsedDistNumber";
					break;
				case PropertyEnums.QuoteProperty.MainAddress_Name:
					columnName	= "TrxName";
					break;
				case PropertyEnums.QuoteProperty.MainAddress_Address1:
					columnName	= "TrxAddress1";
					break;
				case PropertyEnums.QuoteProperty.MainAddress_Address2:
					columnName	= "TrxAddress2";
					break;
				case PropertyEnums.QuoteProperty.MainAddress_City:
					columnName	= "TrxCity";
					break;
				case PropertyEnums.QuoteProperty.MainAddress_State:
					columnName	= "TrxState";
					break;
				case PropertyEnums.QuoteProperty.MainAddress_Zip:
					columnName	= "TrxZIP";
					break;
				case PropertyEnums.QuoteProperty.MainAddress_Country:
					columnName	= "TrxCountry";
					break;
				case PropertyEnums.QuoteProperty.PrintCommentAtEnd:
					columnName	= "PrintCommentAtEnd";
					break;
				case PropertyEnums.QuoteProperty.PurchOrder:
					columnName	= "PurchOrder";
					break;
				case PropertyEnums.QuoteProperty.ShipByDate:
					columnName	= "ShipByDate";
					break;
				case PropertyEnums.QuoteProperty.ShipDate:
					columnName	= "ShipDate";
					break;
				case PropertyEnums.QuoteProperty.ShipTo_Name:
					columnName	= "ShipToName";
					break;
				case PropertyEnums.QuoteProperty.ShipTo_Address1:
					columnName	= "ShipToAddress1";
					break;
				case PropertyEnums.QuoteProperty.ShipTo_Address2:
					columnName	= "ShipToAddress2";
					break;
				case PropertyEnums.QuoteProperty.ShipTo_City:
					columnName	= "ShipToCity";
					break;
				case PropertyEnums.QuoteProperty.ShipTo_State:
					columnName	= "ShipToState";
					break;
				case PropertyEnums.QuoteProperty.ShipTo_Zip:
					columnName	= "ShipToZIP";
					break;
				case PropertyEnums.QuoteProperty.ShipTo_Country:
					columnName	= "ShipToCountry";
					break;
				case PropertyEnums.QuoteProperty.ShipVia:
					columnName	= "ShipVia";
					break;
				case PropertyEnums.QuoteProperty.TermsDescription:
					columnName	= "TermsDescription";
					break;
				#endregion

				// These four cases are the quote-specific columns. All other cases repeat mappings
				// shared with invoices.
				case PropertyEnums.QuoteProperty.Comment:
					columnName	= "Comment";
					break;
				case PropertyEnums.QuoteProperty.GoodThruDate:
					columnName	= "GoodThruDate";
					break;
				case PropertyEnums.QuoteProperty.EmpRecordNumber:
					columnName	= "EmpRecordNumber";
					break;
				case PropertyEnums.QuoteProperty.Comment3:
					columnName	= "Comment3";
					break;
			}

			return columnName;
		}
			
		/// <summary>
		/// Translate from a property name to the database column name.
		/// </summary>
		/// <param name="propertyName">The name of the desired property.</param>
		/// <returns>
		/// The name of the database column that corresponds to the given
		/// property name.
		/// </returns>
		public override string ColumnNameFromProperty(string propertyName)
		{
			string	columnName	= null;

			// The match is an exact, case-sensitive string comparison. A name with no case returns
			// null.
			switch (propertyName)
			{
				#region Constants defined in class Invoice
				case "GLAcntNumber":
					columnName	= "GLAcntNumber";
					break;
				case "IsBegBal":
					columnName	= "IsBegBal";
					break;
				case "JournalGUID":
					columnName	= "JournalGUID";
					break;
				case "JournalKey_Journal":
					columnName	= "JrnlKey_Journal";
					break;
				case "JournalKey_Partner":
					columnName	= "JrnlKey_Partner";
					break;
				case "JournalKey_Period":
					columnName	= "JrnlKey_Per";
					break;
				case "JournalKey_Shadow":
					columnName	= "JrnlKey_Shadow";
					break;
				case "JournalKey_TrxNumber":
					columnName	= "JrnlKey_TrxNumber";
					break;
				case "LedgerKey_Date":
					columnName	= "TransactionDate";
					break;
				case "LedgerKey_Module":
					columnName	= "Module";
					break;
				case "LedgerKey_RecordNumber":
					columnName	= "CustVendId";
					break;
				case "MainAmount":
					columnName	= "MainAmount";
					break;
				case "PostOrder":
					columnName	= "PostOrder";
					break;
				case "RecurNumber":
					columnName	= "RecurNumber";
					break;
				case "Recurr2":
					columnName	= "Recurr2";
					break;
				case "Reference":
					columnName	= "Reference";
					break;
				case "Revision":
					columnName	= "LastUpdateCounter";
					break;
				case "SalesTaxCode":
					columnName	= "SalesTaxCode";
					break;
				case "TrxIsPosted":
					columnName	= "TrxIsPosted";
					break;
				case "TrxVoidedBy":
					columnName	= "TrxVoidedBy";
					break;

				case "LastSavedAt":
					columnName	= "LastPostedAt";
					break;
				case "ExtendedType":
					columnName	= "JrnlTypeEx";
					break;
				case "JournalEx":
					columnName	= "JournalEx";
					break;
				case "Description":
					columnName	= "Description";
					break;
				case "AmountPaid":
					columnName	= "AmountPaid";
					break;
				case "AppName":
					columnName	= "AppName";
					break;
				case "Comment2":
					columnName	= "Comment2";
					break;
				case "CompletedDate":
					columnName	= "CompletedDate";
					break;
				case "CustomerInvoiceNo":
					columnName	= "CustomerInvoiceNo";
					break;
				case "CustomerSONo":
					columnName	= "CustomerSONo";
					break;
				case "DiscountAmount":
					columnName	= "DiscountAmount";
					break;
				case "Discountdate":
					columnName	= "DiscountDate";
					break;
				case "DropShipRecordNumber":
					columnName	= "DropShipRecordNumber";
					break;
				case "HasPartner":
					columnName	= "HasPartner";
					break;
				case "INV_POSOOrderNumber":
					columnName	= "INV_POSOOrderNumber";
					break;
				case "IsDropShip":
					columnName	= "IsDropShip";
					break;
				case "LastActivityDate":
					columnName	= "LastActivityDate";
					break;
				case "LastUsedDistNumber":
					columnName	= "LastUsedDistNumber";
					break;
				case "MainAddress_Name":
					columnName	= "TrxName";
					break;
				case "MainAddress_Address1":
					columnName	= "TrxAddress1";
					break;
				case "MainAddress_Address2":
					columnName	= "TrxAddress2";
					break;
				case "MainAddress_City":
					columnName	= "TrxCity";
					break;
				case "MainAddress_State":
					columnName	= "TrxState";
					break;
				case "MainAddress_Zip":
					columnName	= "TrxZIP";
					break;
				case "MainAddress_Country":
					columnName	= "TrxCountry";
					break;
				case "PrintCommentAtEnd":
					columnName	= "PrintCommentAtEnd";
					break;
				case "PurchOrder":
					columnName	= "PurchOrder";
					break;
				case "ShipByDate":
					columnName	= "ShipByDate";
					break;
				case "ShipDate":
					columnName	= "ShipDate";
					break;
				case "ShipTo_Name":
					columnName	= "ShipToName";
					break;
				case "ShipTo_Address1":
					columnName	= "ShipToAddress1";
					break;
				case "ShipTo_Address2":
					columnName	= "ShipToAddress2";
					break;
				case "ShipTo_City":
					columnName	= "ShipToCity";
					break;
				case "ShipTo_State":
					columnName	= "ShipToState";
					break;
				case "ShipTo_Zip":
					columnName	= "ShipToZIP";
					break;
				case "ShipTo_Country":
					columnName	= "ShipToCountry";
					break;
				case "ShipVia":
					columnName	= "ShipVia";
					break;
				case "TermsDescription":
					columnName	= "TermsDescription";
					break;
				#endregion

				case "Comment":
					columnName	= "Comment";
					break;
				case "GoodThruDate":
					columnName	= "GoodThruDate";
					break;
				case "EmpRecordNumber":
					columnName	= "EmpRecordNumber";
					break;
				case "Comment3":
					columnName	= "Comment3";
					break;
			}

			return columnName;
		}
		
		/// <summary>
		/// Appends a parameter (without any leading punctuation, generally,
		/// except perhaps the original colon) with the given name and
		/// corresponding value from the given sort order to the end of the
		/// parameter list of the given command.
		/// </summary>
		/// <param name="command">
		/// The <see cref="IDbCommand"/> to which to add the parameter.
		/// </param>
		/// <param name="parameterName">
		/// The name to give the parameter in the SQL statement; include the
		/// leading colon if appropriate, but do not include any punctuation
		/// (such as % for SQL for Scalability) that might be required in the
		/// SQL statement referencing the parameter.
		/// </param>
		/// <param name="sortOrder">
		/// The <see cref="PropertySortOrder"/> for the value to be added.
		/// </param>
		/// <param name="dho">
		/// The <see cref="EntityDHO"/> from which to obtain the value; the
		/// proper type of DHO will be given always.
		/// </param>
		/// <returns>
		/// The <see cref="IDbDataParameter"/> that was added to the parameter
		/// list.
		/// </returns>
		protected override IDbDataParameter AppendValueParameter(
			IDbCommand command,
			string parameterName,
			PropertySortOrder sortOrder,
			EntityDHO dho)
		{
			// The cast throws InvalidCastException if a DHO of another type is passed. The
			// contract states a QuoteDHO is always supplied.
			QuoteDHO	dataObj	=
				(QuoteDHO)dho;

			IDbDataParameter	param	= command.CreateParameter();

			// Each case sets the value, the DbType and, for strings and decimals, the size or
			// precision. These must match the column definitions so values bind without conversion
			// errors. Strings longer than Size may be cut off by the provider.
			switch ((PropertyEnums.QuoteProperty)sortOrder.Property)
			{
					#region Constants defined in class Invoice
				case PropertyEnums.QuoteProperty.GLAcntNumber:
					param.Value		= dataObj.GLAcntNumber;
					param.DbType	= DbType.Int32;
					break;
				case PropertyEnums.QuoteProperty.IsBegBal:
					param.Value		= dataObj.IsBegBal;
					param.DbType	= DbType.Byte;
					break;
				case PropertyEnums.QuoteProperty.JournalGUID:
					param.Value		= dataObj.JournalGUID.ToByteArray();
					param.DbType	= DbType.Binary;
					param.Size		= 16;
					break;
				case PropertyEnums.QuoteProperty.JournalKey_Journal:
					param.Value		= dataObj.JournalKey.Journal;
					param.DbType	= DbType.UInt16;
					break;
				case PropertyEnums.QuoteProperty.JournalKey_Partner:
					param.Value		= dataObj.JournalKey.Partner;
					param.DbType	= DbType.Byte;
					break;
				case PropertyEnums.QuoteProperty.JournalKey_Period:
					param.Value		= dataObj.JournalKey.Period;
					param.DbType	= DbType.UInt16;
					break;
				case PropertyEnums.QuoteProperty.JournalKey_Shadow:
					param.Value		= dataObj.JournalKey.Shadow;
					param.DbType	= DbType.Byte;
					break;
				case PropertyEnums.QuoteProperty.JournalKey_TrxNumber:
					param.Value		= dataObj.JournalKey.TrxNumber;
					param.DbType	= DbType.UInt32;
					break;
				case PropertyEnums.QuoteProperty.LedgerKey_Date:
					param.Value		= dataObj.LedgerKey.Date;
					param.DbType	= DbType.Date;
					break;
				case PropertyEnums.QuoteProperty.LedgerKey_Module:
					param.Value		= dataObj.LedgerKey.Module;
					param.DbType	= DbType.String;
					param.Size		= 1;
					break;
				case PropertyEnums.QuoteProperty.LedgerKey_RecordNumber:
					param.Value		= dataObj.LedgerKey.RecordNumber;
					param.DbType	= DbType.UInt32;
					break;
				case PropertyEnums.QuoteProperty.MainAmount:
					param.Value		= dataObj.MainAmount;
					param.DbType	= DbType.Decimal;
					// Money columns are bound as decimals with 39 total digits, 19 of them after
					// the point. That leaves 20 digits for the whole part.
					param.Precision	= 39; // Decimal (39, 19)
					param.Scale		= 19;
					break;
				case PropertyEnums.QuoteProperty.PostOrder:
					param.Value		= dataObj.PostOrder;
					param.DbType	= DbType.Int32;
					break;
				case PropertyEnums.QuoteProperty.RecurNumber:
					param.Value		= dataObj.RecurNumber;
					param.DbType	= DbType.UInt32;
					break;
				case PropertyEnums.QuoteProperty.Recurr2:
					param.Value		= dataObj.Recurr2;
					param.DbType	= DbType.UInt16;
					break;
				case PropertyEnums.QuoteProperty.Reference:
					param.Value		= dataObj.Reference;
					param.DbType	= DbType.String;
					param.Size		= 20;
					break;
				case PropertyEnums.QuoteProperty.Revision:
					param.Value		= dataObj.Revision;
					param.DbType	= DbType.UInt32;
					break;
				case PropertyEnums.QuoteProperty.SalesTaxCode:
					param.Value		= dataObj.SalesTaxCode;
					param.DbType	= DbType.String;
					param.Size		= 8;
					break;
				case PropertyEnums.QuoteProperty.TrxIsPosted:
					param.Value		= dataObj.TrxIsPosted;
					param.DbType	= DbType.Byte;
					break;
				case PropertyEnums.QuoteProperty.TrxVoidedBy:
					param.Value		= dataObj.TrxVoidedBy;
					param.DbType	= DbType.UInt32;
					break;

				case PropertyEnums.QuoteProperty.LastSavedAt:
					param.Value		= dataObj.LastSavedAt;
					param.DbType	= DbType.DateTime;
					break;
				case PropertyEnums.QuoteProperty.ExtendedType:
					param.Value		= dataObj.ExtendedType;
					param.DbType	= DbType.UInt32;
					break;
				case PropertyEnums.QuoteProperty.JournalEx:
					param.Value		= dataObj.JournalEx;
					param.DbType	= DbType.UInt16;
					break;
				case PropertyEnums.QuoteProperty.Description:
					param.Value		= dataObj.Description;
					param.DbType	= DbType.String;
					param.Size		= 30;
					break;
				case PropertyEnums.QuoteProperty.AmountPaid:
					param.Value		= dataObj.AmountPaid;
					param.DbType	= DbType.Decimal;
					param.Precision	= 39; // Decimal (39, 19)
					param.Scale		= 19;
					break;
				case PropertyEnums.QuoteProperty.AppName:
					param.Value		= dataObj.AppName;
					param.DbType	= DbType.String;
					param.Size		= 14;
					break;
				case PropertyEnums.QuoteProperty.Comment2:
					param.Value		= dataObj.Comment2;
					param.DbType	= DbType.String;
					param.Size		= 2000;
					break;
				case PropertyEnums.QuoteProperty.CompletedDate:
					param.Value		= dataObj.CompletedDate;
					param.DbType	= DbType.Date;
					break;
				case PropertyEnums.QuoteProperty.CustomerInvoiceNo:
					param.Value		= dataObj.CustomerInvoiceNo;
					param.DbType	= DbType.String;
					param.Size		= 20;
					break;
				case PropertyEnums.QuoteProperty.CustomerSONo:
					param.Value		= dataObj.CustomerSONo;
					param.DbType	= DbType.String;
					param.Size		= 20;
					break;
				case PropertyEnums.QuoteProperty.DiscountAmount:
					param.Value		= dataObj.DiscountAmount;
					param.DbType	= DbType.Decimal;
					param.Precision	= 39; // Decimal (39, 19)
					param.Scale		= 19;
					break;
				case PropertyEnums.QuoteProperty.DiscountDate:
					param.Value		= dataObj.Discountdate;
					param.DbType	= DbType.Date;
					break;
				case PropertyEnums.QuoteProperty.DropShipRecordNumber:
					param.Value		= dataObj.DropShipRecordNumber;
					param.DbType	= DbType.UInt32;
					break;
				case PropertyEnums.QuoteProperty.HasPartner:
					param.Value		= dataObj.HasPartner;
					param.DbType	= DbType.Byte;
					break;
				case PropertyEnums.QuoteProperty.INV_POSOOrderNumber:
					param.Value		= dataObj.INV_POSOOrderNumber;
					param.DbType	= DbType.String;
					param.Size		= 20;
					break;
				case PropertyEnums.QuoteProperty.IsDropShip:
					param.Value		= dataObj.IsDropShip;
					param.DbType	= DbType.Byte;
					break;
				case PropertyEnums.QuoteProperty.LastActivityDate:
					param.Value		= dataObj.LastActivityDate;
					param.DbType	= DbType.Date;
					break;
				case PropertyEnums.QuoteProperty.LastUsedDistNumber:
					param.Value		= dataObj.LastUsedDistNumber;
					param.DbType	= DbType.UInt16;
					break;
				case PropertyEnums.QuoteProperty.MainAddress_Name:
					param.Value		= dataObj.MainAddress.Name;
					param.DbType	= DbType.String;
					param.Size		= 39;
					break;
				case PropertyEnums.QuoteProperty.MainAddress_Address1:
					param.Value		= dataObj.MainAddress.Address1;
					param.DbType	= DbType.String;
					param.Size		= 50;
					break;
				case PropertyEnums.QuoteProperty.MainAddress_Address2:
					param.Value		= dataObj.MainAddress.Address2;
					param.DbType	= DbType.String;
					param.Size		= 50;
					break;
				case PropertyEnums.QuoteProperty.MainAddress_City:
					param.Value		= dataObj.MainAddress.City;
					param.DbType	= DbType.String;
					param.Size		= 20;
					break;
				case PropertyEnums.QuoteProperty.MainAddress_State:
					param.Value		= dataObj.MainAddress.State;
					param.DbType	= DbType.String;
					param.Size		= 2;
					break;
				case PropertyEnums.QuoteProperty.MainAddress_Zip:
					param.Value		= dataObj.MainAddress.Zip;
					param.DbType	= DbType.String;
					param.Size		= 12;
					break;
				case PropertyEnums.QuoteProperty.MainAddress_Country:
					param.Value		= dataObj.MainAddress.Country;
					param.DbType	= DbType.String;
					param.Size		= 15;
					break;
				case PropertyEnums.QuoteProperty.PrintCommentAtEnd:
					param.Value		= dataObj.PrintCommentAtEnd;
					param.DbType	= DbType.Byte;
					break;
				case PropertyEnums.QuoteProperty.PurchOrder:
					param.Value		= dataObj.PurchOrder;
					param.DbType	= DbType.String;
					param.Size		= 20;
					break;
				case PropertyEnums.QuoteProperty.ShipByDate:
					param.Value		= dataObj.ShipByDate;
					param.DbType	= DbType.Date;
					break;
				case PropertyEnums.QuoteProperty.ShipDate:
					param.Value		= dataObj.ShipDate;
					param.DbType	= DbType.Date;
					break;
				case PropertyEnums.QuoteProperty.ShipTo_Name:
					param.Value		= dataObj.ShipTo.Name;
					param.DbType	= DbType.String;
					param.Size		= 39;
					break;
				case PropertyEnums.QuoteProperty.ShipTo_Address1:
					param.Value		= dataObj.ShipTo.Address1;
					param.DbType	= DbType.String;
					param.Size		= 50;
					break;
				case PropertyEnums.QuoteProperty.ShipTo_Address2:
					param.Value		= dataObj.ShipTo.Address2;
					param.DbType	= DbType.String;
					param.Size		= 50;
					break;
				case PropertyEnums.QuoteProperty.ShipTo_City:
					param.Value		= dataObj.ShipTo.City;
					param.DbType	= DbType.String;
					param.Size		= 20;
					break;
				case PropertyEnums.QuoteProperty.ShipTo_State:
					param.Value		= dataObj.ShipTo.State;
					param.DbType	= DbType.String;
					param.Size		= 2;
					break;
				case PropertyEnums.QuoteProperty.ShipTo_Zip:
					param.Value		= dataObj.ShipTo.Zip;
					param.DbType	= DbType.String;
					param.Size		= 12;
					break;
				case PropertyEnums.QuoteProperty.ShipTo_Country:
					param.Value		= dataObj.ShipTo.Country;
					param.DbType	= DbType.String;
					param.Size		= 15;
					break;
				case PropertyEnums.QuoteProperty.ShipVia:
					param.Value		= dataObj.ShipVia;
					param.DbType	= DbType.String;
					param.Size		= 20;
					break;
				case PropertyEnums.QuoteProperty.TermsDescription:
					param.Value		= dataObj.TermsDescription;
					param.DbType	= DbType.String;
					param.Size		= 39;
					break;
					#endregion

				case PropertyEnums.QuoteProperty.Comment:
					param.Value		= dataObj.Comment;
					param.DbType	= DbType.String;
					param.Size		= 2000;
					break;
				case PropertyEnums.QuoteProperty.GoodThruDate:
					param.Value		= dataObj.GoodThruDate;
					param.DbType	= DbType.Date;
					break;
				case PropertyEnums.QuoteProperty.EmpRecordNumber:
					param.Value		= dataObj.EmpRecordNumber;
					param.DbType	= DbType.Int32;
					break;
				case PropertyEnums.QuoteProperty.Comment3:
					param.Value		= dataObj.Comment3;
					param.DbType	= DbType.String;
					param.Size		= 160;
					break;
				// A property with no case here is rejected instead of producing a parameter with
				// no value or type.
				default:
					throw
						new InvalidCastException(
							"Unknown property given.");
			}

			// The name is set only after the value and type are filled in, and the parameter is
			// then added at the end of the command's list. Position therefore depends on the call
			// order.
			param.ParameterName	= parameterName;
			command.Parameters.Add(param);

			return param;
		}
				
		/// <summary>
		/// Determines the list of columns that make up the unique database
		/// key for the table.
		/// </summary>
		/// <param name="key">
		/// The key for which to return database columns.
		/// </param>
		/// <returns>
		/// An array of strings containing the column names that comprise the
		/// given key.
		/// </returns>
		protected override string[] LookupKeyColumnNames(KeyInfoBase key)
		{
			string[]	retVal	= null;
			
			// The five-part key lists its columns in the order Shadow, Journal, Period, TrxNumber,
			// Partner. GetKeyFromReader and the WHERE clause builders depend on this order.
			if (key is KeyInfo<ushort, JournalType, uint, uint, ushort>)
			{
				retVal	=
					new string[]
					{
						this.ColumnNameFromEnum(
							PropertyEnums.QuoteProperty.JournalKey_Shadow),
						this.ColumnNameFromEnum(
							PropertyEnums.QuoteProperty.JournalKey_Journal),
						this.ColumnNameFromEnum(
							PropertyEnums.QuoteProperty.JournalKey_Period),
						this.ColumnNameFromEnum(
							PropertyEnums.QuoteProperty.JournalKey_TrxNumber),
						this.ColumnNameFromEnum(
							PropertyEnums.QuoteProperty.JournalKey_Partner),
					};
			}
			else if (key is KeyInfo<int>)
			{
				// A single int key identifies a quote by PostOrder. DeleteChildrenOf builds keys
				// of this kind to find detail rows.
				retVal	=
					new string[]
					{
						this.ColumnNameFromEnum(
							PropertyEnums.QuoteProperty.PostOrder),
					};
			}
			else if (key is KeyInfo<Guid>)
			{
				// A Guid key identifies a quote by its JournalGUID column.
				retVal	=
					new string[]
					{
						this.ColumnNameFromEnum(
							PropertyEnums.QuoteProperty.JournalGUID),
					};
			}
			else
			{
				// Any other key type is logged and rejected here, so callers get an exception
				// rather than a null column list.
				this.Log.Error(LogFile.LogCategory.DataAccess,
					"Bad key type given for Quote");
				throw
					new ArgumentException(
						"Unknown key type", "key");
			}

			return retVal;

		}

		/// <summary>
		/// Returns the <see cref="KeyInfoBase"/> (concrete) class instance for
		/// the next row retrieved from the <see cref="IDataReader"/>.
		/// </summary>
		/// <param name="reader">
		/// The <see cref="IDataReader"/> that is opened for reading the next
		/// row from the database.
		/// </param>
		/// <param name="keyInfoType">
		/// The type of KeyInfo object that matches the key definition for this
		/// DLO.
		/// </param>
		/// <returns>
		/// The <see cref="KeyInfoBase"/> object that identifies the next row
		/// in <paramref name="reader"/>.
		/// </returns>
		protected override KeyInfoBase GetKeyFromReader(
			IDataRecord reader,
			KeyInfoBase keyInfoType)
		{
			KeyInfoBase	key	= null;

			if (keyInfoType is KeyInfo<ushort, JournalType,
				uint, uint, ushort>)
			{
				// The reader columns are read by position in the order LookupKeyColumnNames gives
				// for this key type: Shadow, Journal, Period, TrxNumber, Partner. A change to that
				// list must be matched here.
				ushort	postOrd		= EntityDLO.GetByte(reader, 0);
				JournalType	journal		=
					(JournalType)EntityDLO.GetUInt16(reader, 1);
				uint	period		= EntityDLO.GetUInt16(reader, 2);
				uint	recordNum	= EntityDLO.GetUInt32(reader, 3);
				ushort	partner		= EntityDLO.GetByte(reader, 4);

				key	= new KeyInfo<ushort, JournalType,
							uint, uint, ushort>(
								postOrd, journal, period, recordNum, partner);
			}
			else
			{
				// All other key types are read by the base class.
				key	= base.GetKeyFromReader(reader, keyInfoType);
			}

			return key;
		}

		/// <summary>
		/// Fill in <paramref name="baseDHO"/> with the information from the
		/// given <paramref name="record"/>, starting at
		/// <paramref name="currentColumn"/>, using the given column
		/// <paramref name="groupNumber"/> to determine how to cast the data.
		/// </summary>
		/// <remarks>
		/// This method appends additional columns to the columns filled in by
		/// the base class method to accommodate the ARQuote-specific data
		/// columns.
		/// </remarks>
		/// <param name="groupNumber">
		/// The integer ID of the type of property being read from the database.
		/// </param>
		/// <param name="record">
		/// The <see cref="IDataRecord"/> from which to retrieve the next row.
		/// </param>
		/// <param name="baseDHO">
		/// The <see cref="EntityDHO"/> to instantiate and fill in with
		/// information from the reader.
		/// </param>
		/// <param name="currentColumn">
		/// The offset of the starting column for the data; this method will
		/// update this variable to reflect the last column read.
		/// </param>
		protected override void FillDHOFromReader(int groupNumber,
			IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
		{
			// The base class fills its columns first and moves currentColumn past them. Only then
			// are the quote-specific columns read.
			base.FillDHOFromReader(
				groupNumber, record, baseDHO, ref currentColumn);

			QuoteDHO	dataObj	= (QuoteDHO)baseDHO;

			if (groupNumber == 0)
			{
				// These reads consume columns in the order SelectFieldsForGroup appends them,
				// continuing from where the base class stopped. Each read advances currentColumn
				// by one, so the caller sees the index past Comment3.
				dataObj.Comment				=
					EntityDLO.GetString(record, currentColumn++);
				dataObj.GoodThruDate		=
					EntityDLO.GetNullableDateTime(record, currentColumn++);
				dataObj.EmpRecordNumber		=
					EntityDLO.GetInt32(record, currentColumn++);
				dataObj.Comment3			=
					EntityDLO.GetString(record, currentColumn++);
				// The DHO is marked unchanged only after every column is loaded. Setting the
				// properties above would otherwise leave it looking edited.
				dataObj.IsUnchanged			= true;
			}
			else
			{
				throw
					new ApplicationException(
						String.Format(
							"Group {0} is not supported by {1}.",
							groupNumber.ToString(), this.GetType().Name));
			}
		}

		/// <summary>
		/// Gets the comma-delimited list of database columns to retrieve for
		/// the given property column group.
		/// </summary>
		/// <param name="groupNumber">The column group ID.</param>
		/// <returns>
		/// The comma-delimited list of database columns to retrieve for the
		/// given property column group.
		/// </returns>
		protected override string SelectFieldsForGroup(int groupNumber)
		{
			// The base group columns come first. A separator is added only when the base returned
			// some text, so there is no leading comma.
			string		columns	= base.SelectFieldsForGroup(groupNumber);
		
			if ((columns != null) && (columns.Length > 0))
			{
				columns	+= ", ";
			}

			// Only column group 0 exists for quotes. Other groups throw, so group handling here
			// must match FillDHOFromReader and the update methods.
			if (groupNumber == 0)
			{	
				// The column order here (Comment, GoodThruDate, EmpRecordNumber, Comment3) must
				// match the order FillDHOFromReader reads them after the base columns. It differs
				// from the update order, so changes to one list do not carry over to the other.
				columns	+=
					"\"Comment\", \"GoodThruDate\", \"EmpRecordNumber\", " +
					"\"Comment3\"";
			}
			else
			{
				throw
					new ApplicationException(
						String.Format(
							"Group {0} is not supported by {1}.",
							groupNumber.ToString(), this.GetType().Name));
			}
				
			return columns;
		}

		/// <summary>
		/// Given a (partially-filled) DbCommand object, all that's needed to
		/// complete updating the database for the all of the values in the
		/// DHO.
		/// </summary>
		/// <param name="baseDHO">
		/// The <see cref="EntityDHO"/> from which to get the property values.
		/// </param>
		/// <param name="command">
		/// The parameterized <see cref="IDbCommand"/> to which to add the
		/// update values as parameters.
		/// </param>
		/// <param name="dbOperation">
		/// The <see cref="DbOperationContext"/> to use when getting certain
		/// metadata from the DHO.
		/// </param>
		/// <param name="isReusingCmd">
		/// Whether or not the <paramref name="command"/> is being reused for
		/// multiple rows of the same object type and update group.
		/// </param>
		protected override void AddInsertCommandParametersForDHO(
			EntityDHO baseDHO,
			IDbCommand command,
			DbOperationContext dbOperation,
			bool isReusingCmd)
		{
			// The base parameters are added first, so the quote parameters follow them in
			// positional order.
			base.AddInsertCommandParametersForDHO(
				baseDHO, command, dbOperation, isReusingCmd);

			IDbDataParameter	param;
			QuoteDHO			dataObj	= (QuoteDHO)baseDHO;

			// These four parameters come after the base insert parameters and follow the same
			// EmpRecordNumber, GoodThruDate, Comment, Comment3 order used for updates. Keep this
			// order in step with the insert column list the base class builds.
			param	=
				EntityDLO.AddParameter(command, isReusingCmd,
					":EmpRecordNumber", DbType.Int32,
					dataObj.EmpRecordNumber);
			param	=
				EntityDLO.AddParameter(command, isReusingCmd,
					":GoodThruDate", DbType.Date,
					dataObj.GoodThruDate);
			param	=
				EntityDLO.AddParameter(command, isReusingCmd,
					":Comment", DbType.String,
					dataObj.Comment);
			param	=
				EntityDLO.AddParameter(command, isReusingCmd,
					":Comment3", DbType.String,
					dataObj.Comment3);
		}

		/// <summary>
		/// Sets the values of the parameters to a
		/// (partially-filled)<see cref="IDbCommand"/> object, all that's
		/// needed to complete updating the database for the given property
		/// update group from the given Entity object.
		/// </summary>
		/// <param name="groupNumber">
		/// The column group number whose values need to be updated.
		/// </param>
		/// <param name="baseDHO">
		/// The <see cref="EntityDHO"/> from which to get the property values.
		/// </param>
		/// <param name="command">
		/// The parameterized <see cref="IDbCommand"/> to which to add the
		/// update values as parameters.
		/// </param>
		/// <param name="dbOperation">
		/// The <see cref="DbOperationContext"/> to use when getting certain
		/// metadata from the DHO.
		/// </param>
		/// <param name="isReusingCmd">
		/// Whether or not the <paramref name="command"/> is being reused for
		/// multiple rows of the same object type and update group.
		/// </param>
		protected override void AddUpdateCommandParametersForDHO(
			int groupNumber,
			EntityDHO baseDHO,
			IDbCommand command,
			DbOperationContext dbOperation,
			bool isReusingCmd)
		{
			// Base parameters for the group are added before the quote-specific ones, matching the
			// column text order from GetUpdateColumnsForGroup.
			base.AddUpdateCommandParametersForDHO(
				groupNumber, baseDHO, command, dbOperation, isReusingCmd);

			IDbDataParameter	param;
			QuoteDHO			dataObj	= (QuoteDHO)baseDHO;

			if (groupNumber == 0)
			{
				// Parameters are added in the same order as the "?" markers from
				// GetUpdateColumnsForGroup, after the base class parameters. Their names do not
				// decide which marker they fill.
				param	=
					EntityDLO.AddParameter(command, isReusingCmd,
						":EmpRecordNumber", DbType.Int32,
						dataObj.EmpRecordNumber);
				param	=
					EntityDLO.AddParameter(command, isReusingCmd,
						":GoodThruDate", DbType.Date,
						dataObj.GoodThruDate);
				param	=
					EntityDLO.AddParameter(command, isReusingCmd,
						":Comment", DbType.String,
						dataObj.Comment);
				param	=
					EntityDLO.AddParameter(command, isReusingCmd,
						":Comment3", DbType.String,
						dataObj.Comment3);
			}
			else
			{
				throw
					new ApplicationException(
						String.Format(
							"Group {0} is not supported by {1}.",
							groupNumber.ToString(), this.GetType().Name));
			}
		}

		/// <summary>
		/// Gets the string used to specify the database columns and parameters
		/// that represent the properties in the given property column group.
		/// </summary>
		/// <param name="groupNumber">The column group ID.</param>
		/// <returns>
		/// The string used to specify the database columns and parameters
		/// that represent the properties in the given property column group.
		/// </returns>
		protected override string GetUpdateColumnsForGroup(int groupNumber)
		{
			// As with SELECT, the base class assignments come first and a comma is added only when
			// there are some.
			string	columns	= base.GetUpdateColumnsForGroup(groupNumber);

			if ((columns != null) && (columns.Length > 0))
			{
				columns	+= ", ";
			}

			if (groupNumber == 0)
			{
				//
				// Specify the properties in this group.
				//
				columns	+=
					"\"EmpRecordNumber\" = ?, \"GoodThruDate\" = ?, " +
					"\"Comment\" = ?, \"Comment3\" = ?";
			}
			else
			{
				throw
					new ApplicationException(
						String.Format(
							"Group {0} is not supported by {1}.",
							groupNumber.ToString(), this.GetType().Name));
			}

			return columns;
		}
			
		/// <summary>
		/// Deletes all of the rows from the data store that are children of
		/// the objects identified by the given list of parent keys.
		/// </summary>
		/// <param name="parentKeys">
		/// The list of parent keys used to identify the parents whose
		/// children are to be deleted.
		/// </param>
		/// <param name="dbOperation">
		/// The <see cref="DbOperationContext"/> that all database writes for
		/// an update must be done using to properly track changes to apply
		/// as part of the same transaction.
		/// </param>
		/// <returns>
		/// The number of affected rows.
		/// </returns>
		public override int DeleteChildrenOf(List<KeyInfoBase> parentKeys,
			DbOperationContext dbOperation)
		{
			int		affectedRows	= 0;

			// An empty key list skips the query entirely and reports zero affected rows. This
			// avoids building a SELECT with no WHERE clause.
			if (parentKeys.Count > 0)
			{
				this.Log.Debug(LogFile.LogCategory.DataAccess,
					"Deleting children of Quote parents");

				List<KeyInfoBase>	linkKeys	=
					new List<KeyInfoBase>();

				// Get the list of QuoteDetail parent keys we need to try to
				// delete.
				using (IDbCommand command = dbOperation.CreateCommand())
				{
					StringBuilder	cmdText		= new StringBuilder();
					// Only the PostOrder column is selected, since that value is the key detail
					// rows use to find their parent.
					cmdText.AppendFormat("SELECT \"{0}\" FROM {1}",
						this.ColumnNameFromEnum(
							PropertyEnums.QuoteProperty.PostOrder),
						DbManager.Instance.FormatTableName(this.TableName));

					// Plain SQL text is used, and key values are bound as command parameters by
					// AppendKeyToWhereClause.
					command.CommandType	= CommandType.Text;

					KeyInfoBase	lastKey	= null;

					bool	firstWhereField	= true;
					foreach (KeyInfoBase currKey in parentKeys)
					{
						lastKey	= currKey;

						// The WHERE clause is opened only once, before the first key.
						// AppendKeyToWhereClause clears firstWhereField so later keys are joined
						// on, not restarted.
						if (firstWhereField)
						{
							this.AppendStartOfWhereClause(cmdText, currKey);
						}

						this.AppendKeyToWhereClause(cmdText, false,
							currKey, command, ref firstWhereField);
					}
					// The clause is closed using the last key seen. The list is known to be
					// non-empty here, so lastKey is never null.
					this.AppendEndOfWhereClause(cmdText, lastKey);

					command.CommandText	= cmdText.ToString();

					// The pre- and post-execute hooks wrap the SELECT so it is tracked under the
					// same operation context as the delete that follows.
					this.PreExecuteCommand(DbOperationType.Select, null,
						0, dbOperation, command);
			
					// Each returned row holds only the PostOrder column, read as an Int32 and
					// wrapped in a KeyInfo<int>. This is the single-column key form that
					// LookupKeyColumnNames maps to PostOrder.
					using (IDataReader reader = command.ExecuteReader())
					{
						while (reader.Read())
						{
							KeyInfo<int>	key	=
								new KeyInfo<int>(
									EntityDLO.GetInt32(reader, 0));

							linkKeys.Add(key);
						}
					}

					this.PostExecuteCommand(DbOperationType.Select, null,
						0, dbOperation, command);
				}

				// Now that we have the joining keys, if any, use them to delete
				// the child rows.
				if (linkKeys.Count > 0)
				{
					// The detail rows are deleted through the PostOrder keys collected above, not
					// through the journal keys the caller passed in. The parent type is passed
					// along so the detail DLO can tell which kind of parent the keys belong to.
					affectedRows	+=
						QuoteDetailDLO.Instance.DeleteForParents(this.GetType(),
							linkKeys, dbOperation);
				}
			}

			return affectedRows;
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Gets the singleton instance of this table-access DLO class.
		/// </summary>
		public static QuoteDLO Instance
		{
			get
			{
				// Double-checked locking: the first test avoids taking the lock once the instance
				// exists. The second test, inside the lock, stops two threads that both saw null
				// from each creating an instance. s_DLO is volatile so the published reference is
				// seen fully built.
				if (s_DLO == null)
				{
					lock (s_syncRoot)
					{
						if (s_DLO == null)
						{
							s_DLO = new QuoteDLO();
						}
					}
				}

				return s_DLO;
			}
		}

		#endregion

	}
}
