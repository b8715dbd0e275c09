using System;
using System.Collections.Generic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Domain.Collections.Generic;
using Sage.Zenvato.Domain.Exceptions;
using Sage.Zenvato.Domain.Factories;
using Sage.Zenvato.Domain.Validations;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.InterOp.Managed;

namespace Sage.Zenvato.Domain.Entities
{
	/// <summary>
	/// Defines a sales invoice.
	/// </summary>
	/// <remarks>
	/// <para>
	/// To create a sales invoice and set it's required properties, use <see cref="SalesInvoiceFactory.Create()"/>.
	/// When using <see cref="SalesInvoiceFactory.Create()"/>, a new sales invoice is created and you must set the 
	/// necessary data for the sales invoice. See <see cref="SalesInvoiceFactory.Create()"/> for more 
	/// information.
	/// </para>
	/// <para>
	/// To create a sales invoice and populate it with initial defaults, use <see cref="SalesInvoiceFactory.Create(Ownership)"/>.
	/// When using <see cref="SalesInvoiceFactory.Create(Ownership)"/>, the necessary default data
	/// is set for you. See <see cref="SalesInvoiceFactory.Create(Ownership)" /> for more information. Required data not set 
	/// by the defaults or data that should be different than the defaults must still be 
	/// set by you. In addition to setting defaults, <see cref="SalesInvoiceFactory.Create(Ownership)"/> sets the 
	/// <see cref="Ownership"/> to the <paramref name="ownershipType"/> you specify.
	/// </para>
	/// <para>To specify a default, first use <see cref="SalesInvoiceFactory.Create()"/>
	/// to create an instance of an SalesInvoice. Then set the default using the appropriate property of 
	/// <see cref="SalesInvoiceFactory.Defaults"/>. Then load each default
	/// property using the <see cref="SalesInvoiceFactory.Defaults"/> property. The following
	/// code loads the account with the account number stored in the default property:</para>
	/// <code lang="CS" title="Example" description="This code sets the default value for a account reference and then creates a instance of SalesInvoice (SalesInvoiceFactoryExamples.cs)">
	/// using System;
	/// using System.Diagnostics;
	/// using System.Linq;
	/// using Sage.Sage.DALRONO.RALNONO.Framework.BusinessLogic;
	/// using Sage.Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
	/// using Sage.Sage.DALRONO.RALNONO.Framework.DataTypes;
	/// using Sage.Zenvato.DataTypes;
	/// using Sage.Zenvato.Domain;
	/// namespace Sage.Zenvato.APIV2.Examples.DomainLayer.Factories
	/// {
	/// 	// Defines a class that demonstrates creating and saving an SalesInvoice.
	/// 	public partial class SalesInvoiceFactoryExamples : ExampleBase
	/// 	{
	/// 		// Demonstrates using defaults.
	/// 		public void UseDefaults(CompanyContext context)
	/// 		{
	/// 			// Set the default.
	/// 			context.Factories.SalesInvoiceFactory.Defaults.AccountReference
	/// 				= EntityReference.Create&lt;Account&gt;(new KeyInfo&lt;string&gt;("4020-000"));
	/// 
	/// 			// Retrieve the newly defined default and log it.
	/// 			Console.WriteLine("Account = '{0}'", context.Factories.SalesInvoiceFactory.Defaults.AccountReference.GetKey&lt;KeyInfo&lt;string&gt;&gt;().Key);
	/// 			
	/// 			// Create an instance of SalesInvoice.
	/// 			Console.WriteLine("Creating and reloading a new SalesInvoice.");
	/// 			CreateAndSaveSalesInvoiceAndThenReload(context, true);
	/// 		}
	/// 	}
	/// }
	/// </code>
	/// </remarks>
	[RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(BusinessLogic.SalesInvoice))]
	[RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(SalesInvoiceFactory))]
	[RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.CollectionDataSinkClass, typeof(TransactionDataSink<>))]
	public class SalesInvoice : AccountingInvoice, ISalesTaxable, ISupportsFreight
	{
		#region Constructors
		/// <summary>
		/// Constructs an instance using the business logic <paramref name="zenvatoEntity" />.
		/// </summary>
		/// <param name="owningContext">the context</param>
		/// <param name="zenvatoEntity">the business logic layer zenvatoEntity</param>
		/// <exception cref="System.ArgumentNullException">
		/// An argument is <see langword="null" />.
		/// </exception>
		internal SalesInvoice(CompanyContext owningContext, Sage.Zenvato.BusinessLogic.SalesInvoice zenvatoEntity)
			: base(owningContext, zenvatoEntity)
		{
		}
		#endregion //Constructors

		#region Public Properties
		/// <summary>
		/// Gets the key (<see cref="EntityReference{SalesInvoice}"/>) of the sales 
		/// invoice.
		/// </summary>
		public new EntityReference<SalesInvoice> Key
		{
			get { return (EntityReference<SalesInvoice>) this.KeyAsBaseType; }
		}
		#endregion //Public Properties

		#region Overridden Methods

		/// <summary>
		/// Generate an <see cref="Sage.Sage.Zenvato.Domain.Entities.EntityReference" />
		/// representing the data entity's key.
		/// </summary>
		/// <returns>
		/// An <see cref="Sage.Sage.Zenvato.Domain.Entities.EntityReference" />
		/// representing the data entity's key.
		/// </returns>
		protected override EntityReference GenerateKeyFromWrappedEntity()
		{
			return EntityReference.Create<SalesInvoice>(this.WrappedEntity.GetKeys());
		}

		/// <summary>
		/// Gets the zenvatoEntity.
		/// </summary>
		internal new Sage.Zenvato.BusinessLogic.SalesInvoice MyEntity
		{
			get { return (Sage.Zenvato.BusinessLogic.SalesInvoice)this.WrappedEntity; }
		}

		#endregion // Overridden Methods

		#region Public Properties

		/// <summary>
		/// Gets or sets the CustomerNote.
		/// </summary>
		/// <value>
		/// The string representation of the CustomerNote.
		/// </value>
		/// <exception cref="Sage.Sage.DALRONO.RALNONO.Framework.DataTypes.DatabaseException">
		/// If an error occurs loading or saving from/to the company store.
		/// </exception>
		public string CustomerNote
		{
			get
			{
				return MyEntity.Comment;
			}

			set
			{
				try
				{
					if (CustomerNote != value)
					{
						MyEntity.Comment = value;
						PostPropertySet("CustomerNote", value);
					}
				}
				catch (Exception ex)
				{
					throw ExceptionTranslator.TranslateDomainException(this, ex);
				}
			}
		}

		/// <summary>
		/// Gets or sets the customer.
		/// </summary>
		/// <value>
		/// An <see cref="EntityReference{Customer}" />.
		/// </value>
		/// <exception cref="Sage.Sage.DALRONO.RALNONO.Framework.DataTypes.DatabaseException">
		/// If an error occurs loading or saving from/to the company store.
		/// </exception>
		/// <exception cref="Sage.Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException">
		/// If the customer is not found when being loaded (get).
		/// </exception>
		public EntityReference<Customer> CustomerReference
		{
			get
			{
				// The reference is built lazily from the stored record number and is cleared by
				// DetachFromDataSource. A record number of 0 still yields a reference.
				if (this.m_customerReference == null)
					this.m_customerReference = EntityReference.Create<
						Customer>(new KeyInfo<int>(this.MyEntity.LedgerKey.RecordNumber));

				return this.m_customerReference;
			}
			set
			{
				if (this.CustomerReference != value)
				{
					// A null or empty reference clears the stored key to 0; a key that is not an
					// int raises RecordNotFoundException.
					if (value != null && !value.IsEmpty)
					{
						var keyInfo = value.GetKey<KeyInfo<int>>();

						// Store the foreign key
						if (null != keyInfo)
						{
							this.MyEntity.LedgerKey.RecordNumber = keyInfo.Key;
						}
						else
						{
							// Can't resolve key to a key of the developer's type
							throw new RecordNotFoundException(value.ToString(), "");
						}
					}
					else
					{
						// The cached reference is replaced only after the wrapped key has been
						// set, so a failed conversion leaves both the cache and the key unchanged.
						MyEntity.LedgerKey.RecordNumber = 0;
					}

					this.m_customerReference = value;

					PostPropertySet("CustomerReference", value);
				}
			}
		}

		/// <summary>
		/// Gets or sets whether the customer note prints after the line items.
		/// </summary>
		/// <value>
		/// <see langword="true" /> if the customer note prints after the line 
		/// items; otherwise, <see langword="false" />.
		/// </value>
		/// <exception cref="Sage.Sage.DALRONO.RALNONO.Framework.DataTypes.DatabaseException">
		/// If an error occurs loading or saving from/to the company store.
		/// </exception>
		public bool PrintCustomerNoteAfterLineItems
		{
			get
			{
				return Convert.ToBoolean(MyEntity.PrintCommentAtEnd);
			}
			set
			{
				try
				{
					if (this.PrintCustomerNoteAfterLineItems != value)
					{
						this.MyEntity.PrintCommentAtEnd = Convert.ToUInt16(value);
						PostPropertySet("PrintCustomerNoteAfterLineItems", value);
					}
				}
				catch (Exception ex)
				{
					throw ExceptionTranslator.TranslateDomainException(this, ex);
				}
			}
		}

		/// <summary>
		/// Gets the sales invoice details in this invoice.
		/// </summary>
		/// <value>
		/// An <see cref="EntityList{SalesInvoiceDetail}" />.
		/// </value>
		/// <exception cref="Sage.Sage.DALRONO.RALNONO.Framework.DataTypes.DatabaseException">
		/// If an error occurs loading or saving from/to the company store.
		/// </exception>
		public EntityList<SalesInvoiceDetail> SalesInvoiceDetails
		{
			get
			{
				if (null == m_salesInvoiceDetails)
				{
					m_salesInvoiceDetails = new EntityList<SalesInvoiceDetail>(this.Context, this.MyEntity.SalesInvoiceDetails);
					SetParentForLineItems();
					m_salesInvoiceDetails.ListChanged += new System.ComponentModel.ListChangedEventHandler(this.TransactionDetails_ListChanged);
					m_salesInvoiceDetails.RemovedItem += new EventHandler<RemoveItemEventArgs>(this.TransactionDetails_RemovedItem);
				}
				return this.m_salesInvoiceDetails;
			}
		}

		/// <summary>
		/// Gets or sets the sales representative.
		/// </summary>
		/// <value>
		/// An <see cref="EntityReference{Employee}" />.
		/// </value>
		/// <exception cref="Sage.Sage.DALRONO.RALNONO.Framework.DataTypes.DatabaseException">
		/// If an error occurs loading or saving from/to the company store.
		/// </exception>
		public EntityReference<Employee> SalesRepresentativeReference
		{
			get
			{
				if (this.m_salesRepresentativeReference == null)
					this.m_salesRepresentativeReference = EntityReference.Create<
						Employee>(new KeyInfo<int>(this.MyEntity.EmpRecordNumber));

				return this.m_salesRepresentativeReference;
			}
			set
			{
				if (this.SalesRepresentativeReference != value)
				{
					if (value != null && !value.IsEmpty)
					{
						var keyInfo = value.GetKey<KeyInfo<int>>();

						// Store the foreign key
						if (null != keyInfo)
						{
							this.MyEntity.EmpRecordNumber = keyInfo.Key;
						}
						else
						{
							// Can't resolve key to a key of the developer's type
							throw new RecordNotFoundException(value.ToString(), "");
						}
					}
					else
					{
						MyEntity.EmpRecordNumber = 0;
					}

					this.m_salesRepresentativeReference = value;

					PostPropertySet("SalesRepresentativeReference", value);
				}
			}
		}

		/// <summary>
		/// Gets or sets the sales tax code to be used to calculate and apply to the
		/// sales invoice.
		/// </summary>
		/// <value>
		/// An <see cref="EntityReference{SalesTaxCode}" />.
		/// </value>
		/// <exception cref="Sage.Sage.DALRONO.RALNONO.Framework.DataTypes.DatabaseException">
		/// If an error occurs loading or saving from/to the company store.
		/// </exception>
		public EntityReference<SalesTaxCode> SalesTaxCodeReference
		{
			get
			{
				if (this.m_salesTaxCodeReference == null)
					this.m_salesTaxCodeReference = EntityReference.Create<
						SalesTaxCode>(new KeyInfo<string>(this.MyEntity.SalesTaxCode));

				return this.m_salesTaxCodeReference;
			}
			set
			{
				if (this.SalesTaxCodeReference != value)
				{
					if (value != null && !value.IsEmpty)
					{
						var keyInfo = value.GetKey<KeyInfo<string>>();

						// Store the foreign key
						if (null != keyInfo)
						{
							this.MyEntity.SalesTaxCode = keyInfo.Key;
						}
						else
						{
							// Can't resolve key to a key of the developer's type
							throw new RecordNotFoundException(value.ToString(), "");
						}
					}
					else
					{
						MyEntity.SalesTaxCode = String.Empty;
					}

					this.m_salesTaxCodeReference = value;

					PostPropertySet("SalesTaxCodeReference", value);
				}
			}
		}

		/// <summary>
		/// Gets or sets the scheduled shipping date for the sales invoice .
		/// </summary>
		/// <value>
		/// A <see langword="DateTime" />.
		/// </value>
		/// <exception cref="Sage.Sage.DALRONO.RALNONO.Framework.DataTypes.DatabaseException">
		/// If an error occurs loading or saving from/to the company store.
		/// </exception>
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
					if (this.ShipDate != value)
					{
						MyEntity.ShipDate = value;
						PostPropertySet("ShipDate", value);
					}
				}
				catch (Exception ex)
				{
					throw ExceptionTranslator.TranslateDomainException(this, ex);
				}
			}
		}

		/// <summary>
		/// Gets or sets the StatementNote.
		/// </summary>
		/// <value>
		/// The string representation of the StatementNote.
		/// </value>
		/// <exception cref="Sage.Sage.DALRONO.RALNONO.Framework.DataTypes.DatabaseException">
		/// If an error occurs loading or saving from/to the company store.
		/// </exception>
		public string StatementNote
		{
			get
			{
				return MyEntity.Comment3;
			}

			set
			{
				try
				{
					if (StatementNote != value)
					{
						MyEntity.Comment3 = value;
						PostPropertySet("StatementNote", value);
					}
				}
				catch (Exception ex)
				{
					throw ExceptionTranslator.TranslateDomainException(this, ex);
				}
			}
		}

		/// <summary>
		/// Gets the transaction details that represent a "row"  - a distribution for <see cref="JrnlRowType.Normal"/>, 
		/// or an entire row for all other row types.
		/// </summary>
		/// <value>
		/// An <see cref="EntityList{SalesInvoiceDetail}" />.
		/// </value>
		/// <remarks>
		/// Changes made to the detail instances in the row 
		/// are not committed to the datastore until the <see cref="Entity.Save()"/> method 
		/// on this instance is called, regardless of the setting of <see cref="JournalEntryMode"/>.
		/// </remarks>
		public EntityList<SalesInvoiceDetail> Rows
		{
			get
			{
				if (null == m_rows)
				{
					// DetachFromDataSource clears Rows with the other cached lists.
					this.m_rows = new EntityList<SalesInvoiceDetail>(this.Context, AllTransactionLines, (detail) => detail.RowNumber > 0 && detail.RowType == JrnlRowType.Normal);
				}
				return this.m_rows;
			}
		}

		#endregion // Public Properties

		#region Overridden methods

		protected override void OnTransactionDetails_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
		{
			base.OnTransactionDetails_ListChanged(sender, e);
			// Newly added details get this invoice as their parent. Details loaded earlier are
			// handled by SetParentForLineItems.
			if ((e.ListChangedType == System.ComponentModel.ListChangedType.ItemAdded))
				this.SalesInvoiceDetails[e.NewIndex].SetParentInfo(this, "SalesInvoiceDetails");
		}

		/// <summary>
		/// Releases the cached lists and references built from the data source.
		/// </summary>
		protected override void DetachFromDataSource()
		{
			m_applyToProposalLines = null;
			m_applyToSalesLines = null;
			m_applyToSalesOrderLines = null;
			m_customerReference = null;
			m_salesInvoiceDetails = null;
			m_rows = null;
			m_salesRepresentativeReference = null;
			m_salesTaxCodeReference = null;
			m_withholdRetainageLines = null;
			base.DetachFromDataSource();
		}

		/// <summary>
		/// Called when a property has changed.
		/// </summary>
		/// <param name="propertyName">The name of the property that changed.</param>
		/// <remarks>
		/// If overridden, users should call the base class method in the 
		/// beginning of their overriding routine.
		/// </remarks>
		protected override void OnPropertyChanged(string propertyName)
		{
			switch (propertyName)
			{
				case ("CustomerReference"):
					// The payment terms and discount depend on the new customer, so they are
					// recomputed only after the customer change has been handled.
					OnCustomerReferenceChanged(this.CustomerReference);
					// must be updated after the customer reference change
					this.MyEntity.UpdatePaymentTerms(true);
					this.UpdateDiscountAmount();
					break;
				case ("FreightAmount"):
					this.RefreshTransactionData();
					this.UpdateDiscountAmount();
					break;
				case ("SalesTaxCodeReference"):
					this.UpdateTaxLines();
					RefreshTransactionData();
					break;
			}
			// This should be done after the RefreshTransactionData
			base.OnPropertyChanged(propertyName);
		}

		/// <summary>
		/// Gets the account used for lines that have no inventory item, taken from the customer.
		/// </summary>
		public override EntityReference<Account> DefaultNonItemAccount
		{
			get
			{
				return DefaultNonItemAccountFromCustomerReference(this.CustomerReference);
			}
		}

		/// <summary>
		/// Called when a customer reference property has changed.
		/// </summary>
		/// <param name="custRef">The reference value.</param>
		protected override void OnCustomerReferenceChanged(EntityReference<Customer> custRef)
		{
			base.OnCustomerReferenceChanged(custRef);

			// Detail accounts are repointed only if the customer exists, which avoids loading a
			// nonexistent customer's default account.
			if (BusinessLogic.Customer.DoesCustomerExist(custRef.Guid)) //M4U2-39874 - validate that customer exist
			{
				// Update the transaction details to the relevant accounts from the customer
				this.UpdateTransactionDetailsAccountReference(this.DefaultNonItemAccount);
			}
		}

		protected override TransactionDetail UpdateFreightDistribution(decimal freight, EntityReference<Account> freightAccountReference)
		{
			var salesInvoiceDetail = base.UpdateFreightDistribution(freight, freightAccountReference) as SalesInvoiceDetail;
			if (salesInvoiceDetail != null)
				salesInvoiceDetail.SalesTaxType = (int)Sage.Zenvato.DataTypes.SalesTaxType.Freight;

			return salesInvoiceDetail;
		}

		internal override EntityReference<Account> GetInventoryAccountReference(InventoryItem item)
		{
			return item.SalesAccountReference;
		}

		/// <summary>
		/// is applied to sales order boolean
		/// </summary>
		/// Indicate this invoice is applied to a sales order
		public bool IsAppliedToSalesOrder
		{
			get { return ((JournalEx == JournalExType.SalesInvoiceEx) && !string.IsNullOrEmpty(OrderOrProposalNumber)); }
		}
		/// <summary>
		/// is applied to proposal boolean
		/// </summary>
		/// Indicate this invoice is applied to a proposal
		public bool IsAppliedToProposal
		{
			get { return ((JournalEx == JournalExType.ProgressBillingEx) && !string.IsNullOrEmpty(OrderOrProposalNumber)); }
		}
		/// <summary>
		/// Gets or sets the freight amount for the invoice.
		/// </summary>
		/// <value>A <see langword="decimal" />.</value>
		/// <exception cref="Sage.Sage.DALRONO.RALNONO.Framework.DataTypes.DatabaseException">
		/// If an error occurs loading or saving from/to the company store.
		/// </exception>
		/// <remarks>
		/// Setting this property will result in the
		/// sales tax amount to be updated automatically.
		/// </remarks>
		public decimal FreightAmount
		{
			get
			{
				return this.GetFreightAmount();
			}

			set
			{
				this.UpdateFreightDistribution(value, this.FreightAccountReference);
				PostPropertySet("FreightAmount", value);
			}
		}

		/// <summary>
		/// Gets or sets the account to be used when allocating
		/// the freight amount for the invoice.
		/// </summary>
		/// <value>An <see cref="EntityReference{Account}" />.</value>
		/// <exception cref="Sage.Sage.DALRONO.RALNONO.Framework.DataTypes.DatabaseException">
		/// If an error occurs loading or saving from/to the company store.
		/// </exception>
		/// <exception cref="ArgumentNullException">
		/// If the account reference references no account.
		/// </exception>
		public EntityReference<Account> FreightAccountReference
		{
			get
			{
				return this.GetFreightAccount();
			}

			set
			{
				this.UpdateFreightDistribution(this.FreightAmount, value);
				PostPropertySet("FreightAccountReference", value);
			}
		}

		/// <summary>
		/// Gets the sales tax amount for the invoice.
		/// </summary>
		/// <value>A <see langword="decimal" />.</value>
		/// <exception cref="Sage.Sage.DALRONO.RALNONO.Framework.DataTypes.DatabaseException">
		/// If an error occurs loading or saving from/to the company store.
		/// </exception>
		public decimal SalesTaxAmount
		{
			get
			{
				return this.GetSalesTaxAmount();
			}
		}
		#endregion // Public Properties

		#region Overrides of Transaction

		/// <summary>
		/// Initializes the transaction's internal, default state, based on values provided
		/// via <see cref="SalesInvoiceFactory.Defaults"/>
		/// </summary>
		public override void LoadDefaults()
		{
			MyEntity.GLAcntNumber = BusinessLogic.ARDefaults.Instance.ARAcctRecNum;
			base.LoadDefaults();
		}

		#endregion Overrides of Transaction

		#region Validation

		/// <summary>
		/// Supplies validation logic for the entity.
		/// </summary>
		/// <param name="problemList">
		/// A list of <see cref="ValidationProblem" />s where any problems encountered 
		/// by the data entity will be placed.
		/// </param>
		/// <returns>
		/// <see langword="true" /> if the object validated; otherwise <see langword="false" />.
		/// </returns>
		/// <remarks>
		/// <para>
		/// The parameter <paramref name="problemList" /> is a list of problems.
		/// A problem has two properties - the problem text and the problem 
		/// property.
		/// </para>
		/// <para>
		/// The problem text is the textual description of the problem that 
		/// occurred. If the property/data member contained proper data then no
		/// problems would be added to the list.
		/// </para>
		/// <para>
		/// The problem property is the name of the property that had a problem.
		/// If the data entity has no properties, just leave it blank. If the
		/// problem is not associated with a property, just leave it blank.
		/// </para>
		/// <para>
		/// See the code examples for the <see cref="ValidateInternal(ValidationProblemList)" /> 
		/// method for an example of a <see cref="SalesInvoice" />.
		/// </para>
		/// <para>
		/// If you override this function remember to call the super class's
		/// implementation first; otherwise you are adding an entirely different
		/// method than Validate, and the system will not call it when it 
		/// should.
		/// Recommended practice is to put your overriding code in the middle of 
		/// the base class and return the base class's return value as you're 
		/// return value.
		/// </para>
		/// <para>
		/// This is your opportunity to stop any save actions based on data
		/// content. For example, customer number's must start with "C-" and be
		/// at most 30 characters in length.
		/// </para>
		/// <para>
		/// If you're going to override this method, check out and implement the
		/// logic of the following methods also:
		/// <see cref="Sage.Zenvato.Domain.Entities.BaseDomainEntity.PreAdd"/>,
		/// <see cref="Sage.Zenvato.Domain.Entities.BaseDomainEntity.PreDelete"/> and
		/// <see cref="Sage.Zenvato.Domain.Entities.BaseDomainEntity.PreUpdate"/>.
		/// </para>
		/// </remarks>
		protected override bool ValidateInternal(ValidationProblemList problemList)
		{
			// When the sales order has been changed, report a problem.
			bool salesOrderValid = this.ValidateSalesOrderDetails(problemList);
			// Not allow to change proposal here.
			if (salesOrderValid)
				this.ValidateProposalsDetails(problemList);
			// One can not add transaction to a period ending the same day as a void.
			if (salesOrderValid)
				this.ValidateEditingVoidedTransactions(problemList);
			if (salesOrderValid)
				this.ValidateCreditStatus(problemList);

			return base.ValidateInternal(problemList);
		}

		/// <summary>
		/// This function validates the invoice object and its entities (if any) and prepares it 
		/// for deleting.
		/// </summary>
		/// <exception cref="Sage.Sage.DALRONO.RALNONO.Framework.DataTypes.ValidationException">
		/// If there was a problem validating this instance.
		/// </exception>
		/// <exception cref="Sage.Sage.DALRONO.RALNONO.Framework.DataTypes.DatabaseException">
		/// If an error occurs loading or saving from/to the company store.
		/// </exception>
		/// <exception cref="InvalidOperationException">
		/// If this operation is completed because a business activity or the data entity is in an invalid state.
		///	For instance, trying to delete an invoice containing proposal lines.
		/// </exception>
		protected internal override void PreDelete()
		{
			base.PreDelete();

			ValidationProblemList problemList = new ValidationProblemList();
			// Deletion is refused outright, with an exception rather than a validation problem,
			// whenever the stored invoice has proposal lines.
			if (!ValidateProposalsDetails(problemList))
				throw new InvalidOperationException("Currently, Sales Invoice involving Proposals lines cannot be deleted using the .NET SDK.");

			ValidateVoidTransactions();
		}

		/// <summary>
		/// Gets the freight amount for the invoice.
		/// </summary>
		/// <returns>A <see langword="decimal" />.</returns>
		/// <exception cref="Sage.Sage.DALRONO.RALNONO.Framework.DataTypes.DatabaseException">
		/// If an error occurs loading or saving from/to the company store.
		/// </exception>
		protected override decimal GetFreightAmount()
		{
			decimal freight = 0.0m;
			foreach (TransactionDetail transactionDetail in this.AllTransactionLines)
			{
				if (transactionDetail.RowType == JrnlRowType.Freight)
				{
					freight = transactionDetail.Amount;
					break;
				}
			}
			return freight;
		}

		private void ValidateVoidTransactions()
		{
			// Only a voided invoice (TrxVoidedBy non-zero and less than its own PostOrder) that no
			// other transaction references gets its counterpart reverted here. A voiding invoice,
			// or one that was never voided, is skipped.
			if (this.ValidateDeletingVoidedTransactions()
				&& !this.MyEntity.IsReferencedByOtherTransaction()
				// M4U2-32332: We need to revert the "void" action as well.
				// M4U2-32333: 1. All the dependent invoices must be deleted.
				// We assume that the transactions were voided or at least one transaction has been paid.
				&& this.MyEntity.TrxVoidedBy != 0	// is it a voider or voidee?
				&& this.MyEntity.TrxVoidedBy < this.MyEntity.PostOrder) // is it a voidee?
			{
				// The invoice loaded through TrxVoidedBy is this one's partner in the void pair.
				// Its TrxVoidedBy link and the cleared dates on its lines are reset, and then it
				// is saved, before this invoice is deleted.
				var itsVoidee = new BusinessLogic.SalesInvoice();
				try
				{
					// TrxVoidedBy is stored unsigned and is cast to int here to load by record. A
					// missing record is rethrown with the voider number as the key so the caller
					// can see which link is broken.
					itsVoidee.Load((int)this.MyEntity.TrxVoidedBy);
				}
				catch (Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException)
				{
					throw new Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException(
						this.MyEntity.TrxVoidedBy.ToString(),
						"Cannot find the voidee transaction based on it's TrxVoidedBy(voider)");
				}
				// It's a voidee; revert related data.
				itsVoidee.TrxVoidedBy = 0;
				foreach (BusinessLogic.SalesInvoiceDetail detail in itsVoidee.SalesInvoiceDetails)
				{
					detail.DateCleared = null;
				}
				itsVoidee.Save();
			}
		}

		/// <summary>
		/// Supplies validation logic for the entity.
		/// </summary>
		/// <param name="problemList">
		/// A list of <see cref="ValidationProblem" />s where any Details encountered 
		/// by the SalesInvoice will be placed.
		/// </param>
		/// <returns>
		/// <see langword="true" /> if the Details encountered 
		/// by the SalesInvoice are valid; otherwise <see langword="false" />.
		/// </returns>
		/// <exception cref="Sage.Sage.DALRONO.RALNONO.Framework.DataTypes.DatabaseException">
		/// If an error occurs loading or saving from/to the company store.
		/// </exception>
		public bool ValidateProposalsDetails(ValidationProblemList problemList)
		{
			// The check runs on the loaded original rather than on pending edits, so an invoice
			// that was saved with proposal lines fails even if those lines have just been removed
			// in memory.
			var itsOriginal = (BusinessLogic.SalesInvoice)this.MyEntity.Original;
			var invoice = new SalesInvoice(this.Context, itsOriginal);
			if (invoice.ApplyToProposalLines.Count > 0)
			{
				problemList.Add(new UnsupportedFeatureProblem(
					ProblemSeverity.Error,
					"ApplyToProposalLines",
					"Currently, Sales Invoice involving Proposal lines cannot be saved using the .NET SDK."));
			}
			return problemList.HadNoErrors;
		}

		/// <summary>
		/// Supplies validation logic for the entity.
		/// </summary>
		/// <param name="problemList">
		/// A list of <see cref="ValidationProblem" />s where any Details encountered 
		/// by the SalesInvoice will be placed.
		/// </param>
		/// <returns>
		/// <see langword="true" /> if the Details encountered 
		/// by the SalesInvoice are valid; otherwise <see langword="false" />.
		/// </returns>
		/// <exception cref="Sage.Sage.DALRONO.RALNONO.Framework.DataTypes.DatabaseException">
		/// If an error occurs loading or saving from/to the company store.
		/// </exception>
		public virtual bool ValidateSalesOrderDetails(ValidationProblemList problemList)
		{
			if (this.ApplyToSalesOrderLines.Count > 0)
			{
				SalesOrder itsSalesOrder = null;
				// All applied sales order lines are assumed to come from one order. Only the first
				// line's LinkToAnotherTrx is used to load that order.
				bool foundIt =
					this.Context.Factories.SalesOrderFactory.TryLoad(
						EntityReference.Create<
							SalesOrder>(
							new KeyInfo<int>(this.ApplyToSalesOrderLines[0].MyEntity.LinkToAnotherTrx)),
						out itsSalesOrder);
				if (foundIt)
				{
					if (this.CustomerReference != itsSalesOrder.CustomerReference)
					{
						problemList.Add(new InvalidEntityReferenceProblem(
							ProblemSeverity.Error,
							"CustomerReference",
							"The sales order does not contain the same customer as the invoice."));
					}
					else
					{
						EntityList<SalesOrderDetail> itsSalesOrderDetails = itsSalesOrder.SalesOrderDetails;
						foreach (SalesInvoiceSalesOrderLine detail in this.ApplyToSalesOrderLines)
						{
							if (!itsSalesOrderDetails.Keys.Contains(detail.SalesOrderDetailReference))
							{
								problemList.Add(new InvalidEntityReferenceProblem(
									ProblemSeverity.Error,
									"ApplyToSalesOrderLines",
									"The Sales Order line can't be found from the applied Sales Order."));
								// The loop stops at the first missing line, so at most one such
								// problem is reported.
								break;
							}
						}
					}
				}
				else
				{
					problemList.Add(new InvalidEntityReferenceProblem(
						ProblemSeverity.Error,
						"ApplyToSalesOrderLines",
						"The sales order can't be found."));
				}
			}
			return problemList.HadNoErrors;
		}

		/// <summary>
		/// Supplies validation logic for the entity.
		/// </summary>
		/// <param name="problemList">
		/// A list of <see cref="ValidationProblem" />s where any details encountered 
		/// by the transaction will be placed.
		/// </param>
		/// <returns>
		/// <see langword="true" /> if the details encountered 
		/// by the transaction are valid; otherwise <see langword="false" />.
		/// </returns>
		/// <exception cref="Sage.Sage.DALRONO.RALNONO.Framework.DataTypes.DatabaseException">
		/// If an error occurs loading or saving from/to the company store.
		/// </exception>
		public override bool ValidateRetainageDetails(ValidationProblemList problemList)
		{
			ValidateRetainageSupported(problemList, this.WithholdRetainageLines);
			return problemList.HadNoErrors;
		}

		/// <summary>
		/// Supplies validation logic for the entity.
		/// </summary>
		/// <param name="problemList">
		/// A list of <see cref="ValidationProblem" />s where any details encountered 
		/// by the sales invoice will be placed.
		/// </param>
		/// <returns>
		/// <see langword="true" /> if the details encountered 
		/// by the sales invoice are valid; otherwise <see langword="false" />.
		/// </returns>
		/// <exception cref="Sage.Sage.DALRONO.RALNONO.Framework.DataTypes.DatabaseException">
		/// If an error occurs loading or saving from/to the company store.
		/// </exception>
		public virtual bool ValidateCreditStatus(ValidationProblemList problemList)
		{
			Customer customer;
			// An empty customer reference, or one that cannot be loaded, is always reported as an
			// error, even on invoices that are neither added nor modified.
			if (!this.CustomerReference.IsEmpty &&
				Context.Factories.CustomerFactory.TryLoad(this.CustomerReference, out customer))
			{
				if (this.IsAdded || this.IsModified)
				{
					// For a new invoice the full amount is checked against credit. For an edited
					// invoice only the change from the stored amount is checked; for example, a
					// saved amount of 500 changed to 650 checks 150. If the stored copy cannot be
					// loaded, the full amount is used.
					decimal amountToValidate = this.Amount;
					if (this.IsModified)
					{
						SalesInvoice itsSalesInvoice;
						decimal originalAmount = 0.0m;
						if (this.Context.Factories.SalesInvoiceFactory.TryLoad(this.Key, out itsSalesInvoice))
						{
							originalAmount = itsSalesInvoice.Amount;
						}
						amountToValidate -= originalAmount;
					}
					customer.ValidateCreditStatus(problemList, amountToValidate);
				}
			}
			else
			{
				problemList.Add(new InvalidEntityReferenceProblem(
					ProblemSeverity.Error,
					"CustomerReference",
					"The customer can't be found."));
			}
			return problemList.HadNoErrors;
		}
		#endregion // Validation

		#region ISalesOrder Members
		/// <summary>
		/// Gets the transaction sales invoice line collection in this transaction.
		/// </summary>
		/// <value>
		/// An <see cref="EntityList{SalesInvoiceSalesLine}" />.
		/// </value>
		/// <exception cref="Sage.Sage.DALRONO.RALNONO.Framework.DataTypes.DatabaseException">
		/// If an error occurs loading or saving from/to the company store.
		/// </exception>
		public EntityList<SalesInvoiceSalesLine> ApplyToSalesLines
		{
			get
			{
				if (null == m_applyToSalesLines)
				{
					m_applyToSalesLines = new EntityList<SalesInvoiceSalesLine>(
						this.Context,
						this.SalesInvoiceDetails,
						(detail) => 
							detail.RowNumber > 0 &&
							detail.RowType == JrnlRowType.Normal && 
							detail.MyEntity.LinkToAnotherTrx == 0);
					
				}
				return this.m_applyToSalesLines;
			}
		}
		/// <summary>
		/// Gets the transaction sales invoice sales order line collection in this transaction.
		/// </summary>
		/// <value>
		/// An <see cref="EntityList{SalesInvoiceSalesOrderLine}" />.
		/// </value>
		/// <exception cref="Sage.Sage.DALRONO.RALNONO.Framework.DataTypes.DatabaseException">
		/// If an error occurs loading or saving from/to the company store.
		/// </exception>
		public EntityList<SalesInvoiceSalesOrderLine> ApplyToSalesOrderLines
		{
			get
			{
				if (null == m_applyToSalesOrderLines)
				{
					m_applyToSalesOrderLines = new EntityList<SalesInvoiceSalesOrderLine>(
						this.Context,
						this.SalesInvoiceDetails,
						(detail) => detail.SalesOrderDetailReference != null);

				}
				return this.m_applyToSalesOrderLines;
			}
		}
		/// <summary>
		/// Gets the transaction sales invoice proposal line collection in this transaction.
		/// </summary>
		/// <value>
		/// An <see cref="EntityList{SalesInvoiceProposalLine}" />.
		/// </value>
		/// <exception cref="Sage.Sage.DALRONO.RALNONO.Framework.DataTypes.DatabaseException">
		/// If an error occurs loading or saving from/to the company store.
		/// </exception>
		public EntityList<SalesInvoiceProposalLine> ApplyToProposalLines
		{
			get
			{
				if (null == m_applyToProposalLines)
				{
					m_applyToProposalLines = new EntityList<SalesInvoiceProposalLine>(
						this.Context,
						this.SalesInvoiceDetails,
						(detail) => detail.ProposalDetailReference != null);

				}
				return this.m_applyToProposalLines;
			}
		}
		/// <summary>
		/// Gets the transaction sales invoice withhold retainage line collection in this transaction.
		/// </summary>
		/// <value>
		/// An <see cref="EntityList{SalesInvoiceRetainageLine}" />.
		/// </value>
		/// <exception cref="Sage.Sage.DALRONO.RALNONO.Framework.DataTypes.DatabaseException">
		/// If an error occurs loading or saving from/to the company store.
		/// </exception>
		public EntityList<SalesInvoiceRetainageLine> WithholdRetainageLines
		{
			get
			{
				if (null == this.m_withholdRetainageLines)
				{
					this.m_withholdRetainageLines = 
						new EntityList<SalesInvoiceRetainageLine>(
							this.Context, 
							this.SalesInvoiceDetails, 
							(detail) => detail.RowType == JrnlRowType.Retainage);
				}
				return this.m_withholdRetainageLines;

			}
		}
		#endregion

		#region Additional Methods
		/// <summary>
		/// Creates a sales invoice line and adds it to the collection in this sales invoice.
		/// </summary>
		/// <returns>
		/// A <see cref="SalesInvoiceSalesLine" /> that has been created and added
		/// to this sales invoice and is ready for use.
		/// </returns>
		/// <exception cref="Sage.Sage.DALRONO.RALNONO.Framework.DataTypes.DatabaseException">
		/// If an error occurs loading or saving from/to the company store.
		/// </exception>
		public SalesInvoiceSalesLine AddSalesInvoiceSalesLine()
		{
			var detail = this.Context.WrappedContext.Factories.SalesInvoiceDetailFactory.Create();

			// Set JournalRowEx to normal before creating as line otherwise the default value is used
			detail.JournalRowEx = JournalRowExType.SalesInvoiceSalesRow;
			SalesInvoiceSalesLine item =
			 (SalesInvoiceSalesLine)CreateNormalDistribution(detail);

			this.SalesInvoiceDetails.Add(item);
			return item;
		}
		/// <summary>
		/// Creates a reference to specified proposal line and adds it to the collection in this sales invoice.
		/// </summary>
		/// <param name="proposalLine">
		/// 	<para>
		/// The <see cref="Zenvato.Domain.Entities.ProposalDetail" /> to add which must be from the current sales invoice in context
		/// and exist in the company.
		/// </para>
		/// </param>
		/// <exception cref="Sage.Sage.DALRONO.RALNONO.Framework.DataTypes.DatabaseException">
		/// If an error occurs loading or saving from/to the company store.
		/// </exception>
		/// <exception cref="System.ArgumentException">
		/// If <paramref name="proposalLine"/> is <see langword="null"/> or has an <see cref="EntityReference{ProposalDetail}" /> 
		/// value of <see cref="EntityReference{ProposalDetail}.IsEmpty"/> or this
		/// account adhoc reference has a key that does not represent an account that exists in the company.
		/// </exception>
		/// <returns>
		/// A <see cref="SalesInvoiceProposalLine" /> that has been added
		/// to this sales invoice and is ready for use.
		/// </returns>
		private void CheckProposalDetailOKToApplyTo(ProposalDetail proposalLine)
		{
			if (proposalLine != null)
			{
				// Sales order lines and proposal lines are mutually exclusive on one invoice; the
				// lines of the other kind must be removed first.
				if (this.ApplyToSalesOrderLines.Count > 0)
				{
					throw new ArgumentException("You have to remove the Salse Order lines before applying a new proposal.");
				}
				ProposalDetail itsDetail = null;
				if (!this.Context.Factories.ProposalDetailFactory.TryLoad(proposalLine.Key, out itsDetail))
				{
					throw new Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException(
						proposalLine.Key.Guid.ToString(), "The sales order line can't be found.");
				}
				Proposal itsProposal = null;
				if (this.Context.Factories.ProposalFactory.TryLoad(itsDetail.ParentTransactionReference, out itsProposal))
				{
					// Existing lines? M4U2-37263
					if (this.ApplyToProposalLines.Count > 0)
					{
						// The same sales order is involved.
						if (!string.IsNullOrEmpty(this.OrderOrProposalNumber) &&
							 this.OrderOrProposalNumber == itsProposal.ReferenceNumber)
						{
							// It has been added already.
							foreach (SalesInvoiceProposalLine salesLine in this.ApplyToProposalLines)
							{
								if (salesLine.ProposalDetailReference == proposalLine.Key)
								{
									throw new DuplicateValueException("The sales order line has been added to the current invoice already.");
								}
							}
						}
						else
						{
							throw new ArgumentException("New sales order line and existing ones have to come from the same sales order.");
						}
					}
					else
					{
						// The customer reference should be the same.
						if (this.CustomerReference != itsProposal.CustomerReference)
						{
							throw new ArgumentException("The sales order does not contain the same customer as the invoice.");
						}
						// M4U2-37246: auto-populate the sales order number
						this.OrderOrProposalNumber = itsProposal.ReferenceNumber;
						// Proposal lines copy the whole proposal to the invoice
						this.SalesTaxCodeReference = itsProposal.SalesTaxCodeReference;
					}
				}
				else
				{
					throw new Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException(
						itsDetail.ParentTransactionReference.Guid.ToString(), "The sales order can't be found.");
				}
			}
			else
			{
				throw new Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException(
					"Blank key", "The sales order line can't be found.");
			}
		}
		public SalesInvoiceProposalLine AddSalesInvoiceProposalLine(
			ProposalDetail proposalLine)
		{
			CheckProposalDetailOKToApplyTo(proposalLine);

			var detail = this.Context.WrappedContext.Factories.SalesInvoiceDetailFactory.Create();

			// Set JournalRowEx to proposal invoice before creating as line otherwise the default value is used
			detail.JournalRowEx = JournalRowExType.SalesInvoiceProposalRow;
			SalesInvoiceProposalLine item =
			 (SalesInvoiceProposalLine)CreateNormalDistribution(detail);

			item.CopyProposalDetailToSalesInvoiceProposalLine(proposalLine);

			this.SalesInvoiceDetails.Add(item);
			return item;
		}
		/// <summary>
		/// Creates a reference to specified sales order line and adds it to the collection in this sales invoice.
		/// </summary>
		/// <param name="soLine">
		/// 	<para>
		/// The <see cref="Zenvato.Domain.Entities.SalesOrderDetail" /> to add which must be from the current sales invoice in context
		/// and exist in the company.
		/// </para>
		/// </param>
		/// <exception cref="Sage.Sage.DALRONO.RALNONO.Framework.DataTypes.DatabaseException">
		/// If an error occurs loading or saving from/to the company store.
		/// </exception>
		/// <exception cref="System.ArgumentException">
		/// If <paramref name="soLine"/> is <see langword="null"/> or has an <see cref="EntityReference{SalesOrderDetail}" /> 
		/// value of <see cref="EntityReference{SalesOrderDetail}.IsEmpty"/> or this
		/// account adhoc reference has a key that does not represent an account that exists in the company.
		/// </exception>
		/// <returns>
		/// A <see cref="SalesInvoiceSalesOrderLine" /> that has been added
		/// to this sales invoice and is ready for use.
		/// </returns>
		private void CheckSalesOrderDetailOKToApplyTo(SalesOrderDetail soLine)
		{
			if (soLine != null)
			{
				if (this.ApplyToProposalLines.Count > 0)
				{
					throw new ArgumentException("You have to remove the proposal lines before applying a new sales order.");
				}
				SalesOrderDetail itsDetail = null;
				if (!this.Context.Factories.SalesOrderDetailFactory.TryLoad(soLine.Key, out itsDetail))
				{
					throw new Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException(
						soLine.Key.Guid.ToString(), "The sales order line can't be found.");
				}
				SalesOrder itsSalesOrder = null;
				if (this.Context.Factories.SalesOrderFactory.TryLoad(
					itsDetail.ParentTransactionReference, out itsSalesOrder))
				{
					// Existing lines? M4U2-37263
					if (this.ApplyToSalesOrderLines.Count > 0)
					{
						// The same sales order is involved.
						if (!string.IsNullOrEmpty(this.OrderOrProposalNumber) &&
							 this.OrderOrProposalNumber == itsSalesOrder.ReferenceNumber)
						{
							// It has been added already.
							foreach (SalesInvoiceSalesOrderLine salesLine in this.ApplyToSalesOrderLines)
							{
								if (salesLine.SalesOrderDetailReference == soLine.Key)
								{
									throw new DuplicateValueException("The sales order line has been added to the current invoice already.");
								}
							}
						}
						else
						{
							throw new ArgumentException("New sales order line and existing ones have to come from the same sales order.");
						}
					}
					else
					{
						// The customer reference should be the same.
						if (this.CustomerReference != itsSalesOrder.CustomerReference)
						{
							throw new ArgumentException("The sales order does not contain the same customer as the invoice.");
						}
						// M4U2-37246: auto-populate the sales order number
						this.OrderOrProposalNumber = itsSalesOrder.ReferenceNumber;
						// Sales Order lines copy the whole order to the invoice
						this.SalesTaxCodeReference = itsSalesOrder.SalesTaxCodeReference;
					}
				}
				else
				{
					// The key in this message is taken from the argument's parent reference, while
					// the failed load used the reloaded detail's parent reference.
					throw new Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException(
						soLine.ParentTransactionReference.Guid.ToString(), "The sales order can't be found.");
				}
			}
			else
			{
				throw new Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException(
					"Blank key", "The sales order line can't be found.");
			}
		}
		public SalesInvoiceSalesOrderLine AddSalesInvoiceSalesOrderLine(SalesOrderDetail soLine)
		{
			CheckSalesOrderDetailOKToApplyTo(soLine);

			var detail = this.Context.WrappedContext.Factories.SalesInvoiceDetailFactory.Create();

			// Set JournalRowEx to sales order invoice before creating as line otherwise the default value is used
			detail.JournalRowEx = JournalRowExType.SalesInvoiceSalesOrderRow;
			SalesInvoiceSalesOrderLine item =
			 (SalesInvoiceSalesOrderLine)CreateNormalDistribution(detail);

			item.CopySalesOrderDetailToSalesInvoiceSalesOrderLine(soLine);

			this.SalesInvoiceDetails.Add(item);
			return item;
		}

		protected override void SetTaxAgency(SalesTaxAgency agency, TransactionDetail salesTaxLine)
		{
			base.SetTaxAgency(agency, salesTaxLine);
			((SalesInvoiceDetail)salesTaxLine).SalesTaxAgencyReference = agency.Key;
		}

		private EntityList<DOMAIN_TYPE> CreateFilteredList<DOMAIN_TYPE>(
			string propertyName, object value) where DOMAIN_TYPE : BaseDomainEntity
		{
			var list = new EntityList<DOMAIN_TYPE>(this.Context);
			LoadModifiers modifiers = new LoadModifiers();
			modifiers.Filters =
				FilterExpression.Equal(
				FilterExpression.Property(propertyName),
				FilterExpression.Constant(value));
			list.Load(modifiers);
			return list;
		}
		/// <summary>
		/// Removes a sales order line from this sales invoice.
		/// </summary>
		/// <param name="detail">The Sales Order line reference to remove from
		/// this sales invoice.</param>
		/// <exception cref="System.ArgumentException">
		/// <paramref name="detail "/>is <see langword="null"/> or doesn't exist in the sales invoice
		/// </exception>
		/// <exception cref="Sage.Sage.DALRONO.RALNONO.Framework.DataTypes.DatabaseException">
		/// If an error occurs loading or saving from/to the company store.
		/// </exception>
		public void RemoveSalesInvoiceSalesOrderDetail(SalesInvoiceSalesOrderLine detail)
		{
			if (detail == null || !((System.Collections.IList)this.MyEntity.SalesInvoiceDetails).Contains(
				detail.MyEntity))
			{
				throw new ArgumentException("The sales order line can't be found.");
			}
			this.MyEntity.SalesInvoiceDetails.Delete(detail.MyEntity);
			// Once the last line of this kind is removed, the order or proposal number is cleared
			// so that a different document can be applied next.
			if (this.ApplyToSalesOrderLines.Count <= 0)
			{
				this.OrderOrProposalNumber = String.Empty;
			}
		}
		/// <summary>
		/// Removes a proposal line from this sales invoice.
		/// </summary>
		/// <param name="detail">The proposal line reference to remove from
		/// this sales invoice.</param>
		/// <exception cref="System.ArgumentException">
		/// <paramref name="detail "/>is <see langword="null"/> or doesn't exist in the sales invoice
		/// </exception>
		/// <exception cref="Sage.Sage.DALRONO.RALNONO.Framework.DataTypes.DatabaseException">
		/// If an error occurs loading or saving from/to the company store.
		/// </exception>
		public void RemoveSalesInvoiceProposalDetail(SalesInvoiceProposalLine detail)
		{
			if (detail == null || !((System.Collections.IList)this.MyEntity.SalesInvoiceDetails).Contains(
				detail.MyEntity))
			{
				throw new ArgumentException("The proposal line can't be found.");
			}			
			this.MyEntity.SalesInvoiceDetails.Delete(detail.MyEntity);
			if (this.ApplyToProposalLines.Count <= 0)
			{
				this.OrderOrProposalNumber = String.Empty;
			}
		}

		/// <summary>
		/// Removes a sales line from this sales invoice.
		/// </summary>
		/// <param name="detail">The Sales line reference to remove from
		/// this sales invoice.</param>
		/// <exception cref="Sage.Sage.DALRONO.RALNONO.Framework.DataTypes.DatabaseException">
		/// If an error occurs loading or saving from/to the company store.
		/// </exception>
		public void RemoveSalesInvoiceSalesDetail(SalesInvoiceSalesLine detail)
		{
			// Unlike the other remove methods, this one does not check for null or membership, so
			// a null detail fails when MyEntity is read.
			this.MyEntity.SalesInvoiceDetails.Delete(detail.MyEntity);
		}

		/// <summary>
		/// Creates a normal <see cref="TransactionDetail" />, and fills it with 
		/// default data from the <paramref name="initializingData"/>.
		/// </summary>
		/// <param name="initializingData">
		/// A object used to initialize the normal <see cref="TransactionDetail" />.  
		/// This object may be of the following types: <see cref="InventoryItem"/>, 
		/// <see cref="SalesInvoiceSalesLine" />, <see cref="BaseTransactionDetail" />, 
		/// <see cref="Decimal"/> (for the specified amount), 
		/// <see cref="BaseDomainEntity"/>, or a <see cref="String"/> containing the XML of 
		/// the source to initialize the contents of this line (should be output from 
		/// <see cref="BaseDomainEntity.ToXml"/>).
		/// </param>
		/// <returns>
		/// The created line.
		/// </returns>
		public override TransactionDetail CreateNormalDistribution(object initializingData)
		{
			SalesInvoiceDetail detail =
				(SalesInvoiceDetail)base.CreateNormalDistribution(initializingData);
			// M4U2-39896 - set up defaults regardless whether the line is created by an item
			if (detail.InventoryItemReference.IsEmpty)
			{
				// Override related inventory properties.
				detail.AccountReference = this.DefaultNonItemAccount;
			}
			else
			{
				var itsItem = this.Context.Factories.InventoryItemFactory.Load(
					detail.InventoryItemReference);
				detail.AccountReference =
					EntityReference.Create<Account>(
						new KeyInfo<int>(itsItem.MyEntity.SaleAcctRecordNumber));
			}
			return detail;
		}
		/// <summary>
		/// Computes the age of this sales invoice on a specified ** DATE ** .
		/// </summary>
		/// <remarks>M4U2-103995 - 
		/// Age(Days)  The basis of aging used when you print statements in Accounts Receivable (either by terms or by date).
		/// Age based on Due Date
		/// Use this method to determine the number of days past due a sales invoice is.</remarks>
		/// <param name="date">The <see cref="DateTime"/> value.</param>
		/// <returns>An <see cref="Int32"/>.</returns>
		public int AgeOnDate(DateTime date)
		{
			// M4U2-104496 - Datedue is required for the line items in SOP(for example, invoice) if "Age based on Due Date" is checked.
			var defAging = BusinessLogic.ARDefaults.Instance.AgeByDueDate ? DateDue.Value : Date;
			if (date <= defAging) return 0;
			return (int)date.Subtract(defAging).TotalDays;
		}

		#endregion //Additional Methods
		/// <summary>
		/// Gets the mapping for a particular property name from a name specific
		/// to the wrapped <see cref="BaseDomainEntity" /> to the 
		/// <see cref="BaseDomainEntity" /> layer name.
		/// </summary>
		/// <param name="propertyName">
		/// The name of the property to map specific to the wrapped 
		/// <see cref="BaseDomainEntity" />.
		/// </param>
		/// <returns>
		/// The specified name that correlates to the other layer.
		/// </returns>
		internal override string GetAlternatePropertyFromWrappedProperty(string propertyName)
		{
			switch (propertyName)
			{
				case ("FreightDetail.GLAcntNumber"):
					return ("FreightAccountReference");

				case ("TrxVoidedBy"):
					return ("Key");

				default:
					return base.GetAlternatePropertyFromWrappedProperty(propertyName);
			}
		}
		#region Static Methods

		/// <summary>
		/// Links a void to a voidable
		/// </summary>
		/// <param name="context">The context with which to access the data layer.</param>
		/// <param name="invoiceKey">The GUID for the invoice to void.</param>
		/// <param name="voidDate">The void date.</param>
		/// <returns>the new sales invoice voiding key, in an entity reference</returns>
		/// <exception cref="ArgumentNullException">
		/// If dataAccess is null or voidDate is null.
		/// </exception>
		/// <exception cref="InvalidOperationException">
		/// If the sales invoice has already been voided or has been reduced by a payment.
		/// </exception>
		/// <exception cref="Sage.Sage.DALRONO.RALNONO.Framework.DataTypes.DatabaseException">
		/// If an error occurs loading or saving from/to the company store.
		/// </exception>
		/// <exception cref="ArgumentOutOfRangeException">
		/// If the entity key does not point to a valid, existing entity or if the voidDate is less than the Date property of the sales invoice to void.
		/// </exception>
		/// <exception cref="Sage.Sage.DALRONO.RALNONO.Framework.DataTypes.ValidationException">
		/// If any of the transactions effected by this operation fail to validate.
		/// </exception>
		public static EntityReference<SalesInvoice> VoidInvoice(CompanyContext context, Guid invoiceKey, DateTime voidDate)
		{
			EntityReference<SalesInvoice> invoiceRef = EntityReference.Create<SalesInvoice>(new KeyInfo<Guid>(invoiceKey));
			SalesInvoice invoice = context.Factories.SalesInvoiceFactory.Load(invoiceRef);
			return invoice.Void(voidDate);
		}

		/// <summary>
		/// Voids this sales invoice.
		/// </summary>
		/// <param name="VoidTransactionDate">The date to assign to the void sales invoice.</param>
		/// <exception cref="ArgumentOutOfRangeException">
		/// If the entity key does not point to a valid, existing entity or if the VoidTransactionDate is less than the Date property of the sales invoice being voided.
		/// </exception>
		/// <exception cref="InvalidOperationException">
		/// If the sales invoice has already been voided or has been reduced by a payment.
		/// </exception>
		/// <exception cref="Sage.Sage.DALRONO.RALNONO.Framework.DataTypes.DatabaseException">
		/// If an error occurs loading or saving from/to the company store.
		/// </exception>
		/// <exception cref="Sage.Sage.DALRONO.RALNONO.Framework.DataTypes.ValidationException">
		/// If the transaction fails to validate.
		/// </exception>
		public EntityReference<SalesInvoice> Void(DateTime VoidTransactionDate)
		{
			// Initialize what we are going to modify
			SalesInvoice itsVoidingInvoice = null;
			// The voiding receipt is created up front but saved only when this invoice has a
			// non-zero amount; with a zero amount only the offsetting invoice is written and the
			// receipt object is left unsaved.
			CashReceipt itsVoidingReceipt = null; // AR voiding transaction
			string voidReference = null;

			// Single-user access is required since POSTPROCESSTRANSACTTION fails in multi-user access to carry out
			// the orginal task M4U2-105993, M4U2-110799
			using (new SingleUserAccess(SingleUserAccess.Area.Data))
			{
				// The void date may equal the invoice date but may not fall before it. The check
				// runs inside the single-user block, so it is evaluated only after exclusive
				// access has been taken.
				if (VoidTransactionDate < this.Date)
					throw new ArgumentOutOfRangeException("VoidTransactionDate", "The void date must be greater or equal to the transaction date.");

				// Make sure this invoice is not already a voiding transaction
				if (MyEntity.TrxVoidedBy > 0)
				{
					// A non-zero TrxVoidedBy means this invoice already takes part in a void. If
					// its own PostOrder is the larger of the pair, this invoice is the voiding
					// one; otherwise it is the one that was voided.
					if (MyEntity.PostOrder > MyEntity.TrxVoidedBy)
						throw new InvalidOperationException("This invoice voids another invoice and cannot be voided.");
					else
						throw new InvalidOperationException("This invoice has already been voided.");
				}

				// To match the UI, we shouldn't void an invoice that has any applied payment
				// M4U2-35867: Note that an invoice with payment could be voided if the payment happens to have the _same_(date).
				if (MyEntity.HasPartner == 0 && !Decimal.Equals(Decimal.Zero, MyEntity.AmountPaid))
				{
					if (MyEntity.ExtendedType == Zenvato.DataTypes.JournalTypesEx.XJTUnused ||
						MyEntity.ExtendedType == Zenvato.DataTypes.JournalTypesEx.XJTCustomerCreditMemo)
					{
						throw new InvalidOperationException("This invoice has payments applied to it and cannot be voided.");
					}
				}

				// Validate that this invoice can be voided.
				var problemList = new Sage.DALRONO.RALNONO.Framework.DataTypes.ValidationProblemList();
				MyEntity.ValidateTransactionVoidable(problemList);
				if (problemList.HadAnError)
					throw ExceptionTranslator.TranslateDomainException(this, new Sage.DALRONO.RALNONO.Framework.DataTypes.ValidationException(problemList));

				// Make sure we have a unique reference we can store as the reference of the voiding invoice.
				if ((voidReference = MyEntity.GetVoidReferenceNumber()) == null)
					throw new InvalidOperationException("No unique reference available.");

				// Setup the new invoice to be the voiding invoice
				itsVoidingInvoice = Context.Factories.SalesInvoiceFactory.Create();
				// Create the receipt object; it must go with the invoice
				itsVoidingReceipt = Context.Factories.CashReceiptFactory.Create();

				itsVoidingInvoice.ReferenceNumber = voidReference;
				itsVoidingInvoice.Date = VoidTransactionDate;
				itsVoidingInvoice.PopulateVoidSalesInvoice(this);
				// Save void transaction
				itsVoidingInvoice.Save();

				try
				{
					// Save the receipt of the voiding invoice, including auto applying it to the voiding invoice
					// and update the amounts of the voided invoice
					if (Amount != Decimal.Zero)
					{
						itsVoidingReceipt.Date = VoidTransactionDate;
						itsVoidingReceipt.PopulateReceiptforVoidedInvoice(this, itsVoidingInvoice);
						itsVoidingReceipt.Save();
					}

					// The inner try undoes the receipt and the outer try undoes the voiding
					// invoice, so a failure at any later step deletes what was already saved, in
					// the reverse order of saving. Failures inside these clean-up deletes are
					// swallowed so that the first exception is the one rethrown.
					try
					{
						// Load (remap) entities after the CheckReferences call, since we must establish the link between
						// the voided and voiding invoice, which also set the TrxVoidedBy to 0 for both entities
						itsVoidingInvoice.Load(itsVoidingInvoice.Key);
						// Each invoice stores the PostOrder of the other. The voiding invoice is
						// always saved after the voided one, so its PostOrder is larger. For
						// example, if the voided invoice has PostOrder 40 and the voiding invoice
						// has 57, then the voided invoice gets TrxVoidedBy 57 (greater than its
						// own 40) and the voiding invoice gets TrxVoidedBy 40 (less than its own
						// 57). Void and ValidateVoidTransactions tell the two roles apart by this
						// comparison.
						itsVoidingInvoice.MyEntity.TrxVoidedBy = (uint)this.MyEntity.PostOrder;

						itsVoidingInvoice.MyEntity.Save();

						// Load (remap) entities after the CheckReferences call, since this will set the TrxVoidedBy to 0 on both entities
						this.Load(this.Key);
						this.MyEntity.TrxVoidedBy = (uint)itsVoidingInvoice.MyEntity.PostOrder;

						this.MyEntity.Save();
					}
					catch (Exception)
					{
						try { itsVoidingReceipt.Delete(); }
						catch (Exception) { /* We don't want this exception to interfer what already happening. */ }

						throw;
					}
				}
				catch (Exception)
				{
					try { itsVoidingInvoice.Delete(); }
					catch (Exception) { /* We don't want this exception to interfer what already happening. */ }
					throw;
				}
			}

			// The returned key belongs to the voiding invoice, not to the invoice that was voided.
			return itsVoidingInvoice.Key;
		}

		/// <summary>
		/// Populates the void Sales Invoice using the Sales Invoice to void.
		/// </summary>
		/// <param name="voided">The Sales Invoice to void (TrxVoidedBy).</param>
		/// <remarks>Pattern from WSPP</remarks>
		private void PopulateVoidSalesInvoice(SalesInvoice voided)
		{
			// Copy host level info, which comes from the invoice defaults
			// Note that other invoice default properties, such as PrintCommentAtEnd, are not saved at the invoice level
			// because they are only used as an initial setting.
			this.CustomerReference = voided.CustomerReference;
			// This setter rebuilds the tax lines. It comes before the detail rows are copied so
			// that the rebuild happens while the invoice has no lines.
			this.SalesTaxCodeReference = voided.SalesTaxCodeReference;
			this.AccountReference = voided.AccountReference;
			this.TermsDescription = voided.TermsDescription;
			this.MyEntity.ShipTo = voided.MyEntity.ShipTo;
			this.ShipByDate = voided.ShipByDate;
			this.ShipVia = voided.ShipVia;
			this.DiscountDate = voided.DiscountDate;
			this.DateDue = voided.DateDue;
			this.SalesRepresentativeReference = voided.SalesRepresentativeReference;
			this.MyEntity.PurchOrder = voided.MyEntity.PurchOrder;
			this.DropShip = voided.DropShip;
			this.MyEntity.DropShipRecordNumber = voided.MyEntity.DropShipRecordNumber;
			this.MyEntity.ShipDate = voided.MyEntity.ShipDate;
			this.MyEntity.INV_POSOOrderNumber = voided.MyEntity.INV_POSOOrderNumber;

			this.CustomerNote = voided.CustomerNote;
			this.InternalNote = voided.InternalNote;
			this.StatementNote = voided.StatementNote;

			foreach (SalesInvoiceDetail detail in voided.SalesInvoiceDetails)
			{
				// Only numbered normal and freight rows are copied to the voiding invoice. Tax,
				// retainage and other generated rows are left out and rebuilt by the entity
				// itself.
				if ((detail.RowType == JrnlRowType.Normal
					|| detail.RowType == JrnlRowType.Freight)
					&& detail.RowNumber > 0)
				{
					SalesInvoiceDetail detailVoided = (SalesInvoiceDetail)this.CreateNormalDistribution();
					this.SalesInvoiceDetails.Add(detailVoided);
					if (detail.RowType == JrnlRowType.Freight)
						detailVoided.RowType = JrnlRowType.Freight;
					// RowNumber 1 makes each copied row count as a normal line, whatever its
					// position was on the original invoice.
					detailVoided.RowNumber = 1;									// This defaults to Normal line
					detailVoided.AccountReference = detail.AccountReference;
					detailVoided.Description = detail.Description;
					detailVoided.InventoryItemReference = detail.InventoryItemReference;
					detailVoided.UnitPrice = detail.UnitPrice;
					detailVoided.StockingUnitPrice = detail.StockingUnitPrice;
					detailVoided.MyEntity.InvNumForThisTrx = this.ReferenceNumber;
					// Amount and quantities are negated so that the voiding invoice exactly
					// offsets the original. For example, 3 units at 12.50, giving 37.50, become -3
					// units and -37.50.
					detailVoided.Amount = Decimal.Negate(detail.Amount);
					detailVoided.Quantity = Decimal.Negate(detail.Quantity);
					detailVoided.StockingQuantity = Decimal.Negate(detail.StockingQuantity);
					detailVoided.MyEntity.LinkToAnotherTrx = detail.MyEntity.LinkToAnotherTrx;
					detailVoided.MyEntity.LinkToAnotherTrxIndex = detail.MyEntity.LinkToAnotherTrxIndex;
					detailVoided.MyEntity.JobRecordNumber = detail.MyEntity.JobRecordNumber;
					detailVoided.MyEntity.PhaseRecordNumber = detail.MyEntity.PhaseRecordNumber;
					detailVoided.MyEntity.CostRecordNumber = detail.MyEntity.CostRecordNumber;
					detailVoided.JournalRowEx = detail.JournalRowEx;
					detailVoided.LinkJournalRowEx = detail.LinkJournalRowEx;

					// M4U2-34066, distribution percent is no longer needed here for UTEntry
				}
			}
			// Set the totals
			this.FreightAmount = Decimal.Negate(voided.FreightAmount);
			this.Amount = Decimal.Negate(voided.Amount);
			this.DiscountAmount = Decimal.Negate(voided.DiscountAmount);
		}
		#endregion //Static Methods

		#region Private Instance Fields

		/// <summary>
		/// A list of invoice details that are sales invoice proposal lines. If <see langword="null" />, creates a new list.
		/// </summary>
		private EntityList<SalesInvoiceProposalLine> m_applyToProposalLines;
		/// <summary>
		/// A list of invoice details that are sales invoice sales lines. If <see langword="null" />, creates a new list.
		/// </summary>
		private EntityList<SalesInvoiceSalesLine> m_applyToSalesLines;
		/// <summary>
		/// A list of invoice details that are sales invoice sales order lines. If <see langword="null" />, creates a new list.
		/// </summary>
		private EntityList<SalesInvoiceSalesOrderLine> m_applyToSalesOrderLines;
		/// <summary>
		/// The entity reference to the customer.
		/// </summary>
		private EntityReference<Customer> m_customerReference;
		/// <summary>
		/// The list of sales invoice details.
		/// </summary>
		private EntityList<SalesInvoiceDetail> m_salesInvoiceDetails;
		/// <summary>
		/// The entity reference to the sales representative.
		/// </summary>
		private EntityReference<Employee> m_salesRepresentativeReference;
		/// <summary>
		/// The entity reference to the sales tax code.
		/// </summary>
		private EntityReference<SalesTaxCode> m_salesTaxCodeReference;
		/// <summary>
		/// A list of sales invoice retainage lines.
		/// </summary>
		private EntityList<SalesInvoiceRetainageLine> m_withholdRetainageLines;
		/// <summary>
		/// A list of invoice details that, when loaded, represent rows of data in the sales invoice transaction.
		/// </summary>
		private EntityList<SalesInvoiceDetail> m_rows;
		#endregion // Private Instance Fields

		#region Property Name Mapping
		/// <summary>
		/// Keys are names on the wrapped entity and values are names on this class. NOMAPPING_ keys
		/// mark properties that have no wrapped counterpart, and DoesSalesInvoicePropertyExist
		/// searches values only.
		/// </summary>
		private static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>
			{
				{"NOMAPPING_ApplyToProposalLines", "ApplyToProposalLines"},
				{"NOMAPPING_ApplyToSalesLines", "ApplyToSalesLines"},
				{"NOMAPPING_ApplyToSalesOrderLines", "ApplyToSalesOrderLines"},
				{"Comment", "CustomerNote"},
				{"RecordNumber", "CustomerReference"},
				{"NOMAPPING_FreightAccountReference", "FreightAccountReference"},
				{"NOMAPPING_FreightAmount", "FreightAmount"},
				{"PrintCommentAtEnd", "PrintCustomerNoteAfterLineItems"},
				{"SalesInvoiceDetails", "SalesInvoiceDetails"},
				{"EmpRecordNumber", "SalesRepresentativeReference"},
				{"NOMAPPING_SalesTaxAmount", "SalesTaxAmount"},
				{"SalesTaxCode", "SalesTaxCodeReference"},
				{"ShipDate", "ShipDate"},
				{"Comment3", "StatementNote"},
				{"NOMAPPING_WithholdRetainageLines", "WithholdRetainageLines"}
			};
		#endregion //Property Name Mapping

		#region Internal Methods
		internal static string MapSalesInvoicePropertyPath(string propertyPath)
		{
			String wrappedPropertyPath = String.Empty;
			switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath))
			{
				case "Key":
					wrappedPropertyPath = "JournalGUID";
					break;
				case "CustomerNote":
					wrappedPropertyPath = "Comment";
					break;
				case "CustomerReference":
					wrappedPropertyPath = "LedgerKey_RecordNumber";
					break;
				case "PrintCustomerNoteAfterLineItems":
					wrappedPropertyPath = "PrintCommentAtEnd";
					break;
				case "SalesRepresentativeReference":
					wrappedPropertyPath = "EmpRecordNumber";
					break;
				case "SalesTaxCodeReference":
					wrappedPropertyPath = "SalesTaxCode";
					break;
				case "ShipDate":
					wrappedPropertyPath = "ShipDate";
					break;
				case "StatementNote":
					wrappedPropertyPath = "Comment3";
					break;
				default:
					wrappedPropertyPath = MapAccountingInvoicePropertyPath(propertyPath);
					break;
			}
			return wrappedPropertyPath;
		}

		internal static object TransformSalesInvoicePropertyValue(string propertyPath, object value)
		{
			object wrappedValue = value;
			string propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);
			switch (propertyName)
			{
				case "Key":
					// A reference without a Guid key passes through unchanged; any other value
					// type is rejected as a filter construct.
					if (value is EntityReference<SalesInvoice>)
					{
						KeyInfo<Guid> keyInfo = ((EntityReference<SalesInvoice>)value).GetKey<KeyInfo<Guid>>();
						if (null != keyInfo)
							wrappedValue = keyInfo.Key;
					}
					else
					{
						throw new ArgumentException(
							String.Format(
							"Invalid filter construct: " +
							"use EntityReference instances when filtering on EntityReference property '{0}'",
							propertyPath));
					}
					break;
				case "CustomerReference":
					if (value is EntityReference<Customer>)
					{
						KeyInfo<int> keyInfo = ((EntityReference<Customer>)value).GetKey<KeyInfo<int>>();
						if (null != keyInfo)
							wrappedValue = keyInfo.Key;
					}
					else
					{
						throw new ArgumentException(
							String.Format(
							"Invalid filter construct: " +
							"use EntityReference instances when filtering on EntityReference property '{0}'",
							propertyPath));
					}
					break;
				case "SalesRepresentativeReference":
					if (value is EntityReference<
						Employee>)
					{
						KeyInfo<int> keyInfo = ((EntityReference<
							Employee>)value).GetKey<KeyInfo<int>>();
						if (null != keyInfo)
							wrappedValue = keyInfo.Key;
					}
					else
					{
						throw new ArgumentException(
							String.Format(
							"Invalid filter construct: " +
							"use EntityReference instances when filtering on EntityReference property '{0}'",
							propertyPath));
					}
					break;
				case "SalesTaxCodeReference":
					if (value is EntityReference<
						SalesTaxCode>)
					{
						// SalesTaxCodeReference linkage == string
						KeyInfo<string> keyInfo = ((EntityReference<
							SalesTaxCode>)value).GetKey<KeyInfo<string>>();
						if (null != keyInfo)
							wrappedValue = keyInfo.Key;
					}
					else
					{
						throw new ArgumentException(
							String.Format(
							"Invalid filter construct: " +
							"use EntityReference instances when filtering on EntityReference property '{0}'",
							propertyPath));
					}
					break;
				default:
					wrappedValue = TransformAccountingInvoicePropertyValue(propertyPath, value);

					break;
			}
			return wrappedValue;
		}

		internal static FilterExpression TranslateSalesInvoicePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
		{
			FilterExpression wrappedExpression = null;

			// Pass-thru filter expression.
			switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath))
			{
				case "Key":
					// Pass-thru filter expression because the Wrapped Business Object Layer (WBOL) uses the same names
					// because the value is transformed to a Guid through the call
					// to TransformSalesInvoicePropertyValue in SalesInvoiceFactory.
					wrappedExpression = propExpr;
					break;
				case "CustomerNote":
					wrappedExpression = propExpr;
					break;
				case "CustomerReference":
					wrappedExpression = propExpr;
					break;
				case "PrintCustomerNoteAfterLineItems":
					wrappedExpression = propExpr;
					break;
				case "SalesRepresentativeReference":
					wrappedExpression = propExpr;
					break;
				case "SalesTaxCodeReference":
					wrappedExpression = propExpr;
					break;
				case "ShipDate":
					wrappedExpression = propExpr;
					break;
				case "StatementNote":
					wrappedExpression = propExpr;
					break;
				default:
					wrappedExpression = SalesInvoice.TranslateAccountingInvoicePropertyFilterExpression(propExpr, propertyPath);
					break;
			}
			return wrappedExpression;
		}

		internal static SortExpression TranslateSalesInvoiceSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
		{
			SortExpression wrappedSorter = null;

			// Pass-thru sort.
			switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(domainPropertyPath))
			{
				case "Key":
					// Pass-thru sort because the Wrapped Business Object Layer (WBOL) uses the same names
					// because the value is transformed to a Guid through the call
					// to TransformSalesInvoicePropertyValue in SalesInvoiceFactory.
					if (isAscending)
						wrappedSorter = SortExpression.OrderByAscending(bllPropertyPath);
					else
						wrappedSorter = SortExpression.OrderByDescending(bllPropertyPath);
					break;
				case "CustomerNote":
					if (isAscending)
						wrappedSorter = SortExpression.OrderByAscending(bllPropertyPath);
					else
						wrappedSorter = SortExpression.OrderByDescending(bllPropertyPath);
					break;
				case "CustomerReference":
					if (isAscending)
						wrappedSorter = SortExpression.OrderByAscending(bllPropertyPath);
					else
						wrappedSorter = SortExpression.OrderByDescending(bllPropertyPath);
					break;
				case "PrintCustomerNoteAfterLineItems":
					if (isAscending)
						wrappedSorter = SortExpression.OrderByAscending(bllPropertyPath);
					else
						wrappedSorter = SortExpression.OrderByDescending(bllPropertyPath);
					break;
				case "SalesRepresentativeReference":
					if (isAscending)
						wrappedSorter = SortExpression.OrderByAscending(bllPropertyPath);
					else
						wrappedSorter = SortExpression.OrderByDescending(bllPropertyPath);
					break;
				case "SalesTaxCodeReference":
					if (isAscending)
						wrappedSorter = SortExpression.OrderByAscending(bllPropertyPath);
					else
						wrappedSorter = SortExpression.OrderByDescending(bllPropertyPath);
					break;
				case "ShipDate":
					if (isAscending)
						wrappedSorter = SortExpression.OrderByAscending(bllPropertyPath);
					else
						wrappedSorter = SortExpression.OrderByDescending(bllPropertyPath);
					break;
				case "StatementNote":
					if (isAscending)
						wrappedSorter = SortExpression.OrderByAscending(bllPropertyPath);
					else
						wrappedSorter = SortExpression.OrderByDescending(bllPropertyPath);
					break;
				default:
					wrappedSorter =
						SalesInvoice.TranslateAccountingInvoiceSorter(domainPropertyPath, bllPropertyPath, isAscending);

					break;
			}
			return wrappedSorter;
		}

		internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
		{
			string property = "";
			// If neither this class nor its base maps the name, each distinct detail type is asked
			// once, and the first non-empty answer wins.
			if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out property))
				property = base.GetPropertyFromWrappedProperty(wrappedPropertyName);

			// M4U2-106473: See if the sub-detail has a match. Note that a music int fee is not an item; a miscellaneous is.
			if (string.IsNullOrEmpty(property) && this.SalesInvoiceDetails.Count > 0)
			{
				HashSet<Type> typeCache = new HashSet<Type>();
				foreach (TransactionDetail detail in this.SalesInvoiceDetails)
				{
					if (typeCache.Add(detail.GetType()))
					{
						property = detail.GetPropertyFromWrappedProperty(wrappedPropertyName);
						if (!string.IsNullOrEmpty(property)) break;
					}
				}
			}
			return property;
		}

		internal static bool DoesSalesInvoicePropertyExist(string propertyName)
		{
			// Property names have already been transformed to
			// wrapped properties, so only check wrapped properties,
			// ignoring any properties transformed using the dictionary
			// compiled in SalesInvoice.
			return (
				s_propertyToWrappedPropertyList.ContainsValue(propertyName) ||
				AccountingInvoice.DoesAccountingInvoicePropertyExist(propertyName));
		}

		#endregion // Internal Methods

		#region Private Methods
		private void SetParentForLineItems()
		{
			foreach (SalesInvoiceDetail lineItem in this.SalesInvoiceDetails)
			{
				if (lineItem.Parent == null)
				{
					lineItem.SetParentInfo(this, "SalesInvoiceDetails");
				}
			}
		}
		#endregion // Private Methods

		#region Overridden Base Entity Methods
		/// <summary>
		/// Gets the transaction lines of the invoice.
		/// </summary>
		/// <returns>
		/// The sales invoice details of the transaction.
		/// </returns>
		protected override Zenvato.Domain.Collections.Generic.IEntityList AllTransactionLines
		{
			get
			{
				return this.SalesInvoiceDetails;
			}
		}
		#endregion //Overridden Methods
	}
}
