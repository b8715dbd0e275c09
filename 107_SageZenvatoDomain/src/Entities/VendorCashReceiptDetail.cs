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
    /// The VendorCashReceiptDetail object represents a single detail line on a VendorCashReceiptcash receipt..
    /// </para>
    /// </summary>
    /// <remarks>
    /// <para>
    /// <para>Cash receipt detail lines represent the details of a cash receipt.</para>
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
    /// Guide <see cref="Sage.Zenvato.Domain.Entities.VendorCashReceiptDetail" path="/remarks/para[@id='TransactionDomainGuide']/node()" /> describes the general concepts of objects in the transaction domain.
    /// </para>
    /// <para>
    /// Article "Masters and Transactions": masters and transactions are foundational concepts
    /// underpinning ACS.  Masters are records that represent real-world entities or relationships to real-world entities. Transactions are records that represent business activities.  For example,
    /// a customer is a master, but a sales order is a transaction because it records the purchase of goods or services by that customer at a point in time.
    /// </para>
	/// </remarks>
	[RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(Sage.Zenvato.BusinessLogic.CashReceiptDetail))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(VendorCashReceiptDetailFactory))]
    public class VendorCashReceiptDetail : CheckDetail
    {
        #region Constructors

        /// <summary>
        /// Internal so that instances come only from the factory named in the attributes, each
        /// wrapping one CashReceiptDetail.
        /// </summary>
        internal  VendorCashReceiptDetail(CompanyContext owningContext, Sage.Zenvato.BusinessLogic.CashReceiptDetail zenvatoEntity)
            : base(owningContext, zenvatoEntity)
        {
        }

		#endregion
	
		#region Properties
		
		/// <summary>
		/// The Key entity reference instance for the VendorCashReceiptDetail entity object that can be used for serialization.
		/// </summary>
		/// <remarks>
		/// <para>
        /// Guide <see cref="Sage.Zenvato.Domain.Entities.Customer" path="/remarks/para[@id='KeysAndEntityReferencesGuide']/node()" /> describes the general concepts of dealing with objects that identify an entity.
        /// </para>
		/// </remarks>
        /// <value>
        /// The entity reference instance that can be used for data binding for the VendorCashReceiptDetailcash receipt.
        /// </value>
        /// <example>
        /// <code language="C#" source="../Examples/CS/Generated/VendorCashReceiptDetail/Remarks.cs" region="Key" />
        /// </example>
        public EntityReference<VendorCashReceiptDetail> Key
        {
            // Casts the base key. This holds because GenerateKeyFromWrappedEntity always creates
            // an EntityReference of VendorCashReceiptDetail.
            get { return (EntityReference<VendorCashReceiptDetail>)KeyAsBaseType; }
        }

		/// <summary>
		/// This method should only be called from the BaseDomainEntity.
		/// Entity objects are responsible for implementing this method to return their actual key type.
		/// </summary>
		protected override EntityReference GenerateKeyFromWrappedEntity()
        {
            // The key comes from the wrapped line's keys. Filtering on Key maps it to the GUID
            // column.
            return EntityReference.Create<VendorCashReceiptDetail>(WrappedEntity.GetKeys());
        }

        /// <summary>
        /// This is the instance of the data layer object that this object represents.
        /// </summary>
        internal Sage.Zenvato.BusinessLogic.CashReceiptDetail MyEntity
        {
            // WrappedEntity is always the CashReceiptDetail given to the constructor.
            get { return (Sage.Zenvato.BusinessLogic.CashReceiptDetail)WrappedEntity; }
        }

        /// <inheritdoc />
        // We need a new EntityReference<> version with the correct type for this property.
        public EntityReference<VendorCashReceipt> ParentTransactionReference
        {
            get 
            { 
                // The value is computed once and cached. It is not reset if the parent is set
                // after the first read.
                if (m_parentTransactionReference == null)
                {
                    if (Parent != null)
                    {
                        // The "as" cast gives null if the parent's key is not a VendorCashReceipt
                        // reference, and that null is cached.
                        m_parentTransactionReference = Parent.Key as EntityReference<VendorCashReceipt>;
                    }
                    else
                    {
                        // Without a parent in memory, a reference is built from the raw
                        // transaction key, so it still identifies the owning receipt.
                        m_parentTransactionReference = EntityReference.Create<VendorCashReceipt>(TransactionReference.AnyKey);
                    }
                }
                return m_parentTransactionReference;
            }
        }

        private EntityReference<VendorCashReceipt> m_parentTransactionReference;
        #endregion

        #region Static Methods

        /// <summary>
        /// Given a VendorCashReceiptDetail type property, maps it (if required) to a BLL domain path to a property
        /// </summary>
        /// <remarks>
        /// There is no guarantee that the BLL property exists as a property of the data object.  Some properties
        /// are provided as helpers such as composite properties that return a computed value
        /// </remarks>
        /// <param name="propertyPath">The property path to map</param>
        /// <returns>The mapped property path</returns>
        internal static new string MapVendorCashReceiptDetailPropertyPath(string propertyPath)
        {
            // Each case assigns this, so the empty string is never returned as-is.
            string returnValue = string.Empty;

            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
            // The line's Key maps to the GUID column, spelled differently from the header's
            // JournalGUID.
            case "Key": returnValue = "GUID"; break;
            default: returnValue = CheckDetail.MapCheckDetailPropertyPath(propertyPath); break;
            }
            return returnValue;
        }

        /// <summary>
        /// Given a VendorCashReceiptDetail type property, maps it (if required) to a Entity (BLL) type property
        /// </summary>
        /// <remarks>
        /// This will not try to map property paths to associated domain objects
        /// </remarks>
        /// <param name="propertyPath">The property path to map</param>
        /// <param name="value">The property path to map</param>
        /// <returns>The mapped property value</returns>
        internal static new object TransformVendorCashReceiptDetailPropertyValue(string propertyPath, object value)
        {
            object returnValue = value;

            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
            case "Key":
                // Key filters must use an EntityReference of this type. Any other value throws.
                if (value is EntityReference<VendorCashReceiptDetail>)
                {
                    KeyInfo<Guid> key = ((EntityReference<VendorCashReceiptDetail>)value).GetKey<KeyInfo<Guid>>();
                    // A reference without a Guid key is passed on unchanged.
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
            default: returnValue = CheckDetail.TransformCheckDetailPropertyValue(propertyPath, value); break;
            }
            return returnValue;
        }

        /// <summary>
        /// Translates a property expression into a BLL filter expression given a domain property path
        /// </summary>
        /// <param name="propExpr">Property expression</param>
        /// <param name="propertyPath">Domain type property path</param>
        /// <returns>The translated filter expression</returns>
        internal static new FilterExpression TranslateVendorCashReceiptDetailPropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            FilterExpression fe = null;
            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                // A Key filter passes through, because its value was already turned into a Guid.
                case "Key": fe = propExpr; break;
                default: fe = CheckDetail.TranslateCheckDetailPropertyFilterExpression(propExpr, propertyPath); break;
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
        internal static new SortExpression TranslateVendorCashReceiptDetailSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
            SortExpression se = null;
            switch (GetPropertyNameFromPropertyPath(domainPropertyPath))
            {
                case "Key":
                    // Key sorts directly on the mapped column.
                    if (isAscending)
                    {
                        se = SortExpression.OrderByAscending(bllPropertyPath);
                    }
                    else
                    {
                        se = SortExpression.OrderByDescending(bllPropertyPath);
                    }
                    break;
                default: se = CheckDetail.TranslateCheckDetailSorter(domainPropertyPath, bllPropertyPath, isAscending); break;
            }
            return se;
        }

        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string retVal = string.Empty;
            // The dictionary below is empty, so every name goes to the CheckDetail base.
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out retVal))
            {
                retVal = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }
            return retVal;
        }

        /// <summary>
        /// Determines if a specified property is defined for this entity.
        /// </summary>
        /// <param name="propertyName">The property name to check.</param>
        /// <returns>True if the property path is valid for a VendorCashReceiptDetail</returns>
        internal static new bool DoesVendorCashReceiptDetailPropertyExist(string propertyName)
        {
            // With an empty dictionary, only the CheckDetail answer counts.
            return s_propertyToWrappedPropertyList.ContainsValue(propertyName) || CheckDetail.DoesCheckDetailPropertyExist(propertyName);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Kept in the same shape as the other entities. Keys are data-layer names and values are
        /// domain names.
        /// </summary>
        private static Dictionary<string, string> s_propertyToWrappedPropertyList =
            new Dictionary<string, string>()
            {
            };
        #endregion
    }
}
