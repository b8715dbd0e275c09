/*
 * Wraps a business-logic purchase invoice record as a domain entity and exposes its fields under
 * domain names. Getters read through MyEntity. Most setters write the wrapped field only when the
 * value differs, then call PostPropertySet, and pass failures through ExceptionTranslator.
 * Line-item views are filtered EntityLists built lazily over PurchaseInvoiceDetails; they and the
 * cached references are dropped in DetachFromDataSource so they are rebuilt on next access. Static
 * helpers map domain property paths, filter values, filters and sorts onto wrapped names, and
 * amounts are negated on the way in and out. Adding a purchase order line checks its order and
 * vendor first and records the order's reference number on the invoice.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Sage.Zenvato.Domain.Collections.Generic;
using Sage.Zenvato.Domain.Exceptions;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using ZenvatoDataTypes = Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.Domain.Entities
{
	using Sage.Zenvato.Domain.Validations;

	/// <summary>
	/// PurchaseInvoice represents a Bill in UI.
	/// </summary>
	[Sage.DALRONO.RALNONO.Framework.BusinessLogic.RelatedFrameworkTypes( Sage.DALRONO.RALNONO.Framework.BusinessLogic.RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof( Sage.Zenvato.BusinessLogic.PurchaseInvoice ) )]
	[Sage.DALRONO.RALNONO.Framework.BusinessLogic.RelatedFrameworkTypes( Sage.DALRONO.RALNONO.Framework.BusinessLogic.RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof( Sage.Zenvato.Domain.Factories.PurchaseInvoiceFactory ) )]
	[Sage.DALRONO.RALNONO.Framework.BusinessLogic.RelatedFrameworkTypes( Sage.DALRONO.RALNONO.Framework.BusinessLogic.RelatedFrameworkTypesAttribute.Category.CollectionDataSinkClass, typeof( TransactionDataSink<> ) )]
	public class PurchaseInvoice : AccountingInvoice
	{
		/// <summary>
		/// Cached view of detail rows that carry a purchase order detail reference; built on first
		/// ApplyToOrderLines access.
		/// </summary>
		EntityList<PurchaseInvoiceOrderLine> m_applyToOrderLines;

		/// <summary>
		/// Cached view of normal, positive-numbered detail rows not linked to another transaction;
		/// built on first ApplyToPurchasesLines access.
		/// </summary>
		EntityList<PurchaseInvoicePurchasesLine> m_applyToPurchasesLines;

		/// <summary>
		/// Cached customer reference built from DropShipRecordNumber; a null value makes the getter
		/// rebuild it.
		/// </summary>
		EntityReference<Customer> m_customerReference;

		/// <summary>
		/// Cached domain wrapper over the wrapped entity's detail list; the other line views filter
		/// this list.
		/// </summary>
		EntityList<PurchaseInvoiceDetail> m_purchaseInvoiceDetails;

		/// <summary>
		/// Cached vendor reference built from LedgerKey.RecordNumber; a null value makes the getter
		/// rebuild it.
		/// </summary>
		EntityReference<Vendor> m_vendorReference;

		/// <summary>
		/// Cached view of retainage rows; built on first WithholdRetainageLines access.
		/// </summary>
		EntityList<PurchaseInvoiceRetainageLine> m_withholdRetainageLines;

		#region constructors
		internal PurchaseInvoice( CompanyContext owningContext, Sage.Zenvato.BusinessLogic.PurchaseInvoice zenvatoEntity )
			: base( owningContext, zenvatoEntity )
		{
		}

		#endregion

		#region properties
		public EntityReference<PurchaseInvoice> Key
		{
			get
			{
				return (EntityReference<PurchaseInvoice>)this.KeyAsBaseType;
			}
		}

		/// <summary>
		/// Builds the typed reference from whatever keys the wrapped entity reports.
		/// </summary>
		protected override EntityReference GenerateKeyFromWrappedEntity()
		{
			return EntityReference.Create<PurchaseInvoice>( this.WrappedEntity.GetKeys() );
		}

		internal Sage.Zenvato.BusinessLogic.PurchaseInvoice MyEntity
		{
			get { return (Sage.Zenvato.BusinessLogic.PurchaseInvoice)this.WrappedEntity; }
		}

		/// <summary>
		/// The domain amount is the negation of the stored MainAmount: a stored -150.00 reads as
		/// 150.00, and setting 200.00 stores -200.00.
		/// </summary>
		public override decimal Amount
		{
			get { return -this.MyEntity.MainAmount; }
			set
			{
				try
				{
					// An equal value skips both the write and the change notification.
					if ( this.Amount != value )
					{
						this.MyEntity.MainAmount = -value;
						this.PostPropertySet( "Amount", value );
					}
				}
				catch ( Exception ex )
				{
					throw ExceptionTranslator.TranslateDomainException( this, ex );
				}
			}
		}

		public EntityReference<Customer> CustomerReference
		{
			get
			{
				// Built on first read from the stored drop-ship record number as an unsigned key,
				// so a stored 0 still yields a reference.
				if ( this.m_customerReference == null )
				{
					this.m_customerReference = EntityReference.Create<Customer>( new KeyInfo<uint>( this.MyEntity.DropShipRecordNumber ) );
				}

				return this.m_customerReference;
			}

			set
			{
				// Unlike the plain field setters, this setter has no try/catch, so its exceptions
				// reach the caller untranslated.
				if ( this.CustomerReference != value )
				{
					// A null or empty reference clears the stored number to 0; a non-empty
					// reference without an unsigned key is rejected.
					if ( value != null && !value.IsEmpty )
					{
						KeyInfo<uint> ki = value.GetKey<KeyInfo<uint>>();
						if ( ki != null )
						{
							this.MyEntity.DropShipRecordNumber = ki.Key;
						}
						else
						{
							throw new RecordNotFoundException( value.ToString(), string.Empty );
						}
					}
					else
					{
						this.MyEntity.DropShipRecordNumber = 0;
					}

					// The passed instance is cached as is, so after assigning null the next read
					// rebuilds a reference from the stored 0.
					this.m_customerReference = value;

					this.PostPropertySet( "CustomerReference", value );
				}
			}
		}

		public string CustomerSalesOrderNumber
		{
			get
			{
				return this.MyEntity.CustomerSONo;
			}

			set
			{
				try
				{
					if ( this.CustomerSalesOrderNumber != value )
					{
						this.MyEntity.CustomerSONo = value;
						this.PostPropertySet( "CustomerSalesOrderNumber", value );
					}
				}
				catch ( Exception ex )
				{
					throw ExceptionTranslator.TranslateDomainException( this, ex );
				}
			}
		}

		public bool PrintVendorNoteAfterLineItems
		{
			get
			{
				// The wrapped flag is numeric; any nonzero value reads as true, and writing stores
				// 1 or 0.
				return Convert.ToBoolean( this.MyEntity.PrintCommentAtEnd );
			}

			set
			{
				try
				{
					if ( this.PrintVendorNoteAfterLineItems != value )
					{
						this.MyEntity.PrintCommentAtEnd = Convert.ToUInt16( value );
						this.PostPropertySet( "PrintVendorNoteAfterLineItems", value );
					}
				}
				catch ( Exception ex )
				{
					throw ExceptionTranslator.TranslateDomainException( this, ex );
				}
			}
		}

		public EntityList<PurchaseInvoiceDetail> PurchaseInvoiceDetails
		{
			get
			{
				if ( this.m_purchaseInvoiceDetails == null )
				{
					// The field is assigned before SetParentForLineItems runs, so that method's
					// read of this property returns the cached list instead of re-entering this
					// block.
					this.m_purchaseInvoiceDetails =
						new EntityList<PurchaseInvoiceDetail>( this.Context, this.MyEntity.PurchaseInvoiceDetails );

					this.SetParentForLineItems();

					// Handlers are attached once, when the wrapper is first built, so later
					// additions get their parent set in OnTransactionDetails_ListChanged.
					this.m_purchaseInvoiceDetails.ListChanged += this.TransactionDetails_ListChanged;
					this.m_purchaseInvoiceDetails.RemovedItem += this.TransactionDetails_RemovedItem;
				}

				return this.m_purchaseInvoiceDetails;
			}
		}

		public string VendorNote
		{
			get
			{
				return this.MyEntity.Comment;
			}

			set
			{
				try
				{
					if ( this.VendorNote != value )
					{
						this.MyEntity.Comment = value;
						this.PostPropertySet( "VendorNote", value );
					}
				}
				catch ( Exception ex )
				{
					throw ExceptionTranslator.TranslateDomainException( this, ex );
				}
			}
		}

		public EntityReference<Vendor> VendorReference
		{
			get
			{
				if ( this.m_vendorReference == null )
				{
					// Vendor keys are signed integers taken from the ledger key's record number,
					// unlike the unsigned customer key.
					this.m_vendorReference = EntityReference.Create<Vendor>( new KeyInfo<int>( this.MyEntity.LedgerKey.RecordNumber ) );
				}

				return this.m_vendorReference;
			}

			set
			{
				if ( this.VendorReference != value )
				{
					// Same rules as CustomerReference: empty or null clears the record number to
					// 0, and a reference without an int key throws.
					if ( value != null && !value.IsEmpty )
					{
						KeyInfo<int> ki = value.GetKey<KeyInfo<int>>();
						if ( ki != null )
						{
							this.MyEntity.LedgerKey.RecordNumber = ki.Key;
						}
						else
						{
							throw new RecordNotFoundException( value.ToString(), string.Empty );
						}
					}
					else
					{
						this.MyEntity.LedgerKey.RecordNumber = 0;
					}

					this.m_vendorReference = value;

					this.PostPropertySet( "VendorReference", value );
				}
			}
		}

		public Int32 WaitingForBill
		{
			// Stored as an unsigned 16-bit value; the setter's Convert.ToUInt16 throws for values
			// below 0 or above 65535, which the catch translates.
			get { return Convert.ToInt32( this.MyEntity.WaitingForBill ); }

			set
			{
				try
				{
					if ( this.WaitingForBill != value )
					{
						this.MyEntity.WaitingForBill = Convert.ToUInt16( value );
						this.PostPropertySet( "WaitingForBill", value );
					}
				}
				catch ( Exception ex )
				{
					throw ExceptionTranslator.TranslateDomainException( this, ex );
				}
			}
		}

		private EntityList<PurchaseInvoiceDetail> m_rows;
		public EntityList<PurchaseInvoiceDetail> Rows {
			get {
				if (m_rows == null) {
					// Filters AllTransactionLines down to normal rows with a row number above 0;
					// rows numbered 0 or of other row types are left out.
					m_rows = 
						new EntityList<PurchaseInvoiceDetail>(Context,
						AllTransactionLines,
						delegate(PurchaseInvoiceDetail detail) {
							return ((detail.RowNumber > 0) && (detail.RowType == ZenvatoDataTypes.JrnlRowType.Normal));
						});
				}

				return m_rows;
			}
		}
		#endregion

		#region methods

		protected override void OnTransactionDetails_ListChanged( object sender, ListChangedEventArgs e )
		{
			// Base handling runs first; then an added item has its parent set here, covering items
			// added after the wrapper list was built.
			base.OnTransactionDetails_ListChanged( sender, e );

			// handle the situation where the background entity gets instantiated after the domain layer collection
			if ( e.ListChangedType == ListChangedType.ItemAdded )
			{
				// NewIndex is read against PurchaseInvoiceDetails, the list whose event this
				// handler was attached to.
				this.PurchaseInvoiceDetails[ e.NewIndex ].SetParentInfo( this, "PurchaseInvoiceDetails" );
			}
		}
		#endregion

		#region Private Support Code

		/// <summary>
		/// Every cached view and reference is nulled before base detaching, so each is rebuilt from
		/// the newly wrapped data on next access.
		/// </summary>
		protected override void DetachFromDataSource()
		{
			this.m_applyToOrderLines = null;
			this.m_applyToPurchasesLines = null;
			this.m_customerReference = null;
			this.m_purchaseInvoiceDetails = null;
			this.m_rows = null;
			this.m_vendorReference = null;
			this.m_withholdRetainageLines = null;

			base.DetachFromDataSource();
		}

		private void SetParentForLineItems()
		{
			// Only details without a parent are updated, so an existing parent is left as it is.
			foreach ( PurchaseInvoiceDetail detail in this.PurchaseInvoiceDetails )
			{
				if ( detail.Parent == null )
				{
					detail.SetParentInfo( this, "PurchaseInvoiceDetails" );
				}
			}
		}

		#region Querying support code

		/// <summary>
		/// Maps only the final property name of the path to a wrapped column name, e.g.
		/// "VendorReference" becomes "LedgerKey_RecordNumber"; unknown names go to the accounting
		/// invoice mapping.
		/// </summary>
		internal static string MapPurchaseInvoicePropertyPath( string propertyPath )
		{
			string translatedPropertyPath = string.Empty;

			switch ( BaseDomainEntity.GetPropertyNameFromPropertyPath( propertyPath ) )
			{
				case "Key":
					{
						translatedPropertyPath = "JournalGUID";
					}
					break;

				case "Amount":
					{
						translatedPropertyPath = "MainAmount";
					}
					break;

				case "CustomerReference":
					{
						translatedPropertyPath = "DropShipRecordNumber";
					}
					break;

				case "CustomerSalesOrderNumber":
					{
						translatedPropertyPath = "CustomerSONo";
					}
					break;

				case "PrintVendorNoteAfterLineItems":
					{
						translatedPropertyPath = "PrintCommentAtEnd";
					}
					break;

				case "VendorNote":
					{
						translatedPropertyPath = "Comment";
					}
					break;

				case "VendorReference":
					{
						translatedPropertyPath = "LedgerKey_RecordNumber";
					}
					break;

				case "WaitingForBill":
					{
						translatedPropertyPath = "WaitingForBill";
					}
					break;

				default:
					{
						translatedPropertyPath = AccountingInvoice.MapAccountingInvoicePropertyPath( propertyPath );
					}
					break;
			}

			return translatedPropertyPath;
		}

		internal static object TransformPurchaseInvoicePropertyValue( string propertyPath, object value )
		{
			// Non-reference properties keep their value unless the base transform changes it.
			object translatedValue = value;

			string simplePropertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath( propertyPath );
			switch ( simplePropertyName )
			{
				case "Key":
					{
						// A Key value that is not a reference, or a reference without a Guid key,
						// passes through unchanged.
						if ( value is EntityReference<PurchaseInvoice> )
						{
							KeyInfo<Guid> ki = ((EntityReference<PurchaseInvoice>)value).GetKey<KeyInfo<Guid>>();
							if ( ki != null )
							{
								translatedValue = ki.Key;
							}
						}
					}
					break;

				case "CustomerReference":
					{
						// Any non-reference value, including null, is rejected because the wrapped
						// column holds a raw key; a reference without an unsigned key passes
						// through unchanged.
						if ( value is EntityReference<Customer> )
						{
							KeyInfo<uint> ki = ((EntityReference<Customer>)value).GetKey<KeyInfo<uint>>();
							if ( ki != null )
							{
								translatedValue = ki.Key;
							}
						}
						else
						{
							throw new ArgumentException( string.Format( "Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath ) );
						}
					}
					break;

				case "VendorReference":
					{
						// Same rule as CustomerReference but with a signed int key, matching the
						// stored ledger record number.
						if ( value is EntityReference<Vendor> )
						{
							KeyInfo<int> ki = ((EntityReference<Vendor>)value).GetKey<KeyInfo<int>>();
							if ( ki != null )
							{
								translatedValue = ki.Key;
							}
						}
						else
						{
							throw new ArgumentException( string.Format( "Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath ) );
						}
					}
					break;

				default:
					{
						translatedValue = AccountingInvoice.TransformAccountingInvoicePropertyValue( propertyPath, value );
					}
					break;
			}

			return translatedValue;
		}

		internal static FilterExpression TranslatePurchaseInvoicePropertyFilterExpression( PropertyFilterExpression propExpr, string propertyPath )
		{
			// Properties stored directly pass the expression through; only the two amounts need
			// translation.
			FilterExpression translatedExpr = null;

			switch ( BaseDomainEntity.GetPropertyNameFromPropertyPath( propertyPath ) )
			{
				case "Key":
					{
						translatedExpr = propExpr;
					}
					break;

				case "Amount":
				case "AmountDue":
					{
						// Both Amount and AmountDue are negations of the stored values, so the
						// filter is wrapped by NegatedProperty instead of passed through.
						translatedExpr = FilterExpression.NegatedProperty( propExpr );
					}
					break;

				case "CustomerReference":
				case "CustomerSalesOrderNumber":
				case "PrintVendorNoteAfterLineItems":
				case "VendorNote":
				case "VendorReference":
				case "WaitingForBill":
					{
						translatedExpr = propExpr;
					}
					break;

				default:
					{
						translatedExpr = AccountingInvoice.TranslateAccountingInvoicePropertyFilterExpression( propExpr, propertyPath );
					}
					break;
			}

			return translatedExpr;
		}

		internal static SortExpression TranslatePurchaseInvoiceSorter( string domainPropertyPath, string bllPropertyPath, bool isAscending )
		{
			SortExpression translatedSorter = null;
			switch ( BaseDomainEntity.GetPropertyNameFromPropertyPath( domainPropertyPath ) )
			{
				case "Key":
					{
						if ( isAscending )
						{
							translatedSorter = SortExpression.OrderByAscending( bllPropertyPath );
						}
						else
						{
							translatedSorter = SortExpression.OrderByDescending( bllPropertyPath );
						}
					}
					break;

				case "Amount":
				case "AmountDue":
					{
						// Sort direction is flipped: domain amounts 50 and 200 are stored as -50
						// and -200, and a descending stored sort gives -50 then -200, which is 50
						// then 200 in domain terms.
						if ( isAscending )
						{
							// descending sort because we use negative numbers for purchases
							translatedSorter = SortExpression.OrderByDescending( bllPropertyPath );
						}
						else
						{
							translatedSorter = SortExpression.OrderByAscending( bllPropertyPath );
						}
					}
					break;

				case "CustomerReference":
				case "CustomerSalesOrderNumber":
				case "PrintVendorNoteAfterLineItems":
				case "VendorNote":
				case "VendorReference":
				case "WaitingForBill":
					{
						if ( isAscending )
						{
							translatedSorter = SortExpression.OrderByAscending( bllPropertyPath );
						}
						else
						{
							translatedSorter = SortExpression.OrderByDescending( bllPropertyPath );
						}
					}
					break;

				default:
					{
						translatedSorter = AccountingInvoice.TranslateAccountingInvoiceSorter( domainPropertyPath, bllPropertyPath, isAscending );
					}
					break;
			}

			return translatedSorter;
		}
		#endregion

		/// <summary>
		/// This implementation extends the base class implementation which covers invoice and accounting invoice property names and child classes.
		/// For a given wrapped property, if we can't find a corresponding public property in the base class, we search in the line items
		/// because the property may be on one of the line items/distributions.
		/// </summary>
		/// <param name="wrappedPropertyName">Property name of the wrapped entity (BLL entity)</param>
		/// <returns>Public property name corresponding to the given wrapped property name; empty string if can't be found.</returns>
		internal override string GetPropertyFromWrappedProperty( string wrappedPropertyName )
		{
			// Lookup order: this class's map keyed by wrapped name, then the base class, then the
			// line items.
			string propName = string.Empty;
			if ( !s_propertyToWrappedPropertyList.TryGetValue( wrappedPropertyName, out propName ) )
			{
				propName = base.GetPropertyFromWrappedProperty( wrappedPropertyName );
			}

			// If we can't find it in the class or base class, we drill down to line items
			if ( string.IsNullOrEmpty( propName ) && this.PurchaseInvoiceDetails.Count > 0 )
			{
				// don't need to loop through every item - just check one of each type.
				var uniqueDistributionTypes = new HashSet<Type>();
				// Only the first detail of each runtime type is asked, since details of one type
				// map names the same way; the loop stops at the first non-empty match.
				foreach ( PurchaseInvoiceDetail detail in this.PurchaseInvoiceDetails )
				{
					Type distType = detail.GetType();
					if ( uniqueDistributionTypes.Add( distType ) )
					{
						propName = detail.GetPropertyFromWrappedProperty( wrappedPropertyName );
						// found one, we are done
						if ( !string.IsNullOrEmpty( propName ) )
						{
							break;
						}
					}
				}
			}

			return propName;
		}

		/// <summary>
		/// Keys are wrapped names and values are domain names; NOMAPPING_ entries have no wrapped
		/// field but let DoesPurchaseInvoicePropertyExist find those domain names through the
		/// values.
		/// </summary>
		static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>()
			{
				{"MainAmount", "Amount"},
				{"NOMAPPING_ApplyToOrderLines", "ApplyToOrderLines"},
				{"NOMAPPING_ApplyToPurchasesLines", "ApplyToPurchasesLines"},
				{"DropShipRecordNumber", "CustomerReference"},
				{"CustomerSONo", "CustomerSalesOrderNumber"},
				{"PrintCommentAtEnd", "PrintVendorNoteAfterLineItems"},
				{"PurchaseInvoiceDetails", "PurchaseInvoiceDetails"},
				{"Comment", "VendorNote"},
				{"RecordNumber", "VendorReference"},
				{"WaitingForBill", "WaitingForBill"},
				{"NOMAPPING_WithholdRetainageLines", "WithholdRetainageLines"}
			};


		/// <summary>
		/// Searches the map's values, i.e. domain names, then falls back to the accounting invoice
		/// names.
		/// </summary>
		internal static bool DoesPurchaseInvoicePropertyExist( string propertyName )
		{
			return ( PurchaseInvoice.s_propertyToWrappedPropertyList.ContainsValue( propertyName )
				|| AccountingInvoice.DoesAccountingInvoicePropertyExist( propertyName ) );
		}
		#endregion

		#region Virtual Member Overrides

		public override decimal AmountDue
		{
			get
			{
				// Negated like Amount, so a bill's outstanding balance reads positive.
				return -base.AmountDue;
			}
		}

		#endregion

		protected override IEntityList AllTransactionLines
		{
			get
			{
				// Rows and the base class see the same detail list that the typed views filter.
				return PurchaseInvoiceDetails;
			}
		}

		#region inventory support.

		internal override EntityReference<Account> GetInventoryAccountReference( InventoryItem item )
		{
			// The inventory account comes from the item's own inventory account record number.
			return EntityReference.Create<Account>( new KeyInfo<int>( item.MyEntity.InvAcctRecordNumber ) );
		}

		#endregion

		#region transaction detail and helper methods

		public PurchaseInvoicePurchasesLine AddPurchaseInvoicePurchasesLine()
		{
			// A wrapped detail is created and tagged as a purchases row before wrapping, and the
			// cast relies on CreateNormalDistribution returning a PurchaseInvoicePurchasesLine for
			// that row kind.
			Sage.Zenvato.BusinessLogic.PurchaseInvoiceDetail bllInvoiceDetail = Context.WrappedContext.Factories.PurchaseInvoiceDetailFactory.Create();
			bllInvoiceDetail.JournalRowEx = ZenvatoDataTypes.JournalRowExType.PurchaseInvoicePurchasesRow;
			PurchaseInvoicePurchasesLine newInvoiceDetail = ( PurchaseInvoicePurchasesLine )CreateNormalDistribution( bllInvoiceDetail );
			// Adding raises ListChanged, whose handler sets the new line's parent.
			this.PurchaseInvoiceDetails.Add( newInvoiceDetail );

			return newInvoiceDetail;
		}

		public PurchaseInvoiceOrderLine AddPurchaseInvoiceOrderLine( PurchaseOrderDetail poLine )
		{
			// The check runs before any detail is created, so a rejected order line adds nothing
			// to the invoice.
			CheckPurchaseOrderDetailOKToApplyTo( poLine );

			Sage.Zenvato.BusinessLogic.PurchaseInvoiceDetail bllInvoiceDetail = Context.WrappedContext.Factories.PurchaseInvoiceDetailFactory.Create();
			bllInvoiceDetail.JournalRowEx = ZenvatoDataTypes.JournalRowExType.PurchaseInvoicePurchaseOrderRow;
			PurchaseInvoiceOrderLine newInvoiceDetail = ( PurchaseInvoiceOrderLine )CreateNormalDistribution( bllInvoiceDetail );

			// Copies the order line's data onto the new invoice line before it is added.
			newInvoiceDetail.CopyPurchaseOrderDetailToPurchaseInvoiceOrderLine( poLine );

			this.PurchaseInvoiceDetails.Add( newInvoiceDetail );
			return newInvoiceDetail;
		}

		private void CheckPurchaseOrderDetailOKToApplyTo( PurchaseOrderDetail poLine )
		{
			// The line is reloaded by key so the check uses stored data, and its order is loaded
			// from the reloaded line's parent reference.
			if ( poLine != null )
			{
				PurchaseOrderDetail poDetail = null;
				if ( this.Context.Factories.PurchaseOrderDetailFactory.TryLoad( poLine.Key, out poDetail ) )
				{
					PurchaseOrder po = null;
					if ( this.Context.Factories.PurchaseOrderFactory.TryLoad( poDetail.ParentTransactionReference, out po ) )
					{
						// With order lines already present, the new line must come from the order
						// whose reference number is stored in OrderOrProposalNumber, and must not
						// already be applied.
						if ( ApplyToOrderLines.Count > 0 )
						{
							if ( string.IsNullOrEmpty( this.OrderOrProposalNumber ) == false &&
								this.OrderOrProposalNumber == po.ReferenceNumber )
							{
								foreach ( PurchaseInvoiceOrderLine detail in this.ApplyToOrderLines )
								{
									if ( detail.PurchaseOrderDetailReference == poLine.Key )
									{
										throw new DuplicateValueException( "The Purchase order line has been added to the current invoice already." );
									}
								}
							}
							else
							{
								throw new ArgumentException( "New Purchase order line and existing ones have to come from the same Purchase order." );
							}
						}
						else //there is no order in the current bill yet
						{
							// For the first order line, the order's vendor must match the
							// invoice's, and the order's reference number becomes
							// OrderOrProposalNumber here.
							if ( this.VendorReference != po.VendorReference )
							{
								throw new ArgumentException( "The Purchase order does not contain the same vendor as the invoice." );
							}
							this.OrderOrProposalNumber = po.ReferenceNumber;
						}
					}
					else
					{
						throw new RecordNotFoundException( poLine.ParentTransactionReference.Guid.ToString(), "The Purchase order can't be found." );
					}
				}
				else
				{
					throw new RecordNotFoundException( poLine.Key.Guid.ToString(), "The Purchase order line can't be found." );
				}
			}
			else
			{
				throw new RecordNotFoundException( "Blank key", "The Purchase order line can't be found." );
			}
		}

		public void RemovePurchaseInvoiceOrderDetail( PurchaseInvoiceOrderLine detail )
		{
			// Membership is checked against the wrapped list, so a line belonging to another
			// invoice, or null, is rejected.
			if ( detail == null || ((System.Collections.IList)this.MyEntity.PurchaseInvoiceDetails).Contains( detail.MyEntity ) == false )
			{
				throw new ArgumentException( "The Purchase order line can't be found." );
			}

			this.MyEntity.PurchaseInvoiceDetails.Delete( detail.MyEntity );
			// Once no order lines remain, the order number is cleared so the next added line may
			// come from a different order.
			if ( this.ApplyToOrderLines.Count <= 0 )
			{
				this.OrderOrProposalNumber = String.Empty;
			}
		}

		public void RemovePurchaseInvoicePurchaseDetail( PurchaseInvoicePurchasesLine detail )
		{
			// No membership check is made here, unlike RemovePurchaseInvoiceOrderDetail.
			this.MyEntity.PurchaseInvoiceDetails.Delete( detail.MyEntity );
		}

		#endregion

		#region changes related to account and change in account reference

		// If Vendor Reference is changed, the following have to happen:
		//	1.	Update Transaction Details
		//	2.	Update default Payment terms
		protected override void OnPropertyChanged(string propertyName)
		{
			// A vendor change updates line accounts, then payment terms, then the discount, all
			// before the base change handling runs.
			if(propertyName == "VendorReference")
			{
				OnVendorReferenceChanged(this.VendorReference);
				this.MyEntity.UpdatePaymentTerms(true);
				UpdateDiscountAmount();
			}
			base.OnPropertyChanged(propertyName);
		}


		protected override void OnVendorReferenceChanged( EntityReference<Vendor> vendRef )
		{
			base.OnVendorReferenceChanged(vendRef);
			// Line accounts are only reassigned when the business logic layer reports the vendor
			// exists, which skips the update for an empty or unknown vendor.
			if ( Sage.Zenvato.BusinessLogic.Vendor.DoesVendorExist( vendRef.Guid ) )
			{
				this.UpdateTransactionDetailsAccountReference( DefaultNonItemAccount );
			}
		}

		public override EntityReference<Account> DefaultNonItemAccount
		{
			get
			{
				// With no vendor the result is null; otherwise the vendor is loaded and its
				// expense account is returned.
				EntityReference<Account> account = null;
				if ( !VendorReference.IsEmpty )
					account = Context.Factories.VendorFactory.Load( VendorReference ).ExpenseAccountReference;
				return account;
			}
		}

		public EntityList<PurchaseInvoicePurchasesLine> ApplyToPurchasesLines
		{
			get
			{
				if ( this.m_applyToPurchasesLines == null )
				{
					this.m_applyToPurchasesLines =
						new EntityList<PurchaseInvoicePurchasesLine>( this.Context, this.PurchaseInvoiceDetails,
						detail => detail.RowNumber > 0 &&
						detail.RowType == ZenvatoDataTypes.JrnlRowType.Normal &&
						detail.MyEntity.LinkToAnotherTrx == 0 );
				}
				return this.m_applyToPurchasesLines;
			}
		}

		public EntityList<PurchaseInvoiceOrderLine> ApplyToOrderLines
		{
			get
			{
				if ( this.m_applyToOrderLines == null )
				{
					this.m_applyToOrderLines =
						new EntityList<PurchaseInvoiceOrderLine>( this.Context, this.PurchaseInvoiceDetails,
						detail => detail.PurchaseOrderDetailReference != null );
				}
				return this.m_applyToOrderLines;
			}
		}

		public EntityList<PurchaseInvoiceRetainageLine> WithholdRetainageLines
		{
			get
			{
				if ( this.m_withholdRetainageLines == null )
				{
					this.m_withholdRetainageLines =
						new EntityList<PurchaseInvoiceRetainageLine>( this.Context, this.PurchaseInvoiceDetails,
						detail => detail.RowType ==
							ZenvatoDataTypes.JrnlRowType.Retainage );
				}
				return this.m_withholdRetainageLines;
			}
		}

		#endregion


		public int AgeOnDate( DateTime date )
		{
			// The aging start is the due date or the invoice date, chosen by the payables default
			// setting.
			DateTime ageFromDate = Sage.Zenvato.BusinessLogic.APDefaults.Instance.AgeByDueDate ? DateDue.Value : Date;
			if ( date <= ageFromDate )
				return 0;
			// Whole days only: a gap of 10 days and 12 hours gives 10, and a date on or before the
			// start gives 0.
			return (int)( date - ageFromDate ).TotalDays;
		}


		#region validation


		public virtual bool ValidateOrderDetails( ValidationProblemList problemList )
		{
			if ( this.ApplyToOrderLines.Count > 0 )
			{
				PurchaseOrder po = null;
				// The order is identified from the first order line's link number, so every order
				// line is checked against that one order.
				if ( this.Context.Factories.PurchaseOrderFactory.TryLoad(
					EntityReference.Create<PurchaseOrder>( new KeyInfo<int>( this.ApplyToOrderLines[ 0 ].MyEntity.LinkToAnotherTrx ) ), out po ) )
				{
					if ( VendorReference != po.VendorReference )
					{
						problemList.Add( new InvalidEntityReferenceProblem( ProblemSeverity.Error, "VendorReference",
							"The purchase order does not contain the same vendor as the invoice." ) );
					}
					else
					{
						EntityList<PurchaseOrderDetail> poDetails = po.PurchaseOrderDetails;
						foreach ( PurchaseInvoiceOrderLine applyTo in this.ApplyToOrderLines )
						{
							// Just check Keys, since the PurchaseOrderDetails collection might include all
							// PurchaseOrder line items, it contains the given key.
							if ( poDetails.Keys.Contains( applyTo.PurchaseOrderDetailReference ) == false )
							{
								problemList.Add( new InvalidEntityReferenceProblem( ProblemSeverity.Error, "ApplyToOrderLines",
									"The Purchase Order line can't be found from the applied Purchase Order." ) );
								// Reports at most one missing-line problem, however many lines are
								// missing.
								break;
							}
						}
					}
				}
				else
				{
					problemList.Add( new InvalidEntityReferenceProblem( ProblemSeverity.Error, "ApplyToOrderLines",
						"The purchase order can't be found." ) );
				}
			}
			// Reflects every error in the list, including problems added before this call.
			return problemList.HadNoErrors;
		}

		protected override bool ValidateInternal( ValidationProblemList problemList )
		{
			// The result is ignored; any problems stay in the shared list, which base validation
			// receives next.
			ValidateOrderDetails( problemList );

			return base.ValidateInternal( problemList );
		}

		/// <summary>
		/// If retainage lines are present in a bill, check if the retainage is supported.
		/// </summary>
		public override bool ValidateRetainageDetails( ValidationProblemList problemList )
		{
			// Checks the retainage rows against whether retainage is supported, adding any
			// problems to the list.
			ValidateRetainageSupported( problemList, this.WithholdRetainageLines );
			return problemList.HadNoErrors;
		}

		#endregion
	}
}
