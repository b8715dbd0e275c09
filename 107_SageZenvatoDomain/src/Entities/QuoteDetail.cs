namespace Sage.Zenvato.Domain.Entities
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq.Expressions;
    using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
    using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
    using Sage.DALRONO.RALNONO.Framework.DataAccess;
    using Sage.DALRONO.RALNONO.Framework.DataTypes;
    using Sage.Zenvato.BusinessLogic;
    using Sage.Zenvato.DataAccess;
    using Sage.Zenvato.DataTypes;
    using Sage.Zenvato.Domain.Factories;
    using System.Linq;
    using CompanyContext = Sage.Zenvato.Domain.CompanyContext;

    /// <summary>
    /// Represents a detail record for a Quote 
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(Sage.Zenvato.BusinessLogic.QuoteDetail))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(Sage.Zenvato.Domain.Factories.QuoteDetailFactory))]
    public class QuoteDetail : InvoiceDetail, ISalesTaxableLine, ISupportsJobs
    {
        /// <summary>
        /// Maps a wrapped entity property name to its domain property name.
        /// </summary>
        private static Dictionary<string, string> s_propertyToWrappedPropertyList =
            new Dictionary<string, string>()
                {
                    { "Amount", "Amount" },
                    { "JobRecordNumber", "JobReference" },
                    { "TaxAuthorityCode", "SalesTaxAgencyReference" },
                    { "SalesTaxType", "SalesTaxType" }
                };

        /// <summary>
        /// Saves a copy of the job to avoid unnecessary queries.
        /// </summary>
        private EntityReference<Job> m_job;

        /// <summary>
        /// Saves a copy of the tax authority to optimize reads.
        /// </summary>
        private EntityReference<SalesTaxAgency> m_salesTaxAgency;

        /// <summary>
        /// Saves a reference to the parent transaction to optimize reads.
        /// </summary>
        private EntityReference<Quote> m_parentTransactionReference;

        internal QuoteDetail(CompanyContext owningContext, Sage.Zenvato.BusinessLogic.QuoteDetail zenvatoEntity) :
            base(owningContext, zenvatoEntity)
        {
        }

        /// <summary>
        /// Gets the reference (or key) to this instance. 
        /// </summary>
        public new EntityReference<QuoteDetail> Key
        {
            get { return (EntityReference<QuoteDetail>)base.KeyAsBaseType; }
        }

        /// <summary>
        /// Generates a reference that is re-used when re-loading a descrutic business object instance.
        /// </summary>
        /// <returns>An EntityReference instance that represents a key for the wrapped business object database type. </returns>
        protected override EntityReference GenerateKeyFromWrappedEntity()
        {
            return EntityReference.Create<QuoteDetail>(this.WrappedEntity.GetKeys());
        }

        /// <summary>
        /// Gets the detail record as the strongly typed wrapped collection object
        /// </summary>
        /// <value>The detail record as the strongly typed wrapped collection object</value>
        [SuppressMessage("Microsoft.Usage", "CA2217:DoNotMarkEnumsWithFlags")]
        internal Sage.Zenvato.BusinessLogic.QuoteDetail MyEntity
        {
            get { return (Sage.Zenvato.BusinessLogic.QuoteDetail)this.WrappedEntity; }
        }

        /// <summary>
        /// Gets a strongly typed reference to the parent Quote object
        /// </summary>
        /// <value>The parent transaction reference</value>
        public EntityReference<Quote> ParentTransactionReference
        {
            get
            {
                if (this.m_parentTransactionReference == null)
                {
                    if (Parent != null)
                    {
                        // A parent key that is not a Quote reference leaves the cache null, so the
                        // lookup repeats on the next read.
                        this.m_parentTransactionReference = Parent.Key as EntityReference<Quote>;
                    }
                    else
                    {
                        // With no parent, a reference matching any transaction key is cached and
                        // kept until detach even if a parent is attached later.
                        this.m_parentTransactionReference = EntityReference.Create<Quote>(TransactionReference.AnyKey);
                    }
                }
                return this.m_parentTransactionReference;
            }
        }

        /// <summary>
        /// Gets or sets the amount of the line.
        /// </summary>
        /// <value>The amount.</value>
        public override decimal Amount
        {
            get
            {
                // The stored amount carries the opposite sign of the domain amount, so every read
                // and write negates it; a stored -250.00 reads as 250.00 and writing 250.00 stores
                // -250.00.
                return -MyEntity.Amount;
            }
            set
            {
                try
                {
                    // The comparison uses the negated domain value, so setting the same amount
                    // again skips both the store and the change notification.
                    if (this.Amount != value)
                    {
                        // Negating on the way in keeps the round trip exact: the getter negates
                        // again, so reading back returns the value just set.
                        MyEntity.Amount = -value;
                        PostPropertySet("Amount", value);
                    }
                }
                catch (Exception e)
                {
                    throw Sage.Zenvato.Domain.Exceptions.ExceptionTranslator.TranslateDomainException(this, e);
                }
            }
        }

        /// <summary>
        /// Gets or sets a reference to the associated Job object. Set to EntityReference.EmptyReference if the Job is to be reset.
        /// </summary>
        /// <exception cref="RecordNotFoundException">Thrown when attempting to set a non-empty EntityReference that does not reference a Job object.</exception>
        public EntityReference<Job> JobReference
        {
            get
            {
                if (this.m_job == null)
                {
                    // A stored job number of 0 still produces a reference; the setter writes 0
                    // when the job is cleared.
                    this.m_job = EntityReference.Create<Job>(new KeyInfo<int>(MyEntity.JobRecordNumber));
                }
                return m_job;
            }
            set
            {
                // This is a reference comparison against the cached value, so an equal reference
                // that is a different instance still writes through and notifies.
                if (JobReference != value)
                {
                    if (value != null && !value.IsEmpty)
                    {
                        KeyInfo<int> key = value.GetKey<KeyInfo<int>>();
                        if (null != key)
                        {
                            MyEntity.JobRecordNumber = key.Key;
                        }
                        else
                        {
                            // A non-empty reference whose key is not an integer key cannot name a
                            // job, so it is reported as a missing record and the stored job number
                            // stays unchanged.
                            throw new RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else
                    {
                        // Null and empty references both clear the link by storing 0.
                        MyEntity.JobRecordNumber = 0;
                    }

                    // The cache holds the reference as given, so a later read returns that same
                    // instance rather than one rebuilt from the stored number.
                    m_job = value;
                    PostPropertySet("JobReference", value);
                }
            }
        }
        /// <summary>
        /// Gets or sets a reference to the SalesTaxAgency object. Set to EntityReference.EmptyReference if the SalesTaxAgency is to be reset.
        /// </summary>
        /// <exception cref="RecordNotFoundException">Thrown when attempting to set a non-empty EntityReference that does not reference a SalesTaxAgency object.</exception>
        public EntityReference<SalesTaxAgency> SalesTaxAgencyReference
        {
            get
            {
                if (this.m_salesTaxAgency == null)
                {
                    // The agency key is the stored tax authority code taken as a string; an empty
                    // code still yields a reference.
                    this.m_salesTaxAgency = EntityReference.Create<SalesTaxAgency>(new KeyInfo<string>(MyEntity.TaxAuthorityCode));
                }
                return m_salesTaxAgency;
            }
            set
            {
                if (SalesTaxAgencyReference != value)
                {
                    if (value != null && !value.IsEmpty)
                    {
                        KeyInfo<string> key = value.GetKey<KeyInfo<string>>();
                        if (null != key)
                        {
                            MyEntity.TaxAuthorityCode = key.Key;
                        }
                        else
                        {
                            // A non-empty reference without a string key is rejected before
                            // anything is written.
                            throw new RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else
                    {
                        // Clearing the agency stores an empty code, mirroring the 0 used for a
                        // cleared job.
                        MyEntity.TaxAuthorityCode = string.Empty;
                    }

                    m_salesTaxAgency = value;
                    PostPropertySet("SalesTaxAgencyReference", value);
                }
            }
        }

        /// <summary>
        /// Invoked when the domain object detaches from its underlying data source (by releasing
        /// the wrapped entity object).  All cached resources should be released so the domain object
        /// no longer references resources belonging to the released wrapped business object instance.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        protected override void DetachFromDataSource()
        {
            // The cached references were built from the released wrapped entity; they are cleared
            // before the base detach so the next read rebuilds them from the newly attached
            // entity.
            this.m_job = null;
            this.m_salesTaxAgency = null;
            this.m_parentTransactionReference = null;
            base.DetachFromDataSource();
        }

        /// <summary>
        /// Maps a domain property path to its corresponding Zenvato.BusinessLogic property path.
        /// </summary>
        /// <param name="propertyPath">The domain property path to be mapped.</param>
        /// <returns>
        /// The corresponding Zenvato.BusinessLogic property path.
        /// </returns>
        /// <remarks>
        /// The property path is expressed using dot-delimited labels - much like C# code.
        /// <para>
        /// For example: ShipTo.Id</para>
        /// <para>
        /// The returned value should use '*' as a wildcard.</para>
        /// </remarks>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        internal static string MapQuoteDetailPropertyPath(string propertyPath)
        {
            string mappedPropertyPath = string.Empty;

            // start with the first property in the path and work the path one iteration at a time.
            switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    // Key maps to the stored GUID column; TransformQuoteDetailPropertyValue
                    // supplies the matching Guid value.
                    mappedPropertyPath = "GUID";
                    break;
                case "Amount":
                    mappedPropertyPath = "Amount";
                    break;
                case "JobReference":
                    mappedPropertyPath = "JobRecordNumber";
                    break;
                case "SalesTaxAgencyReference":
                    mappedPropertyPath = "TaxAuthorityCode";
                    break;
                case "SalesTaxType":
                    mappedPropertyPath = "SalesTaxType";
                    break;
                default:
                    // Paths not handled here fall back to the invoice-detail mapping, so these
                    // cases override the base only for properties this class redefines.
                    mappedPropertyPath = InvoiceDetail.MapInvoiceDetailPropertyPath(propertyPath);
                    break;
            }
            return mappedPropertyPath;
        }

        /// <summary>
        /// Transforms the specified value for a propertyPath so the new value is suitable for the mapped propertyPath.
        /// </summary>
        /// <param name="propertyPath">The domain property whose value is to be transformed.</param>
        /// <param name="value">The value to be transformed.</param>
        /// <returns>
        /// The transformed value.
        /// </returns>
        /// <exception cref="ArgumentException">Thrown when the value has an incorrect type or otherwise does not meet the constraint of the mapped PropertyPath.</exception>
        /// <devdoc>
        /// This use required this because there can be meaningful translation from UI values to persistence values which may require a
        /// backing store lookup.
        /// 
        /// For example, the domain person may be identified using a string value for
        /// code, but the persistence schema uses a RecordNumber.  A person instance could be
        /// looked up to form the proper propertyvalue.
        /// </devdoc>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        internal static object TransformQuoteDetailPropertyValue(string propertyPath, object value)
        {
            object transformedKey = value;
            string propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);

            // start with the first property in the path and work the path one iteration at a time.
            switch (propertyName)
            {
                case "Key":
                    // Filters on reference properties must pass the matching EntityReference type;
                    // any other value, including null, throws.
                    if (value is EntityReference<QuoteDetail>)
                    {
                        KeyInfo<Guid> targetRef = ((EntityReference<QuoteDetail>)value).GetKey<KeyInfo<Guid>>();
                        // A reference whose key is not of the expected kind passes through
                        // unchanged instead of being converted.
                        if (null != targetRef)
                        {
                            transformedKey = targetRef.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;
                case "JobReference":
                    if (value is EntityReference<Job>)
                    {
                        KeyInfo<int> targetRef = ((EntityReference<Job>)value).GetKey<KeyInfo<int>>();
                        if (null != targetRef)
                        {
                            transformedKey = targetRef.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;
                case "SalesTaxAgencyReference":
                    if (value is EntityReference<SalesTaxAgency>)
                    {
                        KeyInfo<string> targetRef = ((EntityReference<SalesTaxAgency>)value).GetKey<KeyInfo<string>>();
                        if (null != targetRef)
                        {
                            transformedKey = targetRef.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;
                case "SalesTaxType":
                    // The exposed number is one higher than the stored unsigned value.
                    if (value != null)
                    {
                        transformedKey = Convert.ToUInt32(Convert.ToInt32(value) - 1);
                    }
                    break;
                default:
                    transformedKey = InvoiceDetail.TransformInvoiceDetailPropertyValue(propertyPath, value);
                    break;
            }
            return transformedKey;
        }

        /// <summary>
        /// Transforms the FilterExpression to so the Expression is suitable for the mapped wrapped entity.
        /// </summary>
        /// <param name="propExpr">The filter expression to be transformed.</param>
        /// <param name="propertyPath">The domain property path of the PropertyValueFilterExpression expression.</param>
        /// <returns>
        /// The transformed expression.
        /// </returns>
        /// <exception cref="ArgumentException">Thrown when the value has an incorrect type or otherwise does not meet the constraint of the mapped PropertyPath.</exception>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        internal static FilterExpression TranslateQuoteDetailPropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            FilterExpression expression = null;

            // start with the first property in the path and work the path one iteration at a time.
            switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    expression = propExpr;
                    break;
                case "Amount":
                    // Because the stored amount has the opposite sign, a filter on Amount is
                    // turned into a filter on the negated stored column; passing it through
                    // unchanged would match lines of the wrong sign.
                    expression = FilterExpression.NegatedProperty(propExpr);
                    break;
                case "JobReference":
                case "SalesTaxAgencyReference":
                case "SalesTaxType":
                    expression = propExpr;
                    break;
                default:
                    expression = InvoiceDetail.TranslateInvoiceDetailPropertyFilterExpression(propExpr, propertyPath);
                    break;
            }
            return expression;
        }

        /// <summary>
        /// Maps a domain property path to its corresponding Zenvato.BusinessLogic property Sorter expression.
        /// </summary>
        /// <param name="domainPropertyPath">The domain property path.</param>
        /// <param name="bllPropertyPath">The BLL property path.</param>
        /// <param name="isAscending">value indicating whether or not the sort is ascending.</param>
        /// <returns>
        /// The trnaslated sort expression
        /// </returns>
        /// <example>
        /// The property path is expressed using dot-delimited labels - much like C# code.
        /// <para>
        /// For example: ShipTo.Id</para>
        /// <para>
        /// The returned value should use '*' as a wildcard.</para>
        /// </example>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        internal static SortExpression TranslateQuoteDetailSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
            SortExpression sortExpression = null;

            // start with the first property in the path and work the path one iteration at a time.
            switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(domainPropertyPath))
            {
                case "Key":
                    sortExpression = isAscending ? SortExpression.OrderByAscending(bllPropertyPath) : SortExpression.OrderByDescending(bllPropertyPath);
                    break;
                case "Amount":
                    // invert the sort order because QuoteDetail Amounts are negative.
                    sortExpression = isAscending ? SortExpression.OrderByDescending(bllPropertyPath) : SortExpression.OrderByAscending(bllPropertyPath);
                    break;
                case "JobReference":
                case "SalesTaxAgencyReference":
                case "SalesTaxType":
                    sortExpression = isAscending ? SortExpression.OrderByAscending(bllPropertyPath) : SortExpression.OrderByDescending(bllPropertyPath);
                    break;
                default:
                    sortExpression = InvoiceDetail.TranslateInvoiceDetailSorter(domainPropertyPath, bllPropertyPath, isAscending);
                    break;
            }
            return sortExpression;
        }

        /// <summary>
        /// Gets the domain property name that corresponds to the given wrapped entity property.
        /// </summary>
        /// <param name="wrappedPropertyName">Name of the property in the wrapped entity.</param>
        /// <returns>
        /// The equivalent domain property name if it is found.
        /// </returns>
        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string domainProperty = string.Empty;

            // The dictionary is keyed by stored property names and yields domain names; names not
            // listed fall back to the base mapping.
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out domainProperty))
            {
                domainProperty = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }
            return domainProperty;
        }

        /// <summary>
        /// Determines whether or not the supplied value is an existing property on QuoteDetails.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>
        ///     <c>true</c> if property exists, otherwise, <c>false</c>.
        /// </returns>
        internal static bool DoesQuoteDetailPropertyExist(string propertyName)
        {
            // This checks the dictionary values, which are the domain names, so domain property
            // names are what it accepts.
            return s_propertyToWrappedPropertyList.ContainsValue(propertyName) ||
                InvoiceDetail.DoesInvoiceDetailPropertyExist(propertyName);
        }

        /// <summary>
        /// Loads the default values for object properties; typically called after the constructor runs.
        /// </summary>
        /// <remarks>
        /// You must access the wrapped entity using Properties on the domain object to ensure that
        /// you do not access a detached wrapped entity.
        /// <para>
        /// For example:
        /// <br />
        /// <br />
        /// use the Code property - NOT the MyEntity.Code property</para>
        /// </remarks>
        public override void LoadDefaults()
        {
            // RowType is reset before base defaults run, and RowNumber starts at 1 because 0 is
            // not a valid row number.
            this.RowType = default(JrnlRowType);
            // the RowNumber cannot be 0, so default to 1
            this.RowNumber = 1;
            base.LoadDefaults();
        }

        #region ISalesTaxableLine Members

        /// <summary>
        /// Gets the monetary amount upon which sales tax calculation is based.
        /// </summary>
        decimal ISalesTaxableLine.AmountForTax
        {
            // Tax is calculated on the domain amount, which has the sign already reversed from the
            // stored value.
            get { return this.Amount; }
        }

        /// <summary>
        /// Gets the sales tax type of the transaction line.
        /// </summary>
        int ISalesTaxableLine.SalesTaxType
        {
            get { return this.SalesTaxType; }
        }

        #endregion

        /// <summary>
        /// Gets or sets the sales tax type of the transaction line.
        /// </summary>
        /// <remarks>
        /// When the Zenvato instance of this entity is bound, this property will NOT simply refer to the MyEntity.SalesTaxType property.  Instead, a 
        /// conversion is made to map the Zenvato SalesTaxType value to the desired domain value. Zenvato indexes taxable status from 0 to 5 while 
        /// the domain model indexes from 1 to 6 for consistency with other item enumerations. When the Zenvato instance is unbound 
        /// (not attached to a backing store record), the index has no meaning because it cannot be translated into anything useful. 
        /// In the case of the unbound state, this property simply passes the value through to the wrapped instance.
        /// <para>
        /// Domain value enumerations are as follows.
        /// </para>
        /// <list type="number">
        /// <listheader>
        ///     <term>Value = Taxable Status</term>
        /// </listheader>
        /// <item>
        ///     <term>Value = 1</term> <term>Taxable from customer tax authority group</term>
        /// </item>
        /// <item>
        ///     <term>Value = 2</term> <term>Non Taxable</term>
        /// </item>
        /// <item>
        ///     <term>Value = 3</term> <term>Taxable from tax auth code selected</term>
        /// </item>
        /// <item>
        ///     <term>Value = 4</term> <term>Taxable from item code selected</term>
        /// </item>
        /// <item>
        ///     <term>Value = 5</term> <term>Taxable from VAT tax group</term>
        /// </item>
        /// <item>
        ///     <term>Value = 6</term> <term>HST Tax</term>
        /// </item>
        /// </list>
        /// </remarks>
        public int SalesTaxType
        {
            get
            {
                // The stored tax type counts from 0 while the domain counts from 1, so a stored 0
                // reads as 1 and a stored 5 reads as 6.
                return Convert.ToInt32(MyEntity.SalesTaxType + 1);
            }
            set
            {
                // Comparing against the translated getter means the check is made in domain
                // numbering, so re-setting the current value writes nothing and raises no
                // notification.
                if (this.SalesTaxType != value)
                {
                    // Subtracting 1 maps the domain value back to the stored scheme, so 1 is
                    // stored as 0. A value of 0 or less gives a negative number, which
                    // Convert.ToUInt32 rejects with an OverflowException.
                    MyEntity.SalesTaxType = Convert.ToUInt32(value - 1);
                    PostPropertySet("SalesTaxType", value);
                }
            }
        }

        /// <summary>
        /// Invoked when a property value changes. Overriden to check for specific properties.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected override void OnPropertyChanged(string propertyName)
        {
            if (propertyName == "InventoryItemReference")
            {
                EntityReference inventoryItemReference = this.InventoryItemReference;
                if (inventoryItemReference != null && inventoryItemReference.IsEmpty == false)
                {
                    InventoryItem inventoryItem;
                    // If the item cannot be loaded, the line keeps its current tax type rather
                    // than failing.
                    if (this.Context.Factories.InventoryItemFactory.TryLoad(inventoryItemReference, out inventoryItem) == true)
                    {
                        // Choosing an inventory item copies that item's tax type onto the line;
                        // the value goes through the SalesTaxType setter, so it is translated and
                        // raises its own change notification.
                        SalesTaxType = inventoryItem.SalesTaxType;
                    }
                }
            }
            
            // The base handling runs after the tax type has been copied, for every property name
            // including the item reference.
            base.OnPropertyChanged(propertyName);
        }
    }
}
