using System;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.Zenvato.Domain.Exceptions;
using Sage.Zenvato.Domain.Validations;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// Abstract Invoice class for data access</summary>
    public abstract class Invoice : Transaction
    {
        #region Abstract methods

        /// <summary>
        /// Abstract method. Used to return proper default account based on invoice type.</summary>
        public abstract EntityReference<Account> DefaultNonItemAccount { get; }

        /// <summary>
        /// Abstract method. Used to return proper inventory account based on invoice type.</summary>
        internal abstract EntityReference<Account> GetInventoryAccountReference(InventoryItem item);

        #endregion // Abstract methods

        #region Public Methods

        /// <summary>
        /// This must be called by the BLL Invoice when a new detail is added.</summary>
        /// <param name="newIndex">index of the added detail</param>
        public override void OnDetailAdded(int newIndex)
        {
            // The detail at newIndex is assumed to be an InvoiceDetail; any other line type makes
            // the cast null and the next line throws a NullReferenceException.
            InvoiceDetail invoiceDetail = this.AllTransactionLines[newIndex] as InvoiceDetail;

            // Only normal rows after the main row (RowNumber 0) copy quantity and unit price into
            // the stocking fields, and they do it before the base class sees the new line.
            if (invoiceDetail.RowNumber > 0 && invoiceDetail.RowType == JrnlRowType.Normal)
            {
                UpdateLineItem(invoiceDetail);
            }

            // The base call runs between the two checks, so the stocking values are already in
            // place when base processing of the added line happens.
            base.OnDetailAdded(newIndex);

            // The last used distribution number is recorded after the base call, which lets any
            // distribution number assigned during base processing be the one stored.
            if (invoiceDetail.RowNumber > 0 && invoiceDetail.RowType == JrnlRowType.Normal)
            {
                MyEntity.LastUsedDistNumber = invoiceDetail.DistributionNumber;
            }
        }

        /// <summary>
        /// This must be called by the BLL Invoice when an existing detail is changed.</summary>
        /// <param name="detail">modified detail</param>
        /// <param name="propertyName">name of the property which was modified</param>
        public override void OnDetailUpdated(TransactionDetail detail, string propertyName)
        {
            // Like OnDetailAdded, this assumes the detail is an InvoiceDetail; any other type
            // gives a null here and a NullReferenceException below.
            InvoiceDetail invoiceDetail = detail as InvoiceDetail;

            // Stocking quantity and price are resynchronised on every update of a normal line,
            // whatever property changed, so they track Quantity and UnitPrice.
            if (invoiceDetail.RowNumber > 0 && invoiceDetail.RowType == JrnlRowType.Normal)
            {
                UpdateLineItem(invoiceDetail);
            }

            base.OnDetailUpdated(detail, propertyName);
        }

        /// <summary>
        /// Creates the main row of the invoice.</summary>
        /// <returns>an empty transaction line</returns>
        protected override TransactionDetail CreateMainRow()
        {
            // The main row takes the invoice header's account and the description of the
            // business-layer transaction, so it starts out mirroring the header.
            TransactionDetail mainRow = base.CreateMainRow();

            mainRow.AccountReference = this.AccountReference;
            mainRow.MyEntity.RowDescription = this.MyEntity.Description;

            return mainRow;
        }

        /// <summary>
        /// Creates a normal distribution and assigns its account: the default non-item account
        /// when no inventory item is set, otherwise the inventory account of the item.</summary>
        /// <returns>the created transaction line</returns>
        public override TransactionDetail CreateNormalDistribution()
        {
            // The base result is cast to InvoiceDetail; a non-invoice line would be null and fail
            // on the next line.
            InvoiceDetail normalDetail = base.CreateNormalDistribution() as InvoiceDetail;

            // An empty item reference means a non-item line, which gets the account chosen by the
            // concrete invoice type through DefaultNonItemAccount.
            if (normalDetail.InventoryItemReference.IsEmpty)
            {
                //use default expense account
                normalDetail.AccountReference = this.DefaultNonItemAccount;
            }
            else
            {
                // The item is loaded only so that the concrete invoice type can choose the account
                // from it, for example sales versus cost side.
                InventoryItem item = this.Context.Factories.InventoryItemFactory.Load(normalDetail.InventoryItemReference);
                normalDetail.AccountReference = GetInventoryAccountReference(item);
            }

            return normalDetail;
        }

        /// <summary>
        /// Create a normal distribution with initializing data</summary>
        /// <param name="initializingData">Data for the new row</param>
        /// <returns>The created row</returns>
        public override TransactionDetail CreateNormalDistribution(object initializingData)
        {
            // Same account rule as the parameterless overload, applied after the base has filled
            // the row from initializingData, so an item reference given there decides the account.
            InvoiceDetail normalDetail = base.CreateNormalDistribution(initializingData) as InvoiceDetail;

            if (normalDetail.InventoryItemReference.IsEmpty)
            {
                //use default expense account
                normalDetail.AccountReference = this.DefaultNonItemAccount;
            }
            else
            {
                InventoryItem item = this.Context.Factories.InventoryItemFactory.Load(normalDetail.InventoryItemReference);
                normalDetail.AccountReference = GetInventoryAccountReference(item);
            }

            return normalDetail;
        }

        #endregion // Public Methods

        #region Protected Methods

        /// <summary>
        /// Validate that there are no UnitOfMeasure reference.  Not currently supported with DOTNET SDK.</summary>
        /// <param name="problemList">the problem list to update</param>
        /// <returns>true if the transaction is valid, false otherwise</returns>
        protected bool ValidateUnitOfMeasure(ValidationProblemList problemList)
        {
            // Stops at the first line that has a unit of measure; one such line is enough to
            // reject the whole transaction.
            bool hasUOM = false;

            foreach (InvoiceDetail detail in this.AllTransactionLines)
            {
                // A null reference and a reference holding Guid.Empty both count as having no unit
                // of measure.
                hasUOM = detail.UnitOfMeasureReference != null && detail.UnitOfMeasureReference.Guid != Guid.Empty;

                if (hasUOM)
                {
                    break;
                }
            }

            if (hasUOM)
            {
                problemList.Add(new UnsupportedFeatureProblem(ProblemSeverity.Error,
                    "AllTransactionLines", "Currently, transactions involving Unit Of Measure cannot " +
                    "be saved using the .NET SDK."));
            }

            // This returns whether the list has no errors at all, so errors added earlier by other
            // checks also make it false.
            return problemList.HadNoErrors;
        }

        /// <summary>
        /// Performs transaction validation logic that is specific to an invoice, and then 
        /// proceeds with the generic transaction validation.</summary>
        /// <param name="problemList">the problem list to update</param>
        /// <returns>true if the transaction is valid, false otherwise</returns>
        protected override bool ValidateInternal(ValidationProblemList problemList)
        {
            // The unit-of-measure result is ignored here; its error stays in problemList and the
            // base validation's result reports it.
            ValidateUnitOfMeasure(problemList);
            return base.ValidateInternal(problemList);
        }

        #endregion // Protected Methods

        #region Public Properties

        /// <summary>
        /// Gets the name and address fields for the Ship To address.</summary>
        public NameAndAddress ShipToAddress
        {
            get
            {
                // The wrapper is built once per instance and cached; DetachFromDataSource clears
                // it so a detached entity doesn't keep the old ship-to wrapper.
                if (m_shipToAddress == null)
                {
                    m_shipToAddress = this.Context.Factories.NameAndAddressFactory.Create(this.MyEntity.ShipTo);
                }

                return m_shipToAddress;
            }
        }

        #endregion // Public Properties

        #region Zenvato/Transaction-Specific Specific Methods
        /// <summary>
        /// Updates the line items of the invoice.</summary>
        /// <param name="invoiceDetail">the line to update</param>
        private void UpdateLineItem(InvoiceDetail invoiceDetail)
        {
            invoiceDetail.StockingQuantity = invoiceDetail.Quantity;
            invoiceDetail.StockingUnitPrice = invoiceDetail.UnitPrice;
        }

        /// <summary>Ctor</summary>
        internal Invoice(CompanyContext owningContext, Sage.Zenvato.BusinessLogic.Invoice zenvatoEntity)
            : base(owningContext, zenvatoEntity)
        {
        }

        /// <summary>
        /// Typed view of the wrapped business-layer invoice; the cast throws if the wrapped entity
        /// is another type.
        /// </summary>
        internal Sage.Zenvato.BusinessLogic.Invoice MyEntity
        {
            get { return (Sage.Zenvato.BusinessLogic.Invoice)this.WrappedEntity; }
        }

        /// <summary>
        /// Get/Set the Invoice's Customer Purchase Order Number</summary>
        public string CustomerPurchaseOrderNumber
        {
            get { return this.MyEntity.PurchOrder; }
            set
            {
                try
                {
                    // Setters in this class write to the business entity and raise PostPropertySet
                    // only when the value really changes, so assigning the same value sends no
                    // notification.
                    if (this.CustomerPurchaseOrderNumber != value)
                    {
                        this.MyEntity.PurchOrder = value;
                        this.PostPropertySet("CustomerPurchaseOrderNumber", value);
                    }
                }
                catch (Exception exc)
                {
                    // Every failure from the business layer is turned into a domain exception
                    // before it reaches the caller.
                    throw ExceptionTranslator.TranslateDomainException(this, exc);
                }
            }
        }

        /// <summary>
        /// Get/Set the Invoice's discount amount.</summary>
        public decimal DiscountAmount
        {
            get { return this.MyEntity.DiscountAmount; }
            set
            {
                try
                {
                    if (this.DiscountAmount != value)
                    {
                        this.MyEntity.DiscountAmount = value;
                        this.PostPropertySet("DiscountAmount", value);
                    }
                }
                catch (Exception exc)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, exc);
                }
            }
        }

        /// <summary>
        /// Get/Set the Invoice's discount date.</summary>
        public DateTime? DiscountDate
        {
            get { return this.MyEntity.Discountdate; }
            set
            {
                try
                {
                    if (this.DiscountDate != value)
                    {
                        this.MyEntity.Discountdate = value;
                        this.PostPropertySet("DiscountDate", value);
                    }
                }
                catch (Exception exc)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, exc);
                }
            }
        }

        /// <summary>
        /// Get/Set whether the invoice is a drop shipment.</summary>
        public bool DropShip
        {
            // The business layer stores drop ship as a number; any nonzero value reads as true.
            get { return Convert.ToBoolean(this.MyEntity.IsDropShip); }
            set
            {
                try
                {
                    if (this.DropShip != value)
                    {
                        // Writing stores 1 for true and 0 for false.
                        this.MyEntity.IsDropShip = Convert.ToUInt16(value);
                        this.PostPropertySet("DropShip", value);
                    }
                }
                catch (Exception exc)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, exc);
                }
            }
        }

        /// <summary>
        /// Get/Set the Notes From Entry field in the Trx tab of the Summary Maintenance form</summary>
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
                catch (Exception exc)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, exc);
                }
            }
        }

        /// <summary>
        /// Get/Set the Invoice's POS field indicating whether this transaction is an Order or a Proposal.
        /// Since there is no Invoice API for the Point of Sale transaction reference field, and 
        /// in the .NET API this property is not restricted, you have to be careful what you change this to.  For example,
        /// setting the Po_ReferenceNum on an Order the order to a Cashier Key will appear to render the
        /// data uneditable since no active cashier carries that key and Zenvato doesn't gracefully
        /// handle the case.  For that reason, you should only use the get property from the .NET API to determine whether
        /// the Invoice is a Proposal or an Order</summary>
        public string OrderOrProposalNumber
        {
            get { return this.MyEntity.INV_POSOOrderNumber; }
            set
            {
                try
                {
                    if (this.OrderOrProposalNumber != value)
                    {
                        this.MyEntity.INV_POSOOrderNumber = value;
                        this.PostPropertySet("OrderOrProposalNumber", value);
                    }
                }
                catch (Exception exc)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, exc);
                }
            }
        }

        /// <summary>
        /// Get/Set the Invoice's Ship By Date.</summary>
        public DateTime? ShipByDate
        {
            get { return this.MyEntity.ShipByDate; }
            set
            {
                try
                {
                    if (this.ShipByDate != value)
                    {
                        this.MyEntity.ShipByDate = value;
                        this.PostPropertySet("ShipByDate", value);
                    }
                }
                catch (Exception exc)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, exc);
                }
            }
        }

        /// <summary>
        /// Get/Set invoice's Ship Via description.</summary>
        public string ShipVia
        {
            get { return this.MyEntity.ShipVia; }
            set
            {
                try
                {
                    if (this.ShipVia != value)
                    {
                        this.MyEntity.ShipVia = value;
                        this.PostPropertySet("ShipVia", value);
                    }
                }
                catch (Exception exc)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, exc);
                }
            }
        }

        /// <summary>
        /// Get/Set the terms description.</summary>
        public string TermsDescription
        {
            get { return this.MyEntity.TermsDescription; }
            set
            {
                try
                {
                    if (this.TermsDescription != value)
                    {
                        this.MyEntity.TermsDescription = value;
                        this.PostPropertySet("TermsDescription", value);
                    }
                }
                catch (Exception exc)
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
            // The cached ship-to wrapper is dropped before the base detaches, so it can't stay
            // tied to the deleted record.
            m_shipToAddress = null;
            base.DetachFromDataSource();
        }
        #endregion Zenvato/Transaction-Specific Specific Methods

        #region Translators: property path, filter property value, filter expression, and sorting to invoice BLL level

        /// <summary>Zenvato BLL Invoice Property Map - matches the property path to a property name in the 
        /// Zenvato BLL invoice header class</summary>
        internal static string MapInvoicePropertyPath(string propertyPath)
        {
            // Local variables
            string InvoicePropertyPath = string.Empty;

            // Maps a domain property name to the business-layer column name; names not listed here
            // fall through to the transaction-level mapping.
            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                {
                    // The invoice key is filtered and sorted on the journal GUID column.
                    InvoicePropertyPath = "JournalGUID";
                    break;
                }
                case "CustomerPurchaseOrderNumber":
                {
                    InvoicePropertyPath = "PurchOrder";
                    break;
                }
                case "DiscountAmount":
                {
                    InvoicePropertyPath = "DiscountAmount";
                    break;
                }
                case "DiscountDate":
                {
                    InvoicePropertyPath = "Discountdate";
                    break;
                }
                case "DropShip":
                {
                    InvoicePropertyPath = "IsDropShip";
                    break;
                }
                case "InternalNote":
                {
                    InvoicePropertyPath = "Comment2";
                    break;
                }
                case "OrderOrProposalNumber":
                {
                    InvoicePropertyPath = "INV_POSOOrderNumber";
                    break;
                }
                case "ShipByDate":
                {
                    InvoicePropertyPath = "ShipByDate";
                    break;
                }
                case "ShipVia":
                {
                    InvoicePropertyPath = "ShipVia";
                    break;
                }
                case "TermsDescription":
                {
                    InvoicePropertyPath = "TermsDescription";
                    break;
                }
                default:
                {
                    InvoicePropertyPath = MapTransactionPropertyPath(propertyPath);
                    break;
                }
            }
            return InvoicePropertyPath;
        }

        /// <summary>Zenvato BLL Invoice Property Value - transforms the value for property names 
        /// in the Zenvato BLL invoice header class</summary>
        internal static object TransformInvoicePropertyValue(string propertyPath, object value)
        {
            // No transformation by default
            object transformedValue = value;

            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                // Filters on Key must supply an EntityReference<Invoice>; the GUID key inside it
                // becomes the value sent to the business layer.
                case "Key":
                {
                    // Translate filter to use invoice key
                    if (value is EntityReference<Invoice>)
                    {
                        KeyInfo<Guid> invoiceKeyInfo = ((EntityReference<Invoice>)value).GetKey<KeyInfo<Guid>>();
                        // A reference without a Guid key is passed through unchanged, not
                        // rejected.
                        if (null != invoiceKeyInfo)
                        {
                            transformedValue = invoiceKeyInfo.Key;
                        }
                    }
                    else
                    {
                        // Any other value type for Key, including null, is rejected here.
                        throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;
                }

                default:
                {
                    transformedValue = TransformTransactionPropertyValue(propertyPath, value);
                    break;
                }
            }

            return transformedValue;
        }

        /// <summary>Zenvato BLL Invoice Filter Expression - translates the filter expression for property names 
        /// in the Zenvato BLL invoice header class</summary>
        internal static FilterExpression TranslateInvoicePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            FilterExpression propertyExpression = null;

            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                // The invoice properties listed here need no rewriting of the expression; only
                // their path mapping differs.
                case "Key":
                {
                    propertyExpression = propExpr;
                    break;
                }

                case "CustomerPurchaseOrderNumber":
                case "DiscountAmount":
                case "DiscountDate":
                case "DropShip":
                case "InternalNote":
                case "OrderOrProposalNumber":
                case "ShipByDate":
                case "ShipVia":
                case "TermsDescription":
                {
                    propertyExpression = propExpr;
                    break;
                }

                default:
                {
                    propertyExpression = TranslateTransactionPropertyFilterExpression(propExpr, propertyPath);
                    break;
                }
            }
            return propertyExpression;
        }

        /// <summary>
        /// Given a Zenvato component sorter expression, translate it to a BLL expression.</summary>
        /// <param name="domainPropertyPath">the component sorter property path</param>
        /// <param name="bllPropertyPath">the translated path to use</param>
        /// <param name="isAscending">indicates the direction of the basic sorting relative
        /// to the supplied property</param>
        /// <returns>the BLL expression, which in this case is always a <c>SortExpression</c></returns>
        internal static SortExpression TranslateInvoiceSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
            SortExpression sortExpression = null;

            switch (GetPropertyNameFromPropertyPath(domainPropertyPath))
            {
                case "Key":
                {
                    // Invoice-level sort paths are used as given; the caller has already mapped
                    // bllPropertyPath.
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

                case "CustomerPurchaseOrderNumber":
                case "DiscountAmount":
                case "DiscountDate":
                case "DropShip":
                case "InternalNote":
                case "OrderOrProposalNumber":
                case "ShipByDate":
                case "ShipVia":
                case "TermsDescription":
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
                    sortExpression = TranslateTransactionSorter(domainPropertyPath, bllPropertyPath, isAscending);
                    break;
                }
            }
            return sortExpression;
        }

        /// <summary>
        /// Translates the wrapped property names from the other layers (ZenvatoDataTypes and Zenvato BLL)
        /// to Zenvato's standardized property names in the domain layer.</summary>
        /// <param name="wrappedPropertyName">being the transaction DLL's transaction entity's property path</param>
        /// <returns>The domain layer's standardized property name</returns>
        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string mappedTransactionPropertyPath = string.Empty;

            // The reverse lookup goes from business-layer name to domain name; names missing here
            // are resolved by the base transaction entity.
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out mappedTransactionPropertyPath))
            {
                // If not found, try to find it in the base domain entity
                mappedTransactionPropertyPath = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }

            return mappedTransactionPropertyPath;
        }

        /// <summary>
        /// Check for the existence of zenvato invoice property names.</summary>
        /// <param name="propertyName">the name of the property being searched for</param>
        /// <returns>true is the property is found, false otherwise</returns>
        internal static bool DoesInvoicePropertyExist(string propertyName)
        {
            // Searches the dictionary values, which are domain names, so this checks domain
            // property names and not business-layer ones.
            return (s_propertyToWrappedPropertyList.ContainsValue(propertyName) || DoesTransactionPropertyExist(propertyName));
        }

        /// <summary>name mapping</summary>
        private static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>()
        {
            {"PurchOrder", "CustomerPurchaseOrderNumber"},
            {"DiscountAmount", "DiscountAmount"},
            {"Discountdate", "DiscountDate"},
            {"IsDropShip", "DropShip"},
            {"Comment2", "InternalNote"},
            {"NOMAPPING_IsAppliedToProposal", "IsAppliedToProposal"},
            {"NOMAPPING_IsAppliedToSalesOrder", "IsAppliedToSalesOrder"},
            {"INV_POSOOrderNumber", "OrderOrProposalNumber"},
            {"ShipByDate", "ShipByDate"},
            {"ShipTo", "ShipToAddress"},
            {"ShipVia", "ShipVia"},
            {"TermsDescription", "TermsDescription"},
        };

        #endregion // Translators: property path, filter property value, filter expression, and sorting to invoice BLL level

        NameAndAddress m_shipToAddress;
    }
}
