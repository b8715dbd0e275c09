using System.Collections.Generic;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.Zenvato.Domain.Exceptions;
using Sage.Zenvato.Domain.Factories;

namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// Abstract transaction detail class representing a line on a transaction.
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(Sage.Zenvato.BusinessLogic.TransactionDetail))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(TransactionDetailFactory))]
    public abstract class TransactionDetail : BaseDomainEntity
    {
        #region Initialization and Wrapping

        /// <summary>
        /// Initialize an instance.</summary>
        /// <param name="owningContext">the context in which the component resides.</param>
        /// <param name="zenvatoEntity">encapsulated Zenvato BLL transaction detail instance.</param>
        internal TransactionDetail(CompanyContext owningContext, Sage.Zenvato.BusinessLogic.TransactionDetail zenvatoEntity)
            : base(owningContext, zenvatoEntity)
        {
        }

        internal Sage.Zenvato.BusinessLogic.TransactionDetail MyEntity
        {
            get { return (Sage.Zenvato.BusinessLogic.TransactionDetail)this.WrappedEntity; }
        }
        #endregion Initialization and Wrapping

        /// <summary>
        /// Gets the link to the Account object associated with this detail.</summary>
        public EntityReference<Account> AccountReference
        {
            get
            {
                // For readonly objects we lazy construct the account from low level data
                if (m_accountReference == null)
                {
                    // The reference is built lazily from the stored account number and then
                    // cached; a number of 0 still produces a reference.
                    m_accountReference = EntityReference.Create<Account>(new KeyInfo<int>(this.MyEntity.GLAcntNumber));
                }

                return m_accountReference;
            }
            set
            {
                // Reference equality decides whether anything changes; an equal but different
                // reference instance is still written again.
                if (this.AccountReference != value)
                {
                    // A null or empty reference clears the account by storing 0.
                    if (value != null && !value.IsEmpty)
                    {
                        KeyInfo<int> accountKeyInfo = value.GetKey<KeyInfo<int>>();
                        if (null != accountKeyInfo)
                        {
                            this.MyEntity.GLAcntNumber = accountKeyInfo.Key;
                        }
                        else
                        {
                            // A reference whose key is not an int account number can't be stored
                            // and is reported as not found.
                            throw new RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else
                    {
                        this.MyEntity.GLAcntNumber = 0;
                    }
                    // Caching the value as given means later gets return the caller's reference,
                    // not one rebuilt from GLAcntNumber.
                    m_accountReference = value;
                    this.PostPropertySet("AccountReference", value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the amount of the transaction line</summary>
        public virtual decimal Amount
        {
            get { return this.MyEntity.Amount; }

            set
            {
                try
                {
                    if (this.Amount != value)
                    {
                        this.MyEntity.Amount = value;
                        this.PostPropertySet("Amount", value);
                    }
                }
                catch (System.Exception exc)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, exc);
                }
            }
        }

        /// <summary>
        /// Gets or sets the date of the transaction line</summary>
        public System.DateTime Date
        {
            get { return this.MyEntity.RowDate; }
            set
            {
                try
                {
                    if (this.Date != value)
                    {
                        this.MyEntity.RowDate = value;
                        this.PostPropertySet("Date", value);
                    }
                }
                catch (System.Exception exc)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, exc);
                }
            }
        }

        /// <summary>
        /// Gets or sets the description of the transaction line</summary>
        public string Description
        {
            get { return this.MyEntity.RowDescription; }

            set
            {
                try
                {
                    if (this.Description != value)
                    {
                        this.MyEntity.RowDescription = value;
                        this.PostPropertySet("Description", value);
                    }
                }
                catch (System.Exception exc)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, exc);
                }
            }
        }

        /// <summary>
        /// Get/Set the Distribution Number of the line</summary>
        public uint DistributionNumber
        {
            get { return this.MyEntity.DistNumber; }
            set
            {
                try
                {
                    if (this.DistributionNumber != value)
                    {
                        this.MyEntity.DistNumber = value;
                        this.PostPropertySet("DistributionNumber", value);
                    }
                }
                catch (System.Exception exc)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, exc);
                }
            }
        }
        /// <summary>
        /// Get/Set the Journal Row Ex</summary>
        public JournalRowExType JournalRowEx
        {
            get { return this.MyEntity.JournalRowEx; }
            set
            {
                try
                {
                    if (this.JournalRowEx != value)
                    {
                        this.MyEntity.JournalRowEx = value;
                        this.PostPropertySet("JournalRowEx", value);
                    }
                }
                catch (System.Exception exc)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, exc);
                }
            }
        }

        /// <summary>
        /// Get/Set the Link Journal Row Ex</summary>
        public JournalRowExType LinkJournalRowEx
        {
            get { return this.MyEntity.LinkJournalRowEx; }
            set
            {
                try
                {
                    if (this.LinkJournalRowEx != value)
                    {
                        this.MyEntity.LinkJournalRowEx = value;
                        this.PostPropertySet("LinkJournalRowEx", value);
                    }
                }
                catch (System.Exception exc)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, exc);
                }
            }
        }

        /// <summary>
        /// Get/Set the Row Number of the line</summary>
        public uint RowNumber
        {
            get { return this.MyEntity.RowNumber; }
            set
            {
                try
                {
                    if (this.RowNumber != value)
                    {
                        this.MyEntity.RowNumber = value;
                        this.PostPropertySet("RowNumber", value);
                    }
                }
                catch (System.Exception exc)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, exc);
                }
            }
        }

        /// <summary>
        /// Get/Set the Row Type of the line</summary>
        public JrnlRowType RowType
        {
            get { return this.MyEntity.RowType; }
            set
            {
                try
                {
                    if (this.RowType != value)
                    {
                        this.MyEntity.RowType = value;
                        this.PostPropertySet("RowType", value);
                    }
                }
                catch (System.Exception exc)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, exc);
                }
            }
        }

        /// <summary>
        /// Detaches the entity from the data source when the entity has been deleted.  This enables
        /// the user to create a new instance of the entity through the factory with the same
        /// alternate key that the old deleted entity had.</summary>
        protected override void DetachFromDataSource()
        {
            // The cached account reference is dropped on detach so it is rebuilt from stored data
            // if it is read again.
            m_accountReference = null;
            base.DetachFromDataSource();
        }

        #region Translators: property path, filter property value, filter expression, and sorting to transaction detail BLL level

        /// <summary>Zenvato BLL Transaction Detail Property Map</summary>
        internal static string MapTransactionDetailPropertyPath(string propertyPath)
        {
            string transactionDetailPropertyPath = string.Empty;

            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    {
                        transactionDetailPropertyPath = "GUID";
                        break;
                    }
                case "AccountReference":
                    {
                        transactionDetailPropertyPath = "GLAcntNumber";
                        break;
                    }
                case "Amount":
                    {
                        transactionDetailPropertyPath = "Amount";
                        break;
                    }
                case "Date":
                    {
                        transactionDetailPropertyPath = "RowDate";
                        break;
                    }
                case "Description":
                    {
                        transactionDetailPropertyPath = "RowDescription";
                        break;
                    }
                case "DistributionNumber":
                    {
                        transactionDetailPropertyPath = "DistNumber";
                        break;
                    }
                case "JournalRowEx":
                    {
                        transactionDetailPropertyPath = "JournalRowEx";
                        break;
                    }
                case "LinkJournalRowEx":
                    {
                        transactionDetailPropertyPath = "LinkJournalRowEx";
                        break;
                    }
                case "RowNumber":
                    {
                        transactionDetailPropertyPath = "RowNumber";
                        break;
                    }
                case "RowType":
                    {
                        transactionDetailPropertyPath = "RowType";
                        break;
                    }
                default:
                    {
                        transactionDetailPropertyPath = MapBaseDomainEntityPropertyPath(propertyPath);
                        break;
                    }
            }
            return transactionDetailPropertyPath;
        }

        /// <summary>Zenvato BLL Transaction Detail Property Value</summary>
        internal static object TransformTransactionDetailPropertyValue(string propertyPath, object value)
        {
            // No transformation by default
            object transformedValue = value;

            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                // Filters on Key or AccountReference must pass EntityReference values; their Guid
                // or int key is what the business layer compares.
                case "Key":
                    {
                        // Translate filter to use transaction detail key
                        if (value is EntityReference<TransactionDetail>)
                        {
                            KeyInfo<System.Guid> transactionDetailKeyInfo = ((EntityReference<TransactionDetail>)value).GetKey<KeyInfo<System.Guid>>();
                            if (null != transactionDetailKeyInfo)
                            {
                                transformedValue = transactionDetailKeyInfo.Key;
                            }
                        }
                        else
                        {
                            throw new System.ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                        }
                        break;
                    }
                case "AccountReference":
                    {
                        // Translate filter to use account key
                        if (value is EntityReference<Account>)
                        {
                            KeyInfo<int> accountKeyInfo = ((EntityReference<Account>)value).GetKey<KeyInfo<int>>();
                            if (null != accountKeyInfo)
                            {
                                transformedValue = accountKeyInfo.Key;
                            }
                        }
                        else
                        {
                            throw new System.ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                        }
                        break;
                    }
                default:
                    {
                        transformedValue = BaseDomainEntity.TransformBaseDomainEntityPropertyValue(propertyPath, value);
                        break;
                    }
            }
            return transformedValue;
        }

        /// <summary>zenvato BLL Transaction detail Filter Expression - translates the filter expression for property names 
        /// in the Zenvato BLL Transaction detail class</summary>
        internal static FilterExpression TranslateTransactionDetailPropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            FilterExpression propertyExpression = null;

            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    {
                        propertyExpression = propExpr;
                        break;
                    }

                case "AccountReference":
                case "Amount":
                case "Date":
                case "Description":
                case "DistributionNumber":
                case "JournalRowEx":
                case "LinkJournalRowEx":
                case "RowNumber":
                case "RowType":
                    {
                        propertyExpression = propExpr;
                        break;
                    }

                default:
                    {
                        propertyExpression = TranslateBaseDomainEntityPropertyFilterExpression(propExpr, propertyPath);
                        break;
                    }
            }
            return propertyExpression;
        }

        /// <summary>Zenvato BLL Transaction Detail Sorter - translates the property names for sorting purposes in 
        /// the Zenvato BLL Transaction detail class</summary>
        internal static SortExpression TranslateTransactionDetailSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
            // Local variables
            SortExpression sortExpression = null;

            switch (GetPropertyNameFromPropertyPath(domainPropertyPath))
            {
                case "Key":
                    {
                        if (isAscending)
                        {
                            sortExpression = SortExpression.OrderByAscending(bllPropertyPath);
                        }
                        else
                        {
                            sortExpression = SortExpression.OrderByDescending(bllPropertyPath);
                        }
                        break;
                    }

                case "AccountReference":
                case "Amount":
                case "Date":
                case "Description":
                case "DistributionNumber":
                case "JournalRowEx":
                case "LinkJournalRowEx":
                case "RowNumber":
                case "RowType":
                    {
                        if (isAscending)
                        {
                            sortExpression = SortExpression.OrderByAscending(bllPropertyPath);
                        }
                        else
                        {
                            sortExpression = SortExpression.OrderByDescending(bllPropertyPath);
                        }
                        break;
                    }

                default:
                    {
                        sortExpression = TranslateBaseDomainEntitySorter(domainPropertyPath, bllPropertyPath, isAscending);
                        break;
                    }
            }
            return sortExpression;
        }

        /// <summary>
        /// Translates the wrapped property names from the other layers (ZenvatoDataTypes and Zenvato BLL)
        /// to Zenvato's standardized property names in the domain layer.</summary>
        /// <param name="wrappedPropertyName">being the transaction DLL's transaction detail entity's property path</param>
        /// <returns>The domain layer's standardized property name</returns>
        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string mappedTransactionDetailPropertyPath = string.Empty;

            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out mappedTransactionDetailPropertyPath))
            {
                // If not found, try to find it in the base domain entity
                mappedTransactionDetailPropertyPath = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }

            return mappedTransactionDetailPropertyPath;
        }

        /// <summary>
        /// Check for the existence of Zenvato Transaction Detail property names.</summary>
        /// <param name="propertyName">the name of the property being searched for</param>
        /// <returns>true is the property is found, false otherwise</returns>
        internal static bool DoesTransactionDetailPropertyExist(string propertyName)
        {
            return (s_propertyToWrappedPropertyList.ContainsValue(propertyName) ||
                DoesBaseDomainEntityPropertyExist(propertyName));
        }

        /// <summary>name mapping</summary>
        private static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>()
        {
            {"GLAcntNumber", "AccountReference"},
            {"Amount", "Amount"},
            {"RowDate", "Date"},
            {"RowDescription", "Description"},
            {"DistNumber", "DistributionNumber"},
            {"JournalRowEx", "JournalRowEx"},
            {"LinkJournalRowEx", "LinkJournalRowEx"},
            {"RowNumber", "RowNumber"},
            {"RowType", "RowType"},
        };

        #endregion // Translators: property path, filter property value, filter expression, and sorting to transaction detail BLL level

        #region Framework methods

        /// <summary>
        /// Gets the link to the transaction object associated with this detail.</summary>
        protected EntityReference<Transaction> TransactionReference
        {
            get
            {
                // For readonly objects we lazy construct the transaction from low level data
                if (m_transactionReference == null)
                {
                    // The transaction reference is keyed by PostOrder and built once, then cached.
                    m_transactionReference = EntityReference.Create<Transaction>(new KeyInfo<int>(this.MyEntity.PostOrder));
                }

                return m_transactionReference;
            }
        }
        #endregion // Framework methods

        /// <summary>
        /// Entities that may be attached to a transaction detail for a particular subtype (InventoryItem
        /// for example) will override this method to add their validation problems to the list.
        /// This method is private to the assembly.</summary>
        /// <param name="problemList">the list to which the problems are added</param>
        internal virtual void ValidateDetailIsUsed(ValidationProblemList problemList)
        {
            // do nothing by default; subtypes, like InventoryItem, may override to add validations
        }

        #region Public methods

        /// <summary>
        /// True if the detail is used; for most types this is assumed true, but read the override
        /// documentation for more details.</summary>
        public virtual bool IsUsed => true;

        /// <summary>
        /// If true, this tranaction detail is not the main row and RowType is JrnlRowType.Normal</summary>
        public virtual bool IsNormalLine
        {
            // Row 0 is the main row, so only later rows of normal type count as normal lines.
            get { return (this.RowNumber > 0 && this.RowType == JrnlRowType.Normal); }
        }

        /// <summary>
        /// Calculate the amount from quantity and unit cost</summary>
        /// <param name="quantity">quantity</param>
        /// <param name="unitcost">unit cost</param>
        /// <returns>the amount</returns>
        public decimal CalculateAmount(decimal quantity, decimal unitcost)
        {
            // The product goes through Currency, which may round it; for example 3 times 1.005
            // gives 3.015 before any rounding.
            return new Currency(quantity * unitcost);
        }

        /// <summary>
        /// Calculate the quantity from unit cost and amount</summary>
        /// <param name="unitcost">unit cost</param>
        /// <param name="amount">the amount</param>
        /// <returns>the quantity</returns>
        public decimal CalculateQuantity(decimal unitcost, decimal amount)
        {
            decimal quantity = 0;
            // A zero unit cost returns quantity 0 and never divides by zero; for example amount 10
            // and cost 4 give 2.5.
            if (unitcost != decimal.Zero)
            {
                quantity = amount / unitcost;
            }

            return quantity;
        }

        /// <summary>
        /// Calculate the unit cost from quantity and amount</summary>
        /// <param name="quantity">quantity</param>
        /// <param name="amount">amount</param>
        /// <returns>unit cost</returns>
        public decimal CalculateUnitCost(decimal quantity, decimal amount)
        {
            decimal cost = 0;
            // A zero quantity returns a unit cost of 0; for example amount 10 and quantity 4 give
            // 2.5.
            if (quantity != decimal.Zero)
            {
                cost = amount / quantity;
            }

            return cost;
        }
        #endregion // Public methods

        private EntityReference<Account> m_accountReference;
        private EntityReference<Transaction> m_transactionReference;
    }
}
