using System;
using Sage.Zenvato.Domain.Validations;
using Sage.Zenvato.Domain.Exceptions;
using BusLogic = Sage.Zenvato.BusinessLogic;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using Zenvato = Sage.Zenvato;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;

namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// AccountingInvoice for Customer and Vendor.
    /// </summary>
    public abstract class AccountingInvoice : Invoice
    {
        #region Inherited Members

        /// <summary>
        /// Validate the additional validation on Retainage purchase / sales transaction.
        /// </summary>
        /// <param name="problemList">List of validation problems.</param>
        /// <returns>If all validation passed, return true, otherwise return false.</returns>
        public abstract bool ValidateRetainageDetails(ValidationProblemList problemList);

        /// <summary>
        /// Gets the amount due for the Invoice.
        /// </summary>
        public virtual decimal AmountDue
        {    
            get
        {
            // The amount due comes from the business-logic invoice and has no setter here.
            return MyEntity.AmountDue;
        }
        }

        /// <summary>
        /// Update Discount Amount if the Amount property or Freight property has changed.
        /// </summary>
        protected void UpdateDiscountAmount()
        {
            // The discount is figured on the invoice amount minus freight. For example, an amount
            // of 100 with freight of 10 gives a discount base of 90.
            MyEntity.UpdateDiscountAmount(Amount - GetFreightAmount());
        }

        /// <summary>
        /// PreDelete (overload) of the AccountingInvoice.
        /// </summary>
        protected internal override void PreDelete()
        {
            // The base checks run first. Both checks below then write into a fresh list that is
            // used only to get a pass or fail result.
            base.PreDelete();

            ValidationProblemList problems = new ValidationProblemList();

            // A retainage failure is raised as an exception rather than returned as a problem,
            // because delete has no problem list for callers. The problem details are dropped.
            if (!ValidateRetainageDetails(problems))
            {
                throw new InvalidOperationException(
                    "Currently, transactions involving Retainage cannot be deleted using the .NET SDK.");
            }

            // The same problems list is reused here, so errors added by the retainage check would
            // also make this fail. That cannot happen, though, because the code only gets here
            // once the retainage check has passed.
            if (!ValidateCashBasisIsSupported(problems))
            {
                throw new InvalidOperationException(
                    "Currently, Invoices cannot be saved in cash-basis companies when using the .NET SDK");
            }
        }

        /// <summary>
        /// Invoice validation.
        /// </summary>
        /// <param name="problemList">List of validation problems.</param>
        /// <returns>Returns true if no problem found, or false if problem found.</returns>
        protected override bool ValidateInternal(ValidationProblemList problemList)
        {
            // Retainage checks run only when cash-basis passes. A cash-basis company therefore
            // reports only the unsupported-feature problem.
            if (ValidateCashBasisIsSupported(problemList))
            {
                ValidateRetainageDetails(problemList);
            }
            return base.ValidateInternal(problemList);
        }

        /// <summary>
        /// Validate whether the Transaction is supported by .NET SDK under cash-basis.
        /// </summary>
        /// <param name="problemList">List of validation problems.</param>
        /// <returns>Returns false if it is cash-basis company and an unsupported document is being saved, otherwise true.</returns>
        public bool ValidateCashBasisIsSupported(ValidationProblemList problemList)
        {
            // This is a company-wide setting: every invoice fails while the company is cash-basis,
            // whatever its content.
            if (Zenvato.BusinessLogic.Company.Instance.IsCashBasis)
            {
                // currently, we don't support any invoices in cash-basis companies via the SDK
                problemList.Add(new UnsupportedFeatureProblem(ProblemSeverity.Error, "AllTransactionLines", 
                    "Currently, Invoices cannot be saved in cash-basis companies when using the .NET SDK"));
            }
            // This returns the state of the whole list, not just this check, so errors added
            // earlier by the caller also make it return false.
            return problemList.HadNoErrors;
        }

        /// <summary>
        /// OnPropertyChanged for AccountingInvoice.
        /// </summary>
        /// <param name="propertyName">The name of the property that was changed.</param>
        protected override void OnPropertyChanged(string propertyName)
        {
            // Changes to Date recalculate payment terms, and changes to Amount recalculate the
            // discount. This runs before the base handler, so later handlers see the updated
            // values.
            switch (propertyName)
            {
                case "Date":
                    MyEntity.UpdatePaymentTerms(false);
                    break;
                case "Amount":
                    this.UpdateDiscountAmount();
                    break;
            }
            base.OnPropertyChanged(propertyName);
        } 
        #endregion
        internal AccountingInvoice(CompanyContext owningContext, BusLogic.AccountingInvoice zenvatoEntity)
            : base(owningContext, zenvatoEntity)
        {

        }

        internal new BusLogic.AccountingInvoice MyEntity
        {
            get
            {
                return (BusLogic.AccountingInvoice)WrappedEntity;
            }
        }

        /// <summary>
        /// Get / Set the Date Due for the Invoice.
        /// </summary>
        public DateTime? DateDue
        {
            get
            {
                return MyEntity.DateDue;
            }
            set
            {
                try
                {
                    // An assignment that does not change the value is skipped, including null to
                    // null, so it raises no notification.
                    if (this.DateDue != value)
                    {
                        MyEntity.DateDue = value;
                        PostPropertySet("DateDue", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Indicates whether this transaction is a shadow. Read only.
        /// </summary>
        public bool IsShadow
        {
            get
            {
                // The journal key's shadow flag is converted to bool. Its exact storage type is
                // defined in the business layer.
                return Convert.ToBoolean(MyEntity.JournalKey.Shadow);
            }
        }

        #region Implements Internal experimental Contract for ValidatingComponent functionality

        /// <summary>
        /// Maps the domain property name to corresponding BLL property name for the specific domain entity.
        /// </summary>
        /// <param name="propertyPath">Name of the domain property to map.</param>
        /// <returns>The mapped 'string' name of the BLL property.</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        internal static new string MapAccountingInvoicePropertyPath(string propertyPath)
        {
            String BLLPropertyString = String.Empty;

            String domainPropertyName = GetPropertyNameFromPropertyPath(propertyPath);

            switch (domainPropertyName)
            {
                case "Key":
                    {
                        // An accounting invoice's Key is the journal GUID, not a row GUID as it is
                        // for detail lines.
                        BLLPropertyString = "JournalGUID";
                        break;
                    }
                case "AmountDue":
                    {
                        BLLPropertyString = "AmountDue";
                        break;
                    }
                case "DateDue":
                    {
                        BLLPropertyString = "DateDue";
                        break;
                    }
                case "IsShadow":
                    {
                        // IsShadow maps to a flattened path, JournalKey_Shadow, that matches the
                        // nested JournalKey.Shadow property.
                        BLLPropertyString = "JournalKey_Shadow";
                        break;
                    }
                default:
                    {
                        BLLPropertyString = Invoice.MapInvoicePropertyPath(propertyPath);
                        break;
                    }
            }
            return BLLPropertyString;

        }
        /// <summary>
        /// Transforms the given property's value from domain type to the type accepted by the underlying BLL implementation.
        /// </summary>
        /// <param name="propertyPath">Name of the domain's property being transformed.</param>
        /// <param name="value">The 'object' to transform.</param>
        /// <returns>The transformed 'object' to be used in underlying BLL implementation.</returns>
        internal static new object TransformAccountingInvoicePropertyValue(string propertyPath, object value)
        {
            object newValue = value;

            String domainPropertyName = GetPropertyNameFromPropertyPath(propertyPath);

            if (domainPropertyName == "Key")
            {
                // For Key, only an EntityReference<AccountingInvoice> is accepted. A reference to
                // a derived invoice type would not match this exact generic type and would be
                // rejected.
                if (value is EntityReference<AccountingInvoice>)
                {
                    Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<Guid> guidKeyInfo = ((EntityReference<AccountingInvoice>)value).GetKey<Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<Guid>>();
                    if (null != guidKeyInfo)
                    {
                        newValue = guidKeyInfo.Key;
                    }
                }
                else
                {
                    // A non-reference value, including null, is rejected for Key filters.
                    throw new System.ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                }
            }
            else
            {
                // Non-key properties use the Invoice transformation rules.
                newValue = Invoice.TransformInvoicePropertyValue(propertyPath, value);
            }
            return newValue;
        }
        /// <summary>
        /// Translates FilterExpressions from the domain entities to use BLL entities.
        /// </summary>
        /// <param name="propExpr"> the filter expression </param>
        /// <returns> the FilterExpression by Domain Entity Property Name</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        internal static new FilterExpression TranslateAccountingInvoicePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            FilterExpression fe = null;

            String domainPropertyName = GetPropertyNameFromPropertyPath(propertyPath);

            switch (domainPropertyName)
            {
                case "Key":
                    {
                        fe = propExpr;
                        break;
                    }
                case "AmountDue":
                case "DateDue":
                case "IsShadow":
                    {
                        fe = propExpr;
                        break;
                    }
                default:
                    {
                        fe = Invoice.TranslateInvoicePropertyFilterExpression(propExpr, propertyPath);
                        break;
                    }
            }
            return fe;

        }
        /// <summary>
        /// Translates from sorting entity to return the SortExpression by BLL property name
        /// </summary>
        /// <param name="domainPropertyPath">is the domain entity property</param>
        /// <param name="bllPropertyPath">is the bll entity property</param>
        /// <param name="isAscending">is True will return Sorted in ascending order, False will return Sorted in descending order</param>
        /// <returns>the SortExpression by BLL property name</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        internal static new SortExpression TranslateAccountingInvoiceSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
            SortExpression se = null;

            String domainPropertyName = GetPropertyNameFromPropertyPath(domainPropertyPath);

            switch (domainPropertyName)
            {
                case "Key":
                    {
                        if (isAscending)
                        {
                            se = SortExpression.OrderByAscending(bllPropertyPath);
                        }
                        else
                        {
                            se = SortExpression.OrderByDescending(bllPropertyPath);
                        }
                        break;
                    }
                case "AmountDue":
                case "DateDue":
                case "IsShadow":
                    {
                        if (isAscending)
                        {
                            se = SortExpression.OrderByAscending(bllPropertyPath);
                        }
                        else
                        {
                            se = SortExpression.OrderByDescending(bllPropertyPath);
                        }
                        break;
                    }
                default:
                    {
                        se = Invoice.TranslateInvoiceSorter(domainPropertyPath, bllPropertyPath, isAscending);
                        break;
                    }
            }
            return se;
        }
        /// <summary>
        /// Maintains the collection of known BLL to Domain property conversions
        /// </summary>
        private static Dictionary<String, String> s_propertyToWrappedPropertyList = new Dictionary<String, String>()
        {
            {"AmountDue","AmountDue"},
            {"DateDue","DateDue"},
            {"Shadow","IsShadow"}
        };
        /// <summary>
        /// Does the specified domain property name exist.
        /// </summary>
        /// <param name="propertyName">is the domain entity property to check</param>
        /// <returns>Return True if the domain property exists, otherwise false</returns>
        internal static new bool DoesAccountingInvoicePropertyExist(string propertyName)
        {
            // Lookup is by domain name; anything not listed falls back to the Invoice property
            // list.
            return (s_propertyToWrappedPropertyList.ContainsValue(propertyName) || Invoice.DoesInvoicePropertyExist(propertyName));
        }
        /// <summary>
        /// Returns the wrapped property name that corresponds to the given business object's property name.
        /// </summary>
        /// <param name="wrappedPropertyName">Name of the property of the BLL entity.</param>
        /// <returns>The domain follwoing entities property name.</returns>
        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            String propertyName = String.Empty;
            // A BLL name that is not listed is passed up to the Invoice mapping.
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out propertyName))
            {
                propertyName = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }
            return propertyName;
        }
        #endregion Implements Internal experimental Contract for ValidatingComponent functionality 


    }
}
