using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Sage.Zenvato.Domain.Collections.Generic;
using Sage.Zenvato.Domain.Factories;
using Sage.Zenvato.DataTypes;
using DomainCommon = Sage.Zenvato.Domain.Entities;
using Sage.Zenvato.Domain.Exceptions;
using Bll = Sage.Zenvato.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using System.ComponentModel;

namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// Represents an agreed-upon sales price the company intends to charge for goods or services.
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(Bll.Proposal))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(ProposalFactory))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.CollectionDataSinkClass, typeof(Collections.Generic.TransactionDataSink<>))]
    public class Proposal : Order, DomainCommon.ISalesTaxable, DomainCommon.ISupportsFreight
    {
        private EntityReference<Customer> m_customerReference;
        private EntityList<ProposalDetail> m_proposalDetails;
        private EntityReference<Employee> m_salesRepresentativeReference;
        private EntityReference<SalesTaxCode> m_salesTaxCodeReference;
        private EntityList<ProposalDetail> m_rows;

        /// <summary>
        /// Initializes a new instance of the <see cref="Proposal"/> class.
        /// </summary>
        /// <param name="owningContext">Context that owns this instance.</param>
        /// <param name="zenvatoEntity">PBL-Proposal that this instance wraps.</param>
        internal Proposal(CompanyContext owningContext, Bll.Proposal zenvatoEntity)
            : base(owningContext, zenvatoEntity)
        {
        }

        /// <summary>
        /// Gets a unique reference to this entity.
        /// </summary>
        public new EntityReference<Proposal> Key
        {
            // This is the reference produced by GenerateKeyFromWrappedEntity, cast to the proposal
            // type.
            get { return (EntityReference<Proposal>)this.KeyAsBaseType; }
        }

        /// <summary>
        /// Generates unique reference to this entity from the zenvato wrapped entity.
        /// </summary>
        /// <returns>EntityReference object.</returns>
        protected override EntityReference GenerateKeyFromWrappedEntity()
        {
            // The key values come from the wrapped entity. Filters on Key compare on the Guid
            // part.
            return EntityReference.Create<Proposal>(this.WrappedEntity.GetKeys());
        }

        /// <summary>
        /// Gets an instance of the wrapped entity, correctly cast.
        /// </summary>
        internal Bll.Proposal MyEntity
        {
            get { return (Bll.Proposal)this.WrappedEntity; }
        }

        /// <summary>
        /// Gets or sets whether the proposal has been accepted by the customer.
        /// </summary>
        public bool Accepted
        {
            get
            {
                // The wrapped flag is numeric, and any non-zero value reads as accepted.
                return Convert.ToBoolean(this.MyEntity.ProposalAccepted);
            }
            set
            {
                try
                {
                    // Writing only on an actual change keeps PostPropertySet from reporting edits
                    // that changed nothing. The same guard appears in every setter below.
                    if (this.Accepted != value)
                    {
                        // Stored as 1 for true and 0 for false.
                        this.MyEntity.ProposalAccepted = Convert.ToUInt16(value);
                        this.PostPropertySet("Accepted", value);
                    }
                }
                catch (Exception ex)
                {
                    // Failures from the wrapped entity are rethrown as domain exceptions for
                    // callers.
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets or sets the date the customer must have the items.
        /// </summary>
        public DateTime? CompleteByDate
        {
            get { return this.MyEntity.ShipByDate; }
            set
            {
                try
                {
                    DateTime? _currentValue = this.CompleteByDate;

                    if (_currentValue != value)
                    {
                        this.MyEntity.ShipByDate = value;
                        this.PostPropertySet("CompleteByDate", value);
                    }

                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets or sets customer note.
        /// </summary>
        public string CustomerNote
        {
            get { return this.MyEntity.Comment; }
            set
            {
                try
                {
                    if (this.CustomerNote != value)
                    {
                        this.MyEntity.Comment = value;
                        this.PostPropertySet("CustomerNote", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets or sets the customer's purchase order number.
        /// </summary>
        public string CustomerPurchaseOrderNumber
        {
            get { return this.MyEntity.PurchOrder; }
            set
            {
                try
                {
                    if (this.CustomerPurchaseOrderNumber != value)
                    {
                        this.MyEntity.PurchOrder = value;
                        this.PostPropertySet("CustomerPurchaseOrderNumber", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets or sets the entity reference to the customer.
        /// </summary>
        public EntityReference<Customer> CustomerReference
        {
            get
            {
                if (this.m_customerReference == null)
                {
                    // The customer key is the wrapped ledger record number as an int. A proposal
                    // with no customer has record number 0 and yields a reference built from 0.
                    this.m_customerReference = EntityReference.Create<Customer>(new KeyInfo<int>(MyEntity.LedgerKey.RecordNumber));
                }

                return this.m_customerReference;
            }
            set
            {
                if (this.CustomerReference != value)
                {
                    // A null or empty reference clears the customer by writing record number 0.
                    // Any other reference must carry an int key.
                    if (value != null && !value.IsEmpty)
                    {
                        KeyInfo<int> keyInfo = value.GetKey<KeyInfo<int>>();
                        if (null != keyInfo)
                        {
                            this.MyEntity.LedgerKey.RecordNumber = keyInfo.Key;
                        }
                        else
                        {
                            // Thrown when the reference holds a key of a different type than
                            // KeyInfo<int>. In that case nothing has been written to the wrapped
                            // entity and no change is posted.
                            throw new RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else
                    {
                        this.MyEntity.LedgerKey.RecordNumber = 0;
                    }

                    // The cache holds the value exactly as passed. After clearing with null, the
                    // next get rebuilds a reference from record number 0.
                    this.m_customerReference = value;
                    this.PostPropertySet("CustomerReference", value);
                }
            }
        }

        /// <summary>
        /// Gets or sets internal note on the proposal.
        /// </summary>
        public string InternalNote
        {
            get { return this.MyEntity.Comment2; }
            set
            {
                try
                {
                    if (this.InternalNote != value)
                    {
                        this.MyEntity.Comment2 = value;
                        this.PostPropertySet("InternalNote", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets all <see cref="ProposalDetail"/> records by fetching them from PBL.
        /// </summary>
        public EntityList<ProposalDetail> ProposalDetails
        {
            get
            {
                // The list is built once, on first access, around the wrapped detail collection.
                // It is assigned to the field before SetParentForLineItems runs. That helper reads
                // ProposalDetails again, and this order makes it see the cached list instead of
                // building another. The change handlers are hooked only after the existing lines
                // have parents, so the initial wiring raises no item-added handling.
                if (this.m_proposalDetails == null)
                {
                    // Wraps PBL ProposalDetails and initializes entityList count
                    m_proposalDetails = new EntityList<ProposalDetail>(this.Context, MyEntity.ProposalDetails);

                    // set parent info for existing line items
                    SetParentForLineItems();

                    // hook list change events
                    m_proposalDetails.ListChanged += TransactionDetails_ListChanged;
                    // Removal is tracked through this event, so totals kept by the base
                    // transaction follow lines taken out of the list.
                    m_proposalDetails.RemovedItem += TransactionDetails_RemovedItem;
                }
                // Returns the same instance until DetachFromDataSource clears the field.
                return this.m_proposalDetails;
            }
        }

        /// <summary>
        /// Gets or sets entity reference to the sales rep for this proposal.
        /// </summary>
        public EntityReference<Employee> SalesRepresentativeReference
        {
            get
            {
                if (this.m_salesRepresentativeReference == null)
                {
                    // The sales rep key is the wrapped employee record number as a uint. Null or
                    // empty references store 0.
                    this.m_salesRepresentativeReference = EntityReference.Create<Employee>(new KeyInfo<uint>(MyEntity.EmpRecordNumber));
                }

                return this.m_salesRepresentativeReference;
            }
            set
            {
                if (this.SalesRepresentativeReference != value)
                {
                    if (value != null && !value.IsEmpty)
                    {
                        KeyInfo<uint> keyInfo = value.GetKey<KeyInfo<uint>>();
                        if (null != keyInfo)
                        {
                            MyEntity.EmpRecordNumber = keyInfo.Key;
                        }
                        else
                        {
                            // Thrown for a key that is not KeyInfo<uint>. The wrapped record
                            // number keeps its previous value.
                            throw new RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else
                    {
                        MyEntity.EmpRecordNumber = 0;
                    }

                    this.m_salesRepresentativeReference = value;
                    this.PostPropertySet("SalesRepresentativeReference", value);
                }
            }
        }

        /// <summary>
        /// Gets or sets entity reference to the sales tax code to be applied to this transaction.
        /// </summary>
        public EntityReference<SalesTaxCode> SalesTaxCodeReference
        {
            get
            {
                if (this.m_salesTaxCodeReference == null)
                {
                    // The tax code key is the wrapped code string itself, not a record number.
                    this.m_salesTaxCodeReference = EntityReference.Create<SalesTaxCode>(new KeyInfo<string>(MyEntity.SalesTaxCode));
                }

                return this.m_salesTaxCodeReference;
            }
            set
            {
                if (this.SalesTaxCodeReference != value)
                {
                    if (value != null && !value.IsEmpty)
                    {
                        KeyInfo<string> keyInfo = value.GetKey<KeyInfo<string>>();
                        if (null != keyInfo)
                        {
                            MyEntity.SalesTaxCode = keyInfo.Key;
                        }
                        else
                        {
                            throw new RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else
                    {
                        // Clearing the tax code writes an empty string, not null, to the wrapped
                        // entity.
                        MyEntity.SalesTaxCode = string.Empty;
                    }

                    this.m_salesTaxCodeReference = value;
                    this.PostPropertySet("SalesTaxCodeReference", value);
                }
            }
        }

        /// <summary>
        /// Gets or sets statement note.
        /// </summary>
        public string StatementNote
        {
            get { return this.MyEntity.Comment3; }
            set
            {
                try
                {
                    if (this.StatementNote != value)
                    {
                        this.MyEntity.Comment3 = value;
                        this.PostPropertySet("StatementNote", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets the rows on the proposal.
        /// </summary>
        /// <remarks>
        /// Positive row numbers with (JrnlRowType) == NormalRows.
        /// </remarks>
        public EntityList<ProposalDetail> Rows
        {
            get
            {
                if (m_rows == null)
                {
                    // This is a filtered view over AllTransactionLines, which is ProposalDetails.
                    // A line appears only if its row number is above zero and its row type is
                    // NormalRows. Lines with row number zero or below, or of any other row type,
                    // remain in ProposalDetails but are absent here.
                    m_rows = new EntityList<ProposalDetail>(
                        this.Context,
                        this.AllTransactionLines,
                        (detail) => detail.RowNumber > 0 && detail.RowType == JrnlRowType.Normal);
                }

                return m_rows;
            }
        }

        /// <summary>
        /// Called when [transaction details_ list changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.ListChangedEventArgs"/> instance containing the event data.</param>
        protected override void OnTransactionDetails_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            base.OnTransactionDetails_ListChanged(sender, e);

            // The base handler runs first. For an added item, NewIndex is its position in
            // ProposalDetails, and that new line is given this proposal as parent under the
            // "ProposalDetails" collection name.
            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                // Set parent info for appropriate collection (Line item collections exposed by the respective transaction classes)
                ProposalDetails[e.NewIndex].SetParentInfo(this, "ProposalDetails");
            }
        }

        /// <summary>
        /// Detaches the current transaction from Data source.
        /// </summary>
        /// <remarks>Sets all references to null.</remarks>
        protected override void DetachFromDataSource()
        {
            // The cached references and detail list are dropped so the next read rebuilds them
            // from the wrapped entity. The base detach runs last, after this class has cleared its
            // own state.
            this.m_customerReference = null;
            this.m_proposalDetails = null;
            this.m_rows = null;
            this.m_salesRepresentativeReference = null;
            this.m_salesTaxCodeReference = null;
            base.DetachFromDataSource();
        }

        /// <summary>
        /// Sets the parent info for prior saved line items.
        /// </summary>
        private void SetParentForLineItems()
        {
            // Reached from the ProposalDetails getter when the list is first wrapped. It covers
            // lines that already existed, while lines added later are handled by the list-changed
            // handler.
            foreach (ProposalDetail detail in this.ProposalDetails)
            {
                // A parent that is already set is left untouched, so running this again does not
                // reassign lines.
                if (detail.Parent == null)
                {
                    detail.SetParentInfo(this, "ProposalDetails");
                }
            }
        }

        #region Persistence Mappings

        /// <summary>
        /// Map domain object property paths to persistence layer property paths.
        /// </summary>
        /// <param name="propertyPath">The domain object property path.</param>
        /// <returns>The persistence layer property path.</returns>
        internal static string MapProposalPropertyPath(string propertyPath)
        {
            string result = string.Empty;

            // Switches on the property name taken from the path. For example, "CustomerReference"
            // maps to the stored column "LedgerKey_RecordNumber". Names not listed here are
            // resolved by Order.
            switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    result = "JournalGUID";
                    break;
                case "Accepted":
                    result = "ProposalAccepted";
                    break;
                case "CompleteByDate":
                    result = "ShipByDate";
                    break;
                case "CustomerNote":
                    result = "Comment";
                    break;
                case "CustomerPurchaseOrderNumber":
                    result = "PurchOrder";
                    break;
                case "CustomerReference":
                    result = "LedgerKey_RecordNumber";
                    break;
                case "InternalNote":
                    result = "Comment2";
                    break;
                case "SalesRepresentativeReference":
                    result = "EmpRecordNumber";
                    break;
                case "SalesTaxCodeReference":
                    result = "SalesTaxCode";
                    break;
                case "StatementNote":
                    result = "Comment3";
                    break;
                default:
                    result = Order.MapOrderPropertyPath(propertyPath);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Map domain object property value to persistence layer property value.
        /// </summary>
        /// <param name="propertyPath">The domain object property path.</param>
        /// <param name="value">The domain object property value.</param>
        /// <returns>The persistence layer property value.</returns>
        internal static object TransformProposalPropertyValue(string propertyPath, object value)
        {
            object result = value;
            string propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);

            switch (propertyName)
            {
                // Key filters are compared on the journal GUID, so a proposal reference is reduced
                // to its Guid key. If the reference carries no Guid key, the reference object
                // itself is passed through unchanged.
                case "Key":
                {
                    if (value is EntityReference<Proposal>)
                    {
                        KeyInfo<Guid> keyInfo = ((EntityReference<Proposal>)value).GetKey<KeyInfo<Guid>>();
                        if (null != keyInfo)
                        {
                            result = keyInfo.Key;
                        }
                    }
                    else
                    {
                        // Filtering a reference property with a raw value, such as a Guid instead
                        // of a reference, is rejected here. The same rule applies to each
                        // reference case below.
                        throw new ArgumentException(
                            string.Format(
                                "Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'",
                                propertyPath));
                    }

                    break;
                }
                case "CustomerReference":
                {
                    if (value is EntityReference<Customer> )
                    {
                        KeyInfo<int> keyInfo = ((EntityReference<Customer> )value).GetKey<KeyInfo<int>>();
                        if (null != keyInfo)
                        {
                            // Customer filters compare on the int record number. For example, a
                            // reference with key 42 becomes 42.
                            result = keyInfo.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(
                            string.Format(
                                "Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'",
                                propertyPath));
                    }

                    break;
                }
                case "SalesRepresentativeReference":
                {
                    if (value is EntityReference<Employee> )
                    {
                        KeyInfo<uint> keyInfo = ((EntityReference<Employee> )value).GetKey<KeyInfo<uint>>();
                        if (null != keyInfo)
                        {
                            // Sales rep filters compare on the uint employee record number.
                            result = keyInfo.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(
                            string.Format(
                                "Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'",
                                propertyPath));
                    }

                    break;
                }
                case "SalesTaxCodeReference":
                {
                    if (value is EntityReference<SalesTaxCode> )
                    {
                        KeyInfo<string> keyInfo = ((EntityReference<SalesTaxCode> )value).GetKey<KeyInfo<string>>();
                        if (null != keyInfo)
                        {
                            // Tax code filters compare on the code string.
                            result = keyInfo.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(
                            string.Format(
                                "Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'",
                                propertyPath));
                    }

                    break;
                }
                default:
                    // Every property not handled above, including non-reference proposal
                    // properties, falls through to Order unchanged or transformed there.
                    result = Order.TransformOrderPropertyValue(propertyPath, value);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Translates the domain object's property expression to the zenvato layer's property expression.
        /// </summary>
        /// <param name="propExpr">PropertyFilterExpression holding the value and operator on a specific domain object property.</param>
        /// <param name="propertyPath">Filterable property path on Domain object (Maybe nested property path).</param>
        /// <returns>FilterExpression holding the value and operator on a specific zenvato layer property.</returns>
        internal static FilterExpression TranslateProposalPropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            FilterExpression result = null;

            switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                case "Accepted":
                case "CompleteByDate":
                case "CustomerNote":
                case "CustomerPurchaseOrderNumber":
                case "CustomerReference":
                case "InternalNote":
                case "SalesRepresentativeReference":
                case "SalesTaxCodeReference":
                case "StatementNote":
                    // Proposal properties keep the domain expression as is. Path and value mapping
                    // for them happen in the two methods above.
                    result = propExpr;  // no translation needed
                    break;
                default:
                    result = Order.TranslateOrderPropertyFilterExpression(propExpr, propertyPath);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Translates the domain object's sorter to the corresponding sorter of zenvato layer.
        /// </summary>
        /// <param name="domainPropertyPath">Sortable property path on Domain object (Maybe nested property path).</param>
        /// <param name="bllPropertyPath">Business layer property path.</param>
        /// <param name="isAscending">True if ascending; otherwise false.</param>
        /// <returns>
        /// SortExpression holding sort parameters on a specific zenvato layer property.
        /// </returns>
        internal static SortExpression TranslateProposalSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
            SortExpression result = null;

            switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(domainPropertyPath))
            {
                case "Key":
                case "Accepted":
                case "CompleteByDate":
                case "CustomerNote":
                case "CustomerPurchaseOrderNumber":
                case "CustomerReference":
                case "InternalNote":
                case "SalesRepresentativeReference":
                case "SalesTaxCodeReference":
                case "StatementNote":
                    if (isAscending)
                    {
                        // The sort uses the business-layer path supplied by the caller, and
                        // domainPropertyPath only selects the branch.
                        result = SortExpression.OrderByAscending(bllPropertyPath);
                    }
                    else
                    {
                        result = SortExpression.OrderByDescending(bllPropertyPath);
                    }

                    break;
                default:
                    result = Order.TranslateOrderSorter(domainPropertyPath, bllPropertyPath, isAscending);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Resolves a wrapped (persistence) property name to the domain property name, for example
        /// "ShipByDate" to "CompleteByDate". The lookup tries the proposal map first, then the base
        /// transaction, and finally the detail lines. An empty result means no match at any level.
        /// </summary>
        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string result = String.Empty;

            // The map is keyed by wrapped name and its values are domain names. TryGetValue
            // therefore translates in the wrapped-to-domain direction only.
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out result))
            {
                result = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }

            // Fall back to the property names of the detail lines.
            if (String.IsNullOrEmpty(result) && this.ProposalDetails.Count > 0)
            {
                // Check each detail type only once.
                HashSet<Type> initialized = new HashSet<Type>();

                // Lines of one runtime type map names the same way, so only the first line of each
                // type is asked. For example, five lines of two types cost two calls. The loop
                // stops at the first non-empty answer.
                foreach (ProposalDetail detail in this.ProposalDetails)
                {
                    // Since the list is hetero, we must check for a property name on each item we check.
                    if (initialized.Add(detail.GetType()))
                    {
                        result = detail.GetPropertyFromWrappedProperty(wrappedPropertyName);
                        if (!String.IsNullOrEmpty(result))
                        {
                            break;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Determines whether [is proposal property name] [the specified property name].
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>
        /// <c>true</c> if [is proposal property name] [the specified property name]; otherwise, <c>false</c>.
        /// </returns>
        internal static bool DoesProposalPropertyExist(string propertyName)
        {
            // ContainsValue tests the domain-side names, not the wrapped keys. So "Accepted" is
            // found here, but "ProposalAccepted" is only found if the base order recognises it.
            return s_propertyToWrappedPropertyList.ContainsValue(propertyName) || DoesOrderPropertyExist(propertyName);
        }

        /// <summary>
        /// Map from wrapped entity property name to domain entity property name.
        /// </summary>
        private static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>()
        {
            { "ProposalAccepted", "Accepted"},
            { "ShipByDate" , "CompleteByDate" },
            { "Comment" , "CustomerNote" },
            { "PurchOrder" , "CustomerPurchaseOrderNumber" },
            { "RecordNumber", "CustomerReference"},
            { "NOMAPPING_FreightAccountReference", "FreightAccountReference" },
            { "NOMAPPING_FreightAmount", "FreightAmount" },
            { "Comment2" , "InternalNote" },
            { "ProposalDetails" ,  "ProposalDetails" },
            { "EmpRecordNumber", "SalesRepresentativeReference"},
            { "NOMAPPING_SalesTaxAmount", "SalesTaxAmount" },
            { "SalesTaxCode","SalesTaxCodeReference"},
            { "Comment3","StatementNote"}
        };
        #endregion // Persistence mappings

        #region DomainCommon.ISupportsFreight Members

        /// <summary>
        /// Gets the Freight amount.
        /// </summary>
        public decimal FreightAmount
        {
            get
            {
                // Derived from the freight line on each read. There is no setter, and freight is
                // changed through UpdateFreightDistribution.
                return this.GetFreightAmount();
            }
        }

        /// <summary>
        /// Gets the Freight entity reference.
        /// </summary>
        /// <value>The entity reference to Freight object.</value>
        public EntityReference<Account> FreightAccountReference
        {
            get
            {
                // Read from the freight line on each call, in the same way as the freight amount.
                return this.GetFreightAccount();
            }
        }

        #endregion

        #region ISalesTaxable Members

        /// <summary>
        /// Gets the total of all SalesTax on the transaction.
        /// </summary>
        /// <value>Total of all SalesTax for each transaction detail on the transaction.</value>
        public decimal SalesTaxAmount
        {
            get
            {
                // Summed from the detail lines on each read rather than stored.
                return this.GetSalesTaxAmount();
            }
        }

        #endregion

        #region Base member overrides

        /// <summary>
        /// Get list of all transaction lines.
        /// </summary>
        protected override IEntityList AllTransactionLines
        {
            // The base transaction works on ProposalDetails through this property, so Rows and the
            // totals draw on the same list.
            get { return ProposalDetails; }
        }

        /// <summary>
        /// Loads the defaults.
        /// </summary>
        public override void LoadDefaults()
        {
            // The receivable account from the AR defaults is set before the base defaults are
            // loaded.
            MyEntity.GLAcntNumber = Bll.ARDefaults.Instance.ARAcctRecNum;
            base.LoadDefaults();
        }

        /// <summary>
        /// Updates the freight by removing any existing freight and recalculating the freight based on the freight amount.
        /// </summary>
        /// <param name="freight">The freight amount.</param>
        /// <param name="freightAccountReference">The freight account reference.</param>
        /// <returns>Updated proposal detail line for Freight.</returns>
        protected override TransactionDetail UpdateFreightDistribution(Decimal freight, EntityReference<Account> freightAccountReference)
        {
            ProposalDetail detail = base.UpdateFreightDistribution(freight, freightAccountReference) as ProposalDetail;

            if (detail != null)
            {
                // The freight line is marked non-taxable, so freight adds nothing to the sales tax
                // total.
                detail.SalesTaxType = (int)Sage.Zenvato.DataTypes.SalesTaxType.Freight;
            }

            return detail;
        }
        #endregion

        #region Public API

        /// <summary>
        /// Adds the proposal detail.
        /// </summary>
        /// <returns>New transaction detail line item with default settings.</returns>
        public ProposalDetail AddProposalDetail()
        {
            // Create normal distribution
            ProposalDetail detail = (ProposalDetail)this.CreateNormalDistribution();

            // Add it to underlying entity list
            this.ProposalDetails.Add(detail);

            // Adding the line to ProposalDetails raises ItemAdded, and the list-changed handler
            // then sets its parent.
            return detail;
        }

        /// <summary>
        /// Removes the proposal detail.
        /// </summary>
        /// <param name="detail">The proposal-detail.</param>
        public void RemoveProposalDetail(ProposalDetail detail)
        {
            // The line is deleted through the wrapped detail collection, not through the
            // EntityList.
            this.MyEntity.ProposalDetails.Delete(detail.MyEntity);
        }

        #endregion // Public API

        #region Internal Helper Methods

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected override void OnPropertyChanged(string propertyName)
        {
            switch (propertyName)
            {
                case "FreightAmount":
                    // Changing the freight amount or the tax code alters the totals, so the
                    // transaction data is recomputed before listeners are notified.
                    this.RefreshTransactionData();
                    break;
                case "SalesTaxCodeReference":
                    this.RefreshTransactionData();
                    break;
                case "CustomerReference":
                    // Customer-dependent handling runs before the base raises PropertyChanged, so
                    // subscribers see its results.
                    OnCustomerReferenceChanged(this.CustomerReference);
                    break;
            }

            base.OnPropertyChanged(propertyName);
        }

        public override EntityReference<Account> DefaultNonItemAccount
        {
            get
            {
                // The default account for non-item lines depends on the current customer, and it
                // is re-read on every access.
                return this.DefaultNonItemAccountFromCustomerReference(this.CustomerReference);
            }
        }

        /// <summary>
        /// Creates a new normal distribution.
        /// </summary>
        /// <returns></returns>
        public override TransactionDetail CreateNormalDistribution()
        {
            OrderDetail detail = base.CreateNormalDistribution() as OrderDetail;

            // A line without an inventory item gets the customer-based default account. A line
            // with an item gets the item's sales account instead.
            if (detail.InventoryItemReference.IsEmpty)
            {
                detail.AccountReference = this.DefaultNonItemAccount;
            }
            else
            {
                InventoryItem item = this.Context.Factories.InventoryItemFactory.Load(detail.InventoryItemReference);
                // The item is loaded to read its sales account record number, which becomes an
                // int-keyed account reference.
                detail.AccountReference = EntityReference.Create<Account>(new KeyInfo<int>(item.MyEntity.SaleAcctRecordNumber));
            }

            return detail;
        }

        internal override string GetAlternatePropertyFromWrappedProperty(string propertyName)
        {
            // The freight line's GL account path is reported as the proposal-level
            // FreightAccountReference, and every other name is left to the base.
            if (propertyName == "FreightDetail.GLAcntNumber")
            {
                return "FreightAccountReference";
            }

            return base.GetAlternatePropertyFromWrappedProperty(propertyName);
        }

        #endregion // Internal Helper Methods
    }
}
