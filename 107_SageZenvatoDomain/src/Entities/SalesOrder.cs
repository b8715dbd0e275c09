using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using DomainSalesOrderFactory = Sage.Zenvato.Domain.Factories.SalesOrderFactory;

using FilterExpression = Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.FilterExpression;
using PropertyFilterExpression = Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.PropertyFilterExpression;
using SortExpression = Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.SortExpression;

namespace Sage.Zenvato.Domain.Entities
{
    [Sage.DALRONO.RALNONO.Framework.BusinessLogic.RelatedFrameworkTypesAttribute(Sage.DALRONO.RALNONO.Framework.BusinessLogic.RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(Sage.Zenvato.BusinessLogic.SalesOrder))]
    [Sage.DALRONO.RALNONO.Framework.BusinessLogic.RelatedFrameworkTypesAttribute(Sage.DALRONO.RALNONO.Framework.BusinessLogic.RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(DomainSalesOrderFactory))]
    [Sage.DALRONO.RALNONO.Framework.BusinessLogic.RelatedFrameworkTypesAttribute(
        Sage.DALRONO.RALNONO.Framework.BusinessLogic.RelatedFrameworkTypesAttribute.Category.CollectionDataSinkClass,
        typeof(Sage.Zenvato.Domain.Collections.Generic.TransactionDataSink<>))]
    public partial class SalesOrder : Order, ISalesTaxable, ISupportsFreight
    {
        private EntityReference<Customer> m_customerReference;
        private Sage.Zenvato.Domain.Collections.Generic.EntityList<SalesOrderDetail> m_salesOrderDetails;
        private EntityReference<Employee> m_salesRepReference;
        private EntityReference<SalesTaxCode> m_salesTaxCodeReference;
        private Sage.Zenvato.Domain.Collections.Generic.EntityList<SalesOrderDetail> m_rows;

        /// <summary>
        /// Initialize a new instance of this class
        /// </summary>
        /// <param name="owningContext">The owning context of this instance</param>
        /// <param name="zenvatoEntity">The entity to wrap</param>
        internal SalesOrder(CompanyContext owningContext, Sage.Zenvato.BusinessLogic.SalesOrder zenvatoEntity)
            : base(owningContext, zenvatoEntity)
        {
        }

        #region Properties
        /// <summary>
        /// Gets an EntityReference representing this sales order.
        /// </summary>
        public new EntityReference<SalesOrder> Key
        {
            get { return (EntityReference<SalesOrder>)base.KeyAsBaseType; }
        }

        /// <summary>
        /// Creates the key of this sales order from the wrapped entity.
        /// </summary>
        /// <returns>the key of this sales order</returns>
        protected override EntityReference GenerateKeyFromWrappedEntity()
        {
            // The key is built from the wrapped entity's keys, while filtering on Key expects a
            // Guid.
            return EntityReference.Create<SalesOrder>(this.WrappedEntity.GetKeys());
        }

        /// <summary>
        /// Gets the wrapped business layer sales order.
        /// </summary>
        internal Sage.Zenvato.BusinessLogic.SalesOrder MyEntity
        {
            get { return (Sage.Zenvato.BusinessLogic.SalesOrder)this.WrappedEntity; }
        }

        #region Support CustomerNote for SalesOrder entities
        /// <summary>
        /// Gets or sets the customer note for a sales order.
        /// </summary>
        public string CustomerNote
        {
            get
            {
                return this.MyEntity.Comment;
            }
            set
            {
                try
                {
                    // The setter returns early when the value is unchanged, so no property change
                    // is posted.
                    if (this.CustomerNote != value)
                    {
                        this.MyEntity.Comment = value;
                        this.PostPropertySet("CustomerNote", value);
                    }
                }
                catch (Exception apiException)
                {
                    // Business layer errors are rethrown as translated domain exceptions. The
                    // wrapped comment may already be set if PostPropertySet failed.
                    throw Sage.Zenvato.Domain.Exceptions.ExceptionTranslator.TranslateDomainException(this, apiException);
                }
            }
        }
        #endregion

        #region Support CustomerPurchaseOrderNumber for SalesOrder entities
        /// <summary>
        /// Gets or sets the customer's purchase order reference number
        /// </summary>
        public string CustomerPurchaseOrderNumber
        {
            get
            {
                return this.MyEntity.CustomerInvoiceNo;
            }
            set
            {
                try
                {
                    if (this.CustomerPurchaseOrderNumber != value)
                    {
                        this.MyEntity.CustomerInvoiceNo = value;
                        this.PostPropertySet("CustomerPurchaseOrderNumber", value);
                    }
                }
                catch (Exception apiException)
                {
                    throw Sage.Zenvato.Domain.Exceptions.ExceptionTranslator.TranslateDomainException(this, apiException);
                }
            }
        }
        #endregion CustomerPurchaseOrderNumber

        #region Support CustomerReference for SalesOrder entities
        /// <summary>
        /// Gets or sets the customer reference
        /// </summary>
        public EntityReference<Customer> CustomerReference
        {
            get
            {
                // The reference is built lazily from the wrapped ledger record number, which is 0
                // when no customer is set.
                if (this.m_customerReference == null)
                {
                    this.m_customerReference = EntityReference.Create<Customer>(new KeyInfo<int>(this.MyEntity.LedgerKey.RecordNumber));
                }

                return this.m_customerReference;
            }
            set
            {
                // The comparison uses reference inequality. Assigning the same instance does
                // nothing and raises no property change, so no account update happens.
                if (this.CustomerReference != value)
                {
                    // A null or empty reference clears the customer by storing record number 0.
                    if ((value != null) && (!value.IsEmpty))
                    {
                        KeyInfo<int> keyInfo = value.GetKey<KeyInfo<int>>();
                        if (null != keyInfo)
                        {
                            this.MyEntity.LedgerKey.RecordNumber = keyInfo.Key;
                        }
                        else
                        {
                            // A reference whose key isn't an int KeyInfo throws
                            // RecordNotFoundException. Neither the wrapped record number nor the
                            // cached reference has been changed at this point.
                            throw new Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException(value.ToString(), string.Empty);
                        }
                    }
                    else
                    {
                        this.MyEntity.LedgerKey.RecordNumber = 0;
                    }

                    // The value is cached as given, even when null. A later get then rebuilds the
                    // reference from the stored record number.
                    this.m_customerReference = value;
                    this.PostPropertySet("CustomerReference", value);
                }
            }
        }
        #endregion CustomerReference

        #region Support InternalNote for SalesOrder entities
        /// <summary>
        /// Gets or sets the internal note for a sales order.
        /// </summary>
        public string InternalNote
        {
            get
            {
                return this.MyEntity.Comment2;
            }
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
                catch (Exception apiException)
                {
                    throw Sage.Zenvato.Domain.Exceptions.ExceptionTranslator.TranslateDomainException(this, apiException);
                }
            }
        }
        #endregion InternalNote

        #region Support SalesOrderDetails for SalesOrder entities
        /// <summary>
        /// Gets the list of sales order details
        /// </summary>
        public Collections.Generic.EntityList<SalesOrderDetail> SalesOrderDetails
        {
            get
            {
                if (this.m_salesOrderDetails == null)
                {
                    // The list wraps the business layer detail collection. Parents are set on
                    // existing lines before the handlers are attached. Lines added later get their
                    // parent through the ListChanged handler.
                    this.m_salesOrderDetails = new Sage.Zenvato.Domain.Collections.Generic.EntityList<SalesOrderDetail>(this.Context, this.MyEntity.SalesOrderDetails);
                    this.SetParentForLineItems();

                    //Add the event handlers
                    this.m_salesOrderDetails.ListChanged += TransactionDetails_ListChanged;
                    m_salesOrderDetails.RemovedItem += TransactionDetails_RemovedItem;
                }

                return this.m_salesOrderDetails;
            }
        }
        #endregion SalesOrderDetails

        #region Support SalesRep for SalesOrder entities
        /// <summary>
        /// Gets or sets the sales rep reference
        /// </summary>
        public EntityReference<Employee> SalesRepresentativeReference
        {
            get
            {
                // The reference is built lazily from the wrapped employee record number, which is
                // 0 when no sales rep is set.
                if (this.m_salesRepReference == null)
                {
                    this.m_salesRepReference = EntityReference.Create<Employee>(
                                new KeyInfo<int>(this.MyEntity.EmpRecordNumber));
                }

                return this.m_salesRepReference;
            }
            set
            {
                if (this.SalesRepresentativeReference != value)
                {
                    // A null or empty reference clears the sales rep by storing record number 0.
                    if ((value != null) && (!value.IsEmpty))
                    {
                        KeyInfo<int> keyInfo = value.GetKey<KeyInfo<int>>();
                        if (null != keyInfo)
                        {
                            this.MyEntity.EmpRecordNumber = keyInfo.Key;
                        }
                        else
                        {
                            // A reference whose key isn't an int KeyInfo throws
                            // RecordNotFoundException. Nothing has been changed at this point.
                            throw new Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException(value.ToString(), string.Empty);
                        }
                    }
                    else
                    {
                        this.MyEntity.EmpRecordNumber = 0;
                    }

                    this.m_salesRepReference = value;
                    this.PostPropertySet("SalesRepresentativeReference", value);
                }
            }
        }
        #endregion SalesRep

        #region Support SalesTaxCodeReference for SalesOrder entities
        /// <summary>
        /// Gets or sets the sales tax code
        /// </summary>
        public EntityReference<SalesTaxCode> SalesTaxCodeReference
        {
            get
            {
                if (this.m_salesTaxCodeReference == null)
                {
                    this.m_salesTaxCodeReference = EntityReference.Create<SalesTaxCode>(
                                new KeyInfo<string>(this.MyEntity.SalesTaxCode));
                }

                return this.m_salesTaxCodeReference;
            }
            set
            {
                if (this.SalesTaxCodeReference != value)
                {
                    // A null or empty reference clears the tax code to an empty string rather than
                    // null.
                    if ((value != null) && (!value.IsEmpty))
                    {
                        KeyInfo<string> keyInfo = value.GetKey<KeyInfo<string>>();
                        if (null != keyInfo)
                        {
                            this.MyEntity.SalesTaxCode = keyInfo.Key;
                        }
                        else
                        {
                            // A reference whose key isn't a string KeyInfo throws
                            // RecordNotFoundException. Nothing has been changed at this point.
                            throw new Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException(value.ToString(), string.Empty);
                        }
                    }
                    else
                    {
                        this.MyEntity.SalesTaxCode = string.Empty;
                    }

                    this.m_salesTaxCodeReference = value;
                    this.PostPropertySet("SalesTaxCodeReference", value);
                }
            }
        }
        #endregion SalesTaxCodeReference

        #region Support ShipByDate for SalesOrder entities
        /// <summary>
        /// Gets or sets the Ship By Date
        /// </summary>
        public DateTime? ShipByDate
        {
            get
            {
                // Note:  We don't cache ShipByDate because it was not cached before.
                return this.MyEntity.ShipByDate;
            }
            set
            {
                try
                {
                    // The comparison uses nullable equality, so null to null is unchanged, while
                    // null to a date counts as a change.
                    if (this.ShipByDate != value)
                    {
                        this.MyEntity.ShipByDate = value;
                        this.PostPropertySet("ShipByDate", value);
                    }
                }
                catch (Exception apiException)
                {
                    throw Sage.Zenvato.Domain.Exceptions.ExceptionTranslator.TranslateDomainException(this, apiException);
                }
            }
        }
        #endregion ShipByDate

        #region Support StatementNote for SalesOrder entities
        /// <summary>
        /// Gets or sets the statement note for a sales order.
        /// </summary>
        public string StatementNote
        {
            get
            {
                return this.MyEntity.Comment3;
            }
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
                catch (Exception apiException)
                {
                    throw Sage.Zenvato.Domain.Exceptions.ExceptionTranslator.TranslateDomainException(this, apiException);
                }
            }
        }
        #endregion StatementNote

        #region Support Rows
        /// <summary>
        /// Exposes rows for the SalesOrder (ISalesOrderDetails) that represent the Line Items
        /// </summary>
        public Sage.Zenvato.Domain.Collections.Generic.EntityList<SalesOrderDetail> Rows
        {
            get
            {
                if (this.m_rows == null)
                {
                    // Only regular rows with a positive row number are shown. Lines with a row
                    // number of 0 or less, and every other row type, stay in SalesOrderDetails but
                    // are hidden from Rows.
                    this.m_rows = new Sage.Zenvato.Domain.Collections.Generic.EntityList<SalesOrderDetail>(this.Context, this.AllTransactionLines, (detail) =>
                    {
                        return detail.RowNumber > 0 &&
                        detail.RowType == Sage.Zenvato.DataTypes.JrnlRowType.Normal;
                    });
                }

                return this.m_rows;
            }
        }
        #endregion Rows
        #endregion Properties

        #region Events

        /// <summary>
        /// Sets the Parent on the SalesOrderDetail after they are added to the list.
        /// This is especially helpful during CreateCopy() or Reset() where SalesOrderDetail
        /// entities are added externally
        /// </summary>
        /// <param name="sender">the sender control</param>
        /// <param name="e">arguments to the event</param>
        protected override void OnTransactionDetails_ListChanged(object sender, ListChangedEventArgs e)
        {
            // If an item has been added to the list, we need to update the IsModified flag
            // based on what equality check is valid for the business layer entity
            base.OnTransactionDetails_ListChanged(sender, e);

            // Set the parent and API Parent Info on all added details
            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                // Set the parent on the item that was added
                this.SalesOrderDetails[e.NewIndex].SetParentInfo(this, "SalesOrderDetails");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The detach from data source override.
        /// </summary>
        protected override void DetachFromDataSource()
        {
            // The cached references and detail list are cleared so their getters rebuild from the
            // wrapped entity the next time they are read.
            this.m_customerReference = null;
            this.m_salesOrderDetails = null;
            this.m_rows = null;
            this.m_salesRepReference = null;
            this.m_salesTaxCodeReference = null;

            // The caches are cleared before the base detach runs.
            base.DetachFromDataSource();
        }

        /// <summary>
        /// Sets the parent info on the line items.
        /// </summary>
        private void SetParentForLineItems()
        {
            foreach (SalesOrderDetail detail in this.SalesOrderDetails)
            {
                if (detail.Parent == null)
                {
                    detail.SetParentInfo(this, "SalesOrderDetails");
                }
            }
        }

        /// <summary>
        /// Maps a SalesOrder Domain property to a SalesOrder BLL Zenvato property.
        /// </summary>
        /// <param name="propertyPath">Domain SalesOrder property path</param>
        /// <returns>matching BLL property based on mapping</returns>
        internal static string MapSalesOrderPropertyPath(string propertyPath)
        {
            // Properties not named here fall through to the Order mapping. Any nested path prefix
            // is ignored when matching.
            string bllPropertyNameToReturn = string.Empty;

            // Strip off any nested path name to get at the property name
            switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath))
            {
                case nameof(Key):
                    bllPropertyNameToReturn = nameof(Sage.Zenvato.BusinessLogic.SalesOrder.JournalGUID);
                    break;

                case nameof(Sage.Zenvato.Domain.Entities.SalesOrder.CustomerNote):
                    bllPropertyNameToReturn = nameof(Sage.Zenvato.BusinessLogic.SalesOrder.Comment);
                    break;

                case nameof(Sage.Zenvato.Domain.Entities.SalesOrder.CustomerPurchaseOrderNumber):
                    bllPropertyNameToReturn = nameof(Sage.Zenvato.BusinessLogic.SalesOrder.CustomerInvoiceNo);
                    break;

                case nameof(Sage.Zenvato.Domain.Entities.SalesOrder.CustomerReference):
                    // The customer filters and sorts on the ledger record number, not on a Guid.
                    bllPropertyNameToReturn = "LedgerKey_RecordNumber";
                    break;

                case nameof(Sage.Zenvato.Domain.Entities.SalesOrder.InternalNote):
                    bllPropertyNameToReturn = nameof(Sage.Zenvato.BusinessLogic.SalesOrder.Comment2);
                    break;

                case nameof(Sage.Zenvato.Domain.Entities.SalesOrder.SalesRepresentativeReference):
                    bllPropertyNameToReturn = nameof(Sage.Zenvato.BusinessLogic.SalesOrder.EmpRecordNumber);
                    break;

                case nameof(Sage.Zenvato.Domain.Entities.SalesOrder.SalesTaxCodeReference):
                    bllPropertyNameToReturn = nameof(Sage.Zenvato.BusinessLogic.SalesOrder.SalesTaxCode);
                    break;

                case nameof(Sage.Zenvato.Domain.Entities.SalesOrder.ShipByDate):
                    bllPropertyNameToReturn = nameof(Sage.Zenvato.BusinessLogic.SalesOrder.ShipByDate);
                    break;

                case nameof(Sage.Zenvato.Domain.Entities.SalesOrder.StatementNote):
                    bllPropertyNameToReturn = nameof(Sage.Zenvato.BusinessLogic.SalesOrder.Comment3);
                    break;

                default:
                    bllPropertyNameToReturn = Order.MapOrderPropertyPath(propertyPath);
                    break;
            }

            return bllPropertyNameToReturn;
        }

        /// <summary>
        /// Transforms the value for the names SalesOrder entity property from domain to business
        /// layer type.
        /// </summary>
        /// <param name="propertyPath">Domain SalesOrder property path</param>
        /// <param name="value">property value</param>
        /// <returns>transformed value suitable for use on businesss layer object</returns>
        internal static object TransformSalesOrderPropertyValue(string propertyPath, object value)
        {
            object returnObject = value;
            string domainPropName = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);

            switch (domainPropName)
            {
                // For Key, a value that isn't a SalesOrder reference, or a reference without a
                // Guid key, is passed through unchanged.
                case nameof(Key):
                    if (value is EntityReference<SalesOrder>)
                    {
                        KeyInfo<Guid> keyInfo = ((EntityReference<SalesOrder>)value).GetKey<KeyInfo<Guid>>();

                        if (null != keyInfo)
                        {
                            returnObject = keyInfo.Key;
                        }
                    }
                    break;

                // Filtering on a reference property with a non-reference value throws
                // ArgumentException. A reference whose key isn't the expected type is passed
                // through unchanged.
                case nameof(CustomerReference):
                    if (value is EntityReference<Customer>)
                    {
                        KeyInfo<Int32> keyInfo = ((EntityReference<Customer>)value).GetKey<KeyInfo<Int32>>();

                        if (null != keyInfo)
                        {
                            returnObject = keyInfo.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;

                case nameof(SalesRepresentativeReference):
                    if (value is EntityReference<Employee>)
                    {
                        KeyInfo<Int32> keyInfo = ((EntityReference<Employee>)value).GetKey<KeyInfo<Int32>>();

                        if (null != keyInfo)
                        {
                            returnObject = keyInfo.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;

                case nameof(SalesTaxCodeReference):
                    if (value is EntityReference<SalesTaxCode>)
                    {
                        KeyInfo<string> keyInfo = ((EntityReference<SalesTaxCode>)value).GetKey<KeyInfo<string>>();

                        if (null != keyInfo)
                        {
                            returnObject = keyInfo.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;

                default:
                    returnObject = Order.TransformOrderPropertyValue(propertyPath, value);
                    break;
            }

            return returnObject;
        }

        /// <summary>
        /// Transform the filter expression's propertypath to the equivalent BLL propertypath and returns the transformed expression.
        /// </summary>
        /// <param name="propExpr">Property filter expression to transform</param>
        /// <param name="propertyPath">Property path</param>
        /// <returns>Translated filter expression, if any</returns>
        internal static FilterExpression TranslateSalesOrderPropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            FilterExpression returnExpr = null;

            // Strip off any nested path name to get at the property name
            switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath))
            {
                case nameof(Key):
                    // These properties need no structural change. Their names and values are
                    // converted by the mapping and transform methods.
                    returnExpr = propExpr;
                    break;

                case nameof(CustomerNote):
                case nameof(CustomerPurchaseOrderNumber):
                case nameof(CustomerReference):
                case nameof(InternalNote):
                case nameof(SalesRepresentativeReference):
                case nameof(SalesTaxCodeReference):
                case nameof(ShipByDate):
                case nameof(StatementNote):
                    returnExpr = propExpr;
                    break;

                default:
                    returnExpr = Order.TranslateOrderPropertyFilterExpression(propExpr, propertyPath);
                    break;
            }

            return returnExpr;
        }

        /// <summary>
        /// Transform the sorter's property path to the equivalent BLL property path and returns the transformed sorter.
        /// </summary>
        /// <param name="domainPropertyPath">domain property path on which to sort</param>
        /// <param name="bllPropertyPath">BLL property path on which to sort</param>
        /// <param name="isAscending">Sort order</param>
        /// <returns>translated sorter</returns>
        internal static SortExpression TranslateSalesOrderSorter(
            string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
            SortExpression sortToReturn = null;

            // Strip off any nested path name to get at the property name
            switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(domainPropertyPath))
            {
                case nameof(Key):
                    // The sort direction is applied to the business layer path supplied by the
                    // caller. Only the domain path selects the branch.
                    if (isAscending == true)
                    {
                        sortToReturn = SortExpression.OrderByAscending(bllPropertyPath);
                    }
                    else
                    {
                        sortToReturn = SortExpression.OrderByDescending(bllPropertyPath);
                    }

                    break;

                case nameof(Sage.Zenvato.Domain.Entities.SalesOrder.CustomerNote):
                case nameof(Sage.Zenvato.Domain.Entities.SalesOrder.CustomerPurchaseOrderNumber):
                case nameof(Sage.Zenvato.Domain.Entities.SalesOrder.CustomerReference):
                case nameof(Sage.Zenvato.Domain.Entities.SalesOrder.InternalNote):
                case nameof(Sage.Zenvato.Domain.Entities.SalesOrder.SalesRepresentativeReference):
                case nameof(Sage.Zenvato.Domain.Entities.SalesOrder.SalesTaxCodeReference):
                case nameof(Sage.Zenvato.Domain.Entities.SalesOrder.ShipByDate):
                case nameof(Sage.Zenvato.Domain.Entities.SalesOrder.StatementNote):
                    if (isAscending == true)
                    {
                        sortToReturn = SortExpression.OrderByAscending(bllPropertyPath);
                    }
                    else
                    {
                        sortToReturn = SortExpression.OrderByDescending(bllPropertyPath);
                    }
                    break;

                default:
                    sortToReturn = Order.TranslateOrderSorter(
                        domainPropertyPath, bllPropertyPath, isAscending);

                    break;
            }

            return sortToReturn;
        }

        /// <summary>
        /// This method needs to be overridden to handle mapping any property names coming from the BLL
        /// to the wrapping domain object properties
        /// </summary>
        /// <param name="wrappedPropertyName">Name of the property on the wrapped object layer we want to translate into this domain
        /// class's property</param>
        /// <returns>The property name on this domain class that represents the wrappedPropertyName on the wrapped
        /// object.  For example, the DomainSalesOrder for a BLLSalesOrder maps CustomerInvoiceNo
        /// to CustomerPurchaseOrderNumber.  string.Empty is returned if the wrapped propertyname doesn't have a counterpart in
        /// this domain class</returns>
        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string propertyToReturn = string.Empty;

            // Map wrapped property name to the domain property it's associated with
            if (!SalesOrder.s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out propertyToReturn))
            {
                propertyToReturn = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }

            // Give Sales Order lines a chance to find the wrapped property name if
            // we were unable to find it on the SalesOrder level.
            // Check the lines.  
            if (string.IsNullOrEmpty(propertyToReturn) && this.SalesOrderDetails.Count > 0)
            {
                // Grab a list of the different concrete types that are being dealt with on the 
                // lines.  We only want to check concrete types once.
                HashSet<Type> concreteTypes = new HashSet<Type>();

                // Go get the first match we can find
                foreach (SalesOrderDetail detail in this.SalesOrderDetails)
                {
                    Type detailType = detail.GetType();

                    // If we added to the hashset it means that we haven't check this particular type
                    // of SalesOrderDetail
                    if (concreteTypes.Add(detailType))
                    {
                        propertyToReturn = detail.GetPropertyFromWrappedProperty(wrappedPropertyName);

                        // Break out of the loop if we've found a matching property.
                        if (!string.IsNullOrEmpty(propertyToReturn))
                        {
                            break;
                        }
                    }
                }
            }

            return propertyToReturn;
        }

        /// <summary>
        /// Does a SalesOrder property exist with that name?
        /// </summary>
        internal static bool DoesSalesOrderPropertyExist(string propertyName)
        {
            // ContainsValue scans the domain names linearly, and Order is consulted only when none
            // match.
            return s_propertyToWrappedPropertyList.ContainsValue(propertyName) ||
                Order.DoesOrderPropertyExist(propertyName);
        }
        #endregion

        #region ISupportsFreight Members

        /// <summary>
        /// The FreightAmount property
        /// </summary>
        public decimal FreightAmount
        {
            get
            {
                return this.GetFreightAmount();
            }

            set
            {
                // The current freight account is passed along, so setting the amount leaves the
                // account unchanged.
                this.UpdateFreightDistribution(value, this.FreightAccountReference);
                this.PostPropertySet("FreightAmount", value);
            }
        }

        /// <summary>
        /// The FreightAccountReference property
        /// </summary>
        public EntityReference<Account> FreightAccountReference
        {
            get
            {
                return this.GetFreightAccount();
            }

            set
            {
                // The current freight amount is passed along, so setting the account leaves the
                // amount unchanged.
                this.UpdateFreightDistribution(this.FreightAmount, value);
                this.PostPropertySet("FreightAccountReference", value);
            }
        }
        #endregion

        #region ISalesTaxable Members
        /// <summary>
        /// Returns the SalesOrder sales tax amount
        /// </summary>
        public decimal SalesTaxAmount
        {
            get { return this.GetSalesTaxAmount(); }
        }
        #endregion

        #region Transaction Methods

        protected override Collections.Generic.IEntityList AllTransactionLines
        {
            get { return SalesOrderDetails; }
        }

        /// <summary>
        /// Loads defaults into new sales orders.
        /// </summary>
        public override void LoadDefaults()
        {
            // The receivables account is set before the base defaults run.
            this.MyEntity.GLAcntNumber = Sage.Zenvato.BusinessLogic.ARDefaults.Instance.ARAcctRecNum;
            base.LoadDefaults();
        }

        protected override void SetTaxAgency(SalesTaxAgency agency, TransactionDetail salesTaxLine)
        {
            base.SetTaxAgency(agency, salesTaxLine);

            // The cast throws if the tax line isn't a SalesOrderDetail.
            SalesOrderDetail slsDetail = (SalesOrderDetail)salesTaxLine;

            slsDetail.SalesTaxAgencyReference = agency.Key;
        }

        override protected TransactionDetail UpdateFreightDistribution(decimal freight, EntityReference<Account> freightAccountReference)
        {
            SalesOrderDetail detail = base.UpdateFreightDistribution(freight, freightAccountReference) as SalesOrderDetail;

            // The base may return no detail or a non-SalesOrderDetail. In that case nothing is
            // marked.
            if (detail != null)
            {
                // The freight line is marked as non-sales for tax purposes.
                detail.SalesTaxType = (int)Sage.Zenvato.DataTypes.SalesTaxType.Freight;
            }

            return detail;
        }

        /// <summary>
        /// Adds a line item
        /// </summary>
        /// <returns>line item</returns>
        public SalesOrderDetail AddSalesOrderDetail()
        {
            SalesOrderDetail returnItem = (SalesOrderDetail)this.CreateNormalDistribution();

            this.SalesOrderDetails.Add(returnItem);

            return returnItem;
        }

        /// <summary>
        /// Remove the specified sales order detail
        /// </summary>
        /// <param name="detail">merchandise detail to remove</param>
        public void RemoveSalesOrderDetail(SalesOrderDetail detail)
        {
            // The line is deleted from the business layer collection directly, not through the
            // domain list.
            this.MyEntity.SalesOrderDetails.Delete(detail.MyEntity);
        }

        /// <summary>
        /// PropertyChanged
        /// </summary>
        /// <param name="propertyName">property changed</param>
        protected override void OnPropertyChanged(string propertyName)
        {
            switch (propertyName)
            {
                case nameof(FreightAmount):
                case nameof(SalesTaxCodeReference):
                    // A freight or tax code change triggers a refresh of the transaction data
                    // before the base handler runs.
                    this.RefreshTransactionData();
                    break;

                case nameof(CustomerReference):
                    // A customer change updates the line accounts before the base change handling.
                    this.OnCustomerReferenceChanged(this.CustomerReference);
                    break;
            }

            base.OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// The account to use for Non-Item lines would be the customers defined AR revenue account.
        /// </summary>
        public override EntityReference<Account> DefaultNonItemAccount
        {
            get
            {
                return this.DefaultNonItemAccountFromCustomerReference(this.CustomerReference);
            }
        }

        /// <summary>
        /// handler for OnCustomerReferenceChanged of the base class
        /// </summary>
        /// <param name="custRef">customer Reference</param>
        protected override void OnCustomerReferenceChanged(EntityReference<Customer> custRef)
        {
            base.OnCustomerReferenceChanged(custRef);

            // Line accounts are updated only when the customer exists. Otherwise existing accounts
            // are kept.
            if (Sage.Zenvato.BusinessLogic.Customer.DoesCustomerExist(custRef.Guid))
            {
                this.UpdateTransactionDetailsAccountReference(this.DefaultNonItemAccount);
            }
        }

        /// <summary>
        /// Overrides the base class so that it can set the account reference to the DefaultNonItemAccount
        /// since sales order details can also be non-item details.
        /// </summary>
        /// <returns>The created detail</returns>
        public override TransactionDetail CreateNormalDistribution()
        {
            OrderDetail detail = (OrderDetail)base.CreateNormalDistribution();

            // Lines without an inventory item use the customer's default non-item account. Lines
            // with an item use that item's sales account.
            if (detail.InventoryItemReference.IsEmpty)
            {
                detail.AccountReference = this.DefaultNonItemAccount;
            }
            else
            {
                // The item is loaded by its reference. The account is taken from the sales account
                // record number stored on the item.
                InventoryItem item = this.Context.Factories.InventoryItemFactory.Load(detail.InventoryItemReference);

                detail.AccountReference = EntityReference.Create<Account>(
                    new KeyInfo<int>(item.MyEntity.SaleAcctRecordNumber));
            }

            return detail;
        }
        #endregion

        #region Work with public mapping replacements

        /// <summary>
        /// This method is overridden to handle the fact that the API "Alternate" binding information is stored on the domain object instead of the BLL.
        /// </summary>
        /// <param name="propertyName">The BLL property name</param>
        /// <returns>The domain property name</returns>
        internal override string GetAlternatePropertyFromWrappedProperty(string propertyName)
        {
            // SalesOrder.FreightDetail uses API mapping instructions we need to recognize
            if (propertyName == "FreightDetail.GLAcntNumber")
            {
                return nameof(SalesOrder.FreightAccountReference);
            }
            return base.GetAlternatePropertyFromWrappedProperty(propertyName);
        }
        #endregion

        #region Validations
        
        protected override void PreValidate(ValidationProblemList problemList)
        {
            // Unchanged orders keep their sales tax rows during validation. PreSave removes unused
            // rows regardless of state.
            if (!this.IsUnchanged)
            {
                this.RemoveUnusedSalesTaxRows();
            }

            base.PreValidate(problemList);
        }

        /// <summary>
        /// Unused sales tax rows are always removed before saving, even if PreValidate already did
        /// so.
        /// </summary>
        internal override void PreSave()
        {
            // When we're preparing for a save, Removing the sales tax rows that aren't being used.
            this.RemoveUnusedSalesTaxRows();

            base.PreSave();
        }

        protected override bool ValidateInternal(ValidationProblemList problemList)
        {
            // The credit check runs before the base validations, so its problems come first in the
            // list.
            ValidateCreditStatus(problemList);

            return base.ValidateInternal(problemList);
        }
        
        /// <summary>
        /// This validation is used prior to committing a sales order to guarantee that a customer has available
        /// credit.
        /// </summary>
        /// <param name="problemList">list that receives the validation problems found</param>
        public virtual bool ValidateCreditStatus(ValidationProblemList problemList)
        {
            Customer customer;

            // An empty customer reference and a customer that can't be loaded are treated alike.
            // Both add an Error problem against CustomerReference, and the credit check is
            // skipped.
            if (CustomerReference.IsEmpty == false
                && Context.Factories.CustomerFactory.TryLoad(CustomerReference, out customer))
            {
                // Unchanged orders skip the credit check because they add no new amount to the
                // customer's balance.
                if (IsAdded || IsModified)
                {
                    // Only the change in amount is charged against credit. For example, if the
                    // stored order is 500 and the edited order is 650, the delta is 150. A new
                    // order uses its full amount.
                    decimal amountDelta = this.Amount;

                    if (this.IsModified)
                    {
                        SalesOrder salesOrder;

                        decimal amountOfUnmodifiedTransaction = 0;

                        // If the stored copy can't be loaded, the unmodified amount stays 0 and
                        // the full current amount is checked.
                        if (Context.Factories.SalesOrderFactory.TryLoad(this.Key, out salesOrder))
                        {
                            amountOfUnmodifiedTransaction = salesOrder.Amount;
                        }

                        // The delta can be negative when an order is reduced. It is passed to the
                        // customer check as is.
                        amountDelta -= amountOfUnmodifiedTransaction;
                    }

                    customer.ValidateCreditStatus(problemList, amountDelta);
                }
            }
            else
            {
                problemList.Add(
                    new Domain.Validations.InvalidEntityReferenceProblem(
                        ProblemSeverity.Error,
                        nameof(SalesOrder.CustomerReference),
                        "The customer can't be found."));
            }

            // This reflects every error already in the list, not just the credit check. An error
            // added by an earlier validator also makes this return false.
            return problemList.HadNoErrors;
        }
        #endregion

        /// <summary>
        /// Keys are business layer property names and values are domain property names. The
        /// "NOMAPPING_" keys have no business layer counterpart. They exist so that
        /// DoesSalesOrderPropertyExist, which searches the values, still recognizes
        /// FreightAccountReference, FreightAmount and SalesTaxAmount.
        /// </summary>
        private static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>
        {
            {nameof(Sage.Zenvato.BusinessLogic.SalesOrder.Comment), nameof(Sage.Zenvato.Domain.Entities.SalesOrder.CustomerNote)},
            {nameof(Sage.Zenvato.BusinessLogic.SalesOrder.CustomerInvoiceNo), nameof(Sage.Zenvato.Domain.Entities.SalesOrder.CustomerPurchaseOrderNumber)},
            {"RecordNumber", nameof(Sage.Zenvato.Domain.Entities.SalesOrder.CustomerReference)},
            {"NOMAPPING_FreightAccountReference", nameof(Sage.Zenvato.Domain.Entities.SalesOrder.FreightAccountReference)},
            {"NOMAPPING_FreightAmount", nameof(Sage.Zenvato.Domain.Entities.SalesOrder.FreightAmount)},
            {nameof(Sage.Zenvato.BusinessLogic.SalesOrder.Comment2), nameof(Sage.Zenvato.Domain.Entities.SalesOrder.InternalNote)},
            {nameof(Sage.Zenvato.BusinessLogic.SalesOrder.SalesOrderDetails), nameof(Sage.Zenvato.Domain.Entities.SalesOrder.SalesOrderDetails)},
            {nameof(Sage.Zenvato.BusinessLogic.SalesOrder.EmpRecordNumber), nameof(Sage.Zenvato.Domain.Entities.SalesOrder.SalesRepresentativeReference)},
            {"NOMAPPING_SalesTaxAmount", nameof(Sage.Zenvato.Domain.Entities.SalesOrder.SalesTaxAmount)},
            {nameof(Sage.Zenvato.BusinessLogic.SalesOrder.SalesTaxCode), nameof(Sage.Zenvato.Domain.Entities.SalesOrder.SalesTaxCodeReference)},
            {nameof(Sage.Zenvato.BusinessLogic.SalesOrder.ShipByDate), nameof(Sage.Zenvato.Domain.Entities.SalesOrder.ShipByDate)},
            {nameof(Sage.Zenvato.BusinessLogic.SalesOrder.Comment3), nameof(Sage.Zenvato.Domain.Entities.SalesOrder.StatementNote)}
        };
    }
}
