using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Linq;
using System.Collections.Generic;

using Sage.DALRONO.RALNONO.Framework;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Domain.Collections.Generic;
using Sage.Zenvato.Domain.DataTypes;
using Sage.Zenvato.Domain.Exceptions;
using Sage.Zenvato.Domain.Validations;
using Sage.Zenvato.Domain.Factories;

namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// <para>
    /// The VendorCashReceipt object represents a cash receipt to a vendor.
    /// </para>
    /// </summary>
    /// <remarks>
    /// <para>
    /// <para>A VendorCashReceipt is a cash receipt.</para>
	/// <para>
    /// For performance, do not call the framework methods after data fetch is completed. The cache has been cleared and this will be a even slower than before. You have to make use of the new
    /// LoadEntity equivalent methods on EntityList objects.
    /// </para>
    /// <para>
    /// Article "Entities That Implement Existence Checking":
    /// Entities in the transaction domain implement IEntityLoadById. Any entity can be loaded from the database using an ID or GUID. Reference and load an entity to find sales orders
    /// or any transaction that meets a specific criteria.
	/// </para>
    ///  <para>
    /// Article "Add Custom Fields to a Zenvato Company or a Transaction":
    /// Custom fields are fields added to a Zenvato Company or to a transaction to store information that does not have a corresponding standard field.
	/// </para>
    /// <para>
    /// Guide <see cref="Sage.Zenvato.Domain.Entities.VendorCashReceipt" path="/remarks/para[@id='TransactionDomainGuide']/node()" /> describes the general concepts of objects in the transaction domain.
    /// </para>
    /// <para>
    /// Article "Masters and Transactions": masters and transactions are foundational concepts
    /// underpinning ACS.  Masters are records that represent real-world entities or relationships to real-world entities. Transactions are records that represent business activities.  For example,
    /// a customer is a master, but a sales order is a transaction because it records the purchase of goods or services by that customer at a point in time.
    /// </para>
	/// </remarks>
	[RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(Sage.Zenvato.BusinessLogic.CashReceipt))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(VendorCashReceiptFactory))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.CollectionDataSinkClass, typeof(TransactionDataSink<>))]
    public class VendorCashReceipt : Check
    {
        #region Constructors

        /// <summary>
        /// Internal so that instances come only from the factory named in the attributes, each
        /// wrapping one CashReceipt from the data layer.
        /// </summary>
        internal  VendorCashReceipt(CompanyContext owningContext, Sage.Zenvato.BusinessLogic.CashReceipt zenvatoEntity)
            : base(owningContext, zenvatoEntity)
        {
        }

		#endregion
	
		#region Properties
		
		/// <summary>
		/// The Key entity reference instance for the VendorCashReceipt entity object that can be used for serialization.
		/// </summary>
		/// <remarks>
		/// <para>
        /// Guide <see cref="Sage.Zenvato.Domain.Entities.Customer" path="/remarks/para[@id='KeysAndEntityReferencesGuide']/node()" /> describes the general concepts of dealing with objects that identify an entity.
        /// </para>
		/// </remarks>
        /// <value>
        /// The entity reference instance that can be used for data binding for the VendorCashReceiptcash receipt.
        /// </value>
        /// <example>
        /// <code language="C#" source="../Examples/CS/Generated/VendorCashReceipt/Remarks.cs" region="Key" />
        /// </example>
        public EntityReference<VendorCashReceipt> Key
        {
            // Casts the base key to the typed reference. This holds only because
            // GenerateKeyFromWrappedEntity below always creates an EntityReference of
            // VendorCashReceipt.
            get { return (EntityReference<VendorCashReceipt>)KeyAsBaseType; }
        }

		/// <summary>
		/// This method should only be called from the BaseDomainEntity.
		/// Entity objects are responsible for implementing this method to return their actual key type.
		/// </summary>
		protected override EntityReference GenerateKeyFromWrappedEntity()
        {
            // The key is built from the wrapped entity's own keys. Filtering on Key uses
            // JournalGUID, so that is the key type that Key filter values are read as.
            return EntityReference.Create<VendorCashReceipt>(WrappedEntity.GetKeys());
        }

        /// <summary>
        /// This is the instance of the data layer object that this object represents.
        /// </summary>
        internal Sage.Zenvato.BusinessLogic.CashReceipt MyEntity
        {
            // WrappedEntity is always the CashReceipt passed to the constructor, so this cast
            // holds for the life of the object.
            get { return (Sage.Zenvato.BusinessLogic.CashReceipt)WrappedEntity; }
        }

        /// <summary>
        /// The collection of the cash receipt detail lines on the VendorCashReceipt, if the cash receipt has not been deleted.
        /// Vendor cash receipt detail lines are objects of the kind <see cref="Sage.Zenvato.Domain.Entities.VendorCashReceiptDetail"/>.
        /// </summary>
        /// <remarks>
        /// <noteblock type="tip">To clear the cash receipt detail lines, use a <see langref="foreach"/> loop to iterate through each line and delete it.</noteblock>
        /// </remarks>
        /// <example>
        /// <code language="C#" source="../Examples/CS/Generated/VendorCashReceipt/Remarks.cs" region="VendorCashReceiptDetails_RemoveAll" />
        /// </example>
        public EntityList<VendorCashReceiptDetail> VendorCashReceiptDetails
        {
            get
            {
                // The list is built lazily and only once. DetachFromDataSource nulls it so that
                // the next read rebuilds it over the current data-layer lines.
                if (m_vendorCashReceiptDetails == null)
                {
                    // This wraps the data layer's CashReceiptDetails collection, so adding or
                    // removing here changes the receipt's own lines.
                    m_vendorCashReceiptDetails = new EntityList<VendorCashReceiptDetail>(
                        Context,
                        MyEntity.CashReceiptDetails);
                    // This must run before the handlers are attached. Existing lines get their
                    // parent here, and only lines added later reach the ItemAdded branch of the
                    // ListChanged handler.
                    SetParentForLineItems();

                    // Hook up events
                    m_vendorCashReceiptDetails.ListChanged += TransactionDetails_ListChanged;
                    // Both handlers are attached once, when the list is created. A rebuild after a
                    // detach attaches them to the new list only.
                    m_vendorCashReceiptDetails.RemovedItem += TransactionDetails_RemovedItem;
                }

                return m_vendorCashReceiptDetails;
            }
        }

        private EntityList<VendorCashReceiptDetail> m_vendorCashReceiptDetails;

        /// <summary>
        /// The <see cref="EntityReference{T}" /> instance for the vendor associated with the main portion (as opposed to the lines) of the vendor cash receipt.
        /// This property is stored in the database as CustVendRecNumber
        /// </summary>
        /// <remarks>
        /// <para>
        /// <para>
        /// This property is transformed into EntityReference{Vendor} type when the entity object is serialized.
        /// </para>
        /// <para>
        /// It cannot be set to a null value, resulting in a <see cref="System.InvalidOperationException"/>. 
        /// To get the vendor associated with the cash receipt, call the <see cref="EntityReference{T}.GetEntity()"/> method on the returned reference.
        /// </para>
        /// </para>
        /// </remarks>
        /// <value>The vendor associated with the transaction.</value>
        /// <example>
        /// <code language="C#" source="../Examples/CS/Generated/VendorCashReceipt/Remarks.cs" region="RelatedEntitySyntax_StatementAfter" />
        /// </example>
        public EntityReference<Vendor> VendorReference
        {
            get
            {
                // Cached after the first read and cleared on detach. A change to CustVendRecNumber
                // on the wrapped entity is not seen until then.
                if (m_vendorReference == null)
                {
                    // The vendor is identified by its integer record number.
                    // TransformVendorCashReceiptPropertyValue reads a KeyInfo<int> for the same
                    // reason.
                    m_vendorReference = EntityReference.Create<Vendor>(new KeyInfo<int>((int)MyEntity.CustVendRecNumber));
                }
                return m_vendorReference;
            }
        }

        private EntityReference<Vendor> m_vendorReference;

        /// <summary>
        /// Retrieves a list of rows (detail lines) that only contains normal rows.
        /// </summary>
        /// <returns>EntityList of detail lines that represent normal rows.</returns>
        /// <remarks>
        /// <code language="C#" source="../Examples/CS/Generated/VendorCashReceipt/Remarks.cs" region="Rows"/>
        /// </remarks>
        public EntityList<VendorCashReceiptDetail> Rows
        {
            get
            {
                // This is a filtered view over AllTransactionLines, which is the same list as
                // VendorCashReceiptDetails, so it reflects later changes to that list.
                if (m_rows == null)
                {
                    m_rows = new EntityList<VendorCashReceiptDetail>(
                        Context,
                        AllTransactionLines,
                        delegate(VendorCashReceiptDetail detail)
                    {
                        // A line counts as a row only if it has a positive row number and is a
                        // Normal journal row. Lines numbered 0 or below and all other row types
                        // are left out.
                        return (detail.RowNumber > 0) && (detail.RowType == JrnlRowType.Normal);
                    });
                }
                return m_rows;
            }
        }

        private EntityList<VendorCashReceiptDetail> m_rows;
        #endregion

        #region EventHandlers

        /// <summary>
        /// Called to handle the ListChanged event for the transaction/adjustment detail line collections
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">Arguments for this event.</param>
        protected override void OnTransactionDetails_ListChanged(object sender, ListChangedEventArgs e)
        {
            // The base handler runs first, so any shared bookkeeping is done before the new line
            // is parented.
            base.OnTransactionDetails_ListChanged(sender, e);

            // Find anything new that was added and parent them
            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                // NewIndex is the position of the added item in the list that raised the event.
                // This handler is attached only to VendorCashReceiptDetails, so indexing that list
                // finds the new line.
                VendorCashReceiptDetails[e.NewIndex].SetParentInfo(this, "VendorCashReceiptDetails");
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Called when the entity has been disconnected from the underlying DAL entity.
        /// A transaction entity must indicate to its collection the call to DetachFromDataSource
        /// so that the collection can remove the entity
        /// </summary>
        protected override void DetachFromDataSource()
        {
            // The cached wrappers are dropped before the base detaches. Later reads then rebuild
            // them rather than use objects tied to the old data-layer entity.
            m_vendorCashReceiptDetails = null;
            m_vendorReference = null;
            m_rows = null;
            base.DetachFromDataSource();
        }

        private void SetParentForLineItems()
        {
            foreach (VendorCashReceiptDetail detail in this.VendorCashReceiptDetails)
            {
                // Lines that already have a parent are left alone, so calling this again does not
                // re-parent them.
                if (detail.Parent == null)
                {
                    detail.SetParentInfo(this, "VendorCashReceiptDetails");
                }
            }
        }
        #endregion

        #region Static Methods

        /// <summary>
        /// Given a VendorCashReceipt type property, maps it (if required) to a BLL domain path to a property
        /// </summary>
        /// <remarks>
        /// There is no guarantee that the BLL property exists as a property of the data object.  Some properties
        /// are provided as helpers such as composite properties that return a computed value
        /// </remarks>
        /// <param name="propertyPath">The property path to map</param>
        /// <returns>The mapped property path</returns>
        internal static new string MapVendorCashReceiptPropertyPath(string propertyPath)
        {
            // Each case below assigns this value, so the empty string is never returned as-is.
            string returnValue = string.Empty;

            // Only the last name in the path decides the mapping. Any name this class does not own
            // goes to the Check mapping.
            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
            // Key filters and sorts on JournalGUID, which matches the Guid key read in
            // TransformVendorCashReceiptPropertyValue.
            case "Key": returnValue = "JournalGUID"; break;
            case "VendorReference": returnValue = "CustVendRecNumber"; break;
            default: returnValue = Check.MapCheckPropertyPath(propertyPath); break;
            }
            return returnValue;
        }

        /// <summary>
        /// Given a VendorCashReceipt type property, maps it (if required) to a Entity (BLL) type property
        /// </summary>
        /// <remarks>
        /// This will not try to map property paths to associated domain objects
        /// </remarks>
        /// <param name="propertyPath">The property path to map</param>
        /// <param name="value">The property path to map</param>
        /// <returns>The mapped property value</returns>
        internal static new object TransformVendorCashReceiptPropertyValue(string propertyPath, object value)
        {
            object returnValue = value;

            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
            case "Key":
                // Filters on Key must pass an EntityReference, not a raw Guid. Any other value
                // type throws.
                if (value is EntityReference<VendorCashReceipt>)
                {
                    KeyInfo<Guid> key = ((EntityReference<VendorCashReceipt>)value).GetKey<KeyInfo<Guid>>();
                    // If the reference holds no Guid key, the reference object itself is passed on
                    // unchanged.
                    if (null != key)
                    {
                        returnValue = key.Key;
                    }
                }
                else
                {
                    throw new ArgumentException(string.Format(
                        "Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'",
                        propertyPath));
                }
                break;
            case "VendorReference":
                // The vendor reference holds an int record number. That number becomes the value
                // compared against CustVendRecNumber.
                if (value is EntityReference<Vendor>)
                {
                    KeyInfo<int> key = ((EntityReference<Vendor>)value).GetKey<KeyInfo<int>>();
                    if (null != key)
                    {
                        returnValue = key.Key;
                    }
                }
                else
                {
                    throw new ArgumentException(string.Format(
                        "Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'",
                        propertyPath));
                }
                break;
            default: returnValue = Check.TransformCheckPropertyValue(propertyPath, value); break;
            }
            return returnValue;
        }

        /// <summary>
        /// Translates a property expression into a BLL filter expression given a domain property path
        /// </summary>
        /// <param name="propExpr">Property expression</param>
        /// <param name="propertyPath">Domain type property path</param>
        /// <returns>The translated filter expression</returns>
        internal static new FilterExpression TranslateVendorCashReceiptPropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            FilterExpression fe = null;
            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                // Key and VendorReference need no extra translation, because their values were
                // already converted to Guid or int.
                case "Key": fe = propExpr; break;
                case "VendorReference": fe = propExpr; break;
                default: fe = Check.TranslateCheckPropertyFilterExpression(propExpr, propertyPath); break;
            }
            return fe;
        }

        /// <summary>
        /// Translates a property expression into a BLL sort expression given a domain property path
        /// </summary>
        /// <param name="domainPropertyPath">Domain type property path</param>
        /// <param name="bllPropertyPath">BLL type property path</param>
        /// <param name="isAscending">If the sort is order by ascending or by descending</param>
        /// <returns>The translated sort expression</returns>
        internal static new SortExpression TranslateVendorCashReceiptSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
            SortExpression se = null;
            switch (GetPropertyNameFromPropertyPath(domainPropertyPath))
            {
                case "Key":
                    // Key and VendorReference sort directly on the mapped column, in either
                    // direction.
                    if (isAscending)
                    {
                        se = SortExpression.OrderByAscending(bllPropertyPath);
                    }
                    else
                    {
                        se = SortExpression.OrderByDescending(bllPropertyPath);
                    }
                    break;
                case "VendorReference":
                    if (isAscending)
                    {
                        se = SortExpression.OrderByAscending(bllPropertyPath);
                    }
                    else
                    {
                        se = SortExpression.OrderByDescending(bllPropertyPath);
                    }
                    break;
                default: se = Check.TranslateCheckSorter(domainPropertyPath, bllPropertyPath, isAscending); break;
            }
            return se;
        }

        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string retVal = string.Empty;
            // The dictionary maps a data-layer name to a domain name. For example,
            // "CustVendRecNumber" gives "VendorReference". Names not in it go to the Check base.
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out retVal))
            {
                retVal = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }

            // if no match found on the immediate subentities then start iterating all the way down the tree.
            if (String.IsNullOrEmpty(retVal) && this.VendorCashReceiptDetails.Count > 0)
            {
                // Make sure that any individual type is visited only once for performance
                HashSet<Type> visitedTypes = new HashSet<Type>();
                foreach (VendorCashReceiptDetail subEntity in this.VendorCashReceiptDetails)
                {
                    Type childType = subEntity.GetType();
                    // HashSet.Add returns false for a type already seen, so each line type is
                    // asked only once. For example, 40 lines of one type cause a single lookup.
                    if (visitedTypes.Add(childType))
                    {
                        retVal = subEntity.GetPropertyFromWrappedProperty(wrappedPropertyName);
                        if (!String.IsNullOrEmpty(retVal))
                        {
                            // The first non-empty answer wins. Later line types are not asked.
                            break;
                        }
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Determines if a specified property is defined for this entity.
        /// </summary>
        /// <param name="propertyName">The property name to check.</param>
        /// <returns>True if the property path is valid for a VendorCashReceipt</returns>
        internal static new bool DoesVendorCashReceiptPropertyExist(string propertyName)
        {
            // This checks the values (domain names), not the keys, because the caller passes a
            // domain property name.
            return s_propertyToWrappedPropertyList.ContainsValue(propertyName) || Check.DoesCheckPropertyExist(propertyName);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Keys are data-layer property names and values are domain property names. Both lookup
        /// directions above depend on that order.
        /// </summary>
        private static Dictionary<string, string> s_propertyToWrappedPropertyList =
            new Dictionary<string, string>()
            {
                { "CashReceiptDetails", "VendorCashReceiptDetails" },
                { "CustVendRecNumber", "VendorReference" }
            };
        #endregion

        #region Overrides
        /// <inheritdoc />
        public override EntityReference<Account> DefaultNonItemAccount
        {
            // The default non-item account comes from the vendor on the header, not from any line.
            get { return DefaultNonItemAccountFromVendorReference(VendorReference); }
        }

        /// <inheritdoc />
        protected override IEntityList AllTransactionLines
        {
            get
            {
                // Rows and the base class's line handling work over this same list.
                return VendorCashReceiptDetails;
            }
        }
        #endregion

        #region AgeInformation
        /// <summary>
        /// Determines how many days late this cash receipt is.
        /// </summary>
        /// <param name="date">The due date to age on.</param>
        /// <returns>The number of days this invocie is late on the specified date.</returns>
        public int AgeOnDate(DateTime date)
        {
            // A date on or before the receipt date gives 0, never a negative age.
            if (date <= Date) return 0;
            // Partial days are truncated. For example, a receipt dated 1st at 00:00 aged on the
            // 3rd at 18:00 is 2.75 days, which gives 2.
            return (int)date.Subtract(Date).TotalDays;
        }

        /// <summary>
        /// The amount of the invoice that has not been paid.
        /// </summary>
        public decimal AmountRemaining
        {
            get
            {
                // The journal key is turned into its customer/vendor shadow key before the lookup.
                JournalKey1KeyInfo key
                    = new JournalKey1KeyInfo(MyEntity.JournalKey.MakeShadowOfJournalKey(JrnlShadowType.ShadowForCustVend));
                Sage.Zenvato.BusinessLogic.SalesInvoice invoice = new Sage.Zenvato.BusinessLogic.SalesInvoice();
                // A fresh load runs on every read. Nothing is cached.
                invoice.Load(key);
                return invoice.AmountDue;
            }
        }
        #endregion
    }
}
