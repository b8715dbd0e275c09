using System;
using BusinessLogic = Sage.Zenvato.BusinessLogic;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using SBD = Sage.DALRONO.RALNONO.Framework;
using Factories = Sage.Zenvato.Domain.Factories;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Domain.Exceptions;
using Zenvato = Sage.Zenvato;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;

namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// These attributes tie this domain type to its business-logic entity and its factory, so
    /// changing either type here breaks that association.
    /// </summary>
    [SBD.BusinessLogic.RelatedFrameworkTypes(SBD.BusinessLogic.RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(Sage.Zenvato.BusinessLogic.Account))]
    [SBD.BusinessLogic.RelatedFrameworkTypes(SBD.BusinessLogic.RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(Sage.Zenvato.Domain.Factories.AccountFactory))]
    public class Account : BaseDomainEntity
    {
        /// <summary>
        /// An edited ID is held only in m_id until save, and this pushes it to the wrapped entity
        /// before the base save runs.
        /// </summary>
        internal override void PreSave()
        {
            // This is a case-sensitive comparison, unlike IsModified, so a change in letter case
            // alone is still pushed through ChangeID.
            if (!this.ID.Equals(this.MyEntity.ID))
            {
                ChangeID(this.ID);
            }
            base.PreSave();
        }

        /// <summary>
        /// Are there any changes in any of the account properties.
        /// </summary>
        public override bool IsModified
        {
            get
            {
                // The comparison ignores case, so an ID that differs from the stored one only by
                // letter case does not mark the account modified by itself.
                return base.IsModified || String.Compare(this.ID, MyEntity.ID, true) != 0;
            }
        }

        private void ChangeID(string newID)
        {
            // A new account has no saved rows that refer to its ID, so plain assignment is enough.
            if (this.IsAdded)
            {
                // Since this is a new account, simply set the account number
                MyEntity.ID = newID;
            }
            else
            {
                if (!MyEntity.ID.Equals(newID))
                {
                    // For a saved account the ID change and the revision bump are made only under
                    // exclusive access. If access is not granted, the change is skipped without an
                    // error and the entity keeps its old ID.
                    if (Context.StartExclusiveAccess())
                    {
                        try
                        {
                            MyEntity.ChangeID(newID, "New ID");
                            // The revision is incremented right after the ID change and before
                            // exclusive access is released.
                            MyEntity.Revision.Increment();
                        }
                        finally
                        {
                            Context.EndExclusiveAccess();
                        }
                    }
                }
            }
        }

        private string m_id;
        /// <summary>
        /// The Account ID of the Account Entity.
        /// </summary>
        public string ID
        {
            get
            {
                // The ID is read lazily from the wrapped entity on first access and cached. After
                // that, m_id can hold an unsaved edit that differs from MyEntity.ID.
                if (null == m_id)
                {
                    m_id = MyEntity.ID;
                }
                return m_id;
            }
            set
            {
                try
                {
                    // Assigning the current value does nothing, so no property-change notification
                    // is raised. A null current ID would throw here, and that exception is
                    // translated below.
                    if (!this.ID.Equals(value))
                    {
                        if (this.IsAdded)
                        {
                            MyEntity.ID = value;
                        }
                        else
                        {
                            // For a saved account the new ID is assigned and then restored at
                            // once. This lets the wrapped entity's setter reject an invalid value,
                            // while the real change waits until PreSave.
                            string old = MyEntity.ID;
                            try
                            {
                                MyEntity.ID = value;
                            }
                            finally
                            {
                                // This restore runs even when the assignment throws, so a rejected
                                // value never stays on the wrapped entity.
                                MyEntity.ID = old;
                            }
                        }

                        // The cache is updated only after the trial assignment succeeds, so a
                        // rejected value leaves ID unchanged.
                        m_id = value;
                        PostPropertySet("ID", value);
                    }
                }
                catch (Exception ex)
                {
                    // Every failure, including the trial assignment above, reaches callers as a
                    // translated domain exception.
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets an Account's ending balance as of the given date
        /// </summary>
        /// <param name="endDate">the end date as of which the ending balance is being determined</param>
        /// <returns>an account's ending balance as of a given date</returns>
        public decimal GetEndingBalance(DateTime endDate)
        {
            try
            {
                // The balance comes straight from the business-logic entity and is not cached.
                return MyEntity.GetEndingBalanceAsOfDate(endDate);
            }
            catch (Exception ex)
            {
                throw ExceptionTranslator.TranslateDomainException(this, ex);
            }
        }

        /// <summary>
        /// Gets an Account's beginning balance as of the given date
        /// </summary>
        /// <param name="beginDate">the begin date as of which the beginning balance is being determined</param>
        /// <returns>an account's beginning balance as of a given date</returns>
        public decimal GetBeginningBalance(DateTime beginDate)
        {
            try
            {
                return MyEntity.GetBeginningBalanceAsOfDate(beginDate);
            }
            catch (Exception ex)
            {
                throw ExceptionTranslator.TranslateDomainException(this, ex);
            }
        }

        internal Account(CompanyContext owningContext, Zenvato.BusinessLogic.Account zenvatoEntity)
            : base(owningContext, zenvatoEntity)
        {
        }

        /// <summary>
        /// The Key for this Entity
        /// </summary>
        public new EntityReference<Account> Key
        {
            get
            {
                // This cast assumes the base key was created by GenerateKeyFromWrappedEntity
                // below.
                return (EntityReference<Account>)KeyAsBaseType;
            }
        }

        /// <summary>
        /// Generates the key from the wrapped entity
        /// </summary>
        /// <returns>A new instance of an Entity key</returns>
        protected override EntityReference GenerateKeyFromWrappedEntity()
        {
            // The key is built from the wrapped entity's keys, which TransformAccountPropertyValue
            // expects to include a Guid key.
            return EntityReference.Create<Account>(WrappedEntity.GetKeys());
        }

        internal Zenvato.BusinessLogic.Account MyEntity
        {
            get
            {
                return (Zenvato.BusinessLogic.Account)WrappedEntity;
            }
        }

        /// <summary>
        /// The Classification property of this entity.
        /// </summary>
        public Zenvato.DataTypes.AccountType Classification
        {
            get
            {
                return MyEntity.Type;
            }
            set
            {
                try
                {
                    // Setting the value it already has is a no-op, so no change notification
                    // fires.
                    if (this.Classification != value)
                    {
                        MyEntity.Type = value;
                        PostPropertySet("Classification", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }
        /// <summary>
        /// The Description property of this entity.
        /// </summary>
        public string Description
        {
            get
            {
                return MyEntity.Description;
            }
            set
            {
                try
                {
                    if (this.Description != value)
                    {
                        MyEntity.Description = value;
                        PostPropertySet("Description", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }
        /// <summary>
        /// The Guid property of this entity.
        /// </summary>
        public Guid Guid
        {
            get
            {
                return MyEntity.Guid;
            }
            set
            {
                try
                {
                    if (this.Guid != value)
                    {
                        MyEntity.Guid = value;
                        PostPropertySet("Guid", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }
        /// <summary>
        /// The IsInactive property of this entity.
        /// </summary>
        public Boolean IsInactive
        {
            get
            {
                return MyEntity.IsInactive;
            }
            set
            {
                try
                {
                    if (this.IsInactive != value)
                    {
                        MyEntity.IsInactive = value;
                        PostPropertySet("IsInactive", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }
        #region Implements Internal experimental Contract for ValidatingComponent functionality

        /// <summary>
        /// Maps the domain property name to corresponding BLL property name for the specific domain entity.
        /// </summary>
        /// <param name="propertyPath">Name of the domain property to map.</param>
        /// <returns>The mapped 'string' name of the BLL property.</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        internal static new string MapAccountPropertyPath(string propertyPath)
        {
            // Filter and sort paths are resolved by property name only, so the path is first
            // reduced to its name.
            String BLLPropertyString = String.Empty;

            String domainPropertyName = GetPropertyNameFromPropertyPath(propertyPath);

            switch (domainPropertyName)
            {
                // Key and Guid both map to the BLL "Guid" column, because the account key is
                // Guid-based.
                case "Key":
                    {
                        BLLPropertyString = "Guid";
                        break;
                    }
                // "Classification" is the only account property whose BLL name differs; it is
                // stored as "Type".
                case "Classification":
                    {
                        BLLPropertyString = "Type";
                        break;
                    }
                case "Description":
                    {
                        BLLPropertyString = "Description";
                        break;
                    }
                case "Guid":
                    {
                        BLLPropertyString = "Guid";
                        break;
                    }
                case "ID":
                    {
                        BLLPropertyString = "ID";
                        break;
                    }
                case "IsInactive":
                    {
                        BLLPropertyString = "IsInactive";
                        break;
                    }
                default:
                    {
                        // Names that are not listed fall through to the base entity mapping.
                        BLLPropertyString = BaseDomainEntity.MapBaseDomainEntityPropertyPath(propertyPath);
                        break;
                    }
            }
            return BLLPropertyString;

        }
        /// <summary>
        /// Transforms the given property's value from domain type to the type accepted by the underlying BLL implementation.
        /// </summary>
        /// <param name="propertyPath">Name of the domain's property being transformed.</param>
        /// <param name="value">The 'object' to transform.</param>
        /// <returns>The transformed 'object' to be used in underlying BLL implementation.</returns>
        internal static new object TransformAccountPropertyValue(string propertyPath, object value)
        {
            object newValue = value;

            String domainPropertyName = GetPropertyNameFromPropertyPath(propertyPath);

            // For Key, the filter value must be an EntityReference<Account>, and it is reduced to
            // its Guid so it matches the "Guid" column mapped above.
            if (domainPropertyName == "Key")
            {
                if (value is EntityReference<Account>)
                {
                    Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<Guid> guidKeyInfo = ((EntityReference<Account>)value).GetKey<Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<Guid>>();
                    // A reference without a Guid key info is passed through unchanged, as the
                    // reference object itself.
                    if (null != guidKeyInfo)
                    {
                        newValue = guidKeyInfo.Key;
                    }
                }
                else
                {
                    // Any other value, including null, is rejected for Key filters.
                    throw new System.ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                }
            }
            else
            {
                newValue = BaseDomainEntity.TransformBaseDomainEntityPropertyValue(propertyPath, value);
            }
            return newValue;
        }
        /// <summary>
        /// Translates FilterExpressions from the domain entities to use BLL entities.
        /// </summary>
        /// <param name="propExpr"> the filter expression </param>
        /// <returns> the FilterExpression by Domain Entity Property Name</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        internal static new FilterExpression TranslateAccountPropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            FilterExpression fe = null;

            String domainPropertyName = GetPropertyNameFromPropertyPath(propertyPath);

            switch (domainPropertyName)
            {
                // Account properties need no rewriting of the expression; only the path mapping
                // changes.
                case "Key":
                    {
                        fe = propExpr;
                        break;
                    }
                case "Classification":
                case "Description":
                case "Guid":
                case "ID":
                case "IsInactive":
                    {
                        fe = propExpr;
                        break;
                    }
                default:
                    {
                        fe = BaseDomainEntity.TranslateBaseDomainEntityPropertyFilterExpression(propExpr, propertyPath);
                        break;
                    }
            }
            return fe;

        }
        /// <summary>
        /// Translates from sorting entity to return the SortExpression by BLL property name
        /// </summary>
        /// <param name="domainPropertyPath">is the domain entity property</param>
        /// <param name="bllPropertyPath">is the bll entity property</param>
        /// <param name="isAscending">is True will return Sorted in ascending order, False will return Sorted in descending order</param>
        /// <returns>the SortExpression by BLL property name</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        internal static new SortExpression TranslateAccountSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
            SortExpression se = null;

            String domainPropertyName = GetPropertyNameFromPropertyPath(domainPropertyPath);

            switch (domainPropertyName)
            {
                // Key sorts like the other direct properties, by the BLL path the caller supplies.
                case "Key":
                    {
                        if (isAscending)
                        {
                            se = SortExpression.OrderByAscending(bllPropertyPath);
                        }
                        else
                        {
                            se = SortExpression.OrderByDescending(bllPropertyPath);
                        }
                        break;
                    }
                case "Classification":
                case "Description":
                case "Guid":
                case "ID":
                case "IsInactive":
                    {
                        if (isAscending)
                        {
                            se = SortExpression.OrderByAscending(bllPropertyPath);
                        }
                        else
                        {
                            se = SortExpression.OrderByDescending(bllPropertyPath);
                        }
                        break;
                    }
                default:
                    {
                        se = BaseDomainEntity.TranslateBaseDomainEntitySorter(domainPropertyPath, bllPropertyPath, isAscending);
                        break;
                    }
            }
            return se;
        }
        /// <summary>
        /// Maintains the collection of known BLL to Domain property conversions
        /// </summary>
        private static Dictionary<String, String> s_propertyToWrappedPropertyList = new Dictionary<String, String>()
        {
            {"Type","Classification"},
            {"Description","Description"},
            {"Guid","Guid"},
            {"ID","ID"},
            {"IsInactive","IsInactive"}
        };
        /// <summary>
        /// Does the specified domain property name exist.
        /// </summary>
        /// <param name="propertyName">is the domain entity property to check</param>
        /// <returns>Return True if the domain property exists, otherwise false</returns>
        internal static new bool DoesAccountPropertyExist(string propertyName)
        {
            // The lookup is by domain name, so "Classification" exists but "Type" does not. "Key"
            // is not a value here, so whether it exists depends on the base entity check.
            return (s_propertyToWrappedPropertyList.ContainsValue(propertyName) || BaseDomainEntity.DoesBaseDomainEntityPropertyExist(propertyName));
        }
        /// <summary>
        /// Returns the wrapped property name that corresponds to the given business object's property name.
        /// </summary>
        /// <param name="wrappedPropertyName">Name of the property of the BLL entity.</param>
        /// <returns>The domain follwoing entities property name.</returns>
        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            String propertyName = String.Empty;
            // A BLL name that is not listed is resolved by the base class. TryGetValue sets
            // propertyName to null on a miss, before the base call replaces it.
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out propertyName))
            {
                propertyName = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }
            return propertyName;
        }
        #endregion Implements Internal experimental Contract for ValidatingComponent functionality 

    }
}
