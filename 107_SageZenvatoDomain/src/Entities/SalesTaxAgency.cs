/*
 * Wraps a business-logic SalesTaxAuthority as a domain sales tax agency with a GL account, a payee
 * vendor, a description, an ID and a tax rate calculation. The account and vendor references are
 * built lazily from the wrapped record numbers and cached. Their setters write the record number
 * back and raise PostPropertySet, and DetachFromDataSource clears all three cached objects so they
 * are rebuilt from the wrapped entity. The static Map, Transform, Translate and sorter methods
 * convert domain property paths and query values into wrapped-entity terms, and fall back to the
 * BaseDomainEntity versions for any name not handled here.
 */
using System;
using System.Collections.Generic;

using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Domain;
using Sage.Zenvato.Domain.Entities;
using Sage.Zenvato.Domain.Exceptions;
using Sage.Zenvato.Domain.Factories;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.Domain.Entities
{
	/// <summary>
	///		SalesTaxAgency
	/// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(Sage.Zenvato.BusinessLogic.SalesTaxAuthority))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(SalesTaxAgencyFactory))]
    public class SalesTaxAgency :
        BaseDomainEntity
    {
        #region Instance Fields

		/// <summary>
		/// Cached GL account reference built from MyEntity.GLAcntNumber; null means rebuild on next
		/// read.
		/// </summary>
		private EntityReference<Account> m_accountReference;
		/// <summary>
		/// Cached payee vendor reference built from MyEntity.VendorRecordNumber; null means rebuild
		/// on next read.
		/// </summary>
		private EntityReference<Vendor> m_payeeVendorReference;
		/// <summary>
		/// Cached rate calculation built from MyEntity.Rate; it has no setter and is only reset by
		/// DetachFromDataSource.
		/// </summary>
		private SalesTaxRateCalculation m_rateCalculation;

        #endregion Instance Fields

        #region Instance Construction

		/// <summary>
		/// All persisted values live in the wrapped SalesTaxAuthority handed to the base class;
		/// this type adds only cached views of them.
		/// </summary>
		internal SalesTaxAgency( CompanyContext owningContext, Sage.Zenvato.BusinessLogic.SalesTaxAuthority zenvatoEntity )
			: 
			base( owningContext, zenvatoEntity ) 
		{ 
		}

        #endregion Instance Construction

        #region Instance Properties

        /// <summary>
        /// Gets the object key for this DomainEntity
        /// </summary>
        public new EntityReference<SalesTaxAgency> Key
        {
            // The base key comes from GenerateKeyFromWrappedEntity below, which creates an
            // EntityReference<SalesTaxAgency>, so the cast matches it.
            get { return (EntityReference<SalesTaxAgency>)base.KeyAsBaseType; }
        }

		/// <summary>
        /// Generates an object key from the values within this DomainEntity's
        /// wrapped entity.
        /// </summary>
        protected override EntityReference GenerateKeyFromWrappedEntity()
        {
            // Builds the key from the key values the wrapped authority reports.
            return EntityReference.Create<SalesTaxAgency>(this.WrappedEntity.GetKeys());
        }
        
        /// <summary>
        ///		The BLL entity that is being wrapped
        /// </summary>
        internal Sage.Zenvato.BusinessLogic.SalesTaxAuthority MyEntity
        {
            get
            {
                // The constructor only accepts a SalesTaxAuthority, so this cast matches the
                // wrapped entity.
                return (Sage.Zenvato.BusinessLogic.SalesTaxAuthority)this.WrappedEntity;
            }
        }
        /// <summary>
        /// Gets or sets on EntityReference to a GL account record.
        /// </summary>
        public EntityReference<Account> AccountReference
        {
            get
            {
                if (m_accountReference == null)
                {
                    // An account number of 0 still produces a reference wrapping key 0, not null.
                    m_accountReference = EntityReference.Create<Account>(new KeyInfo<int>(MyEntity.GLAcntNumber));
                }
                return m_accountReference;
            }
            set
            {
                // Reading AccountReference here fills the cache first, so the comparison uses the
                // current wrapped value and an equal assignment raises no notification.
                if (AccountReference != value)
                {
                    // Null and empty references both clear the account by writing 0.
                    if (value != null && !value.IsEmpty)
                    {
						KeyInfo<int> key = value.GetKey<KeyInfo<int>>();
                        // A non-empty reference without an int KeyInfo key cannot become an
                        // account number, so the setter throws before changing the wrapped entity.
                        if (null != key)
                        {
                            MyEntity.GLAcntNumber = key.Key;
                        }
                        else
                        {
                            throw new RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else
                    {
                        MyEntity.GLAcntNumber = 0;
                    }
                    // The cache stores the value as assigned; a null here makes the next read
                    // rebuild from the 0 just written.
                    m_accountReference = value;

                    this.PostPropertySet("AccountReference", value);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the Description.
        /// </summary>
        public String Description
        {
            get
            {
                return this.MyEntity.Description;
            }
            set
            {
                try
                {
                    // Notification is raised only when the text actually changes.
                    if (this.Description != value)
                    {
                        this.MyEntity.Description = value;
                        this.PostPropertySet("Description", value);
                    }
                }
                catch (Exception e)
                {
                    // Any failure from the wrapped entity, including rejection of the new value,
                    // is rethrown through the domain exception translator; PostPropertySet is not
                    // reached in that case.
                    throw ExceptionTranslator.TranslateDomainException(this, e);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        public String ID
        {
            get
            {
                return this.MyEntity.ID;
            }
            set
            {
                try
                {
                    // Same pattern as Description: compare, write to the wrapped entity, then
                    // notify, with failures translated.
                    if (this.ID != value)
                    {
                        this.MyEntity.ID = value;
                        this.PostPropertySet("ID", value);
                    }
                }
                catch (Exception e)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, e);
                }
            }
        }
        /// <summary>
        /// Gets or sets an EntityReference to a vendor Name record.        
        /// </summary>
        public EntityReference<Vendor> PayeeVendorReference
        {
            get
            {
                if (m_payeeVendorReference == null)
                {
                    // A vendor record number of 0 still gives a non-null reference wrapping key 0.
                    m_payeeVendorReference = EntityReference.Create<Vendor>(new KeyInfo<int>(MyEntity.VendorRecordNumber));
                }
                return m_payeeVendorReference;
            }
            set
            {
                // The getter runs first, so the cache holds the current wrapped vendor before
                // comparison.
                if (PayeeVendorReference != value)
                {
                    if (value != null && !value.IsEmpty)
                    {
						KeyInfo<int> key = value.GetKey<KeyInfo<int>>();
                        if (null != key)
                        {
                            // Only an int key can be stored; other key types cause
                            // RecordNotFoundException below.
                            MyEntity.VendorRecordNumber = key.Key;
                        }
                        else
                        {
                            throw new RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else
                    {
                        // Null or empty clears the payee by writing record number 0.
                        MyEntity.VendorRecordNumber = 0;
                    }
                    // Assigned before notification so listeners reading PayeeVendorReference see
                    // the new value.
                    m_payeeVendorReference = value;

                    this.PostPropertySet("PayeeVendorReference", value);
                }
            }
        }

        protected override void DetachFromDataSource()
        {
            // All three caches are cleared before the base detaches, so the next reads rebuild
            // them from the wrapped entity's current data.
            m_accountReference = null;
            m_payeeVendorReference = null;
            m_rateCalculation = null;
            base.DetachFromDataSource();
        }

        #endregion Instance Properties

        #region Class Methods and Properties

        /// <summary>
        /// Returns the wrapped property name for a domain property path; Description and ID keep
        /// their names, the two references map to their record-number fields, and Key maps to
        /// "Guid".
        /// </summary>
        internal static string MapSalesTaxAgencyPropertyPath( string propertyPath )
        {
            string mappedPropertyPath = string.Empty;
            
            switch ( BaseDomainEntity.GetPropertyNameFromPropertyPath( propertyPath ) )
            {
                case "Key":
                    mappedPropertyPath = "Guid";
                    break;                
                case "AccountReference":
                    mappedPropertyPath = "GLAcntNumber";
                    break;

                case "Description":
                    mappedPropertyPath = "Description";
                    break;

                case "ID":
                    mappedPropertyPath = "ID";
                    break;
                case "PayeeVendorReference":
                    mappedPropertyPath = "VendorRecordNumber";
                    break;

                default:
                    // Any other name, including RateCalculation, is left to the BaseDomainEntity
                    // mapping.
                    mappedPropertyPath = BaseDomainEntity.MapBaseDomainEntityPropertyPath( propertyPath );
                    break;
            }
            
            return mappedPropertyPath;            
        }

        /// <summary>
        /// Converts a query value for a domain property into what the wrapped entity stores: an
        /// EntityReference becomes its key value, and plain properties such as Description and ID
        /// pass through BaseDomainEntity unchanged or as that method decides.
        /// </summary>
        internal static object TransformSalesTaxAgencyPropertyValue( string propertyPath, object value )
        {
            object transformedPropertyValue = value;
            
            string propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath( propertyPath );
            switch ( propertyName )
            {
                case "Key":
                    // A value of any other type, including null, throws ArgumentException, because
                    // reference properties can only be filtered by reference.
                    if ( value is EntityReference<SalesTaxAgency> )
                    {
                        KeyInfo<Guid> info = ( ( EntityReference<SalesTaxAgency> )value ).GetKey<KeyInfo<Guid>>();
                        // If the reference has no Guid key, the reference object itself is
                        // returned unchanged.
                        if ( null != info )
                        {
                            transformedPropertyValue = info.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(
                            String.Format( "Invalid filter construct: " +
                            "use EntityReference instances when filtering on " +
                            "EntityReference property '{0}'", propertyPath ) );
							
                    }
                    break;

                case "AccountReference":
                    if ( value is EntityReference<Account> )
                    {
                        // For example, an Account reference wrapping key 4000 becomes the int 4000
                        // to compare with GLAcntNumber.
                        KeyInfo<int> info = ( ( EntityReference<Account> )value ).GetKey<KeyInfo<int>>();
                        if ( null != info )
                        {
                            transformedPropertyValue = info.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(
                            String.Format( "Invalid filter construct: " +
                            "use EntityReference instances when filtering on " +
                            "EntityReference property '{0}'", propertyPath ) );
							
                    }
                    break;

                case "PayeeVendorReference":
                    if ( value is EntityReference<Vendor> )
                    {
                        // The payee vendor reference reduces to its int vendor record number in
                        // the same way.
                        KeyInfo<int> info = ( ( EntityReference<Vendor> )value ).GetKey<KeyInfo<int>>();
                        if ( null != info )
                        {
                            transformedPropertyValue = info.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(
                            String.Format( "Invalid filter construct: " +
                            "use EntityReference instances when filtering on " +
                            "EntityReference property '{0}'", propertyPath ) );
							
                    }
                    break;
                    
                default:
                    transformedPropertyValue = BaseDomainEntity.TransformBaseDomainEntityPropertyValue( propertyPath, value );
                    break;
            }
            
            return transformedPropertyValue;
        }

        /// <summary>
        /// All five properties handled here keep the filter expression as given; only other names
        /// go through the BaseDomainEntity translation.
        /// </summary>
        internal static FilterExpression TranslateSalesTaxAgencyPropertyFilterExpression( PropertyFilterExpression propExpr, string propertyPath )
        {                    
            FilterExpression translatedFilterExpresssion = null;
            
            switch ( BaseDomainEntity.GetPropertyNameFromPropertyPath( propertyPath ) )
            {
                case "Key":
                    translatedFilterExpresssion = propExpr;
                    break;
                case "AccountReference":
                    translatedFilterExpresssion = propExpr;
                    break;
                case "Description":
                    translatedFilterExpresssion = propExpr;
                    break;
                case "ID":
                    translatedFilterExpresssion = propExpr;
                    break;
                case "PayeeVendorReference":
                    translatedFilterExpresssion = propExpr;
                    break;

                default:
                    translatedFilterExpresssion = BaseDomainEntity.TranslateBaseDomainEntityPropertyFilterExpression( propExpr, propertyPath );
                    break;
            }
            
            return translatedFilterExpresssion;
        }

        /// <summary>
        /// bllPropertyPath is already the mapped wrapped name, so each listed property sorts on its
        /// stored field, for example AccountReference on GLAcntNumber, in the requested direction.
        /// </summary>
        internal static SortExpression TranslateSalesTaxAgencySorter( string domainPropertyPath, 
            string bllPropertyPath, bool isAscending )
        {
            SortExpression sorter = null;
            
            switch ( BaseDomainEntity.GetPropertyNameFromPropertyPath( domainPropertyPath ) )
            {
                case "Key":
                    if ( isAscending )
                    {
                        sorter = SortExpression.OrderByAscending(bllPropertyPath);
                    }
                    else
                    {
                        sorter = SortExpression.OrderByDescending(bllPropertyPath);
                    }
                    break;
                case "AccountReference":
                    if (isAscending)
                    {
                        sorter = SortExpression.OrderByAscending(bllPropertyPath);
                    }
                    else
                    {
                        sorter = SortExpression.OrderByDescending(bllPropertyPath);
                    }
                    break;
                case "Description":
                    if (isAscending)
                    {
                        sorter = SortExpression.OrderByAscending(bllPropertyPath);
                    }
                    else
                    {
                        sorter = SortExpression.OrderByDescending(bllPropertyPath);
                    }
                    break;
                case "ID":
                    if (isAscending)
                    {
                        sorter = SortExpression.OrderByAscending(bllPropertyPath);
                    }
                    else
                    {
                        sorter = SortExpression.OrderByDescending(bllPropertyPath);
                    }
                    break;
                case "PayeeVendorReference":
                    if (isAscending)
                    {
                        sorter = SortExpression.OrderByAscending(bllPropertyPath);
                    }
                    else
                    {
                        sorter = SortExpression.OrderByDescending(bllPropertyPath);
                    }
                    break;
                default:
                    // Properties not listed, RateCalculation among them, get whatever ordering the
                    // BaseDomainEntity sorter produces.
                    sorter = BaseDomainEntity.TranslateBaseDomainEntitySorter( domainPropertyPath, bllPropertyPath, isAscending );
                    break;
            }
            
            return sorter;
        }

        /// <summary>
        /// Keys are wrapped property names and values are domain property names; Rate is listed so
        /// that a change to the wrapped rate is reported as RateCalculation.
        /// </summary>
        static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>
            {
                {"GLAcntNumber", "AccountReference"},
                {"Description", "Description"},
                {"ID", "ID"},
                {"VendorRecordNumber", "PayeeVendorReference"},
                {"Rate", "RateCalculation"}
            };

        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string propertyName = string.Empty;
            // Unlisted wrapped names fall back to the base lookup.
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out propertyName))
            {
                propertyName = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }
            return propertyName;
        }

        internal static bool DoesSalesTaxAgencyPropertyExist( string propertyName )
        {
            // Matches against the dictionary's values, the domain names, so "AccountReference" and
            // "RateCalculation" exist but "GLAcntNumber" exists only if the base reports it.
            return s_propertyToWrappedPropertyList.ContainsValue( propertyName )
                || BaseDomainEntity.DoesBaseDomainEntityPropertyExist( propertyName );
        }

        #endregion Class Methods and Properties

        /// <summary>
        /// Gets an object that encapsulates logic to calculate this 
        ///   authority's tax rate on a given amount.
        /// </summary>
        public SalesTaxRateCalculation RateCalculation
        {
            get
            {
                if (m_rateCalculation == null)
                {
                    // The calculation type is fixed when it is first built; a later change to the
                    // wrapped rate is not picked up until the cache is cleared.
                    var bllRate = this.MyEntity.Rate;
                    if (bllRate.UsesFormula)
                    {
                        // A formula rate applies Rate1 up to RateChangeAt and Rate2 beyond it; the
                        // final flag is true only when the tax basis is total taxable sales.
                        m_rateCalculation = new TwoLevelSalesTaxRateCalculation(bllRate.Rate1, bllRate.RateChangeAt, bllRate.Rate2, (bllRate.TaxBasis == SalesTaxBasisType.TotalTaxableSales));
                    }
                    else
                    {
                        // Without a formula, only Rate1 is used, as a single flat rate.
                        m_rateCalculation = new FixedRateSalesTaxRateCalculation(bllRate.Rate1);
                    }
                }
                return m_rateCalculation;
            }
        }

        /// <summary>
        /// Calculates the amount that should be charged in tax against a given taxableAmount.
        /// </summary>
        /// <param name="taxableAmount">The amount to calculate tax against, prior to when
        /// the tax is calculated.</param>
        /// <returns>Returns the calculated tax amount.</returns>
        public decimal CalculateTax(decimal taxableAmount)
        {
            // Computes directly from the wrapped rate object, not through the cached
            // RateCalculation.
            return this.MyEntity.Rate.CalculateTax(taxableAmount);
        }
    }
}
