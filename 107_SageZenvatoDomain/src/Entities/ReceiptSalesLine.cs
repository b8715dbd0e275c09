using System;
using System.Collections.Generic;
using System.Linq;
using ZenvatoBLL = Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Domain.Factories;
using Sage.Zenvato.Domain.Exceptions;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;

namespace Sage.Zenvato.Domain.Entities
{
	/// <summary>
	/// A sales item containing sales tax information
	/// </summary>
	[RelatedFrameworkTypesAttribute(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(ZenvatoBLL.CashReceiptDetail))]
	[RelatedFrameworkTypesAttribute(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(ReceiptSalesLineFactory))]
	public class ReceiptSalesLine : CashReceiptDetail, ISalesTaxableLine, ISupportsJobs
	{
		#region Constructor

		//This constructor is internal only.
		internal ReceiptSalesLine(CompanyContext owningContext, ZenvatoBLL.CashReceiptDetail zenvatoEntity)
			: base(owningContext, zenvatoEntity)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Strongly-typed key to this entity.
		/// </summary>
		public EntityReference<ReceiptSalesLine> Key
		{
			get { return (EntityReference<ReceiptSalesLine>)KeyAsBaseType; }
		}

		/// <summary>
		/// Implementation for creating the key from the underlying wrapped entity.
		/// </summary>
		protected override EntityReference GenerateKeyFromWrappedEntity()
		{
			return EntityReference.Create<ReceiptSalesLine>(WrappedEntity.GetKeys());
		}

        /// <summary>
        /// Accessor for the underlying Sage.Zenvato.BusinessLogic.CashReceiptDetail.
        /// </summary>
        internal Sage.Zenvato.BusinessLogic.CashReceiptDetail MyEntity
		{
            get { return (Sage.Zenvato.BusinessLogic.CashReceiptDetail)WrappedEntity; }
		}
		#endregion

		#region Property Wrappers

		/// <summary>
		/// The Job against which this document line is posted.
		/// </summary>
		public EntityReference<Job> JobReference
		{
			get
			{
				// The reference is built lazily from JobRecordNumber and cached;
				// DetachFromDataSource clears the cache so it is rebuilt from the entity.
				if (m_job == null)
				{
					// A blank column (0) still yields a reference wrapping key 0, not null.
					m_job = EntityReference.Create<Job>(new KeyInfo<int>(MyEntity.JobRecordNumber));
				}
				return m_job;
			}
			set
			{
				// This compares references, not keys, so an equal but distinct reference still
				// rewrites the column and raises PostPropertySet.
				if (JobReference != value)
				{
					if (value != null && !value.IsEmpty)
					{
						KeyInfo<int> myKey = value.GetKey<KeyInfo<int>>();
						if (myKey != null)
						{
							MyEntity.JobRecordNumber = myKey.Key;
						}
						else
						{
							//Throw business rule exception because the user provided a key that we can
							//not find a record for.
							throw new RecordNotFoundException(value.ToString(), "");
						}
					}
					else
					{
						//reference set to null; blank out the column
						MyEntity.JobRecordNumber = 0;
					}
					// The cache holds the caller's instance, which can be null; the next get then
					// rebuilds it from the column.
					m_job = value;
					PostPropertySet("JobReference", value);
				}
			}
		}

		/// <summary>
		/// The tax authority to which you pay sales tax on this document line.
		/// </summary>
		public EntityReference<SalesTaxAgency> SalesTaxAgencyReference
		{
			get
			{
				if (m_salesTaxAgency == null)
				{
					// Same lazy caching as JobReference, keyed by TaxAuthorityCode.
					m_salesTaxAgency = EntityReference.Create<SalesTaxAgency>(new KeyInfo<string>(MyEntity.TaxAuthorityCode));
				}
				return m_salesTaxAgency;
			}
			set
			{
				if (SalesTaxAgencyReference != value)
				{
					if (value != null && !value.IsEmpty)
					{
						KeyInfo<string> myKey = value.GetKey<KeyInfo<string>>();
						if (myKey != null)
						{
							MyEntity.TaxAuthorityCode = myKey.Key;
						}
						else
						{
							//Throw business rule exception because the user provided a key that we can
							//not find a record for.
							throw new RecordNotFoundException(value.ToString(), "");
						}
					}
					else
					{
						//reference set to null; blank out the column
						MyEntity.TaxAuthorityCode = string.Empty;
					}
					m_salesTaxAgency = value;
					PostPropertySet("SalesTaxAgencyReference", value);
				}
			}
		}
		#endregion

		#region Reference Properties

		// These are the reference property properties.
		private EntityReference<Job> m_job;
		private EntityReference<SalesTaxAgency> m_salesTaxAgency;

		#endregion

		#region Validation/Cleanup
		/// <summary>
		/// Clears any per-instance private members.
		/// </summary>
		protected override void DetachFromDataSource()
		{
			// Both cached references must be cleared here, or they would go on describing the
			// previous data source.
			m_job = null;
			m_salesTaxAgency = null;
			base.DetachFromDataSource();
		}
		#endregion

		#region Reflection methods used by Query Translation

		// These methods are internal-only private-help functions.
		// They are used during LINQ query translation, among other places.
		// They MUST be kept in sync with the internals of this class,
		// (meaning changes to the property getters/setters may very
		// well require changes to these methods, and vice versa).

		/// <summary>
		/// Maps a domain filtering criteria property path to the corresponding set of wrapped
		/// property paths on the underlying wrapped entity.
		/// </summary>
		internal static string MapReceiptSalesLinePropertyPath(string propertyPath)
		{
			// Get the property name back from the path (without the local GUID if present)
            string myProperty = string.Empty;
			// Every case here must match a key in s_propertyToWrappedPropertyList and the other
			// translation methods; anything unmatched is passed to CashReceiptDetail.
			switch (GetPropertyNameFromPropertyPath(propertyPath))
			{
				case "Key":
					// A key filter maps onto the wrapped GUID column, which matches the Guid key
					// unpacked in TransformReceiptSalesLinePropertyValue.
					myProperty = "GUID";
					break;
				case "JobReference":
					myProperty = "JobRecordNumber";
					break;
				case "SalesTaxAgencyReference":
					myProperty = "TaxAuthorityCode";
					break;
				case "SalesTaxType":
					// Only the column name maps here; filter values are shifted to the zero-based
					// storage by TransformReceiptSalesLinePropertyValue.
					myProperty = "SalesTaxType";
					break;
				default:
					myProperty = CashReceiptDetail.MapCashReceiptDetailPropertyPath(propertyPath);
					break;
			}
            return myProperty;
		}

		/// <summary>
		/// Performs any per-property value parameter transformations needed to
		/// transform a passed domain value into one usable by the BLL.
		/// </summary>
		internal static object TransformReceiptSalesLinePropertyValue(string propertyPath, object value)
		{
            // This method is provided to work around potentially undesirable
            // semantics of associated-ref properties in the BLL.  Since some domain
            // properties are actually wrapping associations, we cannot just allow
            // the filter components to restrict on the domain instance types
            // (i.e. they won't work right in the database), so they are forced (by exception)
            // to use key-only references.  This method will unpack those key-only
            // references and convert them to a suitable form to return the "wrapped property"
            // value.
            // Additional transformations that need to be done on individual property values
            // may be added to this method on a per-property-name basis.
			object myNewValue = value;
			switch (GetPropertyNameFromPropertyPath(propertyPath))
			{
                case "Key":
                    // Only a key-only reference can be turned into a column value; any other value
                    // type is rejected.
                    if (value is EntityReference<ReceiptSalesLine>)
                    {
                        KeyInfo<System.Guid> keyInfo = ((EntityReference<ReceiptSalesLine>)value).GetKey<KeyInfo<System.Guid>>();
                        // If the reference has no Guid key, the value is passed through
                        // untransformed rather than rejected.
                        if (keyInfo != null)
                        {
                            myNewValue = keyInfo.Key;
                        }
                    }
                    else
                    {
                        throw new System.ArgumentException(String.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;
				case "JobReference":
					// Translate the reference into the supporting key.
					// We need to convert a FilterPropertyEPE<Job, Key>
					// into a FilterPropertyEPE<CashReceiptDetail, 'JobRecordNumber'>.
					if (value is EntityReference<Job>)
					{
						KeyInfo<int> myJobKeyInfo = ((EntityReference<Job>)value).GetKey<KeyInfo<int>>();
						// A reference without an int key leaves the reference itself as the filter
						// value.
						if (myJobKeyInfo != null)
						{
							myNewValue = myJobKeyInfo.Key;
						}
					}
					else
					{
						System.ArgumentException myArgExc = new System.ArgumentException(String.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
						throw myArgExc;
					}
					break;
				case "SalesTaxAgencyReference":
					// Translate the reference into the supporting key.
					// We need to convert a FilterPropertyEPE<SalesTaxAgency, Key>
					// into a FilterPropertyEPE<CashReceiptDetail, 'TaxAuthorityCode'>.
					if (value is EntityReference<SalesTaxAgency>)
					{
						KeyInfo<string> mySalesTaxAgencyKeyInfo = ((EntityReference<SalesTaxAgency>)value).GetKey<KeyInfo<string>>();
						// A reference without a string key leaves the reference itself as the
						// filter value.
						if (mySalesTaxAgencyKeyInfo != null)
						{
							myNewValue = mySalesTaxAgencyKeyInfo.Key;
						}
					}
					else
					{
						System.ArgumentException myArgExc = new System.ArgumentException(String.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
						throw myArgExc;
					}
					break;
				case "SalesTaxType":
					// The domain value is one-based; the wrapped column is zero-based and unsigned.
					if (value != null)
						myNewValue = Convert.ToUInt32(Convert.ToInt32(value) - 1);
					break;
				default:
					myNewValue = CashReceiptDetail.TransformCashReceiptDetailPropertyValue(propertyPath, value);
					break;
			}
			return myNewValue;
		}

		/// <summary>
		/// Performs any per-property query translation into clauses on more child-like
		/// types contained within this entity as a wrapping reference.
		/// </summary>
		internal static FilterExpression TranslateReceiptSalesLinePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
		{
			FilterExpression myExpr = null;
			switch (GetPropertyNameFromPropertyPath(propertyPath))
			{
				case "Key":
					// Key and the reference properties need no child-type rewrite and go back
					// unchanged for the outer translator.
					myExpr = propExpr;
					break;
				case "JobReference":
				case "SalesTaxAgencyReference":
				case "SalesTaxType":
					// Pass back the unmodified FilterExpression for outer re-write.
					myExpr = propExpr;
					break;
				default:
					myExpr = CashReceiptDetail.TranslateCashReceiptDetailPropertyFilterExpression(propExpr, propertyPath);
					break;
			}
			return myExpr;
		}

		/// <summary>
		/// Performs any per-property query translation into sorters on more
		/// child-like types contained within this entity as a wrapping reference.
		/// </summary>
		internal static SortExpression TranslateReceiptSalesLineSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
		{
			SortExpression myExpr = null;
			switch (GetPropertyNameFromPropertyPath(domainPropertyPath))
			{
				case "Key":
					// The sort uses the already-mapped BLL path, so ordering follows the stored
					// column: job number, authority code, or zero-based tax type.
					if (isAscending)
					{
						myExpr = SortExpression.OrderByAscending(bllPropertyPath);
					}
					else
					{
						myExpr = SortExpression.OrderByDescending(bllPropertyPath);
					}
					break;
				case "JobReference":
				case "SalesTaxAgencyReference":
				case "SalesTaxType":
					if (isAscending)
					{
						myExpr = SortExpression.OrderByAscending(bllPropertyPath);
					}
					else
					{
						myExpr = SortExpression.OrderByDescending(bllPropertyPath);
					}
					break;
				default:
					myExpr = CashReceiptDetail.TranslateCashReceiptDetailSorter(domainPropertyPath, bllPropertyPath, isAscending);
					break;
			}
			return myExpr;
		}

		/// <summary>
		/// Overridden here to provide mapping for wrapped reference properties
		/// that need to be returned as a reference property by the domain wrapper.
		/// </summary>
		internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
		{
			string myValue = string.Empty;
			// Wrapped names unknown to this class fall back to CashReceiptDetail.
			if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out myValue))
			{
				myValue = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
			}
			return myValue;
		}

		/// <summary>
		/// Maps wrapped property names to the domain property names that wrap them.
		/// </summary>
		private static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>
		{
			{ "JobRecordNumber", "JobReference" },
			{ "TaxAuthorityCode", "SalesTaxAgencyReference" },
			{ "SalesTaxType", "SalesTaxType" }
		};

		/// <summary>
		/// Determines whether this entity implements the provided domain property name.
		/// </summary>
		internal static bool DoesReceiptSalesLinePropertyExist(string propertyName)
		{
			return s_propertyToWrappedPropertyList.ContainsValue(propertyName) || CashReceiptDetail.DoesCashReceiptDetailPropertyExist(propertyName);
		}

		#endregion

		#region ISalesTaxableLine
		decimal ISalesTaxableLine.AmountForTax
		{
			// The taxable amount is the full line Amount.
			get { return this.Amount; }
		}
		int ISalesTaxableLine.SalesTaxType
		{
			get { return this.SalesTaxType; }
		}

        /// <summary>
        /// The sales tax type on this document line.
        /// </summary>
        public int SalesTaxType
        {
            get
            {
                // The wrapped column is zero-based and unsigned while the domain value is
                // one-based, so a stored 0 reads as 1 and a stored 2 reads as 3.
                return Convert.ToInt32(MyEntity.SalesTaxType + 1);
            }
            set
            {
                try
                {
                    // Comparing against the translated getter means setting the current value
                    // writes nothing and raises no PostPropertySet.
                    if (this.SalesTaxType != value)
                    {
                        // Convert.ToUInt32 throws OverflowException for any value below 1, since 0
                        // - 1 is -1; that exception is rethrown through ExceptionTranslator like
                        // any other failure.
                        MyEntity.SalesTaxType = Convert.ToUInt32(value - 1);
                        PostPropertySet("SalesTaxType", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }
		#endregion

		#region Business Methods/Validations
			
		internal override void PreSave()
			{
				base.PreSave();
			}
                
		/// <summary>
		/// This event will be handling any defaulting of the Tax Code that needs to occur when the
		/// Inventory Item is changed by an API user.  If the Tax Code is overwritten at a later time
		/// then that fine.  The system will not attempt to "re-default" the value.  Once it is set
		/// it is set.
		/// </summary>
		protected override void OnPropertyChanged(string propertyName)
		{
            if(propertyName == "InventoryItemReference")
            {
                // Inventory items can default the SalesTaxType if they are set
                var me = this.InventoryItemReference;
                // An empty or null inventory reference leaves SalesTaxType unchanged.
                if (me != null && !me.IsEmpty)
                {
                    InventoryItem myItem;
                    // If the item cannot be loaded, SalesTaxType keeps its current value and no
                    // exception is raised.
                    if (Context.Factories.InventoryItemFactory.TryLoad(me, out myItem))
                    {
                        // Goes through the public setter, so the one-based conversion and the
                        // change notification both apply; this runs on every change of
                        // InventoryItemReference and replaces whatever SalesTaxType was set
                        // before.
                        this.SalesTaxType = myItem.SalesTaxType;
                    }
                }
            }
            // The base handler runs after the defaulting, so it sees the new SalesTaxType already
            // in place.
            base.OnPropertyChanged(propertyName);
        }
		
		#endregion
		
	} //ReceiptSalesLine
} //Sage.Zenvato.Domain.Entities
