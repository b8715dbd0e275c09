using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;

using Sage.Zenvato.Domain.Entities;
using Sage.Zenvato.Domain.Factories;
using Sage.Zenvato.Domain.Exceptions;

using Sage.DALRONO.RALNONO.Framework;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;

using Sage.DALRONO.RALNONO.Framework.DataTypes;

using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;

using BLL = Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// Represents a single line in a cash disbursement.
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(BLL.CashDisbursementDetail))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(Sage.Zenvato.Domain.Factories.CashDisbursementDetailFactory))]
    public class CashDisbursementDetail : CheckDetail
    {
        #region INTERNAL IMPLEMENTATION

        /// <summary>
        /// Internal constructor. This constructor is used to wrap an existing BLL entity.  Typically this is used
        /// in situations where we need to expose a domain entity for a BLL entity that the BLL code creates itself
        /// (for example posting, backorders, timers).
        /// </summary>
        /// <param name="zenvatoEntity">The BLL entity to wrap.</param>
        internal CashDisbursementDetail(CompanyContext owningContext, BLL.CashDisbursementDetail zenvatoEntity)
            : base(owningContext, zenvatoEntity)
        {
        }
        /// <summary>
        /// The key for the domain entity.
        /// </summary>
        public EntityReference<CashDisbursementDetail> Key
        {
            get
            {
                return (EntityReference<CashDisbursementDetail>)KeyAsBaseType;
            }
        }
        /// <summary>
        /// Derived classes implement this to create an EntityReference from the wrapped entity.
        /// </summary>
        /// <returns>The EntityReference.</returns>
        protected override EntityReference GenerateKeyFromWrappedEntity()
        {
            return EntityReference.Create<CashDisbursementDetail>(WrappedEntity.GetKeys());
        }

        /// <summary>
        /// Cast to access the derived type.
        /// </summary>
        internal new BLL.CashDisbursementDetail MyEntity
        {
            get
            {
                return (BLL.CashDisbursementDetail)WrappedEntity;
            }
        }

        /// <summary>
        /// Is this a line in the "Invoice" section of the check
        /// </summary>
        internal bool IsInvoiceLine
        {
            get
            {
                // A linked row that is not a discount row counts as an invoice line; a discount
                // row with the same link is picked up by IsInvoiceDiscountLine instead, so the two
                // never both hold for one row.
                return (MyEntity.LinkToAnotherTrx != 0 && RowType != JrnlRowType.Discount);
            }
        }
        /// <summary>
        /// Is this a line in the "Expenses and Items to Buy" section of the check
        /// </summary>
        internal bool IsExpenseLine
        {
            get
            {
                // Only unlinked journal rows with a positive row number count as expense lines, so
                // row zero and discount rows are never treated as expenses even when they carry no
                // link.
                return RowNumber > 0 && RowType == JrnlRowType.Normal && MyEntity.LinkToAnotherTrx == 0;
            }
        }
        /// <summary>
        /// Is this a line in the invoice section but belonging to the invoice's discount (this is used 
        /// in the case of a vendor discount)
        /// </summary>
        internal bool IsInvoiceDiscountLine
        {
            get
            {
                return (MyEntity.LinkToAnotherTrx != 0 && RowType == JrnlRowType.Discount);
            }
        }

        #endregion

        #region ENTITY PROPERTIES

        /// <summary>
        /// Gets the key for the parent check.
        /// </summary>
        public new EntityReference<CashDisbursement> ParentTransactionReference
        {
            get
            {
                // The reference is built once and cached, so a parent attached after the first
                // read is not reflected here.
                if (m_parentTransactionReference == null)
                {
                    // With no parent, the reference falls back to the "any key" placeholder rather
                    // than null. When a parent exists but its key is not an
                    // EntityReference<CashDisbursement>, the "as" cast yields null and the next
                    // read rebuilds it.
                    m_parentTransactionReference = (Parent != null)
                        ? Parent.Key as EntityReference<CashDisbursement>
                        : EntityReference.Create<CashDisbursement>(TransactionReference.AnyKey);
                }

                return m_parentTransactionReference;
            }
        }

        /// <summary>
        /// Gets or sets the amount of the check detail.
        /// </summary>
        public override decimal Amount
        {
            get
            {
                return MyEntity.Amount;
            }
            set
            {
                try
                {
                    // Setting the same amount again is skipped, so PostPropertySet only runs for a
                    // real change.
                    if (Amount != value)
                    {
                        // The entity is updated before PostPropertySet is called, so anything
                        // reacting to the notification already sees the new amount.
                        MyEntity.Amount = value;
                        PostPropertySet("Amount", value);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure from the entity or from the notification is rethrown as a domain
                    // exception, so callers never see the raw business-logic exception type.
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }
        #endregion

        private EntityReference<CashDisbursement> m_parentTransactionReference;


        #region DOMAIN MODEL SUPPORTING INFRASTRUCTURE

        /// <summary>
        /// Gets the PropertyPath that specifies the corresponding BLL Property for
        /// a domain cash disbursement detail entity property path.
        /// </summary>
        /// <param name="propertyPath">The domain property name</param>
        /// <returns>string</returns>
        internal static string MapCashDisbursementDetailPropertyPath(string propertyPath)
        {
            string result = string.Empty;

            // Only the last property name of the path decides the mapping; names not handled here
            // go to the check detail mapping.
            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    // The domain Key maps to the entity's GUID column, which is why filter values
                    // for Key are turned into a Guid below.
                    result = "GUID";
                    break;
                case "Amount":
                    result = "Amount";
                    break;
                default:
                    result = MapCheckDetailPropertyPath(propertyPath);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Transform cash disbursement detail entity property value from this object's space Domain
        /// to the Domain object. Required for EntityReference objects
        /// </summary>
        /// <param name="propertyPath">The property path whose value is to be transformed.</param>
        /// <param name="value">The value to transform.</param>
        /// <returns>The transformed value.</returns>
        internal static object TransformCashDisbursementDetailPropertyValue(string propertyPath, object value)
        {
            object result = value;
            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    {
                        // A key reference is reduced to its Guid. When the reference holds no
                        // KeyInfo<Guid>, the reference object itself is passed on unchanged.
                        if (value is EntityReference<CashDisbursementDetail>)
                        {
                            var key = ((EntityReference<CashDisbursementDetail>)value).GetKey<KeyInfo<Guid>>();
                            if (null != key)
                            {
                                result = key.Key;
                            }
                        }
                        else if (!(value is System.DBNull) && value != null)
                        {
                            throw new ArgumentException(string.Format(
                                Sage.Zenvato.Domain.Properties.Resources.InvalidFilterConstructEntityReference,
                                propertyPath));
                        }
                    }
                    break;

                default:
                    result = TransformCheckDetailPropertyValue(propertyPath, value);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Translate domain cash disbursement detail filter expressions to BLL filter expressions.
        /// </summary>
        /// <param name="propExpr">The domain filter expression.</param>
        /// <param name="propertyPath">The domain property path.</param>
        /// <returns></returns>
        internal static FilterExpression TranslateCashDisbursementDetailPropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            FilterExpression result = null;
            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    // Key and Amount filters need no rewriting because their values are already
                    // transformed; the expression object is returned as given.
                    result = propExpr;
                    break;
                case "Amount":

                    result = propExpr;
                    break;
                default:
                    result = TranslateCheckDetailPropertyFilterExpression(propExpr, propertyPath);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Translate the sort expression for cash disbursement detail entity properties.
        /// </summary>
        /// <param name="domainPropertyPath">The domain property path.</param>
        /// <param name="bllPropertyPath">The BLL property path.</param>
        /// <param name="isAscending">True if ascending, false if descending.</param>
        /// <returns>The SortExpression.</returns>
        internal static SortExpression TranslateCashDisbursementDetailSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
            SortExpression result = null;
            switch (GetPropertyNameFromPropertyPath(domainPropertyPath))
            {
                case "Key":
                    // Key and Amount sort on the BLL path supplied by the caller, which is
                    // expected to come from MapCashDisbursementDetailPropertyPath.
                    if (isAscending)
                    {
                        result = SortExpression.OrderByAscending(bllPropertyPath);
                    }
                    else
                    {
                        result = SortExpression.OrderByDescending(bllPropertyPath);
                    }
                    break;
                case "Amount":

                    if (isAscending)
                    {
                        result = SortExpression.OrderByAscending(bllPropertyPath);
                    }
                    else
                    {
                        result = SortExpression.OrderByDescending(bllPropertyPath);
                    }
                    break;
                default:
                    result = TranslateCheckDetailSorter(domainPropertyPath, bllPropertyPath, isAscending);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Maps any property names from the wrapped entity back
        /// to the name of our property.
        /// </summary>
        /// <param name="wrappedPropertyName">The inner property path that we are trying to map back to our property name</param>
        /// <returns>The mapping from wrappedPropertyName to our property name</returns>
        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string result = string.Empty;
            // The table is looked up by wrapped name first; names it does not hold fall through to
            // the check detail mapping. The empty initial value is always overwritten by
            // TryGetValue or the base call.
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out result))
            {
                result = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }
            return result;
        }

        /// <summary>
        /// Indicates whether the specified BLL CashDisbursementDetail property is exposed
        /// in the Domain Model.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        internal static bool DoesCashDisbursementDetailPropertyExist(string propertyName)
        {
            // The name is matched against the table's values (domain names) rather than its keys;
            // the two are the same for "Amount", so either would match today, but that stops
            // holding once a pair with different names is added.
            bool result =
                s_propertyToWrappedPropertyList.ContainsValue(propertyName) ||
                DoesCheckDetailPropertyExist(propertyName);
            return result;
        }

        /// <summary>
        /// This is a table that maps BLL properties for the Wrapped Entity Originating Domain Object 
        /// (in this case BLL.CashDisbursementDetail) to Domain Object properties. The Keys are Wrapped Entity property names (in
        /// this case BLL.CashDisbursementDetail properties) and the Values are Domain Object properties.
        /// </summary>
        private static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>
            {
                {"Amount", "Amount"},
            };
        #endregion
    }
}
