using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;

using Sage.Zenvato.Domain.Validations;
using Sage.Zenvato.Domain.Exceptions;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;

namespace Sage.Zenvato.Domain.Entities
{
  /// <summary>
  /// Check encapsulates a check transaction and manages the validation and data retrieval from DomainContext.
  /// </summary>
  public abstract class Check : Transaction
  {
    /// <summary>
		/// The account where payments to customers and receiving money from vendors will be debited or credited (respectively).
		/// </summary>
    public abstract EntityReference<Account> DefaultNonItemAccount { get; }

    /// <summary>
    /// Domain mapping to BLL type
    /// </summary>
    internal Sage.Zenvato.BusinessLogic.Check MyEntity
    {
      get
      {
        // Uses 'as', so this is null when the wrapped entity is not a BusinessLogic.Check. Every
        // property below dereferences it without checking.
        return WrappedEntity as Sage.Zenvato.BusinessLogic.Check;
      }
    }
    /// <summary>
		/// Indicates whether we are receiving money from a vendor or paying money to a customer, instead of the more typical scenario of 
    /// sending money to a vendor or receiving money from a customer.
		/// </summary>
    public bool IsCrossPayment
    {
      get { return this.MyEntity.PayCustOrRecVend; }
      set
      {
        try
        {
          // Writes only on a real change, so assigning the current value never calls
          // PostPropertySet.
          if (this.IsCrossPayment != value)
          {
            this.MyEntity.PayCustOrRecVend = value;
            this.PostPropertySet("IsCrossPayment", value);
          }
        }
        catch (Exception ex)
        {
          // Any failure from the business-logic setter or from PostPropertySet is rethrown in its
          // translated domain form, never as the raw exception.
          throw Exceptions.ExceptionTranslator.TranslateDomainException(this, ex);
        }
      }
    }

    /// <summary>
    /// Indicates whether this transaction is a pre-payment.
    /// </summary>
    public bool IsPrepayment
    {
      get { return this.MyEntity.IsPrepayment; }
      set
      {
        try
        {
          if (this.IsPrepayment != value)
          {
            this.MyEntity.IsPrepayment = value;
            this.PostPropertySet("IsPrepayment", value);
          }
        }
        catch (Exception ex)
        {
          throw Exceptions.ExceptionTranslator.TranslateDomainException(this, ex);
        }
      }
    }

    /// <summary>
		/// The main address of the entity.
		/// </summary>
    private NameAndAddress m_mainAddress;
    public NameAndAddress MainAddress
    {
      get
      {
        // Built once from MyEntity.MainAddress and then cached. DetachFromDataSource clears the
        // cache, so the next read builds it again.
        if (m_mainAddress == null)
        {
          m_mainAddress = Context.Factories.NameAndAddressFactory.Create(new Sage.Zenvato.BusinessLogic.NameAndAddress(MyEntity, "MainAddress", MyEntity.MainAddress));
        }

        return m_mainAddress;
      }
    }

    /// <summary>
		/// An optional memo for the transaction.
		/// </summary>
    public string Memo
    {
      get { return this.MyEntity.Memo; }
      set
      {
        try
        {
          if (this.Memo != value)
          {
            this.MyEntity.Memo = value;
            this.PostPropertySet("Memo", value);
          }
        }
        catch (Exception ex)
        {
          throw Exceptions.ExceptionTranslator.TranslateDomainException(this, ex);
        }
      }
    }

    /// <summary>
    /// The discount account associated with the payments to customers and receiving money from vendors.  If not set explicitly, the first account used in the transaction that
    /// has a RowType classification of 'Discount' will be returned.
    /// </summary>
    private EntityReference<Account> m_discountAccountReference;
    public EntityReference<Account> DiscountAccountReference
    {
      get
      {
        // The scan runs only while the field is null. The first Discount line found is cached and
        // then returned even if lines change later. With no Discount line the result is null and
        // the scan repeats on every read.
        if(m_discountAccountReference == null)
        {
          // return the first account with a discount RowType classification in any of the transaction lines.
          foreach(CheckDetail checkDetail in this.AllTransactionLines)
          {
            if(checkDetail.RowType == JrnlRowType.Discount)
            {
              m_discountAccountReference = checkDetail.AccountReference;
              break;
            }
          }
        }
        return m_discountAccountReference;
      }
      set
      {
        // Only the domain field changes here and nothing is written to MyEntity. This matches the
        // NOMAPPING_ key in the property map.
        if (value != m_discountAccountReference)
        {
          m_discountAccountReference = value;
          this.PostPropertySet("DiscountAccountReference", value);
        }
      }
    }
    /// <summary>
    /// Journal Guid
    /// </summary>
    public Guid JournalGuid
    {
      get { return this.MyEntity.JournalGUID; }
      set
      {
        // Clears KeyAsBaseType before the GUID changes, so it is not left holding the key of the
        // previous JournalGUID.
        KeyAsBaseType = null;
        this.MyEntity.JournalGUID = value;
      }
    }

    protected override bool ValidateInternal(ValidationProblemList problemList)
    {
      // Each check adds to the same list and returns HadNoErrors for the whole list. An error
      // already in the list therefore skips the later checks. The base validation always runs last
      // on that list.
      bool valid = ValidateCrossPayments(problemList);
      if (valid)
      {
        valid = ValidateCashBasisIsSupported(problemList);
      }
      if (valid)
      {
        valid = ValidateUnitOfMeasure(problemList);
      }
      return base.ValidateInternal(problemList);
    }
    /// <summary>
    /// base.PreDelete runs first. The two support checks then throw instead of reporting problems,
    /// because a delete has no problem list to return.
    /// </summary>
    protected internal override void PreDelete()
    {
      //Do not allow the kind of old transactions if they attempt to delete it
      base.PreDelete();

      // A fresh list is used so that only this delete's checks decide whether it throws.
      ValidationProblemList validationProblemList = new ValidationProblemList();
      if (!this.ValidateCrossPayments(validationProblemList))
        throw new InvalidOperationException("Currently transactions involving receiving money from Vendor or Payments to Customer cannot be deleted using the .NET SDK.");

      if (!this.ValidateCashBasisIsSupported(validationProblemList))
        throw new InvalidOperationException("Currently, Receipts and payments applying to Invoices in cash-basis companies is not supported when using the .NET SDK.");
    }

    public override void OnDetailAdded(int newIndex)
    {
      // newIndex must be a valid index into AllTransactionLines. The line is cast with 'as', so a
      // line that is not a CheckDetail gives null here.
      CheckDetail detail = this.AllTransactionLines[newIndex] as CheckDetail;
      //we need to keep the stock and unit price updated
      if (detail.RowNumber > 0 && detail.RowType == JrnlRowType.Normal)
      {
        UpdateLineItem(detail);
      }
      // Stocking values are synced before the base handler runs, so the base sees the updated
      // line.
      base.OnDetailAdded(newIndex);
    }

    public override void OnDetailUpdated(TransactionDetail detail, string propertyName)
    {
      // The same sync as for added lines runs on every property change of an item row. Changing
      // Quantity or UnitPrice re-copies both values.
      CheckDetail saveInvoiceDetail = detail as CheckDetail;
      //we need to keep the stock and unit price updated
      if (saveInvoiceDetail.RowNumber > 0 && saveInvoiceDetail.RowType == JrnlRowType.Normal)
      {
        UpdateLineItem(saveInvoiceDetail);
      }
      base.OnDetailUpdated(detail, propertyName);
    }

    protected bool ValidateUnitOfMeasure(ValidationProblemList problemList)
    {
      bool unitOfMeasureFound = false;
      foreach (CheckDetail checkDetail in this.AllTransactionLines)
      {
        // The flag is reassigned on every line but the loop breaks on the first true. It ends true
        // only if some line has a unit of measure with a non-empty Guid. An empty line list leaves
        // it false.
        unitOfMeasureFound = checkDetail.UnitOfMeasure != null && checkDetail.UnitOfMeasure.Guid != Guid.Empty;
        if (unitOfMeasureFound)
          break;
      }
      if (unitOfMeasureFound)
        problemList.Add(new UnsupportedFeatureProblem(ProblemSeverity.Error, "AllTransactionLines", "Currently, transactions involving Unit Of Measure cannot be saved using the .NET SDK."));

      // The result reflects the whole list, so an error added earlier also makes this false.
      return problemList.HadNoErrors;

    }
    public bool ValidateCrossPayments(ValidationProblemList problemList)
    {
      // Checks the stored original, not the edited values. A newly added check passes even when it
      // is a cross payment, while any existing cross payment fails. The cast throws if Original is
      // not a BusinessLogic.Check.
      BusinessLogic.Check existingEntity = (BusinessLogic.Check)this.MyEntity.Original;
      if (!existingEntity.IsAdded && existingEntity.PayCustOrRecVend)
        problemList.Add(new UnsupportedFeatureProblem(ProblemSeverity.Error, "IsCrossPayment", "Currently, transactions involving receiving money from Vendor or Payments to Customer cannot be saved using the .NET SDK."));
      return problemList.HadNoErrors;
    }

    public bool ValidateCashBasisIsSupported(ValidationProblemList problemList)
    {
      foreach (TransactionDetail detail in AllTransactionLines)
      {
        // Only invoice and order-fulfillment accrual lines matter. Cash basis is read only when
        // such a line exists, and the break limits this to one problem.
        if (detail.JournalRowEx == Sage.Zenvato.DataTypes.JournalRowExType.InvoiceAccrual || detail.JournalRowEx == Sage.Zenvato.DataTypes.JournalRowExType.OrderFulfillmentAccrual)
        {
          if (BusinessLogic.Company.Instance.IsCashBasis)
          {
            problemList.Add(new UnsupportedFeatureProblem(ProblemSeverity.Error, "AllTransactionLines", "Currently, Receipts and payments applying to Invoices in cash-basis companies is not supported when using the .NET SDK."));
            break;
          }
        }
      }

      if (problemList.HadNoErrors)
      {
        // Also checks the original lines, so a transaction that applied to accruals before editing
        // is rejected too. It runs only if no error is already listed, which keeps this message
        // from appearing twice.
        ValidateOriginalCashBasisIsSupported(problemList);
      }

      return problemList.HadNoErrors;
    }

    public bool ValidateOriginalCashBasisIsSupported(ValidationProblemList problemList)
    {
      // Cash basis is tested per matching line, the same way as for the current lines above.
      foreach (BusinessLogic.TransactionDetail detail in this.MyEntity.Original.TransactionDetails)
      {
        if (detail.JournalRowEx == Sage.Zenvato.DataTypes.JournalRowExType.InvoiceAccrual || detail.JournalRowEx == Sage.Zenvato.DataTypes.JournalRowExType.OrderFulfillmentAccrual)
        {
          if (BusinessLogic.Company.Instance.IsCashBasis)
          {
            problemList.Add(new UnsupportedFeatureProblem(ProblemSeverity.Error, "AllTransactionLines", "Currently, Receipts and payments applying to Invoices in cash-basis companies is not supported when using the .NET SDK."));
            break;
          }
        }
      }
      return problemList.HadNoErrors;
    }
    /// <summary>
    /// Keys are business-logic property names and values are domain names.
    /// GetPropertyFromWrappedProperty looks up by key, and DoesCheckPropertyExist matches on
    /// values.
    /// </summary>
    private static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>()
    {
      {"NOMAPPING_DiscountAccountReference", "DiscountAccountReference"},
      {"PayCustOrRecVend", "IsCrossPayment"},
      {"IsPrepayment", "IsPrepayment"},
      {"MainAddress", "MainAddress"},
      {"Memo", "Memo"}
    };
    /// <summary>
    /// The direction is domain name to business-logic name, for example IsCrossPayment to
    /// PayCustOrRecVend and Key to JournalGUID. Names not listed here go to Transaction's mapping.
    /// </summary>
    internal static string MapCheckPropertyPath(string propertyPath)
    {
      string mappedString = string.Empty;
      switch (GetPropertyNameFromPropertyPath(propertyPath))
      {
        case "Key":
          mappedString = "JournalGUID";
          break;
        case "IsCrossPayment":
          mappedString = "PayCustOrRecVend";
          break;
        case "IsPrepayment":
          mappedString = "IsPrepayment";
          break;
        case "Memo":
          mappedString = "Memo";
          break;
        default:
          mappedString = Transaction.MapTransactionPropertyPath(propertyPath);
          break;
      }
      return mappedString; 
    }

    /// <summary>
    /// Convert the given value to
    /// the type expected by the BLL layer property identified by the property path
    /// </summary>
    /// <param name="propertyPath"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    internal static object TransformCheckPropertyValue(string propertyPath, object value)
    {
      object transformedValue = value;
      switch (GetPropertyNameFromPropertyPath(propertyPath))
      {
        case "Key":
          // A Key filter value must be an EntityReference<Check>, otherwise ArgumentException is
          // thrown. A reference without a Guid key leaves the value unchanged.
          if (value is EntityReference<Check>)
          {
            KeyInfo<Guid> refKey = ((EntityReference<Check>)value).GetKey<KeyInfo<Guid>>();
            if (null != refKey)
            {
              transformedValue = refKey.Key;
            }
          }
          else
          {
            throw new ArgumentException(String.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
          }
          break;
        default:
          transformedValue = Transaction.TransformTransactionPropertyValue(propertyPath, value);
          break;
      }
      return transformedValue;
    }
    /// <summary>
    /// Convert the given value to
    /// the type expected by the BLL layer property identified by the property path
    /// </summary>
    /// <param name="propExpr">A PropertyFilterExpression containing existing values that will be mapped if the proper name is located.</param>
    /// <param name="propertyPath">The property name to transform to a BLLName.</param>
    /// <returns></returns>
    internal static FilterExpression TranslateCheckPropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
    {
      FilterExpression returnName = null;
      switch (GetPropertyNameFromPropertyPath(propertyPath))
      {
        case "Key":
          // Key and the own properties pass through unchanged. Only other names are translated by
          // Transaction.
          returnName = propExpr;
          break;

        case "IsCrossPayment":
        case "IsPrepayment":
        case "Memo":
          returnName = propExpr;
          break;

        default:
          returnName = Transaction.TranslateTransactionPropertyFilterExpression(propExpr, propertyPath);
          break;
      }
      return returnName;
    }
    /// <summary>
    /// Takes an Domain Name and returns the appropriately BLL sorter.
    /// </summary>
    /// <param name="domainPropertyPath">Name as it appears in EntityName class.</param>
    /// <param name="bllPropertyPath">Returns as the BLL Name.</param>
    /// <param name="isAscending">Is the sort ascending?</param>
    /// <returns>Filter created from sort.</returns>
    internal static SortExpression TranslateCheckSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
    {
      SortExpression returnValue = null;
      switch (GetPropertyNameFromPropertyPath(domainPropertyPath))
      {
        case "Key":
          // bllPropertyPath is used as given. The caller must have mapped it already, for example
          // through MapCheckPropertyPath.
          returnValue = (isAscending) ? SortExpression.OrderByAscending(bllPropertyPath) : SortExpression.OrderByDescending(bllPropertyPath);
          break;
        case "IsCrossPayment":
        case "IsPrepayment":
        case "Memo":
          returnValue = (isAscending) ? SortExpression.OrderByAscending(bllPropertyPath) : SortExpression.OrderByDescending(bllPropertyPath);
          break;
        default:
          returnValue = Transaction.TranslateTransactionSorter(domainPropertyPath, bllPropertyPath, isAscending);
          break;
      }
      return returnValue;
    }
    internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
    {
      string returnValue = String.Empty;
      // On a miss, TryGetValue sets returnValue to null before the base lookup replaces it.
      if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out returnValue))
      {
        returnValue = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
      }
      return returnValue;
    }

    internal static bool DoesCheckPropertyExist(string propertyName)
    {
      // Matches domain names, which are the dictionary values. DiscountAccountReference counts as
      // existing even though its key is marked NOMAPPING_.
      return s_propertyToWrappedPropertyList.ContainsValue(propertyName) || Transaction.DoesTransactionPropertyExist(propertyName);
    }

    internal Check(CompanyContext owningContext, Sage.Zenvato.BusinessLogic.Check zenvatoEntity)
      : base(owningContext, zenvatoEntity)
		{
    }

    private void UpdateLineItem(CheckDetail checkDetail)
    {
      // Copies without conversion, so the stocking values equal the entered ones. For example,
      // Quantity 3 and UnitPrice 2.50 give StockingQuantity 3 and StockingUnitPrice 2.50.
      // Transactions with a unit of measure are rejected in ValidateUnitOfMeasure.
      checkDetail.StockingQuantity = checkDetail.Quantity;
      checkDetail.StockingUnitPrice = checkDetail.UnitPrice;
    }

    #region overrides for inner classes
    protected override void DetachFromDataSource()
    {
      // Drops the cached address so it is rebuilt from whichever entity is attached next.
      this.m_mainAddress = null;
      base.DetachFromDataSource();
    }
    #endregion
  }
}
