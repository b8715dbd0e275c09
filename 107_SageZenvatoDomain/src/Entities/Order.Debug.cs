using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.Collaboration.Common;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Domain;
using Sage.Zenvato.Domain.Entities;
using Sage.Zenvato.Domain.Exceptions;
using Sage.Zenvato.Domain.Validations;

namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// Represents a Order objects.
    /// </summary>
    public abstract class Order : Transaction
    {
        private NameAndAddress m_shipToAddress;

        /// <summary>
        /// Gets the default account used for non-item lines.
        /// </summary>
        public abstract EntityReference<Account> DefaultNonItemAccount
        {
            get;
        }

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        /// <param name="owningContext">The Company context to which the Order belongs.</param>
        /// <param name="zenvatoEntity">The Zenvato BLL entity to be wrapped.</param>
        internal Order(CompanyContext owningContext, Sage.Zenvato.BusinessLogic.Order zenvatoEntity)
            : base(owningContext, zenvatoEntity)
        {
        }

        //
        // Private properties
        //
        /// <summary>
        /// Domain entity wrapper of the underlying ZenvatoBLL Order entity.
        /// </summary>
        /// <remarks>
        /// This is a wrapper around the underlying ZenvatoBLL entity, which may be an Insert,
        /// Order, or Quote.
        /// </remarks>
        internal Sage.Zenvato.BusinessLogic.Order MyEntity
        {
            get
            {
                // The cast assumes the wrapped entity is always a BLL Order; any other type throws
                // InvalidCastException here and in every property below.
                return (Sage.Zenvato.BusinessLogic.Order)WrappedEntity;
            }
        }

        #region Order Specializations

        public decimal DiscountAmount
        {
            get
            {
                return MyEntity.DiscountAmount;
            }
            set
            {
                try
                {
                    // Assigning the current value is a no-op, so no change notification is raised
                    // for it.
                    if (DiscountAmount != value)
                    {
                        MyEntity.DiscountAmount = value;
                        PostPropertySet("DiscountAmount", value);
                    }
                }
                catch (Exception exception)
                {
                    // Any failure from the BLL setter is rethrown as a domain exception, so
                    // callers only see translated exceptions.
                    throw ExceptionTranslator.TranslateDomainException(this, exception);
                }
            }
        }

        public DateTime? DiscountDate
{
    get
    {
        // The BLL field name differs in case from this property; mappings below must use
        // "Discountdate" for it.
        return MyEntity.Discountdate;
    }
    set
    {
        try
        {
            if (DiscountDate != value)
            {
                MyEntity.Discountdate = value;
                PostPropertySet("DiscountDate", value);
            }
        }
        catch (Exception exception)
        {
            throw ExceptionTranslator.TranslateDomainException(this, exception);
        }
    }
}

        public bool IsClosed
        {
            get
            {
                // The BLL stores this flag as an unsigned number; any non-zero value reads as
                // true.
                return Convert.ToBoolean(MyEntity.POSOisClosed);
            }
            set
            {
                try
                {
                    if (IsClosed != value)
                    {
                        // Writes true as 1 and false as 0 into the numeric BLL field.
                        MyEntity.POSOisClosed = Convert.ToUInt16(value);
                        PostPropertySet("IsClosed", value);
                    }
                }
                catch (Exception exception)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, exception);
                }
            }
        }

        public bool IsDropShip
        {
            get
            {
                // Stored numerically in the BLL, so any non-zero value reads as true.
                return Convert.ToBoolean(MyEntity.IsDropShip);
            }
            set
            {
                try
                {
                    if (IsDropShip != value)
                    {
                        MyEntity.IsDropShip = Convert.ToUInt16(value);
                        PostPropertySet("IsDropShip", value);
                    }
                }
                catch (Exception exception)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, exception);
                }
            }
        }

        public bool PrintCustomerNoteAfterLineItems
        {
            get
            {
                // Maps to the BLL PrintCommentAtEnd field, stored as a number where non-zero means
                // true.
                return Convert.ToBoolean(MyEntity.PrintCommentAtEnd);
            }
            set
            {
                try
                {
                    if (PrintCustomerNoteAfterLineItems != value)
                    {
                        MyEntity.PrintCommentAtEnd = Convert.ToUInt16(value);
                        PostPropertySet("PrintCustomerNoteAfterLineItems", value);
                    }
                }
                catch (Exception exception)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, exception);
                }
            }
        }

        public DateTime? ShipDate
        {
            get
            {
                return MyEntity.ShipDate;
            }
            set
            {
                try
                {
                    if (ShipDate != value)
                    {
                        MyEntity.ShipDate = value;
                        PostPropertySet("ShipDate", value);
                    }
                }
                catch (Exception exception)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, exception);
                }
            }
        }

        public string ShipVia
{
    get
    {
        return MyEntity.ShipVia;
    }
    set
    {
        try
        {
            if (ShipVia != value)
            {
                MyEntity.ShipVia = value;
                PostPropertySet("ShipVia", value);
            }
        }
        catch (Exception exception)
        {
            throw ExceptionTranslator.TranslateDomainException(this, exception);
        }
    }
}

        public string TermsDescription
{
    get
    {
        return MyEntity.TermsDescription;
    }
    set
    {
        try
        {
            if (TermsDescription != value)
            {
                MyEntity.TermsDescription = value;
                PostPropertySet("TermsDescription", value);
            }
        }
        catch (Exception exception)
        {
            throw ExceptionTranslator.TranslateDomainException(this, exception);
        }
    }
}

        #endregion // Order Specializations

        //
        // Public Methods
        //

        #region Detached Operations

        //
        // Protected overridden methods
        //
        /// <summary>
        /// Resets the transaction detail from the data source; called before detaching the transaction from its DataSource.
        /// </summary>
        protected override void DetachFromDataSource()
        {
            // Drops the cached address so it is rebuilt from the BLL entity the next time
            // ShipToAddress is read.
            m_shipToAddress = null;
            base.DetachFromDataSource();
        }

        #endregion // Detached Operations

        #region Property Routing Overloads

        /// <summary>
        /// Gets the list of order property names that match the wrapped property names.
        /// </summary>
        internal static string MapOrderPropertyPath(string propertyPath)
        {
            // Stays empty only if a case sets nothing; every shown case assigns a value before
            // return.
            string mappedPropertyPath = string.Empty;
            string name = GetPropertyNameFromPropertyPath(propertyPath);

            switch (name)
            {
                // The domain Key maps to the journal GUID column rather than a column named Key.
                case "Key":
                    mappedPropertyPath = "JournalGUID";
                    break;

                case "DiscountAmount":
                    mappedPropertyPath = "DiscountAmount";
                    break;

                case "DiscountDate":
                    // The domain name and BLL name differ only in case, as with the DiscountDate
                    // property.
                    mappedPropertyPath = "Discountdate";
                    break;

                case "IsClosed":
                    mappedPropertyPath = "POSOisClosed";
                    break;

                case "IsDropShip":
                    mappedPropertyPath = "IsDropShip";
                    break;

                case "PrintCustomerNoteAfterLineItems":
                    mappedPropertyPath = "PrintCommentAtEnd";
                    break;

                case "ShipDate":
                    mappedPropertyPath = "ShipDate";
                    break;

                case "ShipVia":
                    mappedPropertyPath = "ShipVia";
                    break;

                case "TermsDescription":
                    mappedPropertyPath = "TermsDescription";
                    break;

                //
                // After making specific mappings, route to base class. This will also handle auto-generated mappings.
                //
                default:
                    // Any name not handled here, including those with identical domain and BLL
                    // names, is resolved by Transaction.
                    mappedPropertyPath = Transaction.MapTransactionPropertyPath(propertyPath);
                    break;
            }

            return mappedPropertyPath;
        }

        /// <summary>
        /// Transforms the specified property value.
        /// </summary>
        internal static object TransformOrderPropertyValue(string propertyPath, object value)
        {
            //
            // Handle any Order-specific transformations, fall back to base class.
            //
            object transformedValue = value;
            string name = GetPropertyNameFromPropertyPath(propertyPath);

            switch (name)
            {
                case "Key":
                    // Key filters must be given as an EntityReference<Order>; a raw Guid or other
                    // value is rejected below.
                    if (value is EntityReference<Order>)
                    {
                        KeyInfo<Guid> key = ((EntityReference<Order>) value).GetKey<KeyInfo<Guid>>();
                        // If the reference holds no Guid key, the reference itself is passed on
                        // untransformed.
                        if (null != key)
                        {
                            transformedValue = key.Key;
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
        /// Translates the specified service filter expression.
        /// </summary>
        internal static FilterExpression TranslateOrderPropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            FilterExpression filterExpression = null;
            string name = GetPropertyNameFromPropertyPath(propertyPath);

            switch (name)
            {
                case "Key":
                    // The expression is passed through unchanged because the path mapping already
                    // names the BLL column.
                    filterExpression = propExpr;
                    break;

                // Specially handled mappings
                case "DiscountAmount":
                case "DiscountDate":
                case "IsClosed":
                case "IsDropShip":
                case "PrintCustomerNoteAfterLineItems":
                case "ShipDate":
                case "ShipVia":
                case "TermsDescription":
                    filterExpression = propExpr;
                    break;

                //
                // After making specific mappings, route to base class. This will also handle auto-generated mappings.
                //
                default:
                    filterExpression = Transaction.TranslateTransactionPropertyFilterExpression(propExpr, propertyPath);
                    break;
            }

            return filterExpression;
        }

        /// <summary>
        /// Translates the specified service sorting expression.
        /// </summary>
        internal static SortExpression TranslateOrderSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
            SortExpression sortExpression = null;
            string name = GetPropertyNameFromPropertyPath(domainPropertyPath);

            switch (name)
            {
                case "Key":
                    // Key sorts on the BLL column supplied by the caller, which
                    // MapOrderPropertyPath maps to JournalGUID.
                    if (isAscending)
                    {
                        sortExpression = SortExpression.OrderByAscending(bllPropertyPath);
                    }
                    else
                    {
                        sortExpression = SortExpression.OrderByDescending(bllPropertyPath);
                    }
                    break;

                // Specially handled mappings
                case "DiscountAmount":
                case "DiscountDate":
                case "IsClosed":
                case "IsDropShip":
                case "PrintCustomerNoteAfterLineItems":
                case "ShipDate":
                case "ShipVia":
                case "TermsDescription":
                    if (isAscending)
                    {
                        sortExpression = SortExpression.OrderByAscending(bllPropertyPath);
                    }
                    else
                    {
                        sortExpression = SortExpression.OrderByDescending(bllPropertyPath);
                    }
                    break;

                //
                // After making specific mappings, route to base class. This will also handle auto-generated mappings.
                //
                default:
                    sortExpression = Transaction.TranslateTransactionSorter(domainPropertyPath, bllPropertyPath, isAscending);
                    break;
            }

            return sortExpression;
        }

        #endregion // Property Routing Overloads

        //
        // Internal overridden methods
        //
        #region Property Zenvato Domain-BLL Property Mapping

        // BLL-to-Domain Wrapped property-to-Domain property mappings
        private static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>
        {   
            {"NOMAPPING_Description", "Description"},   
            {"DiscountAmount", "DiscountAmount"},
            {"Discountdate", "DiscountDate"},
            {"POSOisClosed", "IsClosed"},
            {"IsDropShip", "IsDropShip"},
            {"PrintCommentAtEnd", "PrintCustomerNoteAfterLineItems"},
            {"ShipDate", "ShipDate"},
            {"ShipTo", "ShipToAddress"},
            {"ShipVia", "ShipVia"},
            {"TermsDescription", "TermsDescription"}
        };

        /// <summary>
        /// Gets the Domain property name for the specified wrapped property.
        /// </summary>
        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string domainProperty = string.Empty;

            // Names absent from this table fall back to the Transaction mapping.
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out domainProperty))
            {
                domainProperty = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }

            return domainProperty;
        }

        /// <summary>
        /// Determines whether the specified property name corresponds to a data property.
        /// </summary>
        internal static bool DoesOrderPropertyExist(string propertyName)
        {
            // Searches values, since the values hold domain names; this is a linear scan of the
            // table.
            return (s_propertyToWrappedPropertyList.ContainsValue(propertyName) || DoesTransactionPropertyExist(propertyName));
        }
        #endregion // Property Zenvato Domain-BLL Property Mapping

        #region Zenvato Domain Methods
                /// <summary>
        /// Gets or sets the Order description.
        /// </summary>
        public string Description
        {
            get { return MyEntity.Description; }
            set
            {
                // Only changes are applied, so the main row is not rewritten and no notification
                // fires for an identical value.
                if (Description != value)
                {
                    MyEntity.Description = value;

                    //
                    // Update the first detail row (main row))
                    //
                    if (MainRow != null)
                    {
                        MainRow.Description = value;
                    }

                    PostPropertySet("Description", value);
                }
            }
        }

        /// <summary>
        /// Gets the ship-to address information.
        /// </summary>
        public NameAndAddress ShipToAddress
        {
            get
            {
                // Built lazily once and cached until DetachFromDataSource clears it.
                if (m_shipToAddress == null)
                {
                    // Call factory to create addres from BLL
                    m_shipToAddress = Context.Factories.NameAndAddressFactory.Create(MyEntity.ShipTo);
                }
                return m_shipToAddress;
            }
        }

        #endregion

        /// <summary>
        /// Called when a detail is added.
        /// </summary>
        public override void OnDetailAdded(int newIndex)
        {
            // A detail that is not an OrderDetail leaves this null, and the RowNumber access below
            // then throws.
            OrderDetail orderDetail = this.AllTransactionLines[newIndex] as OrderDetail;

            // Only real line items, not the main row at row number 0, get stocking values synced.
            if(orderDetail.RowNumber > 0 && orderDetail.RowType == JrnlRowType.Normal)
            {
                // Syncing runs before the base handler so it sees the stocking quantity and price
                // already matching.
                UpdateLineItem(orderDetail);
            }

            base.OnDetailAdded(newIndex);

            // The distribution number is read after the base handler, which may assign it to the
            // new line.
            if (orderDetail.RowNumber > 0 && orderDetail.RowType == JrnlRowType.Normal)
            {
                MyEntity.LastUsedDistNumber = orderDetail.DistributionNumber;
            }
        }

        /// <summary>
        /// Called when a detail is updated.
        /// </summary>
        public override void OnDetailUpdated(TransactionDetail detail, string propertyName)
        {
            OrderDetail orderDetail = detail as OrderDetail;

            // Applies the same line-item rule as OnDetailAdded; setting the stocking values may
            // raise further updates, but they stop once values match.
            if(detail.RowNumber > 0 && detail.RowType == JrnlRowType.Normal)
            {
                UpdateLineItem(orderDetail);
            }
            base.OnDetailUpdated(detail, propertyName);
        }

        //
        // Protected Methods
        //

        /// <summary>
        /// Creates the main header/footer row for an order transaction.
        /// </summary>
        protected override TransactionDetail CreateMainRow()
        {
            TransactionDetail mainRow = base.CreateMainRow();

            mainRow.AccountReference = this.AccountReference;
            // Copies the order description so the main row starts out matching it, as the
            // Description setter keeps it later.
            mainRow.MyEntity.RowDescription = MyEntity.Description;

            return mainRow;
        }

        //
        // Private Method for current support of adding/saving Orders using the .NET SDK
        //

        #region Verify Unit Of Measure Exist In Order Or PO Currently Unsupported by the SDK
		/// <summary>
        /// Verify if any orders or purchase orders have a UOM. 
        /// </summary>
        /// <remarks>
        /// Currently, the .NET SDK has not implemented robust support for the Multi-Unit of Measure Schema. 
		/// We are currently giving an error to any user trying to add a purchase order or an order with a UOM.
		/// </remarks>
        protected bool ValidateUnitOfMeasure(ValidationProblemList problemList)
        {
            // Loop stops at the first line with a non-empty unit of measure; the flag then stays
            // true.
            bool hasUnitOfMeasure = false;

            foreach (OrderDetail orderDetail in this.AllTransactionLines)
            {
                // Lines that are not OrderDetail throw InvalidCastException in the foreach cast.
                hasUnitOfMeasure = (orderDetail.UnitOfMeasure != null && orderDetail.UnitOfMeasure.Guid != Guid.Empty);

                if (hasUnitOfMeasure == true)
                {
                    break;
                }
            }

            if (hasUnitOfMeasure)
            {
                // The error is added to the caller's list, so the save is refused even though
                // ValidateInternal ignores this return value.
                problemList.Add(new UnsupportedFeatureProblem(ProblemSeverity.Error, "AllTransactionLines", "Currently, transactions involving Unit Of Measure cannot be saved using the .NET SDK."));
            }
            // Reflects every error in the list so far, not only the unit-of-measure check.
            return problemList.HadNoErrors;
        }
        #endregion
        #region ZenvatoBLLWrapper/Domain/Order.Validation.cs

        /// <summary>
        /// Verifies that the domain object is valid for saving.
        /// </summary>
        protected override bool ValidateInternal(ValidationProblemList problemList)
        {
			// verify if any orders or purchase orders have a UOM
			ValidateUnitOfMeasure(problemList);

            // Base validation still runs after a unit-of-measure error, so all problems are
            // reported together.
            return base.ValidateInternal(problemList);
        }
        #endregion


        #region Detail Operations

        /// <summary>
        /// Updates the order detail line stocking quantity and unit price values if the UOM is the same as the primary.
        /// </summary>
        /// <remarks>
        /// The job of this method is to simply sync the stocking quantity pay details with the quantity. The SDK only
        /// supports the primary UOM so there is no sense exposing something the SDK does not currently support. If the
        /// SDK ever support multiple stock quantities then the quantity wrapped properties below will need to
        /// be set diffenently.
        /// </remarks>
        private void UpdateLineItem( OrderDetail orderDetail )
        {
            // Only the primary unit is supported, so stocking values equal the entered ones; for
            // example, quantity 5 at price 2.50 gives stocking quantity 5 at 2.50.
            orderDetail.StockingQuantity = orderDetail.Quantity;
            orderDetail.StockingUnitPrice = orderDetail.UnitPrice;
        }

        #endregion
    }
}
