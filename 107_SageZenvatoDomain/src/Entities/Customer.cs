namespace Sage.Zenvato.Domain.Entities
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Sage.Zenvato.BusinessLogic;
    using Sage.Zenvato.BusinessLogic.Query.AgingQueryManager;
    using Sage.Zenvato.Common;
    using Sage.Zenvato.DataAccess.Query;
    using Sage.Zenvato.DataTypes;
    using Sage.Zenvato.Domain.Collections;
    using Sage.Zenvato.Domain.Collections.Generic;
    using Sage.Zenvato.Domain.DataTypes;
    using Sage.Zenvato.Domain.Exceptions;
    using Sage.Zenvato.Domain.Factories;
    using Sage.Zenvato.Domain.Validations;
    using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
    using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic;
    using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
    using Sage.DALRONO.RALNONO.Framework.DataAccess;
    using Sage.DALRONO.RALNONO.Framework.DataTypes;
    using ValidationProblemList = Sage.Zenvato.Domain.ValidationProblemList;
    using CompanyContext = Sage.Zenvato.Domain.CompanyContext;

    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(Sage.Zenvato.BusinessLogic.Customer))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(Sage.Zenvato.Domain.Factories.CustomerFactory))]
    public class Customer : BaseDomainEntity
    {
        /// <summary>
        /// Used by the <see cref="Contact"/>-related <see cref="Customer"/> properties.
        /// </summary>
        private Contact m_billToContact; //// cache the bill-to contact

        private EntityReference<Account> m_cashAccountReference;

        /// <summary>
        /// Field used by the <see cref="Contacts"/> property.
        /// </summary>
        private EntityList<CustomerContact> m_contacts;

        /// <summary>
        /// Field used by the <see cref="CustomFieldValues"/> property.
        /// </summary>
        private CustomFieldValueList m_customFields;

        /// <summary>
        /// Field used by the <see cref="PhoneNumbers"/> property.
        /// </summary>
        private PhoneNumberList m_phoneNumbers;

        private EntityReference<Employee> m_salesRep;

        /// <summary>
        /// Used by the <see cref="Contact"/>-related <see cref="Customer"/> properties.
        /// </summary>
        private Contact m_shipToContact; //// cache the ship-to contact

        /// <summary>
        /// Field used by the <see cref="Terms"/> property.
        /// </summary>
        private PaymentTerms m_paymentTerms;

        /// <summary>
        /// Field used by the <see cref="UsualSalesAccountReference"/> property.
        /// </summary>
        private EntityReference<Account> m_usualSalesAccountReference;

        private string m_id;

        /// <summary>
        /// Creates an instance of the <see cref="Customer"/> class.
        /// </summary>
        /// <param name="owningContext">The context to which this entity will belong.</param>
        /// <param name="zenvatoEntity">The business logic entity that acts as the backing store for this
        /// entity.</param>
        internal Customer(CompanyContext owningContext, Sage.Zenvato.BusinessLogic.Customer zenvatoEntity) : base(owningContext, zenvatoEntity)
        {
        }

        /// <summary>
        /// Gets the key on the business logic entity.
        /// </summary>
        /// <value>The key on the business logic entity.</value>
        public new EntityReference<Customer> Key => (EntityReference<Customer>)this.KeyAsBaseType;

        protected override EntityReference GenerateKeyFromWrappedEntity()
        {
            return EntityReference.Create<Customer>(this.WrappedEntity.GetKeys());
        }

        /// <summary>
        /// Gets a strongly typed property that points to the backing store entity.
        /// </summary>
        internal new Sage.Zenvato.BusinessLogic.Customer MyEntity
        {
            get
            {
                return (Sage.Zenvato.BusinessLogic.Customer)this.WrappedEntity;
            }
        }

        /// <summary>
        /// Gets or sets the account number.
        /// </summary>
        /// <value>The account number.</value>
        /// <remarks>
        /// A string value of 20 characters or less.
        /// </remarks>
        /// <seealso cref="Sage.Zenvato.BusinessLogic.Customer.OurAccount"/>
        public string AccountNumber
        {
            get
            {
                return this.MyEntity.OurAccount;
            }

            set
            {
                try
                {
                    if (this.AccountNumber != value)
                    {
                        this.MyEntity.OurAccount = value;
                        this.PostPropertySet("AccountNumber", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets the average days to pay all the invoices.
        /// </summary>
        /// <value>The average days to pay all the invoices.</value>
        /// <remarks>
        /// This value is read-only and calculated by databases procedures.
        /// </remarks>
        public decimal? AverageDaysToPayInvoices
        {
            get
            {
                return this.MyEntity.AverageDaysToPayInvoices;
            }
        }

        /// <summary>
        /// Gets the balance.
        /// </summary>
        /// <value>The balance.</value>
        /// <remarks>
        /// This value is read-only and calculated by databases procedures including <see
        /// cref="PaymentTerms.CreditLimit"/>.
        /// </remarks>
        public decimal Balance
        {
            get
            {
                return this.MyEntity.Balance;
            }
        }

        /// <summary>
        /// Gets or sets the category.
        /// </summary>
        /// <value>The category.</value>
        /// <remarks>
        /// A string value of 20 characters or less.
        /// </remarks>
        /// <seealso cref="Sage.Zenvato.BusinessLogic.Customer.Category"/>
        public string Category
        {
            get
            {
                return this.MyEntity.Category;
            }

            set
            {
                try
                {
                    if (this.Category != value)
                    {
                        this.MyEntity.Category = value;
                        this.PostPropertySet("Category", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets the contacts associated with this customer.
        /// </summary>
        /// <value>The contacts.</value>
        public EntityList<CustomerContact> Contacts
        {
            get
            {
                if (this.m_contacts == null)
                {
                    this.m_contacts = new EntityList<CustomerContact>(this.Context, this.MyEntity.Contacts);
                }

                return this.m_contacts;
            }
        }

        /// <summary>
        /// Gets or sets the credit status.
        /// </summary>
        /// <value>The credit status.</value>
        /// <seealso cref="Sage.Zenvato.BusinessLogic.Customer.CreditStatus"/>
        public CustomerCreditStatus CreditStatus
        {
            get
            {
                return this.MyEntity.CreditStatus;
            }

            set
            {
                try
                {
                    if (this.CreditStatus != value)
                    {
                        this.MyEntity.CreditStatus = value;
                        this.PostPropertySet("CreditStatus", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets or sets the customer since.
        /// </summary>
        /// <value>The customer since.</value>
        /// <seealso cref="Sage.Zenvato.BusinessLogic.Customer.DateAdded"/>
        public DateTime? CustomerSince
        {
            get
            {
                return this.MyEntity.DateAdded;
            }

            set
            {
                try
                {
                    if (this.CustomerSince != value)
                    {
                        this.MyEntity.DateAdded = value;
                        this.PostPropertySet("CustomerSince", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets or sets the email.
        /// </summary>
        /// <value>The email.</value>
        /// <remarks>
        /// A string value of 100 characters or less.
        /// </remarks>
        /// <seealso cref="Sage.Zenvato.BusinessLogic.Customer.Email"/>
        public string Email
        {
            get
            {
                return this.MyEntity.Email;
            }

            set
            {
                try
                {
                    if (this.Email != value)
                    {
                        this.MyEntity.Email = value;
                        this.PostPropertySet("Email", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets or sets the globally unique identifier.
        /// </summary>
        /// <value>The globally unique identifier.</value>
        /// <seealso cref="Sage.Zenvato.BusinessLogic.MaintenanceBusinessObject.Guid"/>
        public Guid Guid
        {
            get
            {
                return this.MyEntity.Guid;
            }

            set
            {
                try
                {
                    if (this.Guid != value)
                    {
                        this.MyEntity.Guid = value;
                        this.PostPropertySet("Guid", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the customer's orders are COD.
        /// </summary>
        /// <value>
        /// A value indicating whether the customer's orders are COD.
        /// </value>
        /// <seealso cref="Sage.Zenvato.BusinessLogic.Customer.IsCOD"/>
        public bool IsCOD
        {
            get
            {
                return this.MyEntity.IsCOD;
            }

            set
            {
                try
                {
                    if (this.IsCOD != value)
                    {
                        this.MyEntity.IsCOD = value;
                        this.PostPropertySet("IsCOD", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the is due at end of month.
        /// </summary>
        /// <value>
        /// A value indicating whether the is due at end of month.
        /// </value>
        /// <seealso cref="Sage.Zenvato.BusinessLogic.Customer.IsDueAtEndOfMonth"/>
        public bool IsDueAtEndOfMonth
        {
            get
            {
                return this.MyEntity.IsDueAtEndOfMonth;
            }

            set
            {
                try
                {
                    if (this.IsDueAtEndOfMonth != value)
                    {
                        this.MyEntity.IsDueAtEndOfMonth = value;
                        this.PostPropertySet("IsDueAtEndOfMonth", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the customer is inactive.
        /// </summary>
        /// <value>
        /// A value indicating whether the customer is inactive.
        /// </value>
        /// <seealso cref="Sage.Zenvato.BusinessLogic.Customer.IsInactive"/>
        public bool IsInactive
        {
            get
            {
                return this.MyEntity.IsInactive;
            }

            set
            {
                try
                {
                    if (this.IsInactive != value)
                    {
                        this.MyEntity.IsInactive = value;
                        this.PostPropertySet("IsInactive", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the customer is a pre paid.
        /// </summary>
        /// <value>
        /// A value indicating whether the customer is a pre paid.
        /// </value>
        /// <seealso cref="Sage.Zenvato.BusinessLogic.Customer.IsPrepaid"/>
        public bool IsPrepaid
        {
            get
            {
                return this.MyEntity.IsPrepaid;
            }

            set
            {
                try
                {
                    if (this.IsPrepaid != value)
                    {
                        this.MyEntity.IsPrepaid = value;
                        this.PostPropertySet("IsPrepaid", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the customer is a prospect.
        /// </summary>
        /// <value>
        /// A value indicating whether the customer is a prospect.
        /// </value>
        /// <seealso cref="Sage.Zenvato.BusinessLogic.Customer.IsProspect"/>
        public bool IsProspect
        {
            get
            {
                return this.MyEntity.IsProspect;
            }

            set
            {
                try
                {
                    if (this.IsProspect != value)
                    {
                        this.MyEntity.IsProspect = value;
                        this.PostPropertySet("IsProspect", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets or sets the last invoice amount.
        /// </summary>
        /// <value>The last invoice amount.</value>
        /// <seealso cref="Sage.Zenvato.BusinessLogic.Customer.LastInvoiceAmount"/>
        public decimal LastInvoiceAmount
        {
            get
            {
                return this.MyEntity.LastInvoiceAmount;
            }

            set
            {
                try
                {
                    if (this.LastInvoiceAmount != value)
                    {
                        this.MyEntity.LastInvoiceAmount = value;
                        this.PostPropertySet("LastInvoiceAmount", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets or sets the last invoice date.
        /// </summary>
        /// <value>The last invoice date.</value>
        /// <seealso cref="Sage.Zenvato.BusinessLogic.Customer.LastInvoiceDate"/>
        public DateTime? LastInvoiceDate
        {
            get
            {
                return this.MyEntity.LastInvoiceDate;
            }

            set
            {
                try
                {
                    if (this.LastInvoiceDate != value)
                    {
                        this.MyEntity.LastInvoiceDate = value;
                        this.PostPropertySet("LastInvoiceDate", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets or sets the last payment amount.
        /// </summary>
        /// <value>The last payment amount.</value>
        /// <seealso cref="Sage.Zenvato.BusinessLogic.Customer.LastPaymentAmount"/>
        public decimal LastPaymentAmount
        {
            get
            {
                return this.MyEntity.LastPaymentAmount;
            }

            set
            {
                try
                {
                    if (this.LastPaymentAmount != value)
                    {
                        this.MyEntity.LastPaymentAmount = value;
                        this.PostPropertySet("LastPaymentAmount", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets or sets the last payment date.
        /// </summary>
        /// <value>The last payment date.</value>
        /// <seealso cref="Sage.Zenvato.BusinessLogic.Customer.LastPaymentDate"/>
        public DateTime? LastPaymentDate
        {
            get
            {
                return this.MyEntity.LastPaymentDate;
            }

            set
            {
                try
                {
                    if (this.LastPaymentDate != value)
                    {
                        this.MyEntity.LastPaymentDate = value;
                        this.PostPropertySet("LastPaymentDate", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets the last saved at.
        /// </summary>
        /// <value>The last saved at.</value>
        /// <remarks>
        /// This value is read-only and is meant for display purposes in U/I Controllers.
        /// </remarks>
        /// <seealso cref="Sage.Zenvato.BusinessLogic.Customer.LastSavedAt"/> 
        public DateTime LastSavedAt
        {
            get
            {
                return this.MyEntity.LastSavedAt;
            }
        }

        /// <summary>
        /// Gets or sets the last statement date.
        /// </summary>
        /// <value>The last statement date.</value>
        public DateTime? LastStatementDate
        {
            get
            {
                return this.MyEntity.LastStatementDate;
            }

            set
            {
                try
                {
                    if (this.LastStatementDate != value)
                    {
                        this.MyEntity.LastStatementDate = value;
                        this.PostPropertySet("LastStatementDate", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        /// <remarks>
        /// A string value of 40 characters or less.
        /// </remarks>
        /// <seealso cref="Sage.Zenvato.BusinessLogic.Customer.Description"/>
        public string Name
        {
            get
            {
                return this.MyEntity.Description;
            }

            set
            {
                try
                {
                    if (this.Name != value)
                    {
                        this.MyEntity.Description = value;
                        this.PostPropertySet("Name", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets or sets the open purchase order number.
        /// </summary>
        /// <value>The open purchase order number.</value>
        /// <remarks>
        /// A string value of 25 characters or less.
        /// </remarks>
        /// <seealso cref="Sage.Zenvato.BusinessLogic.Customer.OpenPO"/>
        public string OpenPurchaseOrderNumber
        {
            get
            {
                return this.MyEntity.OpenPO;
            }

            set
            {
                try
                {
                    if (this.OpenPurchaseOrderNumber != value)
                    {
                        this.MyEntity.OpenPO = value;
                        this.PostPropertySet("OpenPurchaseOrderNumber", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets the payments.
        /// </summary>
        /// <value>The payments.</value>
        public PrimitiveOwnedArray<decimal> Payments
        {
            get
            {
                return new PrimitiveOwnedArray<decimal>(this.MyEntity, "Payments", this.MyEntity.Payments);
            }
        }

        /// <summary>
        /// Gets or sets the price level.
        /// </summary>
        /// <value>The price level.</value>
        /// <remarks>
        /// A value between 0 and 5.
        /// </remarks>
        /// <seealso cref="Sage.Zenvato.BusinessLogic.Customer.PriceLevel"/>
        public short PriceLevel
        {
            get
            {
                // The backing value is unsigned. Converting a negative value throws
                // OverflowException, and that exception is translated.
                return Convert.ToInt16(this.MyEntity.PriceLevel);
            }

            set
            {
                try
                {
                    if (this.PriceLevel != value)
                    {
                        this.MyEntity.PriceLevel = Convert.ToUInt16(value);
                        this.PostPropertySet("PriceLevel", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [replace inventory item ID with part number].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [replace inventory item ID with part number]; otherwise, <c>false</c>.
        /// </value>
        public bool ReplaceInventoryItemIDWithPartNumber
        {
            get
            {
                return this.MyEntity.ReplaceItemIDWithPartNumber;
            }

            set
            {
                try
                {
                    if (this.ReplaceInventoryItemIDWithPartNumber != value)
                    {
                        this.MyEntity.ReplaceItemIDWithPartNumber = value;
                        this.PostPropertySet("ReplaceInventoryItemIDWithPartNumber", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [replace inventory item ID with UPC SKU].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [replace inventory item ID with UPC SKU]; otherwise, <c>false</c>.
        /// </value>
        /// <seealso cref="Sage.Zenvato.BusinessLogic.Customer.ReplaceItemIDWithUpcSku"/>
        public bool ReplaceInventoryItemIDWithUpcSku
        {
            get
            {
                return this.MyEntity.ReplaceItemIDWithUpcSku;
            }

            set
            {
                try
                {
                    if (this.ReplaceInventoryItemIDWithUpcSku != value)
                    {
                        this.MyEntity.ReplaceItemIDWithUpcSku = value;
                        this.PostPropertySet("ReplaceInventoryItemIDWithUpcSku", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets or sets the resale number.
        /// </summary>
        /// <value>The resale number.</value>
        /// <remarks>
        /// A string value of 25 characters or less.
        /// </remarks>
        /// <seealso cref="Sage.Zenvato.BusinessLogic.Customer.SalesTaxResaleNumber"/>
        public string ResaleNumber
        {
            get
            {
                return this.MyEntity.SalesTaxResaleNumber;
            }

            set
            {
                try
                {
                    if (this.ResaleNumber != value)
                    {
                        this.MyEntity.SalesTaxResaleNumber = value;
                        this.PostPropertySet("ResaleNumber", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets the sales.
        /// </summary>
        /// <value>The sales.</value>
        public PrimitiveOwnedArray<decimal> Sales
        {
            get
            {
                return new PrimitiveOwnedArray<decimal>(this.MyEntity, "Sales", this.MyEntity.Sales);
            }
        }

        /// <summary>
        /// Gets or sets the sales representative reference.
        /// </summary>
        /// <value>The sales representative reference.</value>
        /// <seealso cref="Sage.Zenvato.BusinessLogic.Customer.SalesRep"/>
        public EntityReference<Employee> SalesRepresentativeReference
        {
            get
            {
                if (this.m_salesRep == null)
                {
                    // The reference is built from the stored record number, including 0 when no
                    // sales rep is set, and cached until the next assignment or detach.
                    this.m_salesRep = EntityReference.Create<Employee>(new KeyInfo<int>(this.MyEntity.SalesRepRecordNumber));
                }

                return this.m_salesRep;
            }

            // The comparison is by reference. A null or empty value stores record number 0. A
            // reference without an int key throws RecordNotFoundException, and that exception is
            // not translated.
            set
            {
                if (this.SalesRepresentativeReference != value)
                {
                    if (value != null && !value.IsEmpty)
                    {
                        var keyInfo = value.GetKey<KeyInfo<int>>();
                        if (null != keyInfo)
                        {
                            this.MyEntity.SalesRepRecordNumber = keyInfo.Key;
                        }
                        else
                        {
                            throw new RecordNotFoundException(value.ToString(), string.Empty);
                        }
                    }
                    else
                    {
                        this.MyEntity.SalesRepRecordNumber = 0;
                    }

                    this.m_salesRep = value;
                    this.PostPropertySet("SalesRepresentativeReference", value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the sales tax code.
        /// </summary>
        /// <value>The sales tax code.</value>
        /// <remarks>
        /// A string value of 2 characters or less.
        /// </remarks>
        /// <seealso cref="Sage.Zenvato.BusinessLogic.Customer.SalesTaxCode"/>
        public string SalesTaxCode
        {
            get
            {
                return this.MyEntity.SalesTaxCode;
            }

            set
            {
                try
                {
                    if (this.SalesTaxCode != value)
                    {
                        this.MyEntity.SalesTaxCode = value;
                        this.PostPropertySet("SalesTaxCode", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets or sets the ship via.
        /// </summary>
        /// <value>The ship via.</value>
        /// <remarks>
        /// A string value of 20 characters or less.
        /// </remarks>
        /// <seealso cref="Sage.Zenvato.BusinessLogic.Customer.ShipVia"/>
        public string ShipVia
        {
            get
            {
                return this.MyEntity.ShipVia;
            }

            set
            {
                try
                {
                    if (this.ShipVia != value)
                    {
                        this.MyEntity.ShipVia = value;
                        this.PostPropertySet("ShipVia", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets or sets the terms.
        /// </summary>
        /// <value>The terms.</value>
        /// <seealso cref="Sage.Zenvato.BusinessLogic.Customer.PaymentTerms"/>
        public PaymentTerms Terms
        {
            get
            {
                if (this.m_paymentTerms == null)
                {
                    this.m_paymentTerms = new PaymentTerms(this.Context, this.MyEntity.PaymentTerms);
                }

                return this.m_paymentTerms;
            }

            // A null value only drops the cached wrapper and leaves the backing terms as they are.
            // No change notification is raised.
            set
            {
                this.m_paymentTerms = null;
                if (value != null)
                {
                    this.MyEntity.PaymentTerms = value.MyEntity;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [use email to deliver forms].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [use email to deliver forms]; otherwise, <c>false</c>.
        /// </value>
        /// <seealso cref="Sage.Zenvato.BusinessLogic.Customer.FormDeliveryEmail"/>
        public bool UseEmailToDeliverForms
        {
            get
            {
                return this.MyEntity.FormDeliveryEmail;
            }

            set
            {
                try
                {
                    if (this.UseEmailToDeliverForms != value)
                    {
                        this.MyEntity.FormDeliveryEmail = value;
                        this.PostPropertySet("UseEmailToDeliverForms", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets or sets the usual sales account reference.
        /// </summary>
        /// <value>The usual sales account reference.</value>
        public EntityReference<Account> UsualSalesAccountReference
        {
            get
            {
                if (this.m_usualSalesAccountReference == null)
                {
                    this.m_usualSalesAccountReference = EntityReference.Create<Account>(new KeyInfo<int>(this.MyEntity.UsualSalesAccount));
                }

                return this.m_usualSalesAccountReference;
            }

            // The same rules apply as for the sales rep: empty means 0, and a non-int key throws.
            // The cache and UsualSalesAccountNumber share the backing field, so setting the number
            // directly does not refresh a reference that is already cached.
            set
            {
                if (this.UsualSalesAccountReference != value)
                {
                    if (value != null && !value.IsEmpty)
                    {
                        var keyInfo = value.GetKey<KeyInfo<int>>();
                        if (null != keyInfo)
                        {
                            this.MyEntity.UsualSalesAccount = keyInfo.Key;
                        }
                        else
                        {
                            throw new RecordNotFoundException(value.ToString(), string.Empty);
                        }
                    }
                    else
                    {
                        this.MyEntity.UsualSalesAccount = 0;
                    }

                    this.m_usualSalesAccountReference = value;
                    this.PostPropertySet("UsualSalesAccountReference", value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the web address.
        /// </summary>
        /// <value>The web address.</value>
        /// <remarks>
        /// A string value of 50 characters or less.
        /// </remarks>
        /// <seealso cref="Sage.Zenvato.BusinessLogic.Customer.WebAddress"/>
        public string WebAddress
        {
            get
            {
                return this.MyEntity.WebAddress;
            }

            set
            {
                try
                {
                    if (this.WebAddress != value)
                    {
                        this.MyEntity.WebAddress = value;
                        this.PostPropertySet("WebAddress", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Clears the cached child objects and detaches this entity from its data source.
        /// </summary>
        protected override void DetachFromDataSource()
        {
            // Every cached wrapper is dropped, so the next read builds it again from the current
            // backing entity.
            this.m_billToContact = null;
            this.m_cashAccountReference = null;
            this.m_contacts = null;
            this.m_customFields = null;
            this.m_phoneNumbers = null;
            this.m_salesRep = null;
            this.m_shipToContact = null;
            this.m_paymentTerms = null;
            this.m_usualSalesAccountReference = null;

            base.DetachFromDataSource();
        }

        /// <summary>
        /// Maps a property path on the domain entity to its backing store entity representation.
        /// </summary>
        /// <param name="propertyPath">The full property path to the domain entity property.</param>
        /// <returns>
        /// The full property path to the business logic entity property.
        /// </returns>
        internal static string MapCustomerPropertyPath(string propertyPath)
        {
            string mappedPath = string.Empty;

            string propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);
            switch (propertyName)
            {
                // Key and Guid both map to the backing Guid, because a customer key is Guid-based.
                case "Key":
                    mappedPath = "Guid";
                    break;
                case "AccountNumber":
                    mappedPath = "OurAccount";
                    break;
                case "Balance":
                    mappedPath = "Balance";
                    break;
                case "Category":
                    mappedPath = "Category";
                    break;
                case "CreditStatus":
                    mappedPath = "CreditStatus";
                    break;
                case "CustomerSince":
                    mappedPath = "DateAdded";
                    break;
                case "Email":
                    mappedPath = "Email";
                    break;
                case "Guid":
                    mappedPath = "Guid";
                    break;
                case "ID":
                    mappedPath = "ID";
                    break;
                case "IsInactive":
                    mappedPath = "IsInactive";
                    break;
                case "IsProspect":
                    mappedPath = "IsProspect";
                    break;
                case "LastInvoiceAmount":
                    mappedPath = "LastInvoiceAmount";
                    break;
                case "LastInvoiceDate":
                    mappedPath = "LastInvoiceDate";
                    break;
                case "LastPaymentAmount":
                    mappedPath = "LastPaymentAmount";
                    break;
                case "LastPaymentDate":
                    mappedPath = "LastPaymentDate";
                    break;
                case "LastSavedAt":
                    mappedPath = "LastSavedAt";
                    break;
                case "LastStatementDate":
                    mappedPath = "LastStatementDate";
                    break;
                case "Name":
                    mappedPath = "Description";
                    break;
                case "OpenPurchaseOrderNumber":
                    mappedPath = "OpenPO";
                    break;
                case "PriceLevel":
                    mappedPath = "PriceLevel";
                    break;
                case "ResaleNumber":
                    mappedPath = "SalesTaxResaleNumber";
                    break;
                case "SalesRepresentativeReference":
                    mappedPath = "SalesRepRecordNumber";
                    break;
                case "ShipVia":
                    mappedPath = "ShipVia";
                    break;
                case "UsualSalesAccountReference":
                    mappedPath = "UsualSalesAccount";
                    break;
                case "WebAddress":
                    mappedPath = "WebAddress";
                    break;
                default:
                    mappedPath = BaseDomainEntity.MapBaseDomainEntityPropertyPath(propertyPath);
                    break;
            }

            return mappedPath;
        }

        /// <summary>
        /// Transform a domain entity property value and property path to its backing store entity representation.
        /// </summary>
        /// <param name="propertyPath">The full property path to the domain entity property.</param>
        /// <param name="value">The value of the property.</param>
        /// <returns>
        /// The property value translated to the format expected in the backing entity.
        /// </returns>
        internal static object TransformCustomerPropertyValue(string propertyPath, object value)
        {
            object transformValue = value;

            string propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);
            switch (propertyName)
            {
                // The Key filter value must be a customer reference. Its Guid key is extracted,
                // and a reference without a Guid key passes through unchanged.
                case "Key":
                    if (value is EntityReference<Customer>)
                    {
                        KeyInfo<Guid> overloadValue = ((EntityReference<Customer>)value).GetKey<KeyInfo<Guid>>();
                        if (null != overloadValue)
                        {
                            transformValue = overloadValue.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(string.Format(
                                "Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'",
                                    propertyPath));
                    }

                    break;
                // Reference filters are reduced to their int record number. Any other value type
                // is rejected with ArgumentException.
                case "CashAccountReference":
                    if (value is EntityReference<Account>)
                    {
                        KeyInfo<int> overloadValue = ((EntityReference<Account>)value).GetKey<KeyInfo<int>>();
                        if (null != overloadValue)
                        {
                            transformValue = overloadValue.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(string.Format(
                                "Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'",
                                    propertyPath));
                    }

                    break;
                case "SalesRepresentativeReference":
                    if (value is EntityReference<Employee>)
                    {
                        KeyInfo<int> overloadValue = ((EntityReference<Employee>)value).GetKey<KeyInfo<int>>();
                        if (null != overloadValue)
                        {
                            transformValue = overloadValue.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(string.Format(
                                "Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'",
                                    propertyPath));
                    }

                    break;
                case "UsualSalesAccountReference":
                    if (value is EntityReference<Account>)
                    {
                        KeyInfo<int> overloadValue = ((EntityReference<Account>)value).GetKey<KeyInfo<int>>();
                        if (null != overloadValue)
                        {
                            transformValue = overloadValue.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(string.Format(
                                "Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'",
                                    propertyPath));
                    }

                    break;
                default:
                    transformValue = BaseDomainEntity.TransformBaseDomainEntityPropertyValue(propertyPath, value);
                    break;
            }

            return transformValue;
        }

        /// <summary>
        /// Translate the property filter expression for this domain entity to the backing store entity representation.
        /// </summary>
        /// <param name="propExpr">The filter expression.</param>
        /// <param name="propertyPath">The full property path to the domain entity property.</param>
        /// <returns>
        /// The filter expression mapped to the backing store entity representation.
        /// </returns>
        internal static FilterExpression TranslateCustomerPropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            FilterExpression translateExpression = null;
            string propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);
            switch (propertyName)
            {
                case "Key":
                    translateExpression = propExpr;
                    break;
                case "AccountNumber":
                case "Balance":
                case "Category":
                case "CreditStatus":
                case "CustomerSince":
                case "Email":
                case "Guid":
                case "ID":
                case "IsInactive":
                case "IsProspect":
                case "LastInvoiceAmount":
                case "LastInvoiceDate":
                case "LastPaymentAmount":
                case "LastPaymentDate":
                case "LastSavedAt":
                case "LastStatementDate":
                case "Name":
                case "OpenPurchaseOrderNumber":
                case "PriceLevel":
                case "ResaleNumber":
                case "SalesRepresentativeReference":
                case "ShipVia":
                case "UsualSalesAccountReference":
                case "WebAddress":
                    translateExpression = propExpr;
                    break;
                default:
                    translateExpression = BaseDomainEntity.TranslateBaseDomainEntityPropertyFilterExpression(propExpr, propertyPath);
                    break;
            }

            return translateExpression;
        }

        /// <summary>
        /// Translates the sorter.
        /// </summary>
        /// <param name="domainPropertyPath">The domain property path.</param>
        /// <param name="bllPropertyPath">The BLL property path.</param>
        /// <param name="isAscending">if set to <c>true</c> [is ascending].</param>
        /// <returns>The sort expression for the backing store entity.</returns>
        internal static SortExpression TranslateCustomerSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
            SortExpression sorterExp = null;
            string propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(domainPropertyPath);
            switch (propertyName)
            {
                case "Key":
                    if (isAscending)
                    {
                        sorterExp = SortExpression.OrderByAscending(bllPropertyPath);
                    }
                    else
                    {
                        sorterExp = SortExpression.OrderByDescending(bllPropertyPath);
                    }

                    break;
                case "AccountNumber":
                case "Balance":
                case "Category":
                case "CreditStatus":
                case "CustomerSince":
                case "Email":
                case "Guid":
                case "ID":
                case "IsInactive":
                case "IsProspect":
                case "LastInvoiceAmount":
                case "LastInvoiceDate":
                case "LastPaymentAmount":
                case "LastPaymentDate":
                case "LastSavedAt":
                case "LastStatementDate":
                case "Name":
                case "OpenPurchaseOrderNumber":
                case "PriceLevel":
                case "ResaleNumber":
                case "SalesRepresentativeReference":
                case "ShipVia":
                case "UsualSalesAccountReference":
                case "WebAddress":
                    if (isAscending)
                    {
                        sorterExp = SortExpression.OrderByAscending(bllPropertyPath);
                    }
                    else
                    {
                        sorterExp = SortExpression.OrderByDescending(bllPropertyPath);
                    }

                    break;
                default:
                    sorterExp = BaseDomainEntity.TranslateBaseDomainEntitySorter(domainPropertyPath, bllPropertyPath, isAscending);
                    break;
            }

            return sorterExp;
        }

        /// <summary>
        /// Translate a wrapped entity property name to the name expected in domain entity.
        /// </summary>
        /// <param name="wrappedPropertyName">The property name used in the backing store entity.</param>
        /// <returns>
        /// The corresponding property name in this domain entity.
        /// </returns>
        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string propertyName = string.Empty;

            // A name found neither in this table nor in the base gives an empty string, which
            // sends the search into the child contacts.
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out propertyName))
            {
                propertyName = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }

            ////NOMAPPING_ means the property is a child object of the entity it maps to and the child object needs to be searched for a mapping
            //// this is currently needed for the specific type of contact, we don't mind the performance hit here because this is for 
            //// exception handling and is only called when an exception happens, which is a rare occurrence.
            if (string.IsNullOrEmpty(propertyName))
            {
                // The child contacts are searched in the order bill-to, then the listed contacts,
                // then ship-to. A later result overwrites an earlier one, even with an empty
                // string.
                if (null != this.BillToContact)
                {
                    propertyName = this.BillToContact.GetPropertyFromWrappedProperty(wrappedPropertyName);
                }

                if (this.Contacts.Count > 0)
                {
                    // Only one contact of each runtime type is asked, because contacts of the same
                    // type map names the same way.
                    var distinctTypes = new HashSet<Type>();
                    foreach (var contact in this.Contacts)
                    {
                        Type domainType = contact.GetType();
                        if (distinctTypes.Add(domainType))
                        {
                            propertyName = contact.GetPropertyFromWrappedProperty(wrappedPropertyName);
                            if (!string.IsNullOrEmpty(propertyName))
                            {
                                break;
                            }
                        }
                    }
                }

                if (null != this.ShipToContact)
                {
                    propertyName = this.ShipToContact.GetPropertyFromWrappedProperty(wrappedPropertyName);
                }
            }

            return propertyName;
        }

        internal static bool DoesCustomerPropertyExist(string propertyName)
        {
            // The check is against domain property names, the values of the table, not the backing
            // names.
            return s_propertyToWrappedPropertyList.ContainsValue(propertyName) ||
                BaseDomainEntity.DoesBaseDomainEntityPropertyExist(propertyName);
        }
        /// <summary>
        /// CustomerPaymentMethod 
        /// </summary>
        /// <returns>True if the PaymentMethod and CashAccount match the defaults.</returns>
        private bool IsUsingPaymentDefaultSettings()
        {

            // True when both the payment method and the cash account equal the receivables
            // defaults. A missing cash account key counts as 0.
            var usingDefault = false;
            //Get the Customer cash account key
            var cashAccountId = 0;
            if (null != this.CashAccountReference)
            {
                var overloadValue = this.CashAccountReference.GetKey<KeyInfo<int>>();
                if (null != overloadValue)
                {
                    cashAccountId = overloadValue.Key;
                }
            }
            //Check the Payment method
            if (this.PaymentMethod == ARDefaults.Instance.RecentMethod && cashAccountId == ARDefaults.Instance.CashAcntRecNum)
            {
                usingDefault = true;
            }

            return usingDefault;
        }

        /// <summary>
        /// Gets the custom field values.
        /// </summary>
        /// <value>The custom field values.</value>
        public CustomFieldValueList CustomFieldValues
        {
            get
            {
                if (this.m_customFields == null)
                {
                    this.m_customFields = new CustomFieldValueList(this.Context, new PrimitiveOwnedArray<string>(this.MyEntity, "CustomFields", this.MyEntity.CustomFields), ARDefaults.Instance.CustomFields);
                }

                return this.m_customFields;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the <see cref="Sage.Zenvato.BusinessLogic.Customer.ID"/> value is generated by the database or a custom routine at time of save, even if the user manually supplies an ID. If false, the manually supplied ID will be used.
        /// </summary>
        /// <value>
        ///   <c>true</c> manually supplied ID will be ignored when the record is saved, and the database or a custom routine will generate the ID value; otherwise, <c>false</c>. The default is false.
        /// </value>
        /// <seealso cref="Sage.Zenvato.BusinessLogic.Customer.ID"/>
        public bool ForceIdGeneration
        {
            get
            {
                return this.MyEntity.ForceIdGeneration;
            }

            set
            {
                this.MyEntity.ForceIdGeneration = value;
            }
        }

        /// <summary>
        /// Gets the usual sales account number.
        /// </summary>
        /// <value>The usual sales account number.</value>
        public int UsualSalesAccountNumber
        {
            get
            {
                return this.MyEntity.UsualSalesAccount;
            }

            set
            {
                this.MyEntity.UsualSalesAccount = value;
            }
        }

        /// <summary>
        /// Gets or sets the payment methodd.
        /// </summary>
        /// <value>The payment method.</value>
        /// <remarks>
        /// A string value of 15 characters or less.
        /// </remarks>
        /// <seealso cref="Sage.Zenvato.BusinessLogic.Customer.DefaultPaymentMethod"/>
        public string PaymentMethod
        {
            get
            {
                return this.MyEntity.PaymentMethod;
            }

            set
            {
                try
                {
                    // The method is written to DefaultPaymentMethod but read back from
                    // PaymentMethod. The defaults flag is worked out afterwards, from the new
                    // value.
                    this.MyEntity.DefaultPaymentMethod = value;
                    // UsePaymentDefaultsForPMAndCA is set to false when the values equal the
                    // defaults, and to true otherwise.
                    if (IsUsingPaymentDefaultSettings())
                    {
                        this.MyEntity.UsePaymentDefaultsForPMAndCA = false;
                    }
                    else
                    {
                        this.MyEntity.UsePaymentDefaultsForPMAndCA = true;
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets or sets the bound cash account reference.
        /// </summary>
        /// <value>The cash account reference.</value>
        /// <seealso cref="Sage.Zenvato.BusinessLogic.Customer.DefaultCashAccount"/>
        public EntityReference<Account> CashAccountReference
        {
            get
            {
                if (this.m_cashAccountReference == null)
                {
                    this.m_cashAccountReference = EntityReference.Create<Account>(new KeyInfo<int>(this.MyEntity.CashAccount));
                }

                return this.m_cashAccountReference;
            }

            // Unlike the other reference setters, failures here, including a key that is not an
            // int, are translated through ExceptionTranslator.
            set
            {
                try
                {
                    if (this.CashAccountReference != value)
                    {
                        if (value != null && !value.IsEmpty)
                        {
                            var keyInfo = value.GetKey<KeyInfo<int>>();
                            if (null != keyInfo)
                            {
                                // The backing cash account and the cache are set before the
                                // defaults check, so the check sees the new account.
                                this.MyEntity.DefaultCashAccount = keyInfo.Key;
                                this.m_cashAccountReference = value;
                                if (IsUsingPaymentDefaultSettings())
                                {
                                    this.MyEntity.UsePaymentDefaultsForPMAndCA = false;
                                }
                                else
                                {
                                    this.MyEntity.UsePaymentDefaultsForPMAndCA = true;
                                }
                            }
                            else
                            {
                                throw new RecordNotFoundException(value.ToString(), string.Empty);
                            }
                        }
                        else
                        {
                            // A null or empty reference clears the account to 0 and drops the
                            // cache. The next read then rebuilds a reference from the stored
                            // value.
                            this.MyEntity.DefaultCashAccount = 0;
                            this.m_cashAccountReference = null;
                        }

                        this.PostPropertySet("CashAccountReference", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets the phone numbers.
        /// </summary>
        /// <value>The phone numbers.</value>
        /// <seealso cref="PhoneNumber"/>
        public PhoneNumberList PhoneNumbers
        {
            get
            {
                if (this.m_phoneNumbers == null)
                {
                    // The list always holds exactly one entry of each type, Phone1, Phone2 and
                    // Fax. The First calls in the phone properties depend on that.
                    this.m_phoneNumbers = new PhoneNumberList(this.Context);

                    ////first we need to add the "real" phone numbers
                    this.m_phoneNumbers.Add(new PhoneNumber(PhoneNumberType.PhoneNumber1, this.MyEntity.PhoneNumber));
                    this.m_phoneNumbers.Add(new PhoneNumber(PhoneNumberType.PhoneNumber2, this.MyEntity.PhoneNumber2));
                    this.m_phoneNumbers.Add(new PhoneNumber(PhoneNumberType.Fax1, this.MyEntity.FaxNumber));
                }

                return this.m_phoneNumbers;
            }
        }

        /// <summary>
        /// Gets or sets the fax number.
        /// </summary>
        /// <value>The fax number.</value>
        /// <remarks>
        /// This value will not be used in the business logic entity.
        /// </remarks>
        /// <seealso cref="Sage.Zenvato.BusinessLogic.Customer.FaxNumber"/>
        public string FaxNumber
        {
            get
            {
                // Reads and writes here change only the cached list. They reach the backing entity
                // in PreSave.
                return this.PhoneNumbers.First(p => p.Type == PhoneNumberType.Fax1).Number;
            }

            set
            {
                this.PhoneNumbers.First(p => p.Type == PhoneNumberType.Fax1).Number = value;
            }
        }

        /// <summary>
        /// Gets or sets the phone number1.
        /// </summary>
        /// <value>The phone number1.</value>
        /// <remarks>
        /// This value will not be used in the business logic entity.
        /// </remarks>
        /// <seealso cref="Sage.Zenvato.BusinessLogic.Customer.PhoneNumber"/>
        public string PhoneNumber1
        {
            get
            {
                return this.PhoneNumbers.First(p => p.Type == PhoneNumberType.PhoneNumber1).Number;
            }

            set
            {
                this.PhoneNumbers.First(p => p.Type == PhoneNumberType.PhoneNumber1).Number = value;
            }
        }

        /// <summary>
        /// Gets or sets the phone number2.
        /// </summary>
        /// <value>The phone number2.</value>
        /// <remarks>
        /// This value will not be used in the business logic entity.
        /// </remarks>
        /// <seealso cref="Sage.Zenvato.BusinessLogic.Customer.PhoneNumber2"/>
        public string PhoneNumber2
        {
            get
            {
                return this.PhoneNumbers.First(p => p.Type == PhoneNumberType.PhoneNumber2).Number;
            }

            set
            {
                this.PhoneNumbers.First(p => p.Type == PhoneNumberType.PhoneNumber2).Number = value;
            }
        }

        /// <summary>
        /// Gets or sets the bill to contact.
        /// </summary>
        /// <value>The bill to contact.</value>
        /// <remarks>
        /// This value is currently read-only and can be accessed through a contact instance.
        /// It only exists as a property here to provide workflow and event notifications.
        /// </remarks>
        public Contact BillToContact
        {
            get
            {
                // The bill-to contact is the primary contact. The loaded contact list is searched
                // first, and the raw business logic contacts only when that finds nothing. The
                // result is cached until the entity is detached.
                if (this.m_billToContact == null)
                {
                    //Performance Improvement to look in the collection first
                    this.m_billToContact = this.Contacts.FirstOrDefault(p => p.IsPrimaryContact);

                    //We could not find a primary in the collection we need to hit the database
                    if (this.m_billToContact == null)
                    {
                        foreach (Sage.Zenvato.BusinessLogic.Contact zenvatoContact in this.MyEntity.Contacts)
                        {
                            if (zenvatoContact.IsPrimaryContact)
                            {
                                this.m_billToContact = this.Context.Factories.CustomerContactFactory.Create(zenvatoContact);
                                break;
                            }
                        }
                    }
                }

                return this.m_billToContact;
            }
        }

        /// <summary>
        /// Gets or sets the ship to contact.
        /// </summary>
        /// <value>The ship to contact.</value>
        public Contact ShipToContact
        {
            get
            {
                // The getter reads the IsDefaultShipTo flag, not m_shipToContact. When no contact
                // is flagged, it falls back to the bill-to contact.
                CustomerContact shipToContactItem = this.Contacts.FirstOrDefault(p => p.IsDefaultShipTo);
                if (null != shipToContactItem)
                {
                    return shipToContactItem;
                }

                return this.BillToContact;
            }

            // The chosen contact is marked as default ship-to. Every contact looked at before it
            // is cleared. A contact that is not in the list is copied in as a new contact.
            set
            {
                if (!object.ReferenceEquals(this.m_shipToContact, value))
                {
                    bool setIsDefaultShipTo = false;
                    ////look for the contact, see if we find it try to set the contact
                    foreach (CustomerContact item in this.Contacts)
                    {
                        // The match is by key. Contacts after the match are not visited, so only
                        // earlier ones are cleared of the flag.
                        if (value != null && item.Key.Equals(value.Key))
                        {
                            item.IsDefaultShipTo = true;
                            setIsDefaultShipTo = true;
                            break;
                        }
                        else
                        {
                            if (item.IsDefaultShipTo)
                            {
                                item.IsDefaultShipTo = false;
                            }
                        }
                    }

                    ////we couldn't find the contact add it to the collection
                    if (!setIsDefaultShipTo)
                    {
                        // A null value adds nothing. After the loop has cleared the flags, no
                        // contact is left marked as ship-to.
                        var newContact = this.AddContactToCollection(value);
                        if (null != newContact)
                        {
                            newContact.IsDefaultShipTo = true;
                        }
                    }

                    this.m_shipToContact = value;
                    this.PostPropertySet("ShipToContact", value);
                }
            }
        }

        /// <summary>
        /// This copies the values into a new contact with its own address slot, rather than
        /// attaching the given instance. Returns null for a null value.
        /// </summary>
        private CustomerContact AddContactToCollection(Contact value)
        {
            CustomerContact newContact = null;
            if (value != null)
            {
                newContact = this.AddContact() as CustomerContact;
                newContact.Address.Address1 = value.Address.Address1;
                newContact.Address.Address2 = value.Address.Address2;
                newContact.Address.City = value.Address.City;
                newContact.Address.Country = value.Address.Country;
                newContact.Address.SalesTaxCode = value.Address.SalesTaxCode;
                newContact.Address.State = value.Address.State;
                newContact.Address.Zip = value.Address.Zip;
                newContact.CompanyName = value.CompanyName;
                newContact.Email = value.Email;
                newContact.FirstName = value.FirstName;
                newContact.Gender = value.Gender;
                newContact.LastName = value.LastName;
                newContact.MiddleInitial = value.MiddleInitial;
                newContact.NameToUseOnForms = value.NameToUseOnForms;
                newContact.Notes = value.Notes;
                newContact.Prefix = value.Prefix;
                newContact.Suffix = value.Suffix;
                newContact.Title = value.Title;
                // Phone numbers are appended by type, one for each entry on the source.
                foreach (PhoneNumber phonenumber in value.PhoneNumbers)
                {
                    newContact.AddPhoneNumber(phonenumber.Type, phonenumber.Number);
                }
            }

            return newContact;
        }

        /// <summary>
        /// Ensure that the values for this <see cref="Customer"/> are ready for saving.
        /// </summary>
        internal override void PreSave()
        {
            ////only try to update the ID if it is the ID is not the same as the ID already in the db.
            if (!this.ID.Equals(this.MyEntity.ID))
            {
                this.ChangeID(this.ID);
            }

            // The loop goes by index because the index doubles as the address slot number and as
            // the position in MyEntity.Contacts.
            for (int i = 0; i < this.Contacts.Count; i++)
            {
                var contact = this.Contacts[i];
                // Each contact is prepared before its address is examined, so its address state is
                // current.
                contact.PreSave();
                // An address that is new and not yet in the customer's address collection gets a
                // fresh backing address. That address sits in slot i and is linked to the backing
                // contact at the same index. This assumes Contacts and MyEntity.Contacts share the
                // same order.
                if (contact.Address != null && contact.Address.MyEntity != null && contact.Address.MyEntity.IsAdded && ((System.Collections.IList)this.MyEntity.Addresses).IndexOf(contact.Address.MyEntity) == -1)
                {
                    Sage.Zenvato.BusinessLogic.Address newAddress = this.MyEntity.Addresses.AddNew() as Sage.Zenvato.BusinessLogic.Address;
                    contact.Address.ReplaceBackingEntity(newAddress);
                    newAddress.SlotNumber = (uint)i;
                    this.MyEntity.Contacts[i].ContactAddress = newAddress;
                }
                else if (contact.Address != null && contact.Address.MyEntity != null && contact.Address.IsModified)
                {
                    // A modified address that already exists is looked up by key and its fields
                    // are copied across. When the key is not found, nothing is copied.
                    int index = this.MyEntity.Addresses.IndexOfKey(contact.Address.MyEntity.Key);
                    if (index != -1)
                    {
                        this.MyEntity.Addresses[index].Address1 = contact.Address.Address1;
                        this.MyEntity.Addresses[index].Address2 = contact.Address.Address2;
                        this.MyEntity.Addresses[index].City = contact.Address.City;
                        this.MyEntity.Addresses[index].Country = contact.Address.Country;
                        this.MyEntity.Addresses[index].SalesTaxCode = contact.Address.SalesTaxCode;
                        this.MyEntity.Addresses[index].State = contact.Address.State;
                        this.MyEntity.Addresses[index].Zip = contact.Address.Zip;
                    }
                }
            }

            // Phone numbers live only in the PhoneNumbers list until this point. Here they are
            // written back to the three backing fields by type.
            foreach (PhoneNumber number in this.PhoneNumbers)
            {
                switch (number.Type)
                {
                    case PhoneNumberType.PhoneNumber1:
                        this.MyEntity.PhoneNumber = number.Number;
                        break;
                    case PhoneNumberType.PhoneNumber2:
                        this.MyEntity.PhoneNumber2 = number.Number;
                        break;
                    case PhoneNumberType.Fax1:
                        this.MyEntity.FaxNumber = number.Number;
                        break;
                }
            }

            // UseStandardTerms follows whichever terms object is current at save time.
            this.MyEntity.UseStandardTerms = this.Terms.IsStandardTerms;

            ////call the base at the end to make sure the MyEntity is pushed before 
            ////youj cannot set a child object prior to setting the key in the parent
            base.PreSave();
        }

        /// <summary>
        /// Populates this object with defaults.
        /// </summary>
        /// <remarks>
        /// This method is used by factories and is not meant to be used outside that context.
        /// </remarks>
        public override void LoadDefaults()
        {
            base.LoadDefaults();

            var billToAddress = this.Context.Factories.CustomerAddressFactory.Create();
            // The bill-to address is added directly, without a slot lookup. Its slot number is
            // left as the factory set it, which is expected to be slot 0.
            this.MyEntity.Addresses.Add(billToAddress.MyEntity);

            this.m_billToContact = this.AddContact(billToAddress);
            // The first contact is made primary, so BillToContact finds it.
            this.m_billToContact.IsPrimaryContact = true;

            this.Terms = this.Context.Factories.PaymentTermsFactory.CreateStandardReceivablesTerms();

            // Removing a contact from the domain list must also delete the backing contact. The
            // handler reads the item at e.Index, so it has to run before the item is removed.
            this.Contacts.RemovingItem += new EventHandler<RemoveItemEventArgs>(this.Contacts_RemovingItem);
        }

        /// <summary>
        /// Builds one entry per fiscal period between the periods that hold fromDate and toDate.
        /// Each entry holds the whole-period amount, even when the dates cover only part of a
        /// period. Returns null when fromDate is after toDate, and an empty list when neither date
        /// falls in any period.
        /// </summary>
        private DateRangeAndAmountList SalesOrPaymentsByPeriod(DateTime fromDate, DateTime toDate, PrimitiveOwnedArray<decimal> sourceArray)
        {
            var itemsInPeriod = new DateRangeAndAmountList();

            if (fromDate > toDate)
            {
                return null;
            }

            // GetPeriodForDate returns 0 for a date outside every defined period. The branches
            // below rely on that.
            var periodStart = GLPeriods.Instance.GetPeriodForDate(fromDate);
            var periodEnd = GLPeriods.Instance.GetPeriodForDate(toDate);

            //we can short cut this calculation if we know the dates encompass all the periods, in that case the from should be the first period and the to should be the last period.
            List<uint> periodNumbers = GLPeriods.Instance.PeriodNumbers;
            // Both dates being outside every period can still mean the range spans all periods. In
            // that case it is widened to the first and last period; otherwise both stay 0 and the
            // list is empty.
            if (0 == periodStart && 0 == periodEnd)
            {
                DateTime firstLegalDate = GLPeriods.Instance.GetFromDateForPeriod(periodNumbers[0]);
                DateTime lastLegalDate = GLPeriods.Instance.GetToDateForPeriod(periodNumbers[periodNumbers.Count - 1]);
                if (fromDate <= firstLegalDate && toDate >= lastLegalDate)
                {
                    periodStart = periodNumbers[0];
                    periodEnd = periodNumbers[periodNumbers.Count - 1];
                }
            }

            // Only one end lies outside the periods, so that end is clamped to the first or last
            // period. For example, with periods 1 to 12, a from date before period 1 and a to date
            // in period 3 give periods 1, 2 and 3.
            if (periodStart == 0 && periodEnd > 0)
            {
                //In this scenario the from date is not covered by the company's tiered periods, hence returned as "zero" and we need to start with the first tiered period
                periodStart = periodNumbers[0];
            }
            else if (periodStart > 0 && periodEnd == 0)
            {
                //In this scenario the to date is not covered by the company's tiered periods, hence returned as "zero" and we need to end with the last tiered period
                periodEnd = periodNumbers[periodNumbers.Count - 1];
            }

            ////if valid periods were determined then use them, otherwise dates were not covered by periods whatsoever and we return nothing
            if (periodStart != 0 && periodEnd != 0)
            {
                //// find the index of the starting period, we can walk up the array from there in sorted order
                int currentPeriodIndex;
                // periodNumbers is walked in its stored order. The loop below assumes ascending
                // numbers so that the "<= periodEnd" test stops at the right place.
                for (currentPeriodIndex = 0; currentPeriodIndex < periodNumbers.Count; ++currentPeriodIndex)
                {
                    if (periodNumbers[currentPeriodIndex] == periodStart)
                    {
                        break;
                    }
                }

                //start with the period numbers and walk up to the ending period
                do
                {
                    DateRangeAndAmount item = new DateRangeAndAmount();
                    // The period number itself is the index into the Sales or Payments array, not
                    // the position in periodNumbers.
                    item.Value = sourceArray[(int)periodNumbers[currentPeriodIndex]];
                    item.Start = GLPeriods.Instance.GetFromDateForPeriod(periodNumbers[currentPeriodIndex]);
                    item.End = GLPeriods.Instance.GetToDateForPeriod(periodNumbers[currentPeriodIndex]);
                    itemsInPeriod.Add(item);

                    ++currentPeriodIndex;
                }
                while (currentPeriodIndex < periodNumbers.Count && periodNumbers[currentPeriodIndex] <= periodEnd);
            }

            return itemsInPeriod;
        }

        private void Contacts_RemovingItem(object sender, RemoveItemEventArgs e)
        {
            this.MyEntity.Contacts.Delete(this.Contacts[e.Index].MyEntity);
        }

        private static Dictionary<EntityReference<Customer>, List<AgingData>> GetFullListOfAgeReceivables(DateTime AsOfDate)
        {
            SmartAgingQuerySettings settings = new SmartAgingQuerySettings();
            settings.AsOfDate = AsOfDate;
            settings.AsAgedReceivables = true;
            settings.ReturnCustVendAgingList = true;
            settings.LoadSettings();

            AgingExecutorSync sync = new AgingExecutorSync();
            var dataSet = sync.Execute(settings, null);
            Dictionary<EntityReference<Customer>, List<AgingData>> agedReceivables = new Dictionary<EntityReference<Customer>, List<AgingData>>();

            var table = dataSet.Tables[0];
            for (int rowIndex = 0; rowIndex < table.Rows.Count; rowIndex++)
            {
                List<AgingData> results = GetAgingList(table, rowIndex, settings);

                // The customer Guid is read from the last column as a byte array. This requires
                // ReturnCustVendAgingList to be set, as it is above.
                int guidIndex = table.Columns.Count - 1;
                var custReference = EntityReference.Create<Customer>(new Guid((byte[])table.Rows[rowIndex][guidIndex]));

                // Setting by indexer means a customer that appears twice keeps its last row.
                agedReceivables[custReference] = results;
            }
            return agedReceivables;
        }

        private static List<AgingData> GetAgedReceivables(DateTime AsOfDate, Sage.Zenvato.BusinessLogic.Customer MyEntity)
        {
            SmartAgingQuerySettings settings = new SmartAgingQuerySettings();
            settings.AsOfDate = AsOfDate;
            settings.AsAgedReceivables = true;
            // With no entity the query is not filtered, and the first row is used as the company
            // total.
            if (MyEntity != null)
            {
                settings.FilterByCustVendRecordNumber = true;
                settings.CustVendRecordNumber = MyEntity.RecordNumber;
            }
            settings.LoadSettings();

            AgingExecutorSync sync = new AgingExecutorSync();
            var dataSet = sync.Execute(settings, null);
            List<AgingData> agingData = new List<AgingData>();

            var table = dataSet.Tables[0];
            // An empty result gives an empty list, not null.
            if (table.Rows.Count > 0)
            {
                agingData = GetAgingList(table, 0, settings);
            }
            return agingData;
        }


        /// <summary>
        /// Turns one aging row into buckets. Column n gets its day limit from the settings property
        /// "Period{n}Days", and its range starts one day after the previous bucket's end. For
        /// example, Period0Days 30 and Period1Days 60 give the buckets 0 to 30 and 31 to 60.
        /// </summary>
        private static List<AgingData> GetAgingList(System.Data.DataTable table, int tableRow, SmartAgingQuerySettings querySettings)
        {
            int startDays = 0;

            List<AgingData> results = new List<AgingData>();
            // The last column is left out of the buckets. When ReturnCustVendAgingList is set, the
            // last column holds the customer Guid, so one more column is excluded.
            int numberOfColumns = table.Columns.Count - 1; //remove the last DB generated column
            if (querySettings.ReturnCustVendAgingList)
            {
                numberOfColumns--;
            }

            for (int columnIndex = 0; columnIndex < numberOfColumns; columnIndex++)
            {
                AgingData data = new AgingData();
                // A null column gives no bucket and does not advance startDays. The next non-null
                // bucket therefore starts right after the last bucket that had a value.
                if (table.Rows[tableRow][columnIndex] != DBNull.Value)
                {
                    // The property name is built from the column index, so bucket columns must
                    // keep the same order as the settings periods.
                    var settingsPropDescriptor = System.ComponentModel.TypeDescriptor.GetProperties(querySettings).Find("Period" + columnIndex.ToString() + "Days", false);
                    // This cast expects the settings to expose an int property for every bucket
                    // column. If the property is missing, the descriptor is null and the call
                    // throws.
                    data.Days = (int)settingsPropDescriptor.GetValue(querySettings);
                    data.End = data.Days;
                    if (0 == columnIndex)
                    {
                        data.Start = 0;
                        startDays = data.End;
                    }
                    else
                    {
                        data.Start = startDays + 1;
                        startDays = data.End;
                    }

                    data.Value = (decimal)table.Rows[tableRow][columnIndex];

                    results.Add(data);
                }
            }

            return results;
        }

        /// <summary>
        /// Gets the sales within a given window of time.
        /// </summary>
        /// <param name="fromDate">From date.</param>
        /// <param name="toDate">To date.</param>
        /// <returns>The sales amounts per period, or null if the from date is after the to date.</returns>
        /// <remarks>
        /// Sales are found within fiscal periods, but periods do not need to be fully enclosed to be included.
        /// e.g. If the period is 1/31/2008 to 2/28/2008 and the date range is 1/15/2008 to 2/15/2008, sales will be computed for the total period.
        /// </remarks>
        public DateRangeAndAmountList SalesByPeriod(DateTime fromDate, DateTime toDate)
        {
            try
            {
                // Errors from the period lookup are translated with this customer as context.
                return this.SalesOrPaymentsByPeriod(fromDate, toDate, this.Sales);
            }
            catch (Exception ex)
            {
                throw ExceptionTranslator.TranslateDomainException(this, ex);
            }
        }

        /// <summary>
        /// Gets the payments within a given window of time.
        /// </summary>
        /// <param name="fromDate">From date.</param>
        /// <param name="toDate">To date.</param>
        /// <returns>The payment amounts per period, or null if the from date is after the to date.</returns>
        /// <remarks>
        /// Payments are found within fiscal periods, but periods do not need to be fully enclosed to be included.
        /// e.g. If the period is 1/31/2008 to 2/28/2008 and the date range is 1/15/2008 to 2/15/2008, payments will be computed for the total period.
        /// </remarks>
        public DateRangeAndAmountList PaymentsByPeriod(DateTime fromDate, DateTime toDate)
        {
            try
            {
                return this.SalesOrPaymentsByPeriod(fromDate, toDate, this.Payments);
            }
            catch (Exception ex)
            {
                throw ExceptionTranslator.TranslateDomainException(this, ex);
            }
        }

        /// <summary>
        /// Gets the aged receivables for each customers for a given asOfDate requesting for all customers.
        /// </summary>
        /// <param name="AsOfDate">The calculate aging relative to this date.</param>
        /// <returns>The aging data keyed by customer.</returns>
        public static Dictionary<EntityReference<Customer>, List<AgingData>> GetAllAgedReceivables(DateTime AsOfDate)
        {
            try
            {
                return GetFullListOfAgeReceivables(AsOfDate);
            }
            catch (Exception ex)
            {
                // Static callers have no entity, so errors are translated with a null context.
                throw ExceptionTranslator.TranslateDomainException(null, ex);
            }

        }

        /// <summary>
        /// Gets the total aged receivables for the company (sum of age for all customers) as of a specific date.
        /// </summary>
        /// <param name="AsOfDate">As of date.</param>
        public static List<AgingData> GetTotalAgedReceivables(DateTime AsOfDate)
        {
            try
            {
                return GetAgedReceivables(AsOfDate, null);
            }
            catch (Exception ex)
            {
                throw ExceptionTranslator.TranslateDomainException(null, ex);
            }
        }

        /// <summary>
        /// Gets the aged receivables for a customer within an as of date.
        /// </summary>
        /// <param name="AsOfDate">As of date.</param>
        public List<AgingData> GetAgedReceivables(DateTime AsOfDate)
        {
            try
            {
                return GetAgedReceivables(AsOfDate, this.MyEntity);
            }
            catch (Exception ex)
            {
                throw ExceptionTranslator.TranslateDomainException(this, ex);
            }
        }

        /// <summary>
        /// Adds a secondary contact to this customer.
        /// </summary>
        /// <returns>The new contact.</returns>
        /// <remarks>
        /// The returned <see cref="Contact"/> has some initial values. The defaults used will be the same as those for this customer.
        /// </remarks>
        public Contact AddContact()
        {
            // An existing customer links the new address to its own key. A new customer has no
            // stored key yet, so no link is set.
            var customerAddress = this.Context.Factories.CustomerAddressFactory.Create();
            if (!this.IsAdded)
            {
                customerAddress.CustomerEntityReference = this.Key;
            }

            var newContact = this.AddContactInternal(customerAddress);
            return newContact;
        }

        /// <summary>
        /// Adds the contact.
        /// </summary>
        /// <param name="address">An explicitly specified address.</param>
        /// <returns>The new contact.</returns>
        public Contact AddContact(CustomerAddress address)
        {
            return this.AddContactInternal(address);
        }

        /// <summary>
        /// Slot 0 is reserved for the bill-to address, and the search starts at 1. When slots 1 to
        /// 20 are all taken, the loop ends with 21.
        /// </summary>
        protected uint GetAvailableSlotNumber()
        {
            var occupiedSlots = new bool[21]; ////a customer can only have up to 20 contacts of which one is the biller

            //// an array of 20 bits for possible addresses and one to save 1 cycle walking the collection, we won't be using the first
            foreach (Sage.Zenvato.BusinessLogic.Address add in this.MyEntity.Addresses)
            {
                // A slot number above 20 throws IndexOutOfRangeException here. AddContactInternal
                // rethrows it as an address-count error.
                occupiedSlots[add.SlotNumber] = true;
            }

            //// start at 1 for empty case, so we can skip the bill to address
            uint slot = 0;
            for (slot = 1; slot < 21; slot++)
            {
                if (!occupiedSlots[slot])
                {
                    break;
                }
            }

            return slot;
        }
        protected Contact AddContactInternal(CustomerAddress address)
        {
            CustomerContact contactItem = null;
            try
            {
                //// in BLL the Address must be added to contact addresses before it can be added to a contact
                if (null == this.MyEntity.Addresses.GetByKey(address.Key.Guid))
                {
                    address.MyEntity.SlotNumber = GetAvailableSlotNumber();
                    this.MyEntity.Addresses.Add(address.MyEntity);
                }

                contactItem = this.Context.Factories.CustomerContactFactory.Create();
                // The parent information is set before the address is attached and the contact is
                // added, so that property notifications carry the right path.
                contactItem.SetParentInfo(this, "Contacts");
                address.SetParentInfo(contactItem, "Address");
                contactItem.CustomerAddress = address;
                this.Contacts.Add(contactItem);
            }
            catch (IndexOutOfRangeException ex)
            {
                // The rethrown exception keeps the original as its inner exception.
                throw new IndexOutOfRangeException("Customer Address count exceeded", ex);
            }

            return contactItem;
        }

        /// <summary>
        /// Gets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        /// <seealso cref="Sage.Zenvato.BusinessLogic.MaintenanceBusinessObject.ID"/>
        public string ID
        {
            get
            {
                // The ID is cached on first read. After that, m_id and MyEntity.ID may differ
                // until the record is saved.
                if (null == this.m_id)
                {
                    this.m_id = this.MyEntity.ID;
                }

                return this.m_id;
            }

            // For an added record the new ID is written straight to the backing entity. For an
            // existing record the value is only kept in m_id until PreSave calls ChangeID.
            set
            {
                try
                {
                    if (!this.ID.Equals(value))
                    {
                        if (this.IsAdded)
                        {
                            this.MyEntity.ID = value;
                        }
                        else
                        {
                            // The backing entity validates the ID on assignment, so the new value
                            // is assigned and the old one is then restored. A rejected ID throws
                            // and is translated. An accepted ID leaves the stored record key
                            // unchanged.
                            string oldId = this.MyEntity.ID;
                            try
                            {
                                this.MyEntity.ID = value; ////does validation, but doesn't set the value
                            }
                            finally
                            {
                                // This runs in finally, so the stored ID is restored even when
                                // validation throws.
                                this.MyEntity.ID = oldId; ///ensure we never change the ID during validation
                            }
                        }

                        // m_id now holds the pending ID, so IsModified and PreSave see it as
                        // different from MyEntity.ID.
                        this.m_id = value;

                        this.PostPropertySet("ID", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Added records take the ID by plain assignment. Existing records are renamed through the
        /// business logic ChangeID, and only while exclusive access to the company is held.
        /// </summary>
        private void ChangeID(string newID)
        {
            if (this.IsAdded)
            {
                ////assignment to the ID directly won't fail for added entities
                this.MyEntity.ID = newID;
            }
            else
            {
                ///ID for an existing entity, try to change it
                if (!this.MyEntity.ID.Equals(newID))
                {
                    // When exclusive access cannot be obtained, nothing is renamed. The pending ID
                    // stays in m_id, so IsModified keeps reporting a change.
                    if (this.Context.StartExclusiveAccess())
                    {
                        try
                        {
                            this.MyEntity.ChangeID(newID, "New ID");
                            ////need to increment the sequence number so that changes on other machines will be recognized.
                            ////PostPropertySet will handle this for ID assignment that doesn't change the record key
                            this.MyEntity.Revision.Increment();
                        }
                        finally
                        {
                            // Exclusive access is released after the rename and the revision
                            // increment, even when the rename throws.
                            this.Context.EndExclusiveAccess();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is modified.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is modified; otherwise, <c>false</c>.
        /// </value>
        /// <remarks>
        /// In the cast of a complex entity this property should provide a way to determine if any changes beyond the scope of the properties on the entity including but not limited to 
        /// child entities, attachments, etc... This property should not be used to reset the value of <see cref="BaseDomainEntity.IsTemporary"/>.
        /// </remarks>
        /// <seealso cref="BaseDomainEntity.IsModified"/>
        public override bool IsModified
        {
            get
            {
                var contactsModified = false;
                foreach (CustomerContact contact in this.Contacts)
                {
                    if (contact.IsModified)
                    {
                        contactsModified = true;
                        break;
                    }
                }

                // IDs are compared case-insensitively, so a change that only alters the letter
                // case of a pending ID does not count as a modification here.
                return this.WrappedComponent.IsModified || contactsModified || string.Compare(this.ID, this.MyEntity.ID, StringComparison.CurrentCultureIgnoreCase) != 0;
            }
        }

        /// <summary>
        /// Gets the validation problems, if any.
        /// </summary>
        /// <param name="problemList">Where validation problems will be stored if any exist.</param>
        /// <returns>
        /// True if no validation errors were detected.
        /// </returns>
        protected override bool ValidateInternal(ValidationProblemList problemList)
        {
            this.ValidatePriceLevel(problemList);

            return base.ValidateInternal(problemList);
        }

        internal override string GetAlternatePropertyFromWrappedProperty(string propertyName)
        {
            switch (propertyName)
            {
                // These are business logic names that do not match a property and are reported
                // under a domain property instead. "Cash Account" contains a space because that is
                // how it is matched.
                case "Addresses":
                    return "Contacts";
                case "DefaultPaymentMethod":
                    return "PaymentMethod";
                case "Cash Account":
                    return "CashAccountReference";
                default:
                    return base.GetAlternatePropertyFromWrappedProperty(propertyName);
            }
        }

        private void ValidatePriceLevel(ValidationProblemList problemList)
        {
            const short MinPriceLevel = 0;
            // The valid range is 0 to PriceLevels minus 1. For example, 10 price levels allow 0 to
            // 9.
            short maxPriceLevel = (short)(FlavorManager.PriceLevels - 1);
            if (this.PriceLevel > maxPriceLevel || this.PriceLevel < MinPriceLevel)
            {
                ValueOutOfRangeProblem<short> problem =
                    new ValueOutOfRangeProblem<short>(ProblemSeverity.Error, "PriceLevel", "The price level was set outside the valid range", this.PriceLevel, MinPriceLevel, maxPriceLevel);
                problemList.Add(problem);
            }
        }

        /// <summary>
        /// Determines whether the specified credit status would violate credit status, and adds the problem if it does.
        /// </summary>
        /// <param name="problemList">The problem list.</param>
        /// <param name="balanceChangeAmount">The amount by which the balance would change.</param>
        /// <returns>True if no validation errors were detected.</returns>
        public virtual bool ValidateCreditStatus(ValidationProblemList problemList, decimal balanceChangeAmount)
        {
            // Hold always adds an error. Hold-over-limit adds an error, and notify-over-limit a
            // warning, only when a positive change would push the balance above the credit limit.
            // For example, a balance of 900, a change of 200 and a limit of 1000 give 1100, which
            // is over.
            switch (this.CreditStatus)
            {
                case CustomerCreditStatus.CreditStatusHold:
                    problemList.Add(new CreditStatusProblem(ProblemSeverity.Error, "Amount", "The customer credit status is set to hold."));
                    break;
                case CustomerCreditStatus.CreditStatusHoldoverLimit:
                    if (balanceChangeAmount > 0 && Balance + balanceChangeAmount > this.Terms.CreditLimit)
                    {
                        problemList.Add(new CreditStatusProblem(ProblemSeverity.Error, "Amount", "The customer is over their credit limit."));
                    }

                    break;
                case CustomerCreditStatus.CreditStatusNotify:
                    problemList.Add(new CreditStatusProblem(ProblemSeverity.Warning, "Amount", "A transaction is being entered. This customer's credit status has been set to notify when a transaction is entered."));
                    break;
                case CustomerCreditStatus.CreditStatusNotifyOverLimit:
                    if (balanceChangeAmount > 0 && Balance + balanceChangeAmount > this.Terms.CreditLimit)
                    {
                        problemList.Add(new CreditStatusProblem(ProblemSeverity.Warning, "Amount", "The customer is over their credit limit."));
                    }

                    break;
            }

            // Warnings do not affect the result; only errors make it false.
            return problemList.HadNoErrors;
        }
        #region "Property Look Up Tables"

        /// <summary>
        /// Provides access to the property mapping listing from the wrapped business logic entity.
        /// </summary>
        /// <remarks>
        /// This will be used as part of the generic <see cref="Session"/> exception handling; the custom exception
        /// handling available here allows us to provide more granularity in what we support from the business logic tier.
        /// </remarks>
        /// <value>
        /// The s_property to wrapped property list.
        /// </value>
        private static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>()
        {
			{ "OurAccount", "AccountNumber" },
			{ "AverageDaysToPayInvoices", "AverageDaysToPayInvoices" },
			{ "Balance", "Balance" },
			{ "NOMAPPING_BillToContact", "BillToContact" },
			{ "CashAccount", "CashAccountReference" },
			{ "Category", "Category" },
			{ "Contacts", "Contacts" },
			{ "CreditStatus", "CreditStatus" },
			{ "DateAdded", "CustomerSince" },
			{ "CustomFields", "CustomFieldValues" },
			{ "Email", "Email" },
			{ "Guid", "Guid" },
			{ "ID", "ID" },
			{ "IsCOD", "IsCOD" },
			{ "IsDueAtEndOfMonth", "IsDueAtEndOfMonth" },
			{ "IsInactive", "IsInactive" },
			{ "IsPrepaid", "IsPrepaid" },
			{ "IsProspect", "IsProspect" },
			{ "LastInvoiceAmount", "LastInvoiceAmount" },
			{ "LastInvoiceDate", "LastInvoiceDate" },
			{ "LastPaymentAmount", "LastPaymentAmount" },
			{ "LastPaymentDate", "LastPaymentDate" },
			{ "LastSavedAt", "LastSavedAt" },
			{ "LastStatementDate", "LastStatementDate" },
			{ "Description", "Name" },
			{ "OpenPO", "OpenPurchaseOrderNumber" },
			{ "PaymentMethod", "PaymentMethod" },
			{ "Payments", "Payments" },
			{ "NOMAPPING_PhoneNumbers", "PhoneNumbers" },
			{ "PriceLevel", "PriceLevel" },
			{ "ReplaceItemIDWithPartNumber", "ReplaceInventoryItemIDWithPartNumber" },
			{ "ReplaceItemIDWithUpcSku", "ReplaceInventoryItemIDWithUpcSku" },
			{ "SalesTaxResaleNumber", "ResaleNumber" },
			{ "Sales", "Sales" },
			{ "SalesRepRecordNumber", "SalesRepresentativeReference" },
			{ "SalesTaxCode", "SalesTaxCode" },
			{ "NOMAPPING_ShipToContact", "ShipToContact" },
			{ "ShipVia", "ShipVia" },
			{ "PaymentTerms", "Terms" },
			{ "FormDeliveryEmail", "UseEmailToDeliverForms" },
			{ "UsualSalesAccount", "UsualSalesAccountReference" },
			{ "WebAddress", "WebAddress" }
        };
        #endregion
    }
}
