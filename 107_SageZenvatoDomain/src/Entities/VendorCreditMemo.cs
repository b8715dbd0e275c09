using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Sage.Zenvato.BusinessLogic.Collections;
using BLLEntity = Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Domain.Collections.Generic;
using Sage.Zenvato.Domain.Exceptions;
using Sage.Zenvato.Domain.Factories;
using Sage.Zenvato.DataTypes;

using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Domain.Entities
{
	/// <summary>
	/// Business Domain representation of the Zenvato Business Logic entity
	/// <see cref="BLLEntity.VendorCreditMemo">VendorCreditMemo</see>
	/// </summary>
	[RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(BLLEntity.VendorCreditMemo))]
	[RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(VendorCreditMemoFactory))]
	[RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.CollectionDataSinkClass, typeof(TransactionDataSink<>))]
	public class VendorCreditMemo : AccountingInvoice
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="VendorCreditMemo"/> class
		/// </summary>
		/// <param name="owningContext">The owning context.</param>
		/// <param name="zenvatoEntity">The <see cref="BLLEntity.VendorCreditMemo">VendorCreditMemo</see> instance associated with this Business Domain instance</param>
		internal VendorCreditMemo(CompanyContext owningContext, BLLEntity.VendorCreditMemo zenvatoEntity)
			: base(owningContext, zenvatoEntity)
		{
		}

		#endregion

		#region Public Properties

		///<summary>
		/// Returns a <see cref="EntityReference{VendorCreditMemo}">EntityReference</see> to this instance
		///</summary>
		public new EntityReference<VendorCreditMemo> Key
		{
			// The base key is created by GenerateKeyFromWrappedEntity below, so this cast holds
			// for every instance of this class.
			get { return (EntityReference<VendorCreditMemo>)this.KeyAsBaseType; }
		}

		/// <summary>
		/// Generates a key from the wrapped entity.
		/// </summary>
		/// <returns><see cref="EntityReference{VendorCreditMemo}">EntityReference</see>
		/// associated with this entity instance</returns>
		protected override EntityReference GenerateKeyFromWrappedEntity()
		{
			// The key is built from whatever key values the wrapped entity reports; for filtering,
			// Key maps to JournalGUID.
			return EntityReference.Create<VendorCreditMemo>(this.WrappedEntity.GetKeys());
		}

		/// <summary>
		/// Gets a reference to the underlying Business Layer entity
		/// </summary>
		/// <value>The entity instance as <see cref="BLLEntity.VendorCreditMemo">VendorCreditMemo</see></value>
		internal BLLEntity.VendorCreditMemo MyEntity
		{
			get { return (BLLEntity.VendorCreditMemo)this.WrappedEntity; }
		}

		///<summary>
		/// Gets or sets a value indicating whether to print vendor note after line items or not.
		/// </summary>
		///<returns>true if the vendor note is printed after the line items; if not, false.</returns>
		///<exception cref="DomainException">Raised if an error occurs while setting a value in the underlying Business Layer.</exception>
		public Boolean PrintVendorNoteAfterLineItems
		{
			// The stored flag is numeric. Any nonzero value reads as true and zero reads as false.
			get { return Convert.ToBoolean(base.MyEntity.PrintCommentAtEnd); }

			set
			{
				try
				{
					// Writing and notifying happen only when the value actually changes, so
					// setting the current value raises no PostPropertySet.
					if ( this.PrintVendorNoteAfterLineItems != value )
					{
						// The stored field takes a UInt16, so true is written as 1 and false as 0.
						base.MyEntity.PrintCommentAtEnd = Convert.ToUInt16( value );
						this.PostPropertySet( "PrintVendorNoteAfterLineItems", value );
					}
				}
				catch (Exception e)
				{
					// Any failure from the business layer reaches callers as a translated domain
					// exception, not the raw exception.
					throw ExceptionTranslator.TranslateDomainException(this, e);
				}
			}
		}

		///<summary>
		/// Returns the return authorization number provided when the vendor credit memo was created.
		/// </summary>
		///<returns>return authorization number provided when the vendor credit memo was created.</returns>
		public String ReturnAuthorization
		{
			get { return MyEntity.ReturnAuthorization; }
		}

		/// <summary>
		/// List of VendorCreditMemoline items for this Vendor Credit Memo
		/// </summary>
		/// <value>The vendor credit memo details <see cref="EntityList{VendorCreditMemoDetail}"/>.</value>
		public EntityList<VendorCreditMemoDetail> VendorCreditMemoDetails
		{
			get
			{
				if (this.m_vendorCreditMemoDetails == null)
				{
					// The field is assigned before SetParentForLineItems runs, because that method
					// reads VendorCreditMemoDetails; assigning first keeps it from rebuilding the
					// list.
					this.m_vendorCreditMemoDetails = new EntityList<VendorCreditMemoDetail>(this.Context, MyEntity.VendorCreditMemoDetails);
					// Existing lines get their parent here. The handlers are attached only
					// afterwards, so lines added later get their parent through
					// OnTransactionDetails_ListChanged instead.
					this.SetParentForLineItems();

					this.m_vendorCreditMemoDetails.ListChanged += new System.ComponentModel.ListChangedEventHandler(this.TransactionDetails_ListChanged);
					this.m_vendorCreditMemoDetails.RemovedItem += new EventHandler<RemoveItemEventArgs>(this.TransactionDetails_RemovedItem);
				}

				return this.m_vendorCreditMemoDetails;
			}
		}

		/// <summary>
		/// The Vendor for this Vendor Credit Memo
		/// </summary>
		///<returns>EntityReference to the Vendor Credit Memo’s Vendor</returns>
		public EntityReference<Vendor> VendorReference
		{
			get
			{
				if (this.m_vendorReference == null)
				{
					// The vendor is identified only by the ledger record number, wrapped as a
					// single Int32 key.
					this.m_vendorReference = EntityReference.Create<Vendor>(new KeyInfo<Int32>(base.MyEntity.LedgerKey.RecordNumber));
				}

				return this.m_vendorReference;
			}

			set
			{
				if (this.VendorReference != value)
				{
					// A null or empty reference clears the vendor by storing record number 0.
					if (value != null && (value.IsEmpty == false))
					{
						KeyInfo<Int32> key = value.GetKey<KeyInfo<Int32>>();

						if (null != key)
						{
							base.MyEntity.LedgerKey.RecordNumber = key.Key;
						}
						else
						{
							// A reference whose key is not a single Int32 cannot name a vendor
							// record, so the set is rejected before anything is stored.
							throw new RecordNotFoundException(value.ToString(), "");
						}
					}
					else
					{
						base.MyEntity.LedgerKey.RecordNumber = 0;
					}

					// The cache is updated only after the stored record number is written, so a
					// throw leaves both unchanged.
					this.m_vendorReference = value;

					this.PostPropertySet("VendorReference", value);
				}
			}
		}

		/// <summary>
		/// Returns item and non item lines for this Vendor Credit Memo that are not part of a BOM or Kit
		/// </summary>
		///<returns>Returns item and non item lines for this Vendor Credit Memo that are not part of a BOM or Kit</returns>
		public EntityList<VendorCreditMemoDetail> Rows
		{
			get
			{
				if (this.m_rows == null)
				{
					// Only lines with a positive row number and the item-or-service row type are
					// included; other lines in AllTransactionLines are filtered out.
					this.m_rows = new EntityList<VendorCreditMemoDetail>(this.Context, this.AllTransactionLines, delegate(VendorCreditMemoDetail detail) { return detail.RowNumber > 0 && detail.RowType == JrnlRowType.Normal; });
				}
				return this.m_rows;
			}
		}
		#endregion


		#region Protected Methods

		///<summary>
		/// Performs actions when a list change occurs.
		///</summary>
		///<param name="sender">The source of the event.</param>
		///<param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		protected override void OnTransactionDetails_ListChanged(object sender, ListChangedEventArgs e)
		{
			// The base handling runs first. Then an added line gets this memo as its parent.
			base.OnTransactionDetails_ListChanged(sender, e);

			if (e.ListChangedType == ListChangedType.ItemAdded)
			{
				// NewIndex is the position of the added item in VendorCreditMemoDetails, the list
				// whose ListChanged handler is attached.
				this.VendorCreditMemoDetails[e.NewIndex].SetParentInfo(this, "VendorCreditMemoDetails");
			}
		}

		/// <summary>
		/// Performs actions when this Zenvato entity wrapper is detached from its (BLL) data source.
		/// </summary>
		protected override void DetachFromDataSource()
		{
			// Cached lists and references hold on to the current BLL data, so they are dropped
			// before detaching. Each is rebuilt lazily on its next access.
			this.m_applyToInvoiceLines = null;
			this.m_applyToPurchasesLines = null;
			this.m_vendorCreditMemoDetails = null;
			this.m_vendorReference = null;
			this.m_rows = null;
			
			base.DetachFromDataSource();
		}

		#endregion

		#region Private Methods

		private void SetParentForLineItems()
		{
			foreach (VendorCreditMemoDetail detail in this.VendorCreditMemoDetails)
			{
				if (detail.Parent == null)
				{
					// Lines that already have a parent keep it.
					detail.SetParentInfo(this, "VendorCreditMemoDetails");
				}
			}
		}
		#endregion

		#region Internal Methods

		/// <summary>
		/// Maps the vendor credit memo property path.
		/// </summary>
		/// <param name="propertyPath">The property path.</param>
		/// <returns></returns>
		internal static string MapVendorCreditMemoPropertyPath(string propertyPath)
		{
			string bllPropertyName = string.Empty;
			string propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);
			switch (propertyName)
			{
				case "Key":
					// The domain Key filters on the journal GUID, which matches the Guid key that
					// TransformVendorCreditMemoPropertyValue extracts.
					bllPropertyName = "JournalGUID";
					break;

				case "PrintVendorNoteAfterLineItems":
					bllPropertyName = "PrintCommentAtEnd";
					break;

				case "ReturnAuthorization":
					bllPropertyName = "ReturnAuthorization";
					break;

				case "VendorReference":
					// VendorReference is stored as the ledger record number, the same field the
					// property getter and setter use.
					bllPropertyName = "LedgerKey_RecordNumber";
					break;

				default:
					// Names this class does not handle fall through to the accounting invoice
					// mapping.
					bllPropertyName = MapAccountingInvoicePropertyPath(propertyPath);
					break;
			}

			return bllPropertyName;
		}

		/// <summary>
		/// Transforms the vendor credit memo value.
		/// </summary>
		/// <param name="propertyPath">The property path.</param>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		/// <exception cref="ArgumentException"></exception>
		internal static object TransformVendorCreditMemoPropertyValue(string propertyPath, object value)
		{
			object bllValue = value;
			string propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);
			switch (propertyName)
			{
				case "Key":
					// Only typed references are accepted for Key filters. Any other value type
					// raises an ArgumentException.
					if (value is EntityReference<VendorCreditMemo>)
					{
						KeyInfo<Guid> keyInfo = ((EntityReference<VendorCreditMemo>)value).GetKey<KeyInfo<Guid>>();
						// If the reference has no Guid key, the value is passed through unchanged
						// as the reference itself.
						if (null != keyInfo)
						{
							bllValue = keyInfo.Key;
						}
					}
					else
					{
						throw new ArgumentException(String.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
					}
					break;

				case "VendorReference":
					if (value is EntityReference<Vendor>)
					{
						KeyInfo<Int32> keyInfo = ((EntityReference<Vendor>)value).GetKey<KeyInfo<Int32>>();
						if (null != keyInfo)
						{
							bllValue = keyInfo.Key;
						}
					}
					else
					{
						throw new ArgumentException(String.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
					}
					break;

				default:
					bllValue = TransformAccountingInvoicePropertyValue(propertyPath, value);
					break;
			}
			return bllValue;
		}

		/// <summary>
		/// Translates the vendor credit  memo property filter expression.
		/// </summary>
		/// <param name="propExpr">The property expr.</param>
		/// <param name="propertyPath">The property path.</param>
		/// <returns></returns>
		internal static FilterExpression TranslateVendorCreditMemoPropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
		{
			FilterExpression bllExpression = null;
			string propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);
			switch (propertyName)
			{
				case "Key":
				case "PrintVendorNoteAfterLineItems":
				case "ReturnAuthorization":
				case "VendorReference":
					// These properties are stored with the same sign they show in the domain, so
					// the expression passes through unchanged.
					bllExpression = propExpr;
					break;

				case "DiscountAmount":
					// DiscountAmount is stored negated, so the comparison has to be applied to the
					// negated stored value. For example, a domain filter DiscountAmount > 5 must
					// match a stored -8.
					bllExpression = FilterExpression.NegatedProperty(propExpr);
					break;
				default:
					bllExpression = TranslateAccountingInvoicePropertyFilterExpression(propExpr, propertyPath);
					break;
			}
			return bllExpression;
		}

		/// <summary>
		/// Translates the vendor credit memo sorter.
		/// </summary>
		/// <param name="domainPropertyPath">The domain property path.</param>
		/// <param name="bllPropertyPath">The BLL property path.</param>
		/// <param name="isAscending">if set to <c>true</c> [is ascending].</param>
		/// <returns></returns>
		internal static SortExpression TranslateVendorCreditMemoSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
		{
			SortExpression bllExpression = null;
			string propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(domainPropertyPath);

			switch (propertyName)
			{
				case "Key":
				case "PrintVendorNoteAfterLineItems":
				case "ReturnAuthorization":
				case "VendorReference":
					if (isAscending)
					{
						bllExpression = SortExpression.OrderByAscending(bllPropertyPath);
					}
					else
					{
						bllExpression = SortExpression.OrderByDescending(bllPropertyPath);
					}
					break;

				case "DiscountAmount":
					// Because of the stored negation, ascending domain order is descending stored
					// order. Domain values 5 and 8 are stored as -5 and -8; sorting the stored
					// values descending (-5, -8) gives domain order 5, 8.
					if (isAscending)
					{
						bllExpression = SortExpression.OrderByDescending(bllPropertyPath);
					}
					else
					{
						bllExpression = SortExpression.OrderByAscending(bllPropertyPath);
					}
					break;

				default:
					bllExpression = TranslateAccountingInvoiceSorter(domainPropertyPath, bllPropertyPath, isAscending);
					break;
			}
			return bllExpression;
		}

		/// <summary>
		/// Returns the domain property that corresponds to the specified property in the wrapped entity.
		/// </summary>
		/// <param name="wrappedPropertyName"></param>
		/// <returns></returns>
		internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
		{
			string domainPropertyName = String.Empty;
			// The dictionary is keyed by wrapped (BLL) name and holds domain names as values.
			// Names not found here are tried on the base class.
			if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out domainPropertyName))
			{
				domainPropertyName = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
			}

			// If no header-level name matches, each detail runtime type is asked once. The first
			// nonempty answer wins, and the result stays empty if there are no lines.
			if (string.IsNullOrEmpty(domainPropertyName) && this.VendorCreditMemoDetails.Count > 0)
			{
				HashSet<Type> visited = new HashSet<Type>();
				foreach (VendorCreditMemoDetail detail in this.VendorCreditMemoDetails)
				{
					Type detailType = detail.GetType();
					if (visited.Add(detailType))
					{
						domainPropertyName = detail.GetPropertyFromWrappedProperty(wrappedPropertyName);
						if (!string.IsNullOrEmpty(domainPropertyName))
						{
							break;
						}
					}
					
				}
			}

			return domainPropertyName;
		}

		/// <summary>
		/// Determines if a vendor credit memo instance property with the specified propertyName exists
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		/// <returns>true if the property exists on this instance; otherwise; false</returns>
		internal static bool DoesVendorCreditMemoPropertyExist(String propertyName)
		{
			// This searches the dictionary values because they are the domain property names.
			return VendorCreditMemo.s_propertyToWrappedPropertyList.ContainsValue(propertyName) || AccountingInvoice.DoesAccountingInvoicePropertyExist(propertyName);
		}
		#endregion

		#region AccountingInvoice Overrides

		/// <summary>
		/// Provides interface to all lines within the transaction so that operations like "Clear" can work across all lines
		/// in all lists within the business layer heirarchy.
		/// </summary>
		/// <returns></returns>
		protected override IEntityList AllTransactionLines
		{
			get
			{
				// Clearing and other operations over all lines work on the full detail list,
				// unfiltered.
				return this.VendorCreditMemoDetails;
			}
		}

		/// <summary>
		/// Gets the default non item account to use for retrieving rate and/or tax information
		/// </summary>
		public override EntityReference<Account> DefaultNonItemAccount
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Gets the inventory account <see cref="EntityReference{Account}"/> associated with an inventory item.
		/// </summary>
		/// <returns>An <see cref="EntityReference{Account}"/> object</returns>
		internal override EntityReference<Account> GetInventoryAccountReference(InventoryItem item)
		{
			// Any caller that reaches this on a credit memo gets a NotImplementedException.
			throw new NotImplementedException("purchase account record number has not been implemented for Vendor Credit Memo");
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Amount of any discount for early payment.
		/// </summary>
		/// <value>The discount amount.</value>
		public decimal DiscountAmount
		{
			// The amount is stored negated and is flipped back for display. A stored -12.50 reads
			// as 12.50.
			get { return -MyEntity.DiscountAmount; }
		}

		/// <summary>
		/// Gets the apply to purchases lines.
		/// </summary>
		/// <value>The apply to purchases lines.</value>
		public EntityList<VendorCreditMemoPurchasesLine> ApplyToPurchasesLines
		{
			get
			{
				if (this.m_applyToPurchasesLines == null)
				{
					// Lines with no linked transaction (LinkToAnotherTrx == 0) are grouped here.
					// The same row filter with a nonzero link feeds ApplyToInvoiceLines, so
					// qualifying rows split between the two lists.
					this.m_applyToPurchasesLines = new EntityList<VendorCreditMemoPurchasesLine>(this.Context, MyEntity.VendorCreditMemoDetails, delegate(VendorCreditMemoPurchasesLine detail) { return detail.RowNumber > 0 && detail.RowType == JrnlRowType.Normal && detail.MyEntity.LinkToAnotherTrx == 0; });
				}

				return this.m_applyToPurchasesLines;
			}
		}

		/// <summary>
		/// Gets the apply to invoice lines.
		/// </summary>
		/// <value>The apply to invoice lines.</value>
		public EntityList<VendorCreditMemoInvoiceLine> ApplyToInvoiceLines
		{
			get
			{
				if (this.m_applyToInvoiceLines == null)
				{
					// Lines linked to another transaction (nonzero LinkToAnotherTrx) are grouped
					// here, the complement of ApplyToPurchasesLines.
					this.m_applyToInvoiceLines = new EntityList<VendorCreditMemoInvoiceLine>(this.Context, MyEntity.VendorCreditMemoDetails, delegate(VendorCreditMemoInvoiceLine detail) { return detail.RowNumber > 0 && detail.RowType == JrnlRowType.Normal && detail.MyEntity.LinkToAnotherTrx != 0; });
				}

				return this.m_applyToInvoiceLines;
			}
		}
		#endregion

		#region Retainage
		/// <summary>
		/// Validates any/all values related to retainage settings (account, percent, invoice amount, etc.)
		/// </summary>
		/// <param name="problemList">The problem list.</param>
		/// <returns></returns>
		public override bool ValidateRetainageDetails(ValidationProblemList problemList)
		{
			// The return value reflects the whole list, so errors already in problemList before
			// this call also make it return false.
			ValidateRetainageSupported(problemList, null);
			return problemList.HadNoErrors;
		}
		#endregion

		/// <summary>
		/// Age On Date.
		/// </summary>
		/// <param name="date">The date.</param>
		/// <returns></returns>
		public int AgeOnDate(DateTime date)
		{
			// When aging by due date, DateDue must have a value; otherwise reading Value throws
			// InvalidOperationException.
			DateTime dateToCheck = Sage.Zenvato.BusinessLogic.APDefaults.Instance.AgeByDueDate ? DateDue.Value : Date;
			if (date <= dateToCheck)
			{
				// Dates on or before the reference date have age 0, never a negative value.
				return 0;
			}
			TimeSpan timespan = date.Subtract(dateToCheck);
			// The cast truncates partial days. A difference of 30 days and 18 hours gives 30.
			return (int)timespan.TotalDays;
		}

		#region Private members
		/// <summary>
		/// Keys are wrapped names and values are domain names. The NOMAPPING_ keys name no stored
		/// field, so they act only as domain names for the property-existence check.
		/// </summary>
		private static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>
		{
			{ "NOMAPPING_ApplyToInvoiceLines", "ApplyToInvoiceLines"},
			{ "NOMAPPING_ApplyToPurchasesLines", "ApplyToPurchasesLines"},
			{ "PrintCommentAtEnd", "PrintVendorNoteAfterLineItems"},
			{ "ReturnAuthorization", "ReturnAuthorization"},
			{ "VendorCreditMemoDetails", "VendorCreditMemoDetails"},
			{ "RecordNumber", "VendorReference"}
		};

		private EntityList<VendorCreditMemoPurchasesLine> m_applyToPurchasesLines;
		private EntityList<VendorCreditMemoInvoiceLine> m_applyToInvoiceLines;
		private EntityList<VendorCreditMemoDetail> m_vendorCreditMemoDetails;
		private EntityReference<Vendor> m_vendorReference;
		private EntityList<VendorCreditMemoDetail> m_rows;
		#endregion
	}
}
