using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.DataAccess {
	/// <summary>
	/// DLO for database table that calls SalesInvoices.
	/// Implemented as a singleton, access through the Instance property.
	/// </summary>
	public class SalesInvoiceDLO : AccountingInvoiceDLO {
		/// <summary>
		/// Protected constructor for singleton - just calls base class constructor
		/// </summary>
		protected SalesInvoiceDLO() {}

		/// <summary>
		/// Create a DHO of the proper type for this DLO.
		/// </summary>
		/// <returns>DHO object</returns>
		override public EntityDHO CreateDHO() {
			return new SalesInvoiceDHO();
		}

		/// <summary>
		/// Returns the column name for a given property value
		/// </summary>
		/// <param name="value">Property of SalesInvoice</param> 
		/// <returns>DB column name for this property.</returns>
		public override string ColumnNameFromEnum(Enum value) {
			string retVal = null;

			// Any property not listed here, including values not defined in SalesInvoiceProperty,
			// returns null instead of throwing an error.
			switch ((SalesInvoiceProperty)value) {
			case SalesInvoiceProperty.GLAcntNumber:
				retVal = "GLAcntNumber";
				break;
			case SalesInvoiceProperty.IsBegBal:
				retVal = "IsBegBal";
				break;
			case SalesInvoiceProperty.JournalGUID:
				retVal = "JournalGUID";
				break;
			case SalesInvoiceProperty.JournalKey_Journal:
				retVal = "JrnlKey_Journal";
				break;
			case SalesInvoiceProperty.JournalKey_Partner:
				retVal = "JrnlKey_Partner";
				break;
			case SalesInvoiceProperty.JournalKey_Period:
				retVal = "JrnlKey_Per";
				break;
			case SalesInvoiceProperty.JournalKey_Shadow:
				retVal = "JrnlKey_Shadow";
				break;
			case SalesInvoiceProperty.JournalKey_TrxNumber:
				retVal = "JrnlKey_TrxNumber";
				break;
			case SalesInvoiceProperty.LedgerKey_Date:
				// Several properties are stored under different column names. For example,
				// LedgerKey_Date is stored as TransactionDate, LedgerKey_RecordNumber as
				// CustVendId, Revision as LastUpdateCounter, LastSavedAt as LastPostedAt and
				// ExtendedType as JrnlTypeEx.
				retVal = "TransactionDate";
				break;
			case SalesInvoiceProperty.LedgerKey_Module:
				retVal = "Module";
				break;
			case SalesInvoiceProperty.LedgerKey_RecordNumber:
				retVal = "CustVendId";
				break;
			case SalesInvoiceProperty.MainAmount:
				retVal = "MainAmount";
				break;
			case SalesInvoiceProperty.PostOrder:
				retVal = "PostOrder";
				break;
			case SalesInvoiceProperty.RecurNumber:
				retVal = "RecurNumber";
				break;
			case SalesInvoiceProperty.Recurr2:
				retVal = "Recurr2";
				break;
			case SalesInvoiceProperty.Reference:
				retVal = "Reference";
				break;
			case SalesInvoiceProperty.Revision:
				retVal = "LastUpdateCounter";
				break;
			case SalesInvoiceProperty.SalesTaxCode:
				retVal = "SalesTaxCode";
				break;
			case SalesInvoiceProperty.TrxIsPosted:
				retVal = "TrxIsPosted";
				break;
			case SalesInvoiceProperty.TrxVoidedBy:
				retVal = "TrxVoidedBy";
				break;
			case SalesInvoiceProperty.LastSavedAt:
				retVal = "LastPostedAt";
				break;
			case SalesInvoiceProperty.ExtendedType:
				retVal = "JrnlTypeEx";
				break;
			case SalesInvoiceProperty.JournalEx:
				retVal = "JournalEx";
				break;
			case SalesInvoiceProperty.Description:
				retVal = "Description";
				break;
			case SalesInvoiceProperty.AmountPaid:
				retVal = "AmountPaid";
				break;
			case SalesInvoiceProperty.AppName:
				retVal = "AppName";
				break;
			case SalesInvoiceProperty.Comment2:
				retVal = "Comment2";
				break;
			case SalesInvoiceProperty.CompletedDate:
				retVal = "CompletedDate";
				break;
			case SalesInvoiceProperty.CustomerInvoiceNo:
				retVal = "CustomerInvoiceNo";
				break;
			case SalesInvoiceProperty.CustomerSONo:
				retVal = "CustomerSONo";
				break;
			case SalesInvoiceProperty.DiscountAmount:
				retVal = "DiscountAmount";
				break;
			case SalesInvoiceProperty.DiscountDate:
				retVal = "DiscountDate";
				break;
			case SalesInvoiceProperty.DropShipRecordNumber:
				retVal = "DropShipRecordNumber";
				break;
			case SalesInvoiceProperty.HasPartner:
				retVal = "HasPartner";
				break;
			case SalesInvoiceProperty.INV_POSOOrderNumber:
				retVal = "INV_POSOOrderNumber";
				break;
			case SalesInvoiceProperty.IsDropShip:
				retVal = "IsDropShip";
				break;
			case SalesInvoiceProperty.LastActivityDate:
				retVal = "LastActivityDate";
				break;
			case SalesInvoiceProperty.LastUsedDistNumber:
				retVal = "LastUsedDistNumber";
				break;
			case SalesInvoiceProperty.MainAddress_Name:
				retVal = "TrxName";
				break;
			case SalesInvoiceProperty.MainAddress_Address1:
				retVal = "TrxAddress1";
				break;
			case SalesInvoiceProperty.MainAddress_Address2:
				retVal = "TrxAddress2";
				break;
			case SalesInvoiceProperty.MainAddress_City:
				retVal = "TrxCity";
				break;
			case SalesInvoiceProperty.MainAddress_State:
				retVal = "TrxState";
				break;
			case SalesInvoiceProperty.MainAddress_Zip:
				retVal = "TrxZIP";
				break;
			case SalesInvoiceProperty.MainAddress_Country:
				retVal = "TrxCountry";
				break;
			case SalesInvoiceProperty.PrintCommentAtEnd:
				retVal = "PrintCommentAtEnd";
				break;
			case SalesInvoiceProperty.PurchOrder:
				retVal = "PurchOrder";
				break;
			case SalesInvoiceProperty.ShipByDate:
				retVal = "ShipByDate";
				break;
			case SalesInvoiceProperty.ShipDate:
				retVal = "ShipDate";
				break;
			case SalesInvoiceProperty.ShipTo_Name:
				retVal = "ShipToName";
				break;
			case SalesInvoiceProperty.ShipTo_Address1:
				retVal = "ShipToAddress1";
				break;
			case SalesInvoiceProperty.ShipTo_Address2:
				retVal = "ShipToAddress2";
				break;
			case SalesInvoiceProperty.ShipTo_City:
				retVal = "ShipToCity";
				break;
			case SalesInvoiceProperty.ShipTo_State:
				retVal = "ShipToState";
				break;
			case SalesInvoiceProperty.ShipTo_Zip:
				retVal = "ShipToZIP";
				break;
			case SalesInvoiceProperty.ShipTo_Country:
				retVal = "ShipToCountry";
				break;
			case SalesInvoiceProperty.ShipVia:
				retVal = "ShipVia";
				break;
			case SalesInvoiceProperty.TermsDescription:
				retVal = "TermsDescription";
				break;
			case SalesInvoiceProperty.DateDue:
				retVal = "DateDue";
				break;
			case SalesInvoiceProperty.AmountDue:
				retVal = "AmountDue";
				break;
			case SalesInvoiceProperty.Comment:
				retVal = "Comment";
				break;
			case SalesInvoiceProperty.Comment3:
				retVal = "Comment3";
				break;
			case SalesInvoiceProperty.EmpRecordNumber:
				retVal = "EmpRecordNumber";
				break;
			case SalesInvoiceProperty.QuoteIDForSales:
				retVal = "QuoteIDForSales";
				break;
			case SalesInvoiceProperty.ReturnAuthorization:
				retVal = "ReturnAuthorization";
				break;
			}

			return retVal;
		}

		/// <summary>
		/// Returns the column name for a given property value
		/// </summary>
		/// <param name="propertyName">Property Name of SalesInvoice</param> 
		/// <returns>DB column name for this property.</returns>
		public override string ColumnNameFromProperty(string propertyName) {
			string retVal = null;

			// This mapping has to stay in step with ColumnNameFromEnum. Any name that is not
			// matched returns null. Matching is case-sensitive, so the key "Discountdate" only
			// matches that exact spelling.
			switch (propertyName) {
			case "GLAcntNumber":
				retVal = "GLAcntNumber";
				break;
			case "IsBegBal":
				retVal = "IsBegBal";
				break;
			case "JournalGUID":
				retVal = "JournalGUID";
				break;
			case "JournalKey_Journal":
				retVal = "JrnlKey_Journal";
				break;
			case "JournalKey_Partner":
				retVal = "JrnlKey_Partner";
				break;
			case "JournalKey_Period":
				retVal = "JrnlKey_Per";
				break;
			case "JournalKey_Shadow":
				retVal = "JrnlKey_Shadow";
				break;
			case "JournalKey_TrxNumber":
				retVal = "JrnlKey_TrxNumber";
				break;
			case "LedgerKey_Date":
				retVal = "TransactionDate";
				break;
			case "LedgerKey_Module":
				retVal = "Module";
				break;
			case "LedgerKey_RecordNumber":
				retVal = "CustVendId";
				break;
			case "MainAmount":
				retVal = "MainAmount";
				break;
			case "PostOrder":
				retVal = "PostOrder";
				break;
			case "RecurNumber":
				retVal = "RecurNumber";
				break;
			case "Recurr2":
				retVal = "Recurr2";
				break;
			case "Reference":
				retVal = "Reference";
				break;
			case "Revision":
				retVal = "LastUpdateCounter";
				break;
			case "SalesTaxCode":
				retVal = "SalesTaxCode";
				break;
			case "TrxIsPosted":
				retVal = "TrxIsPosted";
				break;
			case "TrxVoidedBy":
				retVal = "TrxVoidedBy";
				break;
			case "LastSavedAt":
				retVal = "LastPostedAt";
				break;
			case "ExtendedType":
				retVal = "JrnlTypeEx";
				break;
			case "JournalEx":
				retVal = "JournalEx";
				break;
			case "Description":
				retVal = "Description";
				break;
			case "AmountPaid":
				retVal = "AmountPaid";
				break;
			case "AppName":
				retVal = "AppName";
				break;
			case "Comment2":
				retVal = "Comment2";
				break;
			case "CompletedDate":
				retVal = "CompletedDate";
				break;
			case "CustomerInvoiceNo":
				retVal = "CustomerInvoiceNo";
				break;
			case "CustomerSONo":
				retVal = "CustomerSONo";
				break;
			case "DiscountAmount":
				retVal = "DiscountAmount";
				break;
			// Only the lowercase-d spelling "Discountdate" maps to the DiscountDate column. A
			// caller passing "DiscountDate" gets null.
			case "Discountdate":
				retVal = "DiscountDate";
				break;
			case "DropShipRecordNumber":
				retVal = "DropShipRecordNumber";
				break;
			case "HasPartner":
				retVal = "HasPartner";
				break;
			case "INV_POSOOrderNumber":
				retVal = "INV_POSOOrderNumber";
				break;
			case "IsDropShip":
				retVal = "IsDropShip";
				break;
			case "LastActivityDate":
				retVal = "LastActivityDate";
				break;
			case "LastUsedDistNumber":
				retVal = "LastUsedDistNumber";
				break;
			case "MainAddress_Name":
				retVal = "TrxName";
				break;
			case "MainAddress_Address1":
				retVal = "TrxAddress1";
				break;
			case "MainAddress_Address2":
				retVal = "TrxAddress2";
				break;
			case "MainAddress_City":
				retVal = "TrxCity";
				break;
			case "MainAddress_State":
				retVal = "TrxState";
				break;
			case "MainAddress_Zip":
				retVal = "TrxZIP";
				break;
			case "MainAddress_Country":
				retVal = "TrxCountry";
				break;
			case "PrintCommentAtEnd":
				retVal = "PrintCommentAtEnd";
				break;
			case "PurchOrder":
				retVal = "PurchOrder";
				break;
			case "ShipByDate":
				retVal = "ShipByDate";
				break;
			case "ShipDate":
				retVal = "ShipDate";
				break;
			case "ShipTo_Name":
				retVal = "ShipToName";
				break;
			case "ShipTo_Address1":
				retVal = "ShipToAddress1";
				break;
			case "ShipTo_Address2":
				retVal = "ShipToAddress2";
				break;
			case "ShipTo_City":
				retVal = "ShipToCity";
				break;
			case "ShipTo_State":
				retVal = "ShipToState";
				break;
			case "ShipTo_Zip":
				retVal = "ShipToZIP";
				break;
			case "ShipTo_Country":
				retVal = "ShipToCountry";
				break;
			case "ShipVia":
				retVal = "ShipVia";
				break;
			case "TermsDescription":
				retVal = "TermsDescription";
				break;
			case "DateDue":
				retVal = "DateDue";
				break;
			case "AmountDue":
				retVal = "AmountDue";
				break;
			case "Comment":
				retVal = "Comment";
				break;
			case "Comment3":
				retVal = "Comment3";
				break;
			case "EmpRecordNumber":
				retVal = "EmpRecordNumber";
				break;
			case "QuoteIDForSales":
				retVal = "QuoteIDForSales";
				break;
			case "ReturnAuthorization":
				retVal = "ReturnAuthorization";
				break;
			}

			return retVal;
		}

		/// <summary>
		/// Append a SqlParameter to the command object passed using
		/// the name, column and sort order provided.
		/// </summary>
		/// <param name="command">Command to append parameter to</param>
		/// <param name="parameterName">Prefix to name of parameter to create</param>
		/// <param name="sortOrder">Column/Property to create parameter for</param>
		/// <param name="dho">Object that holds values to add as parameter values</param>
		/// <returns>The newly created parameter</returns>
		override protected IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho) {
			SalesInvoiceDHO wDHO = (SalesInvoiceDHO)dho;
			IDbDataParameter retVal = command.CreateParameter();

			// The DbType, Size, Precision and Scale set here describe the database columns.
			// Strings longer than their Size may be cut short or rejected by the provider.
			switch ((SalesInvoiceProperty)sortOrder.Property) {
			case SalesInvoiceProperty.GLAcntNumber:
				retVal.Value = wDHO.GLAcntNumber;
				retVal.DbType = DbType.Int32;
				break;
			case SalesInvoiceProperty.IsBegBal:
				retVal.Value = wDHO.IsBegBal;
				retVal.DbType = DbType.Byte;
				break;
			case SalesInvoiceProperty.JournalGUID:
				retVal.Value = wDHO.JournalGUID.ToByteArray();
				// The GUID is bound as DbType.Binary with Size 16, which is the width of the 16-byte
				// column.
				retVal.DbType = DbType.Binary;
				retVal.Size = 16;
				break;
			case SalesInvoiceProperty.JournalKey_Journal:
				retVal.Value = wDHO.JournalKey.Journal;
				retVal.DbType = DbType.UInt16;
				break;
			case SalesInvoiceProperty.JournalKey_Partner:
				retVal.Value = wDHO.JournalKey.Partner;
				retVal.DbType = DbType.Byte;
				break;
			case SalesInvoiceProperty.JournalKey_Period:
				retVal.Value = wDHO.JournalKey.Period;
				retVal.DbType = DbType.UInt16;
				break;
			case SalesInvoiceProperty.JournalKey_Shadow:
				retVal.Value = wDHO.JournalKey.Shadow;
				retVal.DbType = DbType.Byte;
				break;
			case SalesInvoiceProperty.JournalKey_TrxNumber:
				retVal.Value = wDHO.JournalKey.TrxNumber;
				retVal.DbType = DbType.UInt32;
				break;
			case SalesInvoiceProperty.LedgerKey_Date:
				retVal.Value = wDHO.LedgerKey.Date;
				retVal.DbType = DbType.Date;
				break;
			case SalesInvoiceProperty.LedgerKey_Module:
				retVal.Value = wDHO.LedgerKey.Module;
				retVal.DbType = DbType.String;
				retVal.Size = 1;
				break;
			case SalesInvoiceProperty.LedgerKey_RecordNumber:
				retVal.Value = wDHO.LedgerKey.RecordNumber;
				retVal.DbType = DbType.UInt32;
				break;
			case SalesInvoiceProperty.MainAmount:
				retVal.Value = wDHO.MainAmount;
				retVal.DbType = DbType.Decimal;
				// All money amounts are bound with precision 39 and scale 19. That leaves 20
				// digits before the decimal point and 19 after it.
				retVal.Precision = 39;
				retVal.Scale = 19;
				break;
			case SalesInvoiceProperty.PostOrder:
				retVal.Value = wDHO.PostOrder;
				retVal.DbType = DbType.Int32;
				break;
			case SalesInvoiceProperty.RecurNumber:
				retVal.Value = wDHO.RecurNumber;
				retVal.DbType = DbType.UInt32;
				break;
			case SalesInvoiceProperty.Recurr2:
				retVal.Value = wDHO.Recurr2;
				retVal.DbType = DbType.UInt16;
				break;
			case SalesInvoiceProperty.Reference:
				retVal.Value = wDHO.Reference;
				retVal.DbType = DbType.String;
				retVal.Size = 20;
				break;
			case SalesInvoiceProperty.Revision:
				retVal.Value = wDHO.Revision;
				retVal.DbType = DbType.UInt32;
				break;
			case SalesInvoiceProperty.SalesTaxCode:
				retVal.Value = wDHO.SalesTaxCode;
				retVal.DbType = DbType.String;
				retVal.Size = 8;
				break;
			case SalesInvoiceProperty.TrxIsPosted:
				retVal.Value = wDHO.TrxIsPosted;
				retVal.DbType = DbType.Byte;
				break;
			case SalesInvoiceProperty.TrxVoidedBy:
				retVal.Value = wDHO.TrxVoidedBy;
				retVal.DbType = DbType.UInt32;
				break;
			case SalesInvoiceProperty.LastSavedAt:
				retVal.Value = wDHO.LastSavedAt;
				retVal.DbType = DbType.DateTime;
				break;
			case SalesInvoiceProperty.ExtendedType:
				retVal.Value = wDHO.ExtendedType;
				retVal.DbType = DbType.UInt32;
				break;
			case SalesInvoiceProperty.JournalEx:
				retVal.Value = wDHO.JournalEx;
				retVal.DbType = DbType.UInt16;
				break;
			case SalesInvoiceProperty.Description:
				retVal.Value = wDHO.Description;
				retVal.DbType = DbType.String;
				retVal.Size = 30;
				break;
			case SalesInvoiceProperty.AmountPaid:
				retVal.Value = wDHO.AmountPaid;
				retVal.DbType = DbType.Decimal;
				retVal.Precision = 39;
				retVal.Scale = 19;
				break;
			case SalesInvoiceProperty.AppName:
				retVal.Value = wDHO.AppName;
				retVal.DbType = DbType.String;
				retVal.Size = 14;
				break;
			case SalesInvoiceProperty.Comment2:
				retVal.Value = wDHO.Comment2;
				retVal.DbType = DbType.String;
				retVal.Size = 2000;
				break;
			case SalesInvoiceProperty.CompletedDate:
				retVal.Value = wDHO.CompletedDate;
				retVal.DbType = DbType.Date;
				break;
			case SalesInvoiceProperty.CustomerInvoiceNo:
				retVal.Value = wDHO.CustomerInvoiceNo;
				retVal.DbType = DbType.String;
				retVal.Size = 20;
				break;
			case SalesInvoiceProperty.CustomerSONo:
				retVal.Value = wDHO.CustomerSONo;
				retVal.DbType = DbType.String;
				retVal.Size = 20;
				break;
			case SalesInvoiceProperty.DiscountAmount:
				retVal.Value = wDHO.DiscountAmount;
				retVal.DbType = DbType.Decimal;
				retVal.Precision = 39;
				retVal.Scale = 19;
				break;
			case SalesInvoiceProperty.DiscountDate:
				retVal.Value = wDHO.Discountdate;
				retVal.DbType = DbType.Date;
				break;
			case SalesInvoiceProperty.DropShipRecordNumber:
				retVal.Value = wDHO.DropShipRecordNumber;
				retVal.DbType = DbType.UInt32;
				break;
			case SalesInvoiceProperty.HasPartner:
				retVal.Value = wDHO.HasPartner;
				retVal.DbType = DbType.Byte;
				break;
			case SalesInvoiceProperty.INV_POSOOrderNumber:
				retVal.Value = wDHO.INV_POSOOrderNumber;
				retVal.DbType = DbType.String;
				retVal.Size = 20;
				break;
			case SalesInvoiceProperty.IsDropShip:
				retVal.Value = wDHO.IsDropShip;
				retVal.DbType = DbType.Byte;
				break;
			case SalesInvoiceProperty.LastActivityDate:
				retVal.Value = wDHO.LastActivityDate;
				retVal.DbType = DbType.Date;
				break;
			case SalesInvoiceProperty.LastUsedDistNumber:
				retVal.Value = wDHO.LastUsedDistNumber;
				retVal.DbType = DbType.UInt16;
				break;
			case SalesInvoiceProperty.MainAddress_Name:
				retVal.Value = wDHO.MainAddress.Name;
				retVal.DbType = DbType.String;
				retVal.Size = 39;
				break;
			case SalesInvoiceProperty.MainAddress_Address1:
				retVal.Value = wDHO.MainAddress.Address1;
				retVal.DbType = DbType.String;
				retVal.Size = 50;
				break;
			case SalesInvoiceProperty.MainAddress_Address2:
				retVal.Value = wDHO.MainAddress.Address2;
				retVal.DbType = DbType.String;
				retVal.Size = 50;
				break;
			case SalesInvoiceProperty.MainAddress_City:
				retVal.Value = wDHO.MainAddress.City;
				retVal.DbType = DbType.String;
				retVal.Size = 20;
				break;
			case SalesInvoiceProperty.MainAddress_State:
				retVal.Value = wDHO.MainAddress.State;
				retVal.DbType = DbType.String;
				retVal.Size = 2;
				break;
			case SalesInvoiceProperty.MainAddress_Zip:
				retVal.Value = wDHO.MainAddress.Zip;
				retVal.DbType = DbType.String;
				retVal.Size = 12;
				break;
			case SalesInvoiceProperty.MainAddress_Country:
				retVal.Value = wDHO.MainAddress.Country;
				retVal.DbType = DbType.String;
				retVal.Size = 15;
				break;
			case SalesInvoiceProperty.PrintCommentAtEnd:
				retVal.Value = wDHO.PrintCommentAtEnd;
				retVal.DbType = DbType.Byte;
				break;
			case SalesInvoiceProperty.PurchOrder:
				retVal.Value = wDHO.PurchOrder;
				retVal.DbType = DbType.String;
				retVal.Size = 20;
				break;
			case SalesInvoiceProperty.ShipByDate:
				retVal.Value = wDHO.ShipByDate;
				retVal.DbType = DbType.Date;
				break;
			case SalesInvoiceProperty.ShipDate:
				retVal.Value = wDHO.ShipDate;
				retVal.DbType = DbType.Date;
				break;
			case SalesInvoiceProperty.ShipTo_Name:
				retVal.Value = wDHO.ShipTo.Name;
				retVal.DbType = DbType.String;
				retVal.Size = 39;
				break;
			case SalesInvoiceProperty.ShipTo_Address1:
				retVal.Value = wDHO.ShipTo.Address1;
				retVal.DbType = DbType.String;
				retVal.Size = 50;
				break;
			case SalesInvoiceProperty.ShipTo_Address2:
				retVal.Value = wDHO.ShipTo.Address2;
				retVal.DbType = DbType.String;
				retVal.Size = 50;
				break;
			case SalesInvoiceProperty.ShipTo_City:
				retVal.Value = wDHO.ShipTo.City;
				retVal.DbType = DbType.String;
				retVal.Size = 20;
				break;
			case SalesInvoiceProperty.ShipTo_State:
				retVal.Value = wDHO.ShipTo.State;
				retVal.DbType = DbType.String;
				retVal.Size = 2;
				break;
			case SalesInvoiceProperty.ShipTo_Zip:
				retVal.Value = wDHO.ShipTo.Zip;
				retVal.DbType = DbType.String;
				retVal.Size = 12;
				break;
			case SalesInvoiceProperty.ShipTo_Country:
				retVal.Value = wDHO.ShipTo.Country;
				retVal.DbType = DbType.String;
				retVal.Size = 15;
				break;
			case SalesInvoiceProperty.ShipVia:
				retVal.Value = wDHO.ShipVia;
				retVal.DbType = DbType.String;
				retVal.Size = 20;
				break;
			case SalesInvoiceProperty.TermsDescription:
				retVal.Value = wDHO.TermsDescription;
				retVal.DbType = DbType.String;
				retVal.Size = 39;
				break;
			case SalesInvoiceProperty.DateDue:
				retVal.Value = wDHO.DateDue;
				retVal.DbType = DbType.Date;
				break;
			case SalesInvoiceProperty.Comment:
				retVal.Value = wDHO.Comment;
				retVal.DbType = DbType.String;
				retVal.Size = 2000;
				break;
			case SalesInvoiceProperty.Comment3:
				retVal.Value = wDHO.Comment3;
				retVal.DbType = DbType.String;
				retVal.Size = 160;
				break;
			case SalesInvoiceProperty.EmpRecordNumber:
				retVal.Value = wDHO.EmpRecordNumber;
				retVal.DbType = DbType.Int32;
				break;
			case SalesInvoiceProperty.QuoteIDForSales:
				retVal.Value = wDHO.QuoteIDForSales;
				retVal.DbType = DbType.String;
				retVal.Size = 20;
				break;
			case SalesInvoiceProperty.ReturnAuthorization:
				retVal.Value = wDHO.ReturnAuthorization;
				retVal.DbType = DbType.String;
				retVal.Size = 20;
				break;
			// AmountDue has a column name mapping but no case here, so binding it falls through to
			// this exception, the same as any unknown property.
			default:
				throw new InvalidCastException("Unknown property given.");
			}
			// The name is set after the switch so that every case shares it. A property that
			// throws adds nothing to the command.
			retVal.ParameterName = parameterName;
			command.Parameters.Add(retVal);
			return retVal;
		}

		/// <summary>
		/// Returns an array of strings that are the key column names
		/// </summary>
		/// <param name="key">Key object that indicates which key type is used</param>
		/// <returns>array of colume names</returns>
		override protected string[] LookupKeyColumnNames(KeyInfoBase key) {
			string[] retVal = null;
			// The order of these column names must match the order of the key's generic arguments:
			// shadow, journal, period, transaction number, partner. GetKeyFromReader reads the
			// columns back by position 0 to 4 in this same order.
			if (key is KeyInfo<ushort, JournalType, uint, uint, ushort>) {
				retVal = new string[] {
					"JrnlKey_Shadow",
					"JrnlKey_Journal",
					"JrnlKey_Per",
					"JrnlKey_TrxNumber",
					"JrnlKey_Partner"};
			} else if (key is KeyInfo<int>) {
				retVal = new string[] {
					"PostOrder"};
			} else if (key is KeyInfo<Guid>) {
				retVal = new string[] {
					"JournalGUID" };
			} else {
				// Bad key type given
				Log.Error(LogFile.LogCategory.Database, "Bad key type given for SalesInvoice");
				// Any key type other than the journal composite key, KeyInfo<int> (PostOrder) or
				// KeyInfo<Guid> (JournalGUID) is logged and then rejected.
				throw new ArgumentException("Unknown key type", "key");
			}
			return retVal;
		}

		/// <summary>
		/// Build a key object from a reader that is positioned on a row 
		/// and create subclass typed key.
		/// </summary>
		/// <param name="reader">Reader where cursor is on a data row</param>
		/// <param name="keyInfoType">Key type as specified in method's signature</param>
		/// <returns>Populated subclass key object</returns>
		override protected KeyInfoBase GetKeyFromReader(IDataRecord reader, KeyInfoBase keyInfoType) {
			KeyInfoBase retKey = null;
			// The columns are read by position, so the select that feeds this reader must list the
			// key columns in the order given by LookupKeyColumnNames. Shadow and partner are
			// stored as bytes and widened to ushort, and period is read as UInt16 and widened to
			// uint. Any other key type is handled by the base class.
			if (keyInfoType is KeyInfo<ushort, JournalType, uint, uint, ushort>) {
				ushort shadow = GetByte(reader, 0);
				JournalType journal = (JournalType)GetUInt16(reader, 1);
				uint journalPeriod = GetUInt16(reader, 2);
				uint journalTrxNumber = GetUInt32(reader, 3);
				ushort journalPartner = GetByte(reader, 4);
				retKey = new KeyInfo<ushort, JournalType, uint, uint, ushort>(shadow, journal, journalPeriod, journalTrxNumber, journalPartner);
			} else {
				// PostOrder and GUID keys are not special-cased here, so they depend on the base
				// class handling them.
				retKey = base.GetKeyFromReader(reader, keyInfoType);
			}
			return retKey;
		}

		/// <summary>
		/// Fill in DHO with data from reader as specified by column list
		/// Assumes columns are in same order as from the SelectFieldsForGroup call.
		/// Does not call reader.Read() to advance record pointer.
		/// May increment index, caller should account for this.
		/// </summary>
		/// <param name="groupNumber">Set of columns to include, passed on to SelectFieldsForGroup.</param>
		/// <param name="record">Open reader with current record containing all necessary columns (as determined from method SelectFieldsForGroup).</param>
		/// <param name="baseDHO">DHO to fill.</param>
		/// <param name="currentColumn">Current column</param>
		override protected void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn) {
			//
			// Get data from base class
			//
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
			SalesInvoiceDHO wDHO = (SalesInvoiceDHO)baseDHO;
			//
			// Get this class' properties from the record (if any)
			//
			if (groupNumber == 0) { // Default column group
				// These five columns are read by position, right after the base class columns, in
				// the same order that SelectFieldsForGroup appends them: Comment, Comment3,
				// EmpRecordNumber, QuoteIDForSales, ReturnAuthorization. Changing one list without
				// the other shifts every value by one column.
				wDHO.Comment = GetString(record, currentColumn++);
				wDHO.Comment3 = GetString(record, currentColumn++);
				wDHO.EmpRecordNumber = GetInt32(record, currentColumn++);
				wDHO.QuoteIDForSales = GetString(record, currentColumn++);
				wDHO.ReturnAuthorization = GetString(record, currentColumn++);
				// The DHO is marked unchanged because it now matches the database row exactly.
				// Setting its properties above would otherwise leave it looking edited.
				wDHO.IsUnchanged = true;
			} else {
				// Only column group 0 is defined for sales invoices. Every other group number
				// throws here, and also in SelectFieldsForGroup, AddUpdateCommandParametersForDHO
				// and GetUpdateColumnsForGroup.
				throw new ApplicationException(
					String.Format("Group {0} is not supported by {1}.",
						groupNumber.ToString(), this.GetType().Name));
			}
		}

		/// <summary>
		/// Return a string containing the column names for a SELECT statement.
		/// </summary>
		/// <param name="groupNumber">Group number, related to predefined sets of columns.</param>
		/// <returns>String containing comma separated column names enclosed in double quotes.</returns>
		override protected string SelectFieldsForGroup(int groupNumber) {
			string retVal = base.SelectFieldsForGroup(groupNumber);
			// The comma is added only when the base class returned columns. Otherwise the list
			// would start with a leading separator.
			if ((retVal != null) && (retVal.Length > 0)) {
				retVal += ", "; // Separate from base class columns
			}

			if (groupNumber == 0) { // Default column group
				retVal += "\"Comment\", \"Comment3\", \"EmpRecordNumber\", \"QuoteIDForSales\", \"ReturnAuthorization\"";
			} else {
				throw new ApplicationException(
					String.Format("Group {0} is not supported by {1}.",
						groupNumber.ToString(), this.GetType().Name));
			}

			return retVal;
		}

		/// <summary>
		/// Appends the parameters to a SqlCommand that is being created to insert a new
		/// entry using data in the supplied DHO.
		/// This method handles the parameters in branching code, subclasses need to override this method.
		/// </summary>
		/// <param name="baseDHO">EntityDHO that holds data to write.</param>
		/// <param name="command">SqlCommand object to append parameters to.</param>
		/// <param name="dbOperation">Context in which DB call is being performed</param>
		/// <param name="isReusingCmd">Indicates whether the command is being built up from scratch or if
		/// it is being reused with changed parameter values. Derived classes should check this before calling
		/// Parameters.Add method</param>
		/// <exception cref="InvalidCastException">Bad property given</exception>
		override protected void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation,
				bool isReusingCmd) {
			// Let base class do its part
			base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
			// Now do our part
			SalesInvoiceDHO wDHO = (SalesInvoiceDHO)baseDHO;
			// The parameters are positional "?" markers on the database side. They must be added
			// in the same order as the columns in the insert statement, and that order differs
			// from the select order used in FillDHOFromReader.
			EntityDLO.AddParameter(command, isReusingCmd, ":EmpRecordNumber", DbType.Int32, wDHO.EmpRecordNumber);
			EntityDLO.AddParameter(command, isReusingCmd, ":QuoteIDForSales", DbType.String, wDHO.QuoteIDForSales);
			EntityDLO.AddParameter(command, isReusingCmd, ":Comment", DbType.String, wDHO.Comment);
			EntityDLO.AddParameter(command, isReusingCmd, ":Comment3", DbType.String, wDHO.Comment3);
			EntityDLO.AddParameter(command, isReusingCmd, ":ReturnAuthorization", DbType.String, wDHO.ReturnAuthorization);
		}

		/// <summary>
		/// Appends the parameters to a SqlCommand that is being to update an entry
		/// using data in the supplied DHO.
		/// This method handles the parameters in branching code, subclasses need to override this method and
		/// the key column names to be added in the SQL text.
		/// </summary>
		/// <param name="baseDHO">EntityDHO that holds data to write.</param>
		/// <param name="command">SqlCommand object to append parameters to.</param>
		/// <param name="dbOperation">Context in which DB call is being performed</param>
		/// <param name="isReusingCmd">Indicates whether the command is being built up from scratch or if
		/// it is being reused with changed parameter values. Derived classes should check this before calling
		/// Parameters.Add method</param>
		/// <exception cref="InvalidCastException">Bad group number given</exception>
		override protected void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command,
			DbOperationContext dbOperation, bool isReusingCmd) {
			//
			// Let base class do its part
			//
			base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
			//
			// Now do our part
			//
			SalesInvoiceDHO wDHO = (SalesInvoiceDHO)baseDHO;
			if (groupNumber == 0) { // Default column group
				// The order here must match GetUpdateColumnsForGroup exactly: EmpRecordNumber,
				// QuoteIDForSales, Comment, Comment3, ReturnAuthorization. The parameters bind by
				// position, so any mismatch writes values into the wrong columns.
				EntityDLO.AddParameter(command, isReusingCmd, ":EmpRecordNumber", DbType.Int32, wDHO.EmpRecordNumber);
				EntityDLO.AddParameter(command, isReusingCmd, ":QuoteIDForSales", DbType.String, wDHO.QuoteIDForSales);
				EntityDLO.AddParameter(command, isReusingCmd, ":Comment", DbType.String, wDHO.Comment);
				EntityDLO.AddParameter(command, isReusingCmd, ":Comment3", DbType.String, wDHO.Comment3);
				EntityDLO.AddParameter(command, isReusingCmd, ":ReturnAuthorization", DbType.String, wDHO.ReturnAuthorization);
			} else {
				throw new ApplicationException(
					String.Format("Group {0} is not supported by {1}.",
						groupNumber.ToString(), this.GetType().Name));
			}
		}

		/// <summary>
		/// Return a string containing the update field clauses only
		/// </summary>
		/// <param name="groupNumber">Group number, related to predefined sets of columns.</param>
		/// <returns>String containing comma separated column names enclosed in double quotes, 
		/// with the "= ?" (without double quotes).</returns>
		override protected string GetUpdateColumnsForGroup(int groupNumber) {
			string retVal = base.GetUpdateColumnsForGroup(groupNumber);
			if ((retVal != null) && (retVal.Length > 0)) {
				retVal += ", "; // Separate from base class columns
			}

			if (groupNumber == 0) { // Default column group
				// Keep this list in the same order as the parameters in
				// AddUpdateCommandParametersForDHO, because each "?" is filled by position.
				retVal += "\"EmpRecordNumber\" = ?, \"QuoteIDForSales\" = ?, \"Comment\" = ?, \"Comment3\" = ?, \"ReturnAuthorization\" = ?";
			} else {
				throw new ApplicationException(
					String.Format("Group {0} is not supported by {1}.",
						groupNumber.ToString(), this.GetType().Name));
			}
			return retVal;
		}

		/// <summary>
		/// Method to delete the children (and only children) of rows identified by the parent key.
		/// </summary>
		/// <param name="parentKeys">Collection of keys to delete detail lines for</param>
		/// <param name="dbOperation">Context in which DB call is being performed</param>
		/// <returns>Number of DB rows affected</returns>
		override public int DeleteChildrenOf(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation) {
			int retVal = 0;
			// An empty key list returns 0 without touching the database. Without this guard,
			// AppendEndOfWhereClause would be called with a null lastKey and no WHERE clause would
			// have been started.
			if (parentKeys.Count > 0) {
				// Don't want to delete invoice lines whose parent we aren't deleting
				//
				// Want to delete detail lines of invoice hdr keys identified by AppName, PostOrder, JournalNo, ShadowFlag
				// So we need to know the PostOrder of headers that match the WHERE clause
				// But if given key is some from difference FKey then we also need to check
				// for invoices that have a line matching the WHERE clause.
				//
				Log.Debug(LogFile.LogCategory.Database, "Deleting children of SalesInvoice parents");
				// Detail lines are deleted only for headers that actually match the parent keys.
				// This first query collects the PostOrder of each matching header, whatever kind
				// of key the caller passed in.
				List<KeyInfoBase> foundKeys = new List<KeyInfoBase>();
				using (IDbCommand wQryCommand = dbOperation.CreateCommand()) {
					StringBuilder sb = new StringBuilder();
					sb.AppendFormat("SELECT \"PostOrder\" FROM {0}",
						DbManager.Instance.FormatTableName(TableName));
					wQryCommand.CommandType = CommandType.Text;
					KeyInfoBase lastKey = null;
					bool firstTime = true;
					foreach (KeyInfoBase key in parentKeys) {
						lastKey = key;
						// The start of the WHERE clause is written only once, using the first key.
						// AppendKeyToWhereClause clears firstTime through the ref parameter, so
						// each later key is joined onto the same clause.
						if (firstTime) {
							AppendStartOfWhereClause(sb, key);
						}
						AppendKeyToWhereClause(sb, false, key, wQryCommand, ref firstTime);
					}
					// The clause is closed using the last key in the list. This assumes every key
					// in parentKeys is of the same key type as the first one.
					AppendEndOfWhereClause(sb, lastKey);
					wQryCommand.CommandText = sb.ToString();
					// The select runs inside the caller's DbOperationContext, so it sees the same
					// connection state as the delete that follows. The Pre and Post hooks bracket
					// the execution the same way as for other keyed selects.
					PreExecuteCommand(DbOperationType.Select, null, 0, dbOperation, wQryCommand);
					using (IDataReader wReader = wQryCommand.ExecuteReader()) {
						while (wReader.Read()) {
							// Each returned row becomes a KeyInfo<int> holding a PostOrder. This
							// is the key shape that LookupKeyColumnNames maps to the single
							// "PostOrder" column.
							KeyInfo<int> wKey = new KeyInfo<int>(
								GetInt32(wReader, 0));
							foundKeys.Add(wKey);
						}
					}
					PostExecuteCommand(DbOperationType.Select, null, 0, dbOperation, wQryCommand);
				}
				//
				// We found some lines to delete
				// Call method on the line item DLO with the JEs we found, it'll delete lines
				//
				if (foundKeys.Count > 0) {
					// The header type is passed along with the keys so the detail DLO can tell
					// which parent table the PostOrder values come from. The row count returned
					// covers only the detail rows deleted; the headers themselves are not deleted
					// here.
					retVal += SalesInvoiceDetailDLO.Instance.DeleteForParents(this.GetType(), foundKeys, dbOperation);
				}
			}
			return retVal;
		}

		/// <summary>
		/// Method to access singleton
		/// </summary>
		public static SalesInvoiceDLO Instance {
			get {
				// This is double-checked locking. The volatile field means a thread that sees a
				// non-null instance also sees it fully built, and the lock makes sure only one
				// instance is ever created.
				if (null == s_DLO) {
					lock (s_syncRoot) {
						if (null == s_DLO) {
							s_DLO = new SalesInvoiceDLO();
						}
					}
				}
				return s_DLO;
			}
		}

		/// <summary>
		/// Property to hold fixed query expression to bring in consistency in
		/// object retrieval methods.
		/// </summary>
		override protected string WhereFilter {
			get {
				// Every query through this DLO is limited to rows whose JrnlKey_Journal is 3 and
				// whose JournalEx is 8 or 10. The numbers are formatted straight into the SQL text
				// rather than bound as parameters. The column names are resolved through
				// ColumnNameFromEnum, so renaming a column there also changes this filter.
				return String.Format(
					"\"{0}\" = {1} AND (\"{2}\" = {3} OR \"{4}\" = {5})",
						ColumnNameFromEnum(SalesInvoiceProperty.JournalKey_Journal),
						(ushort)3,
						ColumnNameFromEnum(SalesInvoiceProperty.JournalEx),
						(ushort)8,
						ColumnNameFromEnum(SalesInvoiceProperty.JournalEx),
						(ushort)10);
			}
		}

		/// <summary>
		/// Static object to synchronize for thread safty
		/// </summary>
		static private Object s_syncRoot = new Object();

		/// <summary>
		/// Static instance of this class
		/// </summary>
		static private volatile SalesInvoiceDLO s_DLO;
	}  // End of Class SalesInvoiceDLO
}  // End of Namespace Sage.Zenvato.DataAccess
