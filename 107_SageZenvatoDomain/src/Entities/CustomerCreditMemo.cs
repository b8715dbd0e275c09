/*
 * Wraps a business-logic credit memo record as a domain entity, converting between the domain's
 * view of properties and the wrapped record's fields, including sign-flipped money amounts and
 * integer or string keys exposed as entity references. Property setters write the wrapped field
 * and post a change, and OnPropertyChanged reacts to customer, freight and tax-code changes by
 * refreshing dependent data. Line items live in one lazily built detail list, and filtered views
 * over it split rows into sales, invoice-linked and retainage lines. Applying sales invoice lines
 * ties the memo to one invoice through OrderOrProposalNumber. Static helpers translate domain
 * property paths, filter values, filters and sort orders into wrapped-record terms, passing any
 * name not handled here to the base invoice helpers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Sage.Collaboration.Common;
using Sage.Zenvato.Domain.Collections.Generic;
using Sage.Zenvato.Domain.Exceptions;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Domain.Entities
{
	/// <summary>
	///	<para>
	///Defines a CustomerCreditMemo.
	///</para>
	/// </summary>

	[RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(BusinessLogic.CustomerCreditMemo))]
	[RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(Factories.CustomerCreditMemoFactory))]
	[RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.CollectionDataSinkClass, typeof(TransactionDataSink<>))]
	public class CustomerCreditMemo : AccountingInvoice, ISupportsFreight, ISalesTaxable
	{
		/// <summary>
		/// Exposes the full detail list to the base class as its set of transaction lines; Rows
		/// builds its filtered view from this same source.
		/// </summary>
		protected override IEntityList AllTransactionLines
		{
			get
			{
				return CustomerCreditMemoDetails;
			}
		}

		/// <summary>
		/// The default account for non-item lines is derived from the current customer reference
		/// each time it is read, so it follows any change to CustomerReference.
		/// </summary>
		public override EntityReference<Account> DefaultNonItemAccount
		{
			get
            {
                return DefaultNonItemAccountFromCustomerReference(this.CustomerReference);
            }
		}

		/// <summary>
		/// The base call creates or updates the freight line. When it returns a
		/// CustomerCreditMemoDetail, that line is tagged with the freight sales tax type. If the
		/// base returns null or another line type, the `as` cast yields null, nothing is tagged and
		/// null is returned.
		/// </summary>
		protected override TransactionDetail UpdateFreightDistribution(decimal freight, EntityReference<Account> freightAccountReference)
		{
			CustomerCreditMemoDetail updatedLine = base.UpdateFreightDistribution(freight, freightAccountReference) as CustomerCreditMemoDetail;
			if (updatedLine != null)
			{
				updatedLine.SalesTaxType = (int)Sage.Zenvato.DataTypes.SalesTaxType.Freight;
			}
			return updatedLine;
		}

		public override void LoadDefaults()
		{
			// The receivables GL account from the AR defaults is assigned before the base defaults
			// run, so base default logic sees this account already in place.
			MyEntity.GLAcntNumber = Zenvato.BusinessLogic.ARDefaults.Instance.ARAcctRecNum;
			base.LoadDefaults();
		}


		internal override EntityReference<Account> GetInventoryAccountReference(InventoryItem item)
		{
			// On a credit memo, inventory item lines post to the item's sales account.
			return item.SalesAccountReference;
		}

		/// <summary>
		/// Gets the sales tax Amount.
		/// </summary>
		/// <value>
		/// The sales tax Amount
		/// </value>
		public decimal SalesTaxAmount
		{
			get
            {
                return GetSalesTaxAmount();
            }
		}

		/// <summary>
		/// Gets the amount due for this Customer Credit Memo.
		/// </summary>
		/// <value>The amount due for this Customer Credit Memo.</value>
		///
		/// <remarks>
		///   <para><b>AmountDue</b></para>
		///   <para>AmountDue</para>
		/// </remarks>
		public override decimal AmountDue
		{
			get
			{
				// The base amount due is kept with the opposite sign to the domain value, so it is
				// negated here; for example, a base value of -150 is reported as 150.
				return -base.AmountDue;
			}
		}

		/// <summary>
		/// Gets or sets the freight amount.
		/// </summary>
		/// <value>
		/// The freight amount.
		/// </value>
		/// <remarks>
		/// <para>Setting the FreightAmount updates the freight distribution
		/// line using the freight account.</para>
		/// </remarks>
		public decimal FreightAmount
		{
			get
			{
				// Freight is read back through the base helper from the freight distribution line
				// rather than from a stored field.
				return GetFreightAmount();
			}
			set
			{
				// Unlike the other setters, there is no equality check, so every assignment
				// rewrites the freight distribution and posts a change even when the value is the
				// same.
				UpdateFreightDistribution(value, FreightAccountReference);
				PostPropertySet("FreightAmount", value);
			}
		}

		public EntityReference<Account> FreightAccountReference
		{
			get
            {
                // Read-only; the account comes from the base helper, and the FreightAmount setter
                // uses it when it rewrites the freight line.
                return GetFreightAccount();
            }
		}
		
		protected override void OnCustomerReferenceChanged(EntityReference<Customer> custRef)
        {
            // Base handling runs first. The ship-to copy only happens when a customer record
            // exists for the reference's Guid; otherwise the current ship-to address is left
            // untouched.
            base.OnCustomerReferenceChanged(custRef);

            if (Zenvato.BusinessLogic.Customer.DoesCustomerExist(custRef.Guid))
            {
                // Load the customer.
                Customer customer = Context.Factories.CustomerFactory.Load(custRef);

                // Get the Ship To from the customer and copy it to the ship-to address.
                ShipToAddress.Name = customer.ShipToContact.Address.Name;
                // Each address field is copied one by one into the memo's existing ship-to
                // address, so the customer's ship-to contact and the memo's address stay separate
                // objects.
                ShipToAddress.Address.Address1 = customer.ShipToContact.Address.Address1;
                ShipToAddress.Address.Address2 = customer.ShipToContact.Address.Address2;
                ShipToAddress.Address.City = customer.ShipToContact.Address.City;
                ShipToAddress.Address.State = customer.ShipToContact.Address.State;
                ShipToAddress.Address.Zip = customer.ShipToContact.Address.Zip;
                ShipToAddress.Address.SalesTaxCode = customer.ShipToContact.Address.SalesTaxCode;
                ShipToAddress.Address.Country = customer.ShipToContact.Address.Country;
            }
        }

		protected override void OnPropertyChanged(string propertyName)
		{
			// A customer change reloads ship-to data, payment terms and the discount in that
			// order. Freight and tax-code changes refresh the transaction data. Every property
			// name, handled here or not, is then passed to the base.
			switch (propertyName)
			{
				case "CustomerReference":
                    OnCustomerReferenceChanged(CustomerReference);
					MyEntity.UpdatePaymentTerms(true);
					UpdateDiscountAmount();
					break;
				case "FreightAmount":
				case "SalesTaxCodeReference":
					RefreshTransactionData();
					break;
			}
            base.OnPropertyChanged(propertyName);
        }

		/// <summary>
		/// Gets the amount of the requested discount amount subtracted from the Customer Credit Memo amount.
		/// </summary>
		/// <value>The amount of the requested discount.</value>
		///
		/// <remarks>
		///   <para><b>DiscountAmount</b></para>
		///   <para>DiscountAmount</para>
		/// </remarks>
		public decimal DiscountAmount
		{
			get
			{
				// The wrapped discount is stored negated. Reading a stored -20 gives 20, and
				// setting 20 stores -20.
				return -MyEntity.DiscountAmount;
			}
			set
			{
				// The comparison uses the domain-signed getter, so an unchanged value neither
				// writes the field nor posts a change.
				if (DiscountAmount != value)
				{
					// Set the underlying entity property.
					MyEntity.DiscountAmount = -value;

					// Post the property change to the change queue.
					PostPropertySet("DiscountAmount", value);
				}
			}
		}

		/// <summary>
		/// Lazily created filtered view over CustomerCreditMemoDetails. It is cached until
		/// DetachFromDataSource clears it.
		/// </summary>
		private EntityList<CustomerCreditMemoRetainageLine> m_withholdRetainageLines;
		public EntityList<CustomerCreditMemoRetainageLine> WithholdRetainageLines
		{
			get
			{
				if (m_withholdRetainageLines == null)
				{
					m_withholdRetainageLines = new EntityList<CustomerCreditMemoRetainageLine>(Context, CustomerCreditMemoDetails,
						delegate(CustomerCreditMemoRetainageLine detail)
						{
							// Only rows of the retainage journal row type are included, whatever
							// their row number.
							return detail.RowType == Zenvato.DataTypes.JrnlRowType.Retainage;
						});
				}
				return m_withholdRetainageLines;
			}
		}

		private EntityList<CustomerCreditMemoSalesLine> m_applyToSalesLines;
		public EntityList<CustomerCreditMemoSalesLine> ApplyToSalesLines
		{
			get
			{
				if (m_applyToSalesLines == null)
				{
					m_applyToSalesLines = new EntityList<CustomerCreditMemoSalesLine>(Context, CustomerCreditMemoDetails,
						delegate(CustomerCreditMemoSalesLine detail)
						{
							// A sales line is a normal row with a positive row number whose
							// link-to-another-transaction flag is zero. ApplyToInvoiceLines uses
							// the same test with a nonzero flag, so the two views split normal
							// rows by that flag.
							return detail.RowNumber > 0 &&
							detail.RowType == Zenvato.DataTypes.JrnlRowType.Normal &&
							detail.MyEntity.LinkToAnotherTrx == 0;
						});
				}
				return m_applyToSalesLines;
			}
		}

		private EntityList<CustomerCreditMemoInvoiceLine> m_applyToInvoiceLines;
		public EntityList<CustomerCreditMemoInvoiceLine> ApplyToInvoiceLines
		{
			get
			{
				if (m_applyToInvoiceLines == null)
				{
					m_applyToInvoiceLines = new EntityList<CustomerCreditMemoInvoiceLine>(Context, CustomerCreditMemoDetails,
							delegate(CustomerCreditMemoInvoiceLine detail)
							{
								// Invoice-applied lines are normal rows with positive row numbers
								// that are linked to another transaction; the link flag is set
								// when the line is copied from a sales invoice line.
								return detail.RowNumber > 0 &&
								detail.RowType == Zenvato.DataTypes.JrnlRowType.Normal &&
								detail.MyEntity.LinkToAnotherTrx != 0;
							});
				}
				return m_applyToInvoiceLines;
			}
		}

		/// <summary>
		/// Adds a sales line item.
		/// </summary>
		public CustomerCreditMemoSalesLine AddSalesLine()
		{
			// The extended row type is set on the raw detail before wrapping, so
			// CreateNormalDistribution produces a CustomerCreditMemoSalesLine. The following cast
			// throws if it produces any other type. Adding the line to CustomerCreditMemoDetails
			// raises ListChanged, which gives the new line its parent info.
			BusinessLogic.CustomerCreditMemoDetail item = Context.WrappedContext.Factories.CustomerCreditMemoDetailFactory.Create();
			item.JournalRowEx = Zenvato.DataTypes.JournalRowExType.CustomerCreditMemoSalesRow;
			CustomerCreditMemoSalesLine newDetail = (CustomerCreditMemoSalesLine)CreateNormalDistribution(item);
			CustomerCreditMemoDetails.Add(newDetail);
			return newDetail;
		}

		/// <summary>
		/// Remove a sales line item.
		/// </summary>
		public void RemoveSalesLine(CustomerCreditMemoSalesLine detail)
		{
			// Deletes straight from the wrapped detail collection. There is no membership check
			// and OrderOrProposalNumber is not touched, unlike the invoice-line removal.
			MyEntity.CreditMemoDetails.Delete(detail.MyEntity);
		}

		/// <summary>
		/// A null line skips all checks. Otherwise the line must load and have a parent invoice.
		/// The first applied invoice line requires the same customer and a non-empty invoice
		/// reference number, and then records that number in OrderOrProposalNumber. Each later line
		/// must come from the invoice with that number and must not already be applied.
		/// </summary>
		private void CheckSalesInvoiceLineOKToApplyTo(ISalesInvoiceLineItem siLine)
		{
			if (siLine != null)
			{
				if (!siLine.TryLoad())
				{
					throw new RecordNotFoundException(siLine.Guid().ToString(), "The Sales Invlice line can't be found.");
				}

                SalesInvoice siTransaction = null;

                siTransaction = siLine.GetParentTransaction();
				if (siTransaction == null)
				{
					throw new RecordNotFoundException(siLine.Guid().ToString(), "The Sales Invoice for this line item can't be found.");
				}

				// Whether invoice lines are already applied decides between the same-invoice and
				// duplicate checks and the first-line customer and reference checks.
				if (ApplyToInvoiceLines.Count > 0)
				{
					// For example, with OrderOrProposalNumber "1001", a line whose invoice
					// reference is "1002" fails this test and gets the ArgumentException below,
					// while another line from "1001" is only checked for duplicates.
					if (!string.IsNullOrEmpty(OrderOrProposalNumber) && OrderOrProposalNumber == siTransaction.ReferenceNumber)
					{
						foreach (CustomerCreditMemoInvoiceLine addedLine in ApplyToInvoiceLines)
						{
							// Duplicates are detected by comparing the Guid of each applied line's
							// source invoice detail with the Guid of the incoming line.
							if (addedLine.SalesInvoiceDetailReference.Guid == siLine.Guid())
							{
								throw new DuplicateValueException("The Sales Invoice line has been added to the current Customer Credit Memo already.");
							}
						}
					}
					else
					{
						throw new ArgumentException("New Sales Invoice line and existing ones have to come from the same Sales Invoice.");
					}
				}
				else
				{
					if (CustomerReference != siTransaction.CustomerReference)
					{
						throw new ArgumentException("The Sales Invoice does not contain the same customer as the Customer Credit Memo.");
					}
					else if (string.IsNullOrEmpty(siTransaction.ReferenceNumber))
					{
						throw new ArgumentException("The Sales Invoice must have a reference number to be applied to Customer Credit Memo.");
					}

					// Recording the invoice's reference number ties the memo to that invoice, so
					// later lines are held to the same invoice by the branch above.
					OrderOrProposalNumber = siTransaction.ReferenceNumber;
				}
			}
		}

		/// <summary>
		/// Add a sales invoice line item.
		/// </summary>
		/// <param name="siLine">The sales invoice line to apply to.</param>
		/// <returns>The new Customer Credit Memo line.</returns>
		public CustomerCreditMemoInvoiceLine AddSalesInvoiceLine(ISalesInvoiceLineItem siLine)
		{
			// The check runs before any detail is created, so a rejected line leaves the detail
			// list unchanged, apart from OrderOrProposalNumber set on the first-line path.
			CheckSalesInvoiceLineOKToApplyTo(siLine);

			BusinessLogic.CustomerCreditMemoDetail item = Context.WrappedContext.Factories.CustomerCreditMemoDetailFactory.Create();
			// The invoice-row type makes CreateNormalDistribution return a
			// CustomerCreditMemoInvoiceLine for the cast below.
			item.JournalRowEx = Zenvato.DataTypes.JournalRowExType.CustomerCreditMemoInvoiceRow;
			CustomerCreditMemoInvoiceLine newDetail = (CustomerCreditMemoInvoiceLine)CreateNormalDistribution(item);
			// The copy has to go here to reset the linking to another transaction
			newDetail.CopySalesInvoiceDetailToCustomerCreditMemoSalesInvoiceLine(siLine as SalesInvoiceDetail);

			// The line joins the list only after the copy, so it already carries its invoice link
			// when ApplyToInvoiceLines filters it.
			CustomerCreditMemoDetails.Add(newDetail);
			
			return newDetail;
		}

		/// <summary>
		/// Remove a sales invoice line item.
		/// </summary>
		public void RemoveCustomerCreditMemoSalesInvoiceDetail(CustomerCreditMemoInvoiceLine detail)
		{
			// The line must be non-null and its wrapped record must be in the wrapped detail
			// collection. Otherwise an ArgumentException is thrown and nothing is deleted.
			if(detail == null || !((System.Collections.IList)MyEntity.CreditMemoDetails).Contains(detail.MyEntity))
			{
				throw new ArgumentException("The Sales Invoice line can't be found.");
			}
			MyEntity.CreditMemoDetails.Delete(detail.MyEntity);

			// Unlink from the Sales Invoice, if all lines have been removed.
			if (ApplyToInvoiceLines.Count <= 0)
			{
				// Clearing the number sends the next AddSalesInvoiceLine call through the
				// first-line branch, so lines from any invoice of the same customer can be applied
				// again.
				OrderOrProposalNumber = string.Empty;
			}
		}

		protected override void SetTaxAgency(SalesTaxAgency agency, TransactionDetail salesTaxLine)
		{
			// After the base setup, the agency key is stored on the line. The cast requires the
			// tax line to be a CustomerCreditMemoDetail.
			base.SetTaxAgency(agency, salesTaxLine);

			((CustomerCreditMemoDetail)salesTaxLine).SalesTaxAgencyReference = agency.Key;
		}

		protected override void PreValidate(ValidationProblemList problemList)
		{
			// Walks backwards because each removal shrinks ApplyToInvoiceLines. Going forward with
			// zero-quantity lines at indexes 0 and 1, removing index 0 would shift the second line
			// to 0 and the loop would skip it. Removing the last line also clears
			// OrderOrProposalNumber.
			for (int i = ApplyToInvoiceLines.Count - 1; i >= 0; --i)
			{
				CustomerCreditMemoInvoiceLine item = ApplyToInvoiceLines[i];
				if(item.Quantity == 0M)
				{
					RemoveCustomerCreditMemoSalesInvoiceDetail(item);
				}
			}

			// Base validation runs only after zero-quantity invoice lines are gone, so they are
			// never validated.
			base.PreValidate(problemList);
		}
		
		public override bool ValidateRetainageDetails(ValidationProblemList problemList)
		{
			// Only withheld retainage lines are checked here. The result reflects every error in
			// the list, including ones added before this call.
			ValidateRetainageSupported(problemList, WithholdRetainageLines);
			return problemList.HadNoErrors;
		}
		
		internal override string GetAlternatePropertyFromWrappedProperty(string propertyName)
		{
			// A problem reported on the wrapped freight line's GL account field is reported under
			// FreightAccountReference. All other names use the base mapping.
			if (propertyName == "FreightDetail.GLAcntNumber")
			{
				return "FreightAccountReference";
			}

			return base.GetAlternatePropertyFromWrappedProperty(propertyName);
		}

		/// <summary>
		/// Gets the age of the bill in days based on a given date
		/// </summary>
		/// <param name="date">The date to age against</param>
		/// <returns>The age in days</returns>
		public int AgeOnDate(DateTime date)
		{
            // The AR default chooses between the due date and the transaction date as the start of
            // aging.
            DateTime agingDate = BusinessLogic.ARDefaults.Instance.AgeByDueDate
                ? this.DateDue.Value
                : this.Date;

			// A date on or before the aging date gives zero, so the result is never negative.
			if (date <= agingDate)
			{
				return 0;
			}

			// Partial days are truncated. A date 2.5 days after the aging date returns 2.
			return (int)date.Subtract(agingDate).TotalDays;
		}

        #region Constructors

        // internal constructor 
        internal CustomerCreditMemo(CompanyContext owningContext, BusinessLogic.CustomerCreditMemo zenvatoEntity)
            : base(owningContext, zenvatoEntity)
        {
        }

        #endregion

        #region Public properties

        public EntityReference<CustomerCreditMemo> Key
        {
            get
            {
                // The base key is cast to the credit-memo-typed reference, so callers get a
                // reference typed to this entity.
                return (EntityReference<CustomerCreditMemo>)KeyAsBaseType;
            }
        }

        protected override EntityReference GenerateKeyFromWrappedEntity()
        {
            // The key is rebuilt from the wrapped entity's own keys.
            return EntityReference.Create<CustomerCreditMemo>(WrappedEntity.GetKeys());
        }

        internal BusinessLogic.CustomerCreditMemo MyEntity
        {
            get
            {
                // Typed access to the wrapped record, used by every property in this class.
                return (BusinessLogic.CustomerCreditMemo)WrappedEntity;
            }
        }

        /// <summary>
		/// Gets or sets the amount of the Customer Credit Memo.
		/// </summary>
		/// <value>The amount of the Customer Credit Memo.</value>
		///
		/// <remarks>
		///   <para><b>Amount</b></para>
		///   <para>MainAmount</para>
		/// </remarks>
        public override decimal Amount
        {
            get
            {
                // The wrapped MainAmount is stored with the opposite sign; a stored -500 reads as
                // 500, and setting 500 stores -500.
                return -MyEntity.MainAmount;
            }
            set
            {
                try
                {
                    if (Amount != value)
                    {
                        // Set the underlying entity property.
                        MyEntity.MainAmount = -value;

                        // Post the property change to the change queue.
                        PostPropertySet("Amount", value);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure while setting the wrapped field is rethrown as the translated
                    // domain exception.
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
		/// Gets the line items associated with this credit memo.
		/// </summary>
		/// <value>The line items associated with this credit memo.</value>
		///
		/// <remarks>
		///   <para><b>CreditMemoDetails</b></para>
		///   <para>CreditMemoDetails</para>
		/// </remarks>
        public EntityList<CustomerCreditMemoDetail> CustomerCreditMemoDetails
        {
            get
            {
                // Built once, on first access. Parent info is set for the rows already present,
                // then handlers are attached so rows added later get it from
                // OnTransactionDetails_ListChanged.
                if (m_customerCreditMemoDetails == null)
                {
                    m_customerCreditMemoDetails = new EntityList<CustomerCreditMemoDetail>(Context, MyEntity.CreditMemoDetails);
                    // The field is assigned before this call, so when SetParentForLineItems reads
                    // CustomerCreditMemoDetails it gets the cached list instead of re-entering
                    // this branch.
                    SetParentForLineItems();
                    m_customerCreditMemoDetails.ListChanged += new ListChangedEventHandler(TransactionDetails_ListChanged);
                    m_customerCreditMemoDetails.RemovedItem += new EventHandler<Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic.RemoveItemEventArgs>(TransactionDetails_RemovedItem);
                }
                return m_customerCreditMemoDetails;
            }
        }

        private EntityList<CustomerCreditMemoDetail> m_customerCreditMemoDetails;

        /// <summary>
		/// Gets or sets the customer memo note.
		/// </summary>
		/// <value>The customer memo note.</value>
		///
		/// <remarks>
		///   <para><b>CustomerMemoNote</b></para>
		///   <para>CustomerMemoNote</para>
		/// </remarks>
        public string CustomerNote
        {
            get
            {
                // The customer note is stored in the wrapped record's Comment field.
                return MyEntity.Comment;
            }
            set
            {
                try
                {
                    if (CustomerNote != value)
                    {
                        // Set the underlying entity property.
                        MyEntity.Comment = value;

                        // Post the property change to the change queue.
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
		/// Gets or sets the customer reference.
		/// </summary>
		/// <value>The customer reference.</value>
		///
		/// <remarks>
		///   <para><b>CustomerReference</b></para>
		///   <para>CustomerReference</para>
		///   <para>Identifies the Customer Credit Memo by customer number.</para>
		/// </remarks>
        public EntityReference<Customer> CustomerReference
        {
            get
            {
                if (m_customerReference == null)
                {
                    // Built from the wrapped ledger record number and cached until a set or a
                    // detach.
                    m_customerReference = EntityReference.Create<Customer>(new KeyInfo<int>(MyEntity.LedgerKey.RecordNumber));
                }
                return m_customerReference;
            }
            set
            {
                // An equal reference does nothing, so no change is posted.
                if (CustomerReference != value)
                {
                    if (value != null && !value.IsEmpty)
                    {
                        // Only integer keys are accepted. A reference whose key is of another type
                        // throws RecordNotFoundException and leaves the record number unchanged.
                        KeyInfo<int> key = value.GetKey<KeyInfo<int>>();
                        if (null != key)
                        {
                            MyEntity.LedgerKey.RecordNumber = key.Key;
                        }
                        else
                        {
                            throw new RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else
                    {
                        // A null or empty reference clears the customer by storing record number
                        // 0.
                        MyEntity.LedgerKey.RecordNumber = 0;
                    }
                    // The caller's reference object is cached as given, so later reads return it
                    // instead of one rebuilt from the record number.
                    m_customerReference = value;
                    PostPropertySet("CustomerReference", value);
                }
            }
        }

        private EntityReference<Customer> m_customerReference;

        /// <summary>
		/// Gets or sets a value indicating whether [print customer note after line items].
		/// </summary>
		/// <value>
		/// 	<c>true</c> if [print customer note after line items]; otherwise, <c>false</c>.
		/// </value>
		///
		/// <remarks>
		///   <para><b>PrintCustomerNoteAfterLineItems</b></para>
		///   <para>PrintCustomerNoteAfterLineItems</para>
		/// </remarks>
        public bool PrintCustomerNoteAfterLineItems
        {
            get
            {
                // The flag is stored as a 16-bit number. Any nonzero value reads as true, and the
                // setter writes 1 or 0.
                return Convert.ToBoolean(MyEntity.PrintCommentAtEnd);
            }
            set
            {
                try
                {
                    if (PrintCustomerNoteAfterLineItems != value)
                    {
                        // Set the underlying entity property.
                        MyEntity.PrintCommentAtEnd = Convert.ToUInt16(value);

                        // Post the property change to the change queue.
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
		/// Gets or sets the Return Authorization.
		/// </summary>
		/// <value>The Return Authorization.</value>
		///
		/// <remarks>
		///   <para><b>ReturnAuthorization</b></para>
		///   <para>ReturnAuthorization</para>
		/// </remarks>
        public string ReturnAuthorization
        {
            get
            {
                // Stored directly in the wrapped ReturnAuthorization field with no conversion.
                return MyEntity.ReturnAuthorization;
            }
            set
            {
                try
                {
                    if (ReturnAuthorization != value)
                    {
                        // Set the underlying entity property.
                        MyEntity.ReturnAuthorization = value;

                        // Post the property change to the change queue.
                        PostPropertySet("ReturnAuthorization", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
		/// Gets or sets the sales representative reference.
		/// </summary>
		/// <value>The sales representative reference.</value>
		///
		/// <remarks>
		///   <para><b>SalesRepresentativeReference</b></para>
		///   <para>SalesRepresentativeReference</para>
		/// </remarks>
        public EntityReference<Employee> SalesRepresentativeReference
        {
            get
            {
                if (m_salesRepresentativeReference == null)
                {
                    // Follows the CustomerReference pattern over the employee record number; 0
                    // means no sales representative.
                    m_salesRepresentativeReference = EntityReference.Create<Employee>(new KeyInfo<int>(MyEntity.EmpRecordNumber));
                }
                return m_salesRepresentativeReference;
            }
            set
            {
                if (SalesRepresentativeReference != value)
                {
                    if (value != null && !value.IsEmpty)
                    {
                        KeyInfo<int> key = value.GetKey<KeyInfo<int>>();
                        if (null != key)
                        {
                            MyEntity.EmpRecordNumber = key.Key;
                        }
                        else
                        {
                            throw new RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else
                    {
                        MyEntity.EmpRecordNumber = 0;
                    }
                    m_salesRepresentativeReference = value;
                    PostPropertySet("SalesRepresentativeReference", value);
                }
            }
        }

        private EntityReference<Employee> m_salesRepresentativeReference;

        /// <summary>
		/// 	Gets or sets the sales tax code reference.
		/// </summary>
		/// <value>The sales tax code reference.</value>
		///
		/// <remarks>
		///   <para><b>SalesTaxCodeReference</b></para>
		///   <para>SalesTaxCodeReference</para>
		/// </remarks>
        public EntityReference<SalesTaxCode> SalesTaxCodeReference
        {
            get
            {
                if (m_salesTaxCodeReference == null)
                {
                    // Uses a string key. Clearing the reference stores an empty tax code string.
                    m_salesTaxCodeReference = EntityReference.Create<SalesTaxCode>(new KeyInfo<string>(MyEntity.SalesTaxCode));
                }
                return m_salesTaxCodeReference;
            }
            set
            {
                if (SalesTaxCodeReference != value)
                {
                    if (value != null && !value.IsEmpty)
                    {
                        KeyInfo<string> key = value.GetKey<KeyInfo<string>>();
                        if (null != key)
                        {
                            MyEntity.SalesTaxCode = key.Key;
                        }
                        else
                        {
                            throw new RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else
                    {
                        MyEntity.SalesTaxCode = string.Empty;
                    }
                    m_salesTaxCodeReference = value;
                    PostPropertySet("SalesTaxCodeReference", value);
                }
            }
        }

        private EntityReference<SalesTaxCode> m_salesTaxCodeReference;

        /// <summary>
		/// Gets or sets the statement note.
		/// </summary>
		/// <value>The statement note.</value>
		///
		/// <remarks>
		///   <para><b>StatementNote</b></para>
		///   <para>StatementNote</para>
		///   <para>A note that is printed on the statement.</para>
		/// </remarks>
        public string StatementNote
        {
            get
            {
                // The statement note lives in the wrapped record's Comment3 field.
                return MyEntity.Comment3;
            }
            set
            {
                try
                {
                    if (StatementNote != value)
                    {
                        // Set the underlying entity property.
                        MyEntity.Comment3 = value;

                        // Post the property change to the change queue.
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
		/// Gets the item line items associated with this credit memo.
		/// </summary>
		/// <value>The item line items associated with this credit memo.</value>
		///
		/// <remarks>
		///   <para><b>Rows</b></para>
		/// </remarks>
        public EntityList<CustomerCreditMemoDetail> Rows
        {
            get
            {
                if (m_rows == null)
                {
                    // Includes every normal row with a positive row number, whether linked or not,
                    // so it covers both ApplyToSalesLines and ApplyToInvoiceLines.
                    m_rows = new EntityList<CustomerCreditMemoDetail>(Context, AllTransactionLines, delegate(CustomerCreditMemoDetail detail)
                                                                                                        {
                                                                                                            return detail.RowNumber > 0 &&
                                                                                                            detail.RowType == Zenvato.DataTypes.JrnlRowType.Normal;
                                                                                                        });
                }
                return m_rows;
            }
        }

        private EntityList<CustomerCreditMemoDetail> m_rows;

        #endregion

        #region Private methods
        protected override void OnTransactionDetails_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Runs after the base handling; only additions are handled here.
            base.OnTransactionDetails_ListChanged(sender, e);
            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                // e.NewIndex is used as an index into CustomerCreditMemoDetails, the list these
                // handlers were attached to.
                this.CustomerCreditMemoDetails[e.NewIndex].SetParentInfo(this, "CustomerCreditMemoDetails");
            }
        }

        protected override void DetachFromDataSource()
        {
            // Every cached view and reference is dropped, so the next access rebuilds it from
            // whatever wrapped entity is attached then. The base detach runs last.
            m_applyToInvoiceLines = null;

            m_applyToSalesLines = null;

            m_customerCreditMemoDetails = null;

            m_customerReference = null;

            m_salesRepresentativeReference = null;

            m_salesTaxCodeReference = null;

            m_withholdRetainageLines = null;

            m_rows = null;
            
			base.DetachFromDataSource();
        }

        void SetParentForLineItems()
        {
            foreach (CustomerCreditMemoDetail detail in CustomerCreditMemoDetails)
            {
                // Rows that already have a parent are left alone, so lines this entity has already
                // claimed are not set again.
                if (detail.Parent == null)
                {
                    detail.SetParentInfo(this, "CustomerCreditMemoDetails");

                }
            }
        }
        #endregion

        #region Internal static members
        /// <summary>
        /// Maps the last segment of a domain property path to a wrapped field name; for example
        /// "CustomerReference" maps to "LedgerKey_RecordNumber". Names not listed here are resolved
        /// by the base invoice mapping.
        /// </summary>
        internal static string MapCustomerCreditMemoPropertyPath(string propertyPath)
        {
            string zenvatoPropertyPath = string.Empty;

            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    zenvatoPropertyPath = "JournalGUID";
                    break;
                case "Amount":
                    zenvatoPropertyPath = "MainAmount";
                    break;
                case "CustomerNote":
                    zenvatoPropertyPath = "Comment";
                    break;
                case "CustomerReference":
                    zenvatoPropertyPath = "LedgerKey_RecordNumber";
                    break;
                case "PrintCustomerNoteAfterLineItems":
                    zenvatoPropertyPath = "PrintCommentAtEnd";
                    break;
                case "ReturnAuthorization":
                    zenvatoPropertyPath = "ReturnAuthorization";
                    break;
                case "SalesRepresentativeReference":
                    zenvatoPropertyPath = "EmpRecordNumber";
                    break;
                case "SalesTaxCodeReference":
                    zenvatoPropertyPath = "SalesTaxCode";
                    break;
                case "StatementNote":
                    zenvatoPropertyPath = "Comment3";
                    break;
                default:
                    zenvatoPropertyPath = MapAccountingInvoicePropertyPath(propertyPath);
                    break;
            }
            return zenvatoPropertyPath;
        }

        /// <summary>
        /// Filter values for reference properties are reduced to their raw keys; for example, a
        /// customer reference with integer key 42 becomes 42. A value that is not the matching
        /// reference type throws. A reference whose key is of another type passes through
        /// unchanged.
        /// </summary>
        internal static object TransformCustomerCreditMemoPropertyValue(string propertyPath, object value)
        {
            object transformedValue = value;
            string propertyName = GetPropertyNameFromPropertyPath(propertyPath);

            switch (propertyName)
            {
                case "Key":
                    if (value is EntityReference<CustomerCreditMemo>)
                    {
                        KeyInfo<Guid> key = ((EntityReference<CustomerCreditMemo>)value).GetKey<KeyInfo<Guid>>();
                        if (null != key)
                        {
                            transformedValue = key.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;

                case "CustomerReference":
                    if (value is EntityReference<Customer>)
                    {
                        KeyInfo<int> key = ((EntityReference<Customer>)value).GetKey<KeyInfo<int>>();
                        if (null != key)
                        {
                            transformedValue = key.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;

                case "SalesRepresentativeReference":
                    if (value is EntityReference<Employee>)
                    {
                        KeyInfo<int> key = ((EntityReference<Employee>)value).GetKey<KeyInfo<int>>();
                        if (null != key)
                        {
                            transformedValue = key.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;

                case "SalesTaxCodeReference":
                    if (value is EntityReference<SalesTaxCode>)
                    {
                        KeyInfo<string> key = ((EntityReference<SalesTaxCode>)value).GetKey<KeyInfo<string>>();
                        if (null != key)
                        {
                            transformedValue = key.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;

                default:
                    transformedValue = TransformAccountingInvoicePropertyValue(propertyPath, value);
                    break;
            }
            return transformedValue;
        }

        /// <summary>
        /// Amount-like properties are wrapped in a negated-property expression because their stored
        /// sign is opposite to the domain value. The other local properties pass through unchanged,
        /// and anything else goes to the base translator.
        /// </summary>
        internal static FilterExpression TranslateCustomerCreditMemoPropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            FilterExpression translatedExpr = null;

            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    translatedExpr = propExpr;
                    break;
                case "DiscountAmount":
                case "Amount":
                case "AmountDue":
                    translatedExpr = FilterExpression.NegatedProperty(propExpr);
                    break;
                case "CustomerNote":
                case "CustomerReference":
                case "PrintCustomerNoteAfterLineItems":
                case "ReturnAuthorization":
                case "SalesRepresentativeReference":
                case "SalesTaxCodeReference":
                case "StatementNote":
                    translatedExpr = propExpr;
                    break;
                default:
                    translatedExpr = TranslateAccountingInvoicePropertyFilterExpression(propExpr, propertyPath);
                    break;
            }
            return translatedExpr;
        }

        /// <summary>
        /// For amount-like properties the direction is reversed because of the stored negation.
        /// Domain amounts 10 and 50 are stored as -10 and -50, so sorting the stored values
        /// descending gives 10 then 50, which is ascending in domain terms.
        /// </summary>
        internal static SortExpression TranslateCustomerCreditMemoSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
            SortExpression translatedSortExpr = null;

            switch (GetPropertyNameFromPropertyPath(domainPropertyPath))
            {
                case "Key":
                    if (isAscending)
                        translatedSortExpr = SortExpression.OrderByAscending(bllPropertyPath);
                    else
                        translatedSortExpr = SortExpression.OrderByDescending(bllPropertyPath);
                    break;
                case "DiscountAmount":
                case "Amount":
                case "AmountDue":
                    if (isAscending)
                        translatedSortExpr = SortExpression.OrderByDescending(bllPropertyPath);
                    else
                        translatedSortExpr = SortExpression.OrderByAscending(bllPropertyPath);
                    break;
                case "CustomerNote":
                case "CustomerReference":
                case "PrintCustomerNoteAfterLineItems":
                case "ReturnAuthorization":
                case "SalesRepresentativeReference":
                case "SalesTaxCodeReference":
                case "StatementNote":
                    if (isAscending)
                        translatedSortExpr = SortExpression.OrderByAscending(bllPropertyPath);
                    else
                        translatedSortExpr = SortExpression.OrderByDescending(bllPropertyPath);
                    break;
                default:
                    translatedSortExpr = TranslateAccountingInvoiceSorter(domainPropertyPath, bllPropertyPath, isAscending);
                    break;
            }
            return translatedSortExpr;
        }

        /// <summary>
        /// The lookup order is the local map, then the base class, then the detail lines. The first
        /// non-empty name wins, and an empty string comes back when nothing maps.
        /// </summary>
        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string localPropertyName = string.Empty;
            bool foundMatch = s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out localPropertyName);

            if (!foundMatch)
            {
                localPropertyName = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }

            // No match found locally or in parent, so run through the child rows (one per row type)
            // and see if any of them maps this property.
            if (string.IsNullOrEmpty(localPropertyName) && CustomerCreditMemoDetails.Count > 0)
            {
                // HashSet.Add returns false for a type already seen, so each detail row type is
                // asked only once, however many rows share it.
                HashSet<Type> processedTypes = new HashSet<Type>();
                foreach (CustomerCreditMemoDetail line in CustomerCreditMemoDetails)
                {
                    Type detailType = line.GetType();
                    if (processedTypes.Add(detailType))
                    {
                        localPropertyName = line.GetPropertyFromWrappedProperty(wrappedPropertyName);

                        if (!string.IsNullOrEmpty(localPropertyName)) // found it
                            break;
                    }
                }
            }

            return localPropertyName;
        }

        internal static bool DoesCustomerCreditMemoPropertyExist(string propertyName)
        {
            // Looks through the map's domain-side values, then falls back to the base invoice
            // check.
            if (s_propertyToWrappedPropertyList.ContainsValue(propertyName))
                return true;

            return DoesAccountingInvoicePropertyExist(propertyName);
        }
        #endregion

        #region Private static members and methods

        /// <summary>
        /// Keys are wrapped field names and values are domain property names. Entries with the
        /// NOMAPPING_ prefix make those domain properties known to
        /// DoesCustomerCreditMemoPropertyExist.
        /// </summary>
        private static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>
            		{ 
			{ "MainAmount", "Amount" },
			{ "NOMAPPING_ApplyToInvoiceLines", "ApplyToInvoiceLines" },
			{ "NOMAPPING_ApplyToSalesLines", "ApplyToSalesLines" },
			{ "CreditMemoDetails", "CustomerCreditMemoDetails" },
			{ "Comment", "CustomerNote" },
			{ "RecordNumber", "CustomerReference" },
			{ "NOMAPPING_FreightAmount", "FreightAmount" },
			{ "PrintCommentAtEnd", "PrintCustomerNoteAfterLineItems" },
			{ "ReturnAuthorization", "ReturnAuthorization" },
			{ "EmpRecordNumber", "SalesRepresentativeReference" },
			{ "NOMAPPING_SalesTaxAmount", "SalesTaxAmount" },
			{ "SalesTaxCode", "SalesTaxCodeReference" },
			{ "Comment3", "StatementNote" },
			{ "NOMAPPING_WithholdRetainageLines", "WithholdRetainageLines" }
		};
		#endregion

    }
}
