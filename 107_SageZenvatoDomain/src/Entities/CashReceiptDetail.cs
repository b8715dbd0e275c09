/*
 * Wraps a business-logic cash receipt detail row as a domain entity whose Amount has the opposite
 * sign from the stored value. Every part that touches Amount follows that sign flip: the setter
 * stores the negated value, filters are wrapped in a negated-property expression, and sort
 * direction is reversed. The static helpers turn a domain property path, value, filter or sort
 * into its wrapped-layer form, and pass any property they do not handle to the matching
 * CheckDetail helper. The line-kind flags, IsUsed and ValidateDetailIsUsed classify rows by their
 * link to another transaction and their row type, and add an extra rule for discount rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Sage.DALRONO.RALNONO.Framework;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;

using Sage.Zenvato.Domain.Factories;
using Sage.Zenvato.Domain.Exceptions;
using Sage.Zenvato.Domain.Validations;

namespace Sage.Zenvato.Domain.Entities
{
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(Sage.Zenvato.BusinessLogic.CashReceiptDetail))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(Sage.Zenvato.Domain.Factories.CashReceiptDetailFactory))]
    public class CashReceiptDetail : CheckDetail
    {
        /// <summary>
        /// A row linked to another transaction (LinkToAnotherTrx non-zero) is an invoice line
        /// unless it is a discount row. Linked discount rows are the invoice discount lines
        /// instead, so no linked row is both.
        /// </summary>
        internal bool IsInvoiceLine { get { return (MyEntity.LinkToAnotherTrx != 0 && RowType != JrnlRowType.Discount); } }
        /// <summary>
        /// A sales line needs a positive row number, a Normal row type and no link, so row 0 and
        /// any linked row never count as sales lines.
        /// </summary>
        internal bool IsSalesLine { get { return ((RowNumber > 0) && (RowType == JrnlRowType.Normal) && (MyEntity.LinkToAnotherTrx == 0)); } }
        internal bool IsInvoiceDiscountLine { get { return (MyEntity.LinkToAnotherTrx != 0 && RowType== JrnlRowType.Discount); } }

        /// <summary>
        /// Discount rows must also have a non-zero Amount to count as used, while other rows take
        /// the base result unchanged. For example, if the base result is true and a Discount row
        /// has Amount 0, the result is false.
        /// </summary>
        public override bool IsUsed
        {
            get
            {
                bool isUsed = base.IsUsed;

                if(RowType == JrnlRowType.Discount)
                {
                    // &= can only turn true into false, so a discount row with a non-zero amount
                    // still depends on the base result.
                    isUsed &= (this.Amount != 0);
                }

                return isUsed;
            }
        }

        /// <summary>
        /// Whenever IsUsed is false for a discount row, this Amount error is added in place of
        /// whatever the base check would report. All other rows, used or not, go through the base
        /// validation.
        /// </summary>
        internal override void ValidateDetailIsUsed(ValidationProblemList problemList)
        {
            if (!IsUsed && RowType == JrnlRowType.Discount)
            {
                TransactionLineNotUsedProblem problem = new TransactionLineNotUsedProblem(ProblemSeverity.Error,
                    nameof(CashReceiptDetail.Amount),
                    "Discount Amount can't be zero for this line.");
                problemList.Add(problem);
            }
            else
            {
                base.ValidateDetailIsUsed(problemList);
            }
        }
    
        internal CashReceiptDetail(CompanyContext owningContext, Sage.Zenvato.BusinessLogic.CashReceiptDetail zenvatoEntity)
            : base(owningContext, zenvatoEntity)
        {
        }

        /// <summary>
        /// The 'as' cast yields null when the base key is not a CashReceiptDetail reference.
        /// </summary>
        public EntityReference<CashReceiptDetail> Key
        {
            get { return base.KeyAsBaseType as EntityReference<CashReceiptDetail>; }
        }

        /// <summary>
        /// The key is built from the wrapped entity's own keys but typed to this domain class, so
        /// Key's cast succeeds.
        /// </summary>
        protected override EntityReference GenerateKeyFromWrappedEntity()
        {
            return EntityReference.Create<CashReceiptDetail>(WrappedEntity.GetKeys());
        }

        /// <summary>
        /// This is null when the wrapped entity is not the business-logic CashReceiptDetail, and
        /// Amount would then throw on access.
        /// </summary>
        internal Sage.Zenvato.BusinessLogic.CashReceiptDetail MyEntity
        {
            get { return this.WrappedEntity as Sage.Zenvato.BusinessLogic.CashReceiptDetail; }
        }

        /// <summary>
        /// Holds the reference cached on the first read of ParentTransactionReference.
        /// </summary>
        private EntityReference<CashReceipt> m_parentTransactionReference;

        /// <summary>
        /// The reference is computed lazily and then kept, so a reference made while Parent was
        /// null stays the wildcard one. With a Parent, it is the parent's key when that is a
        /// CashReceipt reference. A null cast result leaves the field null, so the lookup is tried
        /// again on the next read.
        /// </summary>
        public EntityReference<CashReceipt> ParentTransactionReference
        {
            get
            {
                if (m_parentTransactionReference == null)
                {
                    if (this.Parent != null)
                    {
                        m_parentTransactionReference = this.Parent.Key as EntityReference<CashReceipt>;
                    }
                    else
                    {
                        // With no parent, an AnyKey reference is used so the value is still
                        // non-null.
                        m_parentTransactionReference = EntityReference.Create<CashReceipt>(TransactionReference.AnyKey);
                    }
                }

                return m_parentTransactionReference;
            }
        }

        //
        // properties
        
        public override decimal Amount
        {
            // The wrapped row stores the negative of the domain amount, so a stored -25.00 reads
            // as 25.00.
            get { return -this.MyEntity.Amount; }
            set
            {
                try
                {
                    // Comparing against the getter skips the write and the PostPropertySet notice
                    // when the value is unchanged.
                    if (this.Amount != value)
                    {
                        // Setting 25.00 stores -25.00, which keeps the getter's negation
                        // round-tripping.
                        this.MyEntity.Amount = -value;
                        this.PostPropertySet(nameof(CashReceiptDetail.Amount), value);
                    }
                }
                catch (System.Exception exception)
                {
                    // Any failure from the wrapped setter or from PostPropertySet is rethrown as
                    // the translated domain exception.
                    throw ExceptionTranslator.TranslateDomainException(this, exception);
                }
            }
        }

        /// <summary>
        /// Only the last property name in the path is switched on. Key maps to "GUID" and Amount to
        /// "Amount", and every other name goes to CheckDetail's mapping.
        /// </summary>
        internal static string MapCashReceiptDetailPropertyPath(string propertyPath)
        {
            string retval = string.Empty;

            switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath))
            {
                case nameof(CashReceiptDetail.Key): retval = "GUID"; break;
                case nameof(CashReceiptDetail.Amount): retval = "Amount"; break;

                default: retval = CheckDetail.MapCheckDetailPropertyPath(propertyPath); break;
            }

            return retval;
        }

        /// <summary>
        /// For Key, the Guid is taken out of the entity reference. A reference with no Guid key
        /// info passes through unchanged, and a value that is not such a reference, null included,
        /// throws ArgumentException.
        /// </summary>
        internal static object TransformCashReceiptDetailPropertyValue(string propertyPath, object value)
        {
            object retval = value;

            switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath))
            {
                case nameof(CashReceiptDetail.Key):
                    {
                        var keyProperty = value as EntityReference<CashReceiptDetail>;
                        if (keyProperty != null)
                        {
                            var entityKey = keyProperty.GetKey<KeyInfo<System.Guid>>();

                            if (null != entityKey)
                            {
                                retval = entityKey.Key;
                            }
                        }
                        else
                        {
                            throw new ArgumentException(string.Format(Sage.Zenvato.Domain.Properties.Resources.EntityReferenceFilterException,
                                                                      propertyPath));
                        }
                        break;
                    }
                default: retval = CheckDetail.TransformCheckDetailPropertyValue(propertyPath, value); break;
            }

            return retval;
        }

        /// <summary>
        /// Amount filters are wrapped as negated because the stored amount is the negative of the
        /// domain value. Key filters pass unchanged.
        /// </summary>
        internal static FilterExpression TranslateCashReceiptDetailPropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            FilterExpression retval = null;

            switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath))
            {
                case nameof(CashReceiptDetail.Key): retval = propExpr; break;
                case nameof(CashReceiptDetail.Amount): retval = FilterExpression.NegatedProperty(propExpr); break;
                default: retval = CheckDetail.TranslateCheckDetailPropertyFilterExpression(propExpr, propertyPath); break;
            }

            return retval;
        }

        /// <summary>
        /// Negation reverses order. Domain amounts 10 and 30 are stored as -10 and -30, so
        /// ascending by domain value is descending by the stored column, and Amount sorts are
        /// therefore inverted. Key keeps its direction.
        /// </summary>
        internal static SortExpression TranslateCashReceiptDetailSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
            SortExpression retval = null;

            switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(domainPropertyPath))
            {
                case nameof(CashReceiptDetail.Key):
                    {
                        if (isAscending)
                        {
                            retval = SortExpression.OrderByAscending(bllPropertyPath);
                        }
                        else
                        {
                            retval = SortExpression.OrderByDescending(bllPropertyPath);
                        }
                        break;
                    }
                case nameof(CashReceiptDetail.Amount):
                    {
                        if (isAscending)
                        {
                            retval = SortExpression.OrderByDescending(bllPropertyPath);
                        }
                        else
                        {
                            retval = SortExpression.OrderByAscending(bllPropertyPath);
                        }
                        break;
                    }
                default: retval = CheckDetail.TranslateCheckDetailSorter(domainPropertyPath, bllPropertyPath, isAscending); break;
            }

            return retval;
        }

        /// <summary>
        /// Pairs the domain name with the wrapped name; both are "Amount" here.
        /// </summary>
        private static Dictionary<string, string> s_propertyToWrappedPropertyList = 
            new Dictionary<string, string>
            {
                { nameof(CashReceiptDetail.Amount), "Amount" }
            };

        /// <summary>
        /// The dictionary is searched by key, and names it lacks fall back to CheckDetail. Because
        /// key and value are both "Amount", the lookup direction makes no difference here.
        /// </summary>
        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string retval = string.Empty;

            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out retval))
            {
                retval = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }

            return retval;
        }

        internal static bool DoesCashReceiptDetailPropertyExist(string propertyName)
        {
            // ContainsValue checks the wrapped-side names before asking CheckDetail.
            return (s_propertyToWrappedPropertyList.ContainsValue(propertyName) || CheckDetail.DoesCheckDetailPropertyExist(propertyName));
        }
    }
}
