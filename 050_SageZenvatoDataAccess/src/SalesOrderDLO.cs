/*
 * Maps sales order data objects to rows of the journal table that OrderDLO manages, through a
 * single lazily created instance. The base class contributes its columns and parameters first. The
 * overrides here add six sales-order columns to the select, read, insert and update paths. In the
 * read and update paths, the column lists and the parameter or read order must stay in step.
 * ColumnNameFromEnum, ColumnNameFromProperty and AppendValueParameter translate property
 * identifiers into column names and typed command parameters. DeleteChildrenOf looks up the
 * PostOrder values of the given parents and passes them on to the detail-row data object for
 * deletion.
 */
namespace Sage.Zenvato.DataAccess
{
  using System;
  using System.Collections.Generic;
  using System.Data;
  using System.Text;

  using Sage.Collaboration.Common;

  using Sage.DALRONO.RALNONO.Framework.Common;
  using Sage.DALRONO.RALNONO.Framework.DataAccess;
  using Sage.DALRONO.RALNONO.Framework.DataTypes;

  using Sage.Zenvato.Common;
  using Sage.Zenvato.DataTypes;

  using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;

  /// <summary>
  /// Data-access object for sales orders. Every method that receives an EntityDHO casts it to
  /// SalesOrderDHO, so callers must pass objects of that type, such as those made by CreateDHO.
  /// </summary>
  public class SalesOrderDLO : OrderDLO
  {
    #region Static (Singleton) Fields

    /// <summary>
    /// Lock object for the double-checked creation in Instance. It is never reassigned.
    /// </summary>
    private static object s_syncRoot = new object();
    /// <summary>
    /// The shared instance, null until Instance is first read. It is volatile so a thread that sees
    /// it as non-null outside the lock also sees the fully constructed object.
    /// </summary>
    private static volatile SalesOrderDLO s_DLO = null;

    #endregion

    #region Protected Constructors

    /// <summary>
    /// Protected so that outside code gets the object through Instance, while subclasses can still
    /// be constructed.
    /// </summary>
    protected SalesOrderDLO() : base() { }
    
    #endregion

    #region Protected Properties

    /// <summary>
    /// Row restriction built from this class's own column mapping, so it follows any change to
    /// ColumnNameFromEnum.
    /// </summary>
    protected override String WhereFilter
    {
      get
      {
        // The journal column is compared with 11 and the extended-type column with 0. With the
        // current mapping the result is "\"JrnlKey_Journal\" = 11 AND \"JrnlTypeEx\" = 0". Both
        // values are formatted in as literals, not as parameters.
        return String.Format(
            "\"{0}\" = {1} AND \"{2}\" = {3}",
            ColumnNameFromEnum(PropertyEnums.SalesOrderProperty.JournalKeyJournalEnumValue), /* Journal */
            (UInt16)11,
            ColumnNameFromEnum(PropertyEnums.SalesOrderProperty.ExtendedTypeEnumValue), /* Journal Type Extended */
            0u);
      }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Creates an empty SalesOrderDHO, the concrete type that the casts in the fill, parameter and
    /// value methods expect.
    /// </summary>
    public override EntityDHO CreateDHO()
    {
      return new SalesOrderDHO();
    }

    /// <summary>
    /// Translates a property identifier into the quoted column name used in SQL. Most columns match
    /// the property name, but several do not. For example, Revision maps to "LastUpdateCounter",
    /// LastSavedAt to "LastPostedAt", LedgerKeyRecordNumber to "CustVendId", and the address
    /// properties to "Trx…" or "ShipTo…" columns.
    /// </summary>
    public override String ColumnNameFromEnum(Enum value)
    {
      // Stays null for any value not listed below, so callers get null rather than an exception
      // for an unmapped property.
      String retval = null;

      // The argument is treated as a SalesOrderProperty value, and the switch has no default
      // branch.
      switch ((PropertyEnums.SalesOrderProperty)value)
      {
        case PropertyEnums.SalesOrderProperty.AccountIDEnumValue:
          retval = "GLAcntNumber";
          break;
        case PropertyEnums.SalesOrderProperty.BeginningBalanceEnumValue:
          retval = "IsBegBal";
          break;
        case PropertyEnums.SalesOrderProperty.JournalGuidEnumValue:
          retval = "JournalGUID";
          break;
        // This mapping is what WhereFilter uses to name the journal column.
        case PropertyEnums.SalesOrderProperty.JournalKeyJournalEnumValue:
          retval = "JrnlKey_Journal";
          break;
        case PropertyEnums.SalesOrderProperty.JournalKeyPartnerEnumValue:
          retval = "JrnlKey_Partner";
          break;
        case PropertyEnums.SalesOrderProperty.JournalKeyPeriodEnumValue:
          retval = "JrnlKey_Per";
          break;
        case PropertyEnums.SalesOrderProperty.JournalKeyShadowEnumValue:
          retval = "JrnlKey_Shadow";
          break;
        case PropertyEnums.SalesOrderProperty.JournalKeyTrxNumberEnumValue:
          retval = "JrnlKey_TrxNumber";
          break;
        case PropertyEnums.SalesOrderProperty.LedgerKeyDateEnumValue:
          retval = "TransactionDate";
          break;
        case PropertyEnums.SalesOrderProperty.LedgerKeyModuleEnumValue:
          retval = "Module";
          break;
        case PropertyEnums.SalesOrderProperty.LedgerKeyRecordNumberEnumValue:
          retval = "CustVendId";
          break;
        case PropertyEnums.SalesOrderProperty.MainAmountEnumValue:
          retval = "MainAmount";
          break;
        case PropertyEnums.SalesOrderProperty.PostOrderEnumValue:
          retval = "PostOrder";
          break;
        case PropertyEnums.SalesOrderProperty.RecurNumberEnumValue:
          retval = "RecurNumber";
          break;
        case PropertyEnums.SalesOrderProperty.Recurr2EnumValue:
          retval = "Recurr2";
          break;
        case PropertyEnums.SalesOrderProperty.ReferenceEnumValue:
          retval = "Reference";
          break;
        case PropertyEnums.SalesOrderProperty.RevisionEnumValue:
          retval = "LastUpdateCounter";
          break;
        case PropertyEnums.SalesOrderProperty.SalesTaxCodeEnumValue:
          retval = "SalesTaxCode";
          break;
        case PropertyEnums.SalesOrderProperty.TrxIsPostedEnumValue:
          retval = "TrxIsPosted";
          break;
        case PropertyEnums.SalesOrderProperty.TrxVoidedByEnumValue:
          retval = "TrxVoidedBy";
          break;
        case PropertyEnums.SalesOrderProperty.LastSavedAtEnumValue:
          retval = "LastPostedAt";
          break;
        // This mapping is what WhereFilter uses to name the extended-type column.
        case PropertyEnums.SalesOrderProperty.ExtendedTypeEnumValue:
          retval = "JrnlTypeEx";
          break;
        case PropertyEnums.SalesOrderProperty.JournalExEnumValue:
          retval = "JournalEx";
          break;
        case PropertyEnums.SalesOrderProperty.DescriptionEnumValue:
          retval = "Description";
          break;
        case PropertyEnums.SalesOrderProperty.DiscountAmountEnumValue:
          retval = "DiscountAmount";
          break;
        case PropertyEnums.SalesOrderProperty.DiscountdateEnumValue:
          retval = "DiscountDate";
          break;
        case PropertyEnums.SalesOrderProperty.DropShipRecordNumberEnumValue:
          retval = "DropShipRecordNumber";
          break;
        case PropertyEnums.SalesOrderProperty.IsDropShipEnumValue:
          retval = "IsDropShip";
          break;
        case PropertyEnums.SalesOrderProperty.LastUsedDistNumberEnumValue:
          retval = "LastUsedDistNumber";
          break;
        case PropertyEnums.SalesOrderProperty.MainAddress_NameEnumValue:
          retval = "TrxName";
          break;
        case PropertyEnums.SalesOrderProperty.MainAddress_Address1EnumValue:
          retval = "TrxAddress1";
          break;
        case PropertyEnums.SalesOrderProperty.MainAddress_Address2EnumValue:
          retval = "TrxAddress2";
          break;
        case PropertyEnums.SalesOrderProperty.MainAddress_CityEnumValue:
          retval = "TrxCity";
          break;
        case PropertyEnums.SalesOrderProperty.MainAddress_StateEnumValue:
          retval = "TrxState";
          break;
        case PropertyEnums.SalesOrderProperty.MainAddress_ZipEnumValue:
          retval = "TrxZIP";
          break;
        case PropertyEnums.SalesOrderProperty.MainAddress_CountryEnumValue:
          retval = "TrxCountry";
          break;
        case PropertyEnums.SalesOrderProperty.POSOisClosedEnumValue:
          retval = "POSOisClosed";
          break;
        case PropertyEnums.SalesOrderProperty.PrintCommentAtEndEnumValue:
          retval = "PrintCommentAtEnd";
          break;
        case PropertyEnums.SalesOrderProperty.PurchOrderEnumValue:
          retval = "PurchOrder";
          break;
        case PropertyEnums.SalesOrderProperty.ShipByDateEnumValue:
          retval = "ShipByDate";
          break;
        case PropertyEnums.SalesOrderProperty.ShipDateEnumValue:
          retval = "ShipDate";
          break;
        case PropertyEnums.SalesOrderProperty.ShipTo_NameEnumValue:
          retval = "ShipToName";
          break;
        case PropertyEnums.SalesOrderProperty.ShipTo_Address1EnumValue:
          retval = "ShipToAddress1";
          break;
        case PropertyEnums.SalesOrderProperty.ShipTo_Address2EnumValue:
          retval = "ShipToAddress2";
          break;
        case PropertyEnums.SalesOrderProperty.ShipTo_CityEnumValue:
          retval = "ShipToCity";
          break;
        case PropertyEnums.SalesOrderProperty.ShipTo_StateEnumValue:
          retval = "ShipToState";
          break;
        case PropertyEnums.SalesOrderProperty.ShipTo_ZipEnumValue:
          retval = "ShipToZIP";
          break;
        case PropertyEnums.SalesOrderProperty.ShipTo_CountryEnumValue:
          retval = "ShipToCountry";
          break;
        case PropertyEnums.SalesOrderProperty.ShipViaEnumValue:
          retval = "ShipVia";
          break;
        case PropertyEnums.SalesOrderProperty.TermsDescriptionEnumValue:
          retval = "TermsDescription";
          break;
        case PropertyEnums.SalesOrderProperty.GoodThruDateEnumValue:
          retval = "GoodThruDate";
          break;
        case PropertyEnums.SalesOrderProperty.EmpRecordNumberEnumValue:
          retval = "EmpRecordNumber";
          break;
        case PropertyEnums.SalesOrderProperty.CommentEnumValue:
          retval = "Comment";
          break;
        case PropertyEnums.SalesOrderProperty.Comment2EnumValue:
          retval = "Comment2";
          break;
        case PropertyEnums.SalesOrderProperty.CustomerInvoiceNoEnumValue:
          retval = "CustomerInvoiceNo";
          break;
        case PropertyEnums.SalesOrderProperty.Comment3EnumValue:
          retval = "Comment3";
          break;
      }
      return retval;
    }

    /// <summary>
    /// Same column targets as ColumnNameFromEnum, but keyed by property-name text. The keys do not
    /// always match the enum names: the key for the journal column is "JournalKey_Journal" and the
    /// key for the transaction date is "LedgerKey_Date".
    /// </summary>
    public override String ColumnNameFromProperty(String propertyName)
    {
      // Any unmatched name, including null, falls through the switch and returns null.
      String retval = null;

      switch (propertyName)
      {
        case "GLAcntNumber":
          retval = "GLAcntNumber";
          break;
        case "IsBegBal":
          retval = "IsBegBal";
          break;
        case "JournalGUID":
          retval = "JournalGUID";
          break;
        case "JournalKey_Journal":
          retval = "JrnlKey_Journal";
          break;
        case "JournalKey_Partner":
          retval = "JrnlKey_Partner";
          break;
        case "JournalKey_Period":
          retval = "JrnlKey_Per";
          break;
        case "JournalKey_Shadow":
          retval = "JrnlKey_Shadow";
          break;
        case "JournalKey_TrxNumber":
          retval = "JrnlKey_TrxNumber";
          break;
        case "LedgerKey_Date":
          retval = "TransactionDate";
          break;
        case "LedgerKey_Module":
          retval = "Module";
          break;
        case "LedgerKey_RecordNumber":
          retval = "CustVendId";
          break;
        case "MainAmount":
          retval = "MainAmount";
          break;
        case "PostOrder":
          retval = "PostOrder";
          break;
        case "RecurNumber":
          retval = "RecurNumber";
          break;
        case "Recurr2":
          retval = "Recurr2";
          break;
        case "Reference":
          retval = "Reference";
          break;
        case "Revision":
          retval = "LastUpdateCounter";
          break;
        case "SalesTaxCode":
          retval = "SalesTaxCode";
          break;
        case "TrxIsPosted":
          retval = "TrxIsPosted";
          break;
        case "TrxVoidedBy":
          retval = "TrxVoidedBy";
          break;
        case "LastSavedAt":
          retval = "LastPostedAt";
          break;
        case "ExtendedType":
          retval = "JrnlTypeEx";
          break;
        case "JournalEx":
          retval = "JournalEx";
          break;
        case "Description":
          retval = "Description";
          break;
        case "DiscountAmount":
          retval = "DiscountAmount";
          break;
        // The key here is "Discountdate" with a lower-case d, while the column it maps to is
        // "DiscountDate". Both spellings must be kept as they are.
        case "Discountdate":
          retval = "DiscountDate";
          break;
        case "DropShipRecordNumber":
          retval = "DropShipRecordNumber";
          break;
        case "IsDropShip":
          retval = "IsDropShip";
          break;
        case "LastUsedDistNumber":
          retval = "LastUsedDistNumber";
          break;
        case "MainAddress_Name":
          retval = "TrxName";
          break;
        case "MainAddress_Address1":
          retval = "TrxAddress1";
          break;
        case "MainAddress_Address2":
          retval = "TrxAddress2";
          break;
        case "MainAddress_City":
          retval = "TrxCity";
          break;
        case "MainAddress_State":
          retval = "TrxState";
          break;
        case "MainAddress_Zip":
          retval = "TrxZIP";
          break;
        case "MainAddress_Country":
          retval = "TrxCountry";
          break;
        case "POSOisClosed":
          retval = "POSOisClosed";
          break;
        case "PrintCommentAtEnd":
          retval = "PrintCommentAtEnd";
          break;
        case "PurchOrder":
          retval = "PurchOrder";
          break;
        case "ShipByDate":
          retval = "ShipByDate";
          break;
        case "ShipDate":
          retval = "ShipDate";
          break;
        case "ShipTo_Name":
          retval = "ShipToName";
          break;
        case "ShipTo_Address1":
          retval = "ShipToAddress1";
          break;
        case "ShipTo_Address2":
          retval = "ShipToAddress2";
          break;
        case "ShipTo_City":
          retval = "ShipToCity";
          break;
        case "ShipTo_State":
          retval = "ShipToState";
          break;
        case "ShipTo_Zip":
          retval = "ShipToZIP";
          break;
        case "ShipTo_Country":
          retval = "ShipToCountry";
          break;
        case "ShipVia":
          retval = "ShipVia";
          break;
        case "TermsDescription":
          retval = "TermsDescription";
          break;
        case "GoodThruDate":
          retval = "GoodThruDate";
          break;
        case "EmpRecordNumber":
          retval = "EmpRecordNumber";
          break;
        case "Comment":
          retval = "Comment";
          break;
        case "Comment2":
          retval = "Comment2";
          break;
        case "CustomerInvoiceNo":
          retval = "CustomerInvoiceNo";
          break;
        case "Comment3":
          retval = "Comment3";
          break;
      }
      return retval;
    }

    #endregion
    
    #region Protected Methods

    /// <summary>
    /// Builds one typed parameter holding the DHO's current value for the property named by
    /// sortOrder. It then names the parameter, adds it to the command and returns it. The DbType
    /// and Size set for each property describe how the provider sends the value.
    /// </summary>
    protected override IDbDataParameter AppendValueParameter(
        IDbCommand command,
        String parameterName,
        PropertySortOrder sortOrder,
        EntityDHO dho)
    {
      // The cast throws InvalidCastException if a DHO of another type is passed.
      SalesOrderDHO orderDHO = (SalesOrderDHO)dho;

      // The parameter is created before the property is checked. For an unknown property it is
      // never named or attached to the command.
      IDbDataParameter parameter = command.CreateParameter();
      switch ((PropertyEnums.SalesOrderProperty)sortOrder.Property)
      {
        case PropertyEnums.SalesOrderProperty.AccountIDEnumValue:
          parameter.Value = orderDHO.GLAcntNumber;
          parameter.DbType = System.Data.DbType.Int32;
          break;
        case PropertyEnums.SalesOrderProperty.BeginningBalanceEnumValue:
          parameter.Value = orderDHO.IsBegBal;
          parameter.DbType = System.Data.DbType.Byte;
          break;
        case PropertyEnums.SalesOrderProperty.JournalGuidEnumValue:
          // The Guid is sent as its 16-byte array form, which fixes Size at 16.
          parameter.Value = orderDHO.JournalGUID.ToByteArray();
          parameter.DbType = System.Data.DbType.Binary;
          parameter.Size = 16;
          break;
        // The JournalKey members below are bound in the same column order as the five-part key in
        // LookupKeyColumnNames.
        case PropertyEnums.SalesOrderProperty.JournalKeyJournalEnumValue:
          parameter.Value = orderDHO.JournalKey.Journal;
          parameter.DbType = System.Data.DbType.UInt16;
          break;
        case PropertyEnums.SalesOrderProperty.JournalKeyPartnerEnumValue:
          parameter.Value = orderDHO.JournalKey.Partner;
          parameter.DbType = System.Data.DbType.Byte;
          break;
        case PropertyEnums.SalesOrderProperty.JournalKeyPeriodEnumValue:
          parameter.Value = orderDHO.JournalKey.Period;
          parameter.DbType = System.Data.DbType.UInt16;
          break;
        case PropertyEnums.SalesOrderProperty.JournalKeyShadowEnumValue:
          parameter.Value = orderDHO.JournalKey.Shadow;
          parameter.DbType = System.Data.DbType.Byte;
          break;
        case PropertyEnums.SalesOrderProperty.JournalKeyTrxNumberEnumValue:
          parameter.Value = orderDHO.JournalKey.TrxNumber;
          parameter.DbType = System.Data.DbType.UInt32;
          break;
        case PropertyEnums.SalesOrderProperty.LedgerKeyDateEnumValue:
          parameter.Value = orderDHO.LedgerKey.Date;
          parameter.DbType = System.Data.DbType.Date;
          break;
        case PropertyEnums.SalesOrderProperty.LedgerKeyModuleEnumValue:
          // Module is sent as a one-character string.
          parameter.Value = orderDHO.LedgerKey.Module;
          parameter.DbType = System.Data.DbType.String;
          parameter.Size = 1;
          break;
        case PropertyEnums.SalesOrderProperty.LedgerKeyRecordNumberEnumValue:
          parameter.Value = orderDHO.LedgerKey.RecordNumber;
          parameter.DbType = System.Data.DbType.UInt32;
          break;
        // Both money values use precision 39 and scale 19, so the sent value can carry up to 19
        // digits after the decimal point.
        case PropertyEnums.SalesOrderProperty.MainAmountEnumValue:
          parameter.Value = orderDHO.MainAmount;
          parameter.DbType = System.Data.DbType.Decimal;
          parameter.Precision = 39;
          parameter.Scale = 19;
          break;
        case PropertyEnums.SalesOrderProperty.PostOrderEnumValue:
          parameter.Value = orderDHO.PostOrder;
          parameter.DbType = System.Data.DbType.Int32;
          break;
        case PropertyEnums.SalesOrderProperty.RecurNumberEnumValue:
          parameter.Value = orderDHO.RecurNumber;
          parameter.DbType = System.Data.DbType.UInt32;
          break;
        case PropertyEnums.SalesOrderProperty.Recurr2EnumValue:
          parameter.Value = orderDHO.Recurr2;
          parameter.DbType = System.Data.DbType.UInt16;
          break;
        case PropertyEnums.SalesOrderProperty.ReferenceEnumValue:
          parameter.Value = orderDHO.Reference;
          parameter.DbType = System.Data.DbType.String;
          parameter.Size = 20;
          break;
        // Revision is written to the LastUpdateCounter column, per the mapping above.
        case PropertyEnums.SalesOrderProperty.RevisionEnumValue:
          parameter.Value = orderDHO.Revision;
          parameter.DbType = System.Data.DbType.UInt32;
          break;
        case PropertyEnums.SalesOrderProperty.SalesTaxCodeEnumValue:
          parameter.Value = orderDHO.SalesTaxCode;
          parameter.DbType = System.Data.DbType.String;
          parameter.Size = 8;
          break;
        case PropertyEnums.SalesOrderProperty.TrxIsPostedEnumValue:
          parameter.Value = orderDHO.TrxIsPosted;
          parameter.DbType = System.Data.DbType.Byte;
          break;
        case PropertyEnums.SalesOrderProperty.TrxVoidedByEnumValue:
          parameter.Value = orderDHO.TrxVoidedBy;
          parameter.DbType = System.Data.DbType.UInt32;
          break;
        case PropertyEnums.SalesOrderProperty.LastSavedAtEnumValue:
          parameter.Value = orderDHO.LastSavedAt;
          parameter.DbType = System.Data.DbType.DateTime;
          break;
        case PropertyEnums.SalesOrderProperty.ExtendedTypeEnumValue:
          parameter.Value = orderDHO.ExtendedType;
          parameter.DbType = System.Data.DbType.UInt32;
          break;
        case PropertyEnums.SalesOrderProperty.JournalExEnumValue:
          parameter.Value = orderDHO.JournalEx;
          parameter.DbType = System.Data.DbType.UInt16;
          break;
        case PropertyEnums.SalesOrderProperty.DescriptionEnumValue:
          parameter.Value = orderDHO.Description;
          parameter.DbType = System.Data.DbType.String;
          parameter.Size = 30;
          break;
        case PropertyEnums.SalesOrderProperty.DiscountAmountEnumValue:
          parameter.Value = orderDHO.DiscountAmount;
          parameter.DbType = System.Data.DbType.Decimal;
          parameter.Precision = 39;
          parameter.Scale = 19;
          break;
        case PropertyEnums.SalesOrderProperty.DiscountdateEnumValue:
          parameter.Value = orderDHO.Discountdate;
          parameter.DbType = System.Data.DbType.Date;
          break;
        case PropertyEnums.SalesOrderProperty.DropShipRecordNumberEnumValue:
          parameter.Value = orderDHO.DropShipRecordNumber;
          parameter.DbType = System.Data.DbType.UInt32;
          break;
        case PropertyEnums.SalesOrderProperty.IsDropShipEnumValue:
          parameter.Value = orderDHO.IsDropShip;
          parameter.DbType = System.Data.DbType.Byte;
          break;
        case PropertyEnums.SalesOrderProperty.LastUsedDistNumberEnumValue:
          parameter.Value = orderDHO.LastUsedDistNumber;
          parameter.DbType = System.Data.DbType.UInt16;
          break;
        case PropertyEnums.SalesOrderProperty.MainAddress_NameEnumValue:
          parameter.Value = orderDHO.MainAddress.Name;
          parameter.DbType = System.Data.DbType.String;
          parameter.Size = 39;
          break;
        case PropertyEnums.SalesOrderProperty.MainAddress_Address1EnumValue:
          parameter.Value = orderDHO.MainAddress.Address1;
          parameter.DbType = System.Data.DbType.String;
          parameter.Size = 50;
          break;
        case PropertyEnums.SalesOrderProperty.MainAddress_Address2EnumValue:
          parameter.Value = orderDHO.MainAddress.Address2;
          parameter.DbType = System.Data.DbType.String;
          parameter.Size = 50;
          break;
        case PropertyEnums.SalesOrderProperty.MainAddress_CityEnumValue:
          parameter.Value = orderDHO.MainAddress.City;
          parameter.DbType = System.Data.DbType.String;
          parameter.Size = 20;
          break;
        case PropertyEnums.SalesOrderProperty.MainAddress_StateEnumValue:
          parameter.Value = orderDHO.MainAddress.State;
          parameter.DbType = System.Data.DbType.String;
          parameter.Size = 2;
          break;
        case PropertyEnums.SalesOrderProperty.MainAddress_ZipEnumValue:
          parameter.Value = orderDHO.MainAddress.Zip;
          parameter.DbType = System.Data.DbType.String;
          parameter.Size = 12;
          break;
        case PropertyEnums.SalesOrderProperty.MainAddress_CountryEnumValue:
          parameter.Value = orderDHO.MainAddress.Country;
          parameter.DbType = System.Data.DbType.String;
          parameter.Size = 15;
          break;
        case PropertyEnums.SalesOrderProperty.POSOisClosedEnumValue:
          parameter.Value = orderDHO.POSOisClosed;
          parameter.DbType = System.Data.DbType.Byte;
          break;
        case PropertyEnums.SalesOrderProperty.PrintCommentAtEndEnumValue:
          parameter.Value = orderDHO.PrintCommentAtEnd;
          parameter.DbType = System.Data.DbType.Byte;
          break;
        case PropertyEnums.SalesOrderProperty.PurchOrderEnumValue:
          parameter.Value = orderDHO.PurchOrder;
          parameter.DbType = System.Data.DbType.String;
          parameter.Size = 20;
          break;
        case PropertyEnums.SalesOrderProperty.ShipByDateEnumValue:
          parameter.Value = orderDHO.ShipByDate;
          parameter.DbType = System.Data.DbType.Date;
          break;
        case PropertyEnums.SalesOrderProperty.ShipDateEnumValue:
          parameter.Value = orderDHO.ShipDate;
          parameter.DbType = System.Data.DbType.Date;
          break;
        case PropertyEnums.SalesOrderProperty.ShipTo_NameEnumValue:
          parameter.Value = orderDHO.ShipTo.Name;
          parameter.DbType = System.Data.DbType.String;
          parameter.Size = 39;
          break;
        case PropertyEnums.SalesOrderProperty.ShipTo_Address1EnumValue:
          parameter.Value = orderDHO.ShipTo.Address1;
          parameter.DbType = System.Data.DbType.String;
          parameter.Size = 50;
          break;
        case PropertyEnums.SalesOrderProperty.ShipTo_Address2EnumValue:
          parameter.Value = orderDHO.ShipTo.Address2;
          parameter.DbType = System.Data.DbType.String;
          parameter.Size = 50;
          break;
        case PropertyEnums.SalesOrderProperty.ShipTo_CityEnumValue:
          parameter.Value = orderDHO.ShipTo.City;
          parameter.DbType = System.Data.DbType.String;
          parameter.Size = 20;
          break;
        case PropertyEnums.SalesOrderProperty.ShipTo_StateEnumValue:
          parameter.Value = orderDHO.ShipTo.State;
          parameter.DbType = System.Data.DbType.String;
          parameter.Size = 2;
          break;
        case PropertyEnums.SalesOrderProperty.ShipTo_ZipEnumValue:
          parameter.Value = orderDHO.ShipTo.Zip;
          parameter.DbType = System.Data.DbType.String;
          parameter.Size = 12;
          break;
        case PropertyEnums.SalesOrderProperty.ShipTo_CountryEnumValue:
          parameter.Value = orderDHO.ShipTo.Country;
          parameter.DbType = System.Data.DbType.String;
          parameter.Size = 15;
          break;
        case PropertyEnums.SalesOrderProperty.ShipViaEnumValue:
          parameter.Value = orderDHO.ShipVia;
          parameter.DbType = System.Data.DbType.String;
          parameter.Size = 20;
          break;
        case PropertyEnums.SalesOrderProperty.TermsDescriptionEnumValue:
          parameter.Value = orderDHO.TermsDescription;
          parameter.DbType = System.Data.DbType.String;
          parameter.Size = 39;
          break;
        case PropertyEnums.SalesOrderProperty.GoodThruDateEnumValue:
          parameter.Value = orderDHO.GoodThruDate;
          parameter.DbType = System.Data.DbType.Date;
          break;
        case PropertyEnums.SalesOrderProperty.EmpRecordNumberEnumValue:
          parameter.Value = orderDHO.EmpRecordNumber;
          parameter.DbType = System.Data.DbType.Int32;
          break;
        // Comment and Comment2 take up to 2000 characters, while Comment3 below takes only 160.
        case PropertyEnums.SalesOrderProperty.CommentEnumValue:
          parameter.Value = orderDHO.Comment;
          parameter.DbType = System.Data.DbType.String;
          parameter.Size = 2000;
          break;
        case PropertyEnums.SalesOrderProperty.Comment2EnumValue:
          parameter.Value = orderDHO.Comment2;
          parameter.DbType = System.Data.DbType.String;
          parameter.Size = 2000;
          break;
        case PropertyEnums.SalesOrderProperty.CustomerInvoiceNoEnumValue:
          parameter.Value = orderDHO.CustomerInvoiceNo;
          parameter.DbType = System.Data.DbType.String;
          parameter.Size = 20;
          break;
        case PropertyEnums.SalesOrderProperty.Comment3EnumValue:
          parameter.Value = orderDHO.Comment3;
          parameter.DbType = System.Data.DbType.String;
          parameter.Size = 160;
          break;
        default:
          // Any property without a case here, including one ColumnNameFromEnum cannot map, fails
          // with this exception.
          throw new InvalidCastException("Unknown property given.");
      }
      // The name is set only after a value and type were chosen, then the parameter is added to
      // the command's collection.
      parameter.ParameterName = parameterName;
      command.Parameters.Add(parameter);
      return parameter;
    }

    /// <summary>
    /// Gives the columns that identify a row for the given key shape: a five-part journal key, an
    /// Int32 PostOrder key or a Guid key.
    /// </summary>
    protected override String[] LookupKeyColumnNames(KeyInfoBase key)
    {
      String[] columnNames;
      if (key is KeyInfo<UInt16, JournalType, UInt32, UInt32, UInt16>)
      {
        // This order must match the reader indices used in GetKeyFromReader. Shadow is index 0,
        // Journal 1, period 2, transaction number 3 and partner 4.
        columnNames = new String[] { "JrnlKey_Shadow", "JrnlKey_Journal", "JrnlKey_Per", "JrnlKey_TrxNumber", "JrnlKey_Partner" };
      }
      else if (key is KeyInfo<Int32>)
      {
        columnNames = new String[] { "PostOrder" };
      }
      else if (key is KeyInfo<Guid>)
      {
        columnNames = new String[] { "JournalGUID" };
      }
      else
      {
        // An unrecognized key type is logged in the model category before the ArgumentException is
        // thrown.
        Log.Error(LogFile.LogCategory.Model, "Bad key type given for SalesOrder");
        throw new ArgumentException("Unknown key type", "key");
      }
      return columnNames;
    }

    /// <summary>
    /// Builds the five-part journal key itself from columns 0–4 of the current record. All other
    /// key shapes are left to the base class.
    /// </summary>
    protected override KeyInfoBase GetKeyFromReader(IDataRecord reader, KeyInfoBase keyInfoType)
    {
      KeyInfoBase retval;
      if (keyInfoType is KeyInfo<UInt16, JournalType, UInt32, UInt32, UInt16>)
      {
        // Shadow is stored as a byte and widened to UInt16 to fit the key's first type argument.
        UInt16 shadow = GetByte(reader, 0);
        // The journal column is read as UInt16 and cast to JournalType without a range check.
        JournalType journal = (JournalType)GetUInt16(reader, 1);
        // The period is read as UInt16 and widened to UInt32, which matches the key's third type
        // argument.
        UInt32 period = GetUInt16(reader, 2);
        UInt32 trxNumber = GetUInt32(reader, 3);
        // The partner byte is widened to UInt16, the key's last type argument.
        UInt16 partner = GetByte(reader, 4);
        retval = new KeyInfo<UInt16, JournalType, UInt32, UInt32, UInt16>(shadow, journal, period,
                                                                          trxNumber, partner);
      }
      else
      {
        // The Int32 and Guid shapes are handled here by the base class.
        retval = base.GetKeyFromReader(reader, keyInfoType);
      }
      return retval;
    }

    /// <summary>
    /// Fills one DHO from a record. The base class reads its columns first and moves currentColumn
    /// past them. This override then reads the six sales-order columns in the order
    /// SelectFieldsForGroup lists them.
    /// </summary>
    protected override void FillDHOFromReader(Int32 groupNumber, IDataRecord record, EntityDHO baseDHO, ref Int32 currentColumn)
    {
      // The base call must come first. It leaves currentColumn on the first column appended by
      // SelectFieldsForGroup. This call also runs for unsupported groups, before the exception
      // below.
      base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
      // Throws InvalidCastException if a DHO of another type is passed.
      SalesOrderDHO dho = (SalesOrderDHO)baseDHO;
      // if more finances are added, this will have to be adjusted
      if (groupNumber == 0)
      {        
        // Each read takes the next column and moves the counter on. For example, if the base class
        // leaves currentColumn at 40, GoodThruDate is read from 40 and Comment3 from 45, and the
        // counter ends at 46. Reordering these lines without also reordering the select list reads
        // the wrong columns.
        dho.GoodThruDate = GetNullableDateTime(record, currentColumn++);        
        dho.EmpRecordNumber = GetInt32(record, currentColumn++);        
        dho.Comment = GetString(record, currentColumn++);        
        dho.Comment2 = GetString(record, currentColumn++);        
        dho.CustomerInvoiceNo = GetString(record, currentColumn++);        
        // Comment3 is the last of the six columns added for group 0.
        dho.Comment3 = GetString(record, currentColumn++);
        // added for GetUpdateColumnsForGroup()
        dho.IsUnchanged = true;
      }
      else
      {
        // Only group 0 is supported here. Any other group number stops the fill with this
        // exception.
        throw new ApplicationException(String.Format("Group {0} is not supported by {1}.",
          groupNumber.ToString(), GetType().Name));
      }
    }

    /// <summary>
    /// Builds the select list for a group: the base-class columns, then the six sales-order
    /// columns. FillDHOFromReader reads them in this same order.
    /// </summary>
    protected override String SelectFieldsForGroup(Int32 groupNumber)
    {
      // If the base returns null or an empty string, no separator is added. In C#, null plus a
      // string gives just that string, so the result is the six columns alone.
      String retval = base.SelectFieldsForGroup(groupNumber);
      if (retval != null && retval.Length > 0)
      {
        // The separator is added before the group check, so unsupported groups still reach the
        // exception below.
        retval += ", ";
      }
      if (groupNumber == 0)
      {
        // For example, a base result of "\"A\", \"B\"" becomes "\"A\", \"B\", \"GoodThruDate\", …,
        // \"Comment3\"".
        retval += "\"GoodThruDate\", \"EmpRecordNumber\", \"Comment\", \"Comment2\", \"CustomerInvoiceNo\", \"Comment3\"";
      }
      else
      {
        // Only group 0 has sales-order columns. Any other group fails here after the base class
        // has built its list.
        throw new ApplicationException(String.Format("Group {0} is not supported by {1}.",
          groupNumber.ToString(), GetType().Name));
      }
      return retval;
    }

    // NOTE: should match the UPDATE statement in GetUpdateColumnsForGroup
    protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
    {
      // The base class adds its insert parameters first, and the six below follow them.
      base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
      // Throws InvalidCastException if a DHO of another type is passed.
      SalesOrderDHO dho = (SalesOrderDHO)baseDHO;
      // if more finances are added, this will have to be adjusted
      IDbDataParameter p;
      // The six values are added with no group check, so they appear in every insert. The order is
      // EmpRecordNumber, GoodThruDate, CustomerInvoiceNo, Comment, Comment2, Comment3, as in the
      // update path. The p variable is reassigned each time and not read afterwards.
      p = AddParameter(command, isReusingCmd, ":EmpRecordNumber", DbType.Int32, dho.EmpRecordNumber);
      p = AddParameter(command, isReusingCmd, ":GoodThruDate", DbType.Date, dho.GoodThruDate);
      p = AddParameter(command, isReusingCmd, ":CustomerInvoiceNo", DbType.String, dho.CustomerInvoiceNo);
      p = AddParameter(command, isReusingCmd, ":Comment", DbType.String, dho.Comment);
      p = AddParameter(command, isReusingCmd, ":Comment2", DbType.String, dho.Comment2);
      p = AddParameter(command, isReusingCmd, ":Comment3", DbType.String, dho.Comment3);
    }

    //NOTE: should match the changes in GetUpdateColumnsForGroup
    protected override void AddUpdateCommandParametersForDHO(Int32 groupNumber, EntityDHO baseDHO,IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
    {
      // Base parameters are added first, in the same way the base columns come first in
      // GetUpdateColumnsForGroup's SET list.
      base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
      // if more finances are added, this will have to be adjusted
      IDbDataParameter p;
      // Throws InvalidCastException if a DHO of another type is passed.
      SalesOrderDHO dho = (SalesOrderDHO)baseDHO;
      if (groupNumber == 0)
      {
        // The SET list uses unnamed "?" markers, so these values must be added in exactly the
        // order of the columns listed there: EmpRecordNumber, GoodThruDate, CustomerInvoiceNo,
        // Comment, Comment2, Comment3.
        p = AddParameter(command, isReusingCmd, ":EmpRecordNumber", DbType.Int32, dho.EmpRecordNumber);
        p = AddParameter(command, isReusingCmd, ":GoodThruDate", DbType.Date, dho.GoodThruDate);
        p = AddParameter(command, isReusingCmd, ":CustomerInvoiceNo", DbType.String, dho.CustomerInvoiceNo);
        p = AddParameter(command, isReusingCmd, ":Comment", DbType.String, dho.Comment);
        p = AddParameter(command, isReusingCmd, ":Comment2", DbType.String, dho.Comment2);
        p = AddParameter(command, isReusingCmd, ":Comment3", DbType.String, dho.Comment3);
      }
      else
      {
        // Any group other than 0 fails after the base parameters were already added to the
        // command.
        throw new ApplicationException(String.Format("Group {0} is not supported by {1}.",
          groupNumber.ToString(), GetType().Name));
      }
    }

    /// <summary>
    /// Builds the SET list for an update of a group: the base assignments, then six "column = ?"
    /// pairs whose order AddUpdateCommandParametersForDHO follows.
    /// </summary>
    protected override String GetUpdateColumnsForGroup(Int32 groupNumber)
    {
      // A null or empty base result gets no leading separator, and the six pairs then make up the
      // whole list.
      String retval = base.GetUpdateColumnsForGroup(groupNumber);
      if (retval != null && retval.Length > 0)
      {
        retval += ", ";
      }
      if (groupNumber == 0)
      {
        // Every column has an unnamed "?" marker, so the position of each pair is what links it to
        // its parameter.
        retval += "\"EmpRecordNumber\" = ?, \"GoodThruDate\" = ?, \"CustomerInvoiceNo\" = ?, \"Comment\" = ?, \"Comment2\" = ?, \"Comment3\" = ?";
      }
      else
      {
        // Only group 0 is supported. Other group numbers fail after the base assignments have been
        // built.
        throw new ApplicationException(String.Format("Group {0} is not supported by {1}.",
          groupNumber.ToString(), GetType().Name));
      }
      return retval;
    }

    /// <summary>
    /// Deletes the detail rows of the given sales orders in two steps. First it reads the PostOrder
    /// value of each parent row matching the keys. Then it hands those values to
    /// SalesOrderDetailDLO as parent keys. The return value is the count reported by that detail
    /// deletion.
    /// </summary>
    public override int DeleteChildrenOf(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
    {
      // Stays 0 when no parent keys are given, or when the lookup finds no rows, because no delete
      // is then attempted.
      int retval = 0;
      if (parentKeys.Count > 0)
      {
        Log.Debug(LogFile.LogCategory.Model, "Deleting children of SalesOrder parents");
        // Collects one Int32 key per parent row found, for the detail deletion below.
        List<KeyInfoBase> postOrderKeys = new List<KeyInfoBase>();
        // The command comes from the caller's operation context and is disposed once the lookup
        // finishes.
        using (IDbCommand command = dbOperation.CreateCommand())
        {
          StringBuilder sql = new StringBuilder();
          // Only PostOrder is selected, so the reader loop below reads column 0.
          sql.AppendFormat("SELECT \"PostOrder\" FROM {0}",
              DbManager.Instance.FormatTableName(TableName));
          command.CommandType = CommandType.Text;
          // Holds the last parent key after the loop, which is passed to AppendEndOfWhereClause to
          // close the clause.
          var key = default(KeyInfoBase);
          // Passed by reference to AppendKeyToWhereClause, which can change it, so the opening of
          // the clause is written only while it is still true.
          var firstKey = true;

          // Each parent key adds its own condition to the same WHERE clause and may add parameters
          // to the command. One query then covers all the parents.
          foreach (var parentKey in parentKeys)
          {
            key = parentKey;
            if (firstKey)
            {
              AppendStartOfWhereClause(sql, parentKey);
            }

            AppendKeyToWhereClause(sql, false, parentKey, command, ref firstKey);
          }
          // Runs only after the loop. Because the list is known to be non-empty here, key holds a
          // real parent key.
          AppendEndOfWhereClause(sql, key);
          command.CommandText = sql.ToString();
          // Pre- and post-execute hooks surround the query with the select operation type.
          PreExecuteCommand(DbOperationType.Select, null, 0, dbOperation, command);

          using (IDataReader reader = command.ExecuteReader())
          {
            while (reader.Read())
            {
              // Each row's PostOrder becomes an Int32 key, the same single-column key shape that
              // LookupKeyColumnNames maps to "PostOrder".
              KeyInfo<Int32> postOrderKey = new KeyInfo<Int32>(GetInt32(reader, 0));
              postOrderKeys.Add(postOrderKey);
            }
          }
          // Runs only when the reader loop ends without an exception, since it is outside the
          // reader's using block.
          PostExecuteCommand(DbOperationType.Select, null, 0, dbOperation, command);
        }

        // The detail delete is skipped when no parent rows matched.
        if (postOrderKeys.Count > 0)
        {
          // The parent type is passed along with the PostOrder keys, and the count returned is
          // added to the result.
          retval += SalesOrderDetailDLO.Instance.DeleteForParents(GetType(), postOrderKeys, dbOperation);
        }
      }
      return retval;
    }

    #endregion
    
    #region Public Properties

    /// <summary>
    /// Returns the single shared SalesOrderDLO and creates it on first use.
    /// </summary>
    public static SalesOrderDLO Instance
    {
      get
      {
        // The first check avoids taking the lock once the instance exists.
        if (s_DLO == null)
        {
          lock (s_syncRoot)
          {
            // The second check inside the lock stops a second object from being made when two
            // threads both saw null above.
            if (s_DLO == null)
            {
              s_DLO = new SalesOrderDLO();
            }
          }
        }
        return s_DLO;
      }
    }

    #endregion
  }
}
