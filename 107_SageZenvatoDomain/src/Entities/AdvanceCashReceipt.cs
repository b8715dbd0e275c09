#region using statements

using System;
using System.Collections.Generic;
using System.ComponentModel;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Domain.Collections.Generic;
using Sage.Zenvato.Domain.DataTypes;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic;
using Sage.Zenvato.Domain.Exceptions;

#endregion

namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// This class represents a cash receipt that is used to generate prepayments.
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(Sage.Zenvato.BusinessLogic.CashReceipt))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(Sage.Zenvato.Domain.Factories.AdvanceCashReceiptFactory))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.CollectionDataSinkClass, typeof(Collections.Generic.TransactionDataSink<>))]
    public class AdvanceCashReceipt : Check
    {
        #region Members

        /// <summary>
        /// Holds the list of advance cash receipt details.
        /// </summary>
        private EntityList<AdvanceCashReceiptDetail> m_advanceCashReceiptDetails;

        /// <summary>
        /// Holds the Credit Card Authorization Information for this transaction.
        /// </summary>
        private CreditCardAuthorizationInfo m_creditCardAuthorizationInfo;
        
        /// <summary>
        /// The customer reference.
        /// </summary>
        private EntityReference<Customer> m_customerReference;

        /// <summary>
        /// The sales representative reference.
        /// </summary>
        private EntityReference<Employee> m_salesRepresentativeReference;

        /// <summary>
        /// The collection of rows containing line items only.
        /// </summary>
        private EntityList<AdvanceCashReceiptDetail> m_rows;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AdvanceCashReceipt" /> class.
        /// </summary>
        /// <param name="owningContext">The owning context.</param>
        /// <param name="zenvatoEntity">The Zenvato teletran entity.</param>
        internal AdvanceCashReceipt(
            CompanyContext owningContext,
            Sage.Zenvato.BusinessLogic.CashReceipt zenvatoEntity)
            : base(
                owningContext, 
                zenvatoEntity)
        {
        }
       
        #endregion

        #region Properties

        /// <summary>
        /// Gets the Credit Card Authorization Information object,
        /// creating it on first use.
        /// </summary>
        public CreditCardAuthorizationInfo CreditCardAuthorizationInfo
        {
            get
            {
                // Created on first access and kept until DetachFromDataSource clears it.
                // UpdateCreditCardAuthorizationStatus only runs its logic once this field is
                // non-null, so reading this property is what opts the receipt into the status
                // update on save.
                if (m_creditCardAuthorizationInfo == null)
                {
                    m_creditCardAuthorizationInfo =
                        new CreditCardAuthorizationInfo(
                            Context, 
                            this);
                }

                return m_creditCardAuthorizationInfo;
            }
        }

        /// <summary>
        /// Gets a list of all transaction lines, all rows.
        /// </summary>
        protected override IEntityList AllTransactionLines
        {
            get
            {
                // The detail list is the full set of lines, including the header row that
                // ClearDetails keeps; Rows filters this list further.
                return AdvanceCashReceiptDetails;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not the transaction was paid online.
        /// </summary>
        /// <value>
        /// <c>true</c> if [paid online]; otherwise, <c>false</c>.
        /// </value>
        public bool PaidOnline
        {
            get
            {
                return MyEntity.PaidOnline;
            }
            set
            {
                try
                {
                    // Setting the same value is a no-op, so PostPropertySet runs only on a real
                    // change.
                    if (PaidOnline != value)
                    {
                        MyEntity.PaidOnline = value;
                        PostPropertySet("PaidOnline", value);            
                    }
                }
                catch (Exception ex)
                {
                    // Any failure from the wrapped entity is rethrown in translated form, so
                    // callers see the translated exception rather than the business layer one.
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        #endregion

        #region Load

        /// <summary>
        /// Loads the transaction's default values from the company.
        /// </summary>
        public override void LoadDefaults()
        {
            base.LoadDefaults();
            // Runs after the base defaults so that this flag wins over whatever the base load set.
            IsPrepayment = true;
        }

        /// <summary>
        /// Gets the transaction's default account for new transaction details.
        /// </summary>
        public override EntityReference<Account> DefaultNonItemAccount
        {
            get
            {
                // The default account follows the current customer, so it changes when
                // CustomerReference changes.
                return DefaultNonItemAccountFromCustomerReference(CustomerReference);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds an advance cash receipt detail to the receipt.  After doing
        /// this you need to set the appropriate properties, such as account, in the detail.
        /// </summary>
        /// <returns>The AdvanceCashReceiptDetail that was added.</returns>
        public AdvanceCashReceiptDetail AddAdvanceReceiptDetail()
        {
            // The cast assumes CreateNormalDistribution yields an AdvanceCashReceiptDetail for
            // this type; any other type throws InvalidCastException here.
            AdvanceCashReceiptDetail detail = (AdvanceCashReceiptDetail)CreateNormalDistribution();

            this.AdvanceCashReceiptDetails.Add(detail);

            return detail;
        }

        /// <summary>
        /// Removes the advance Receipt detail.
        /// </summary>
        /// <param name="detail">The detail.</param>
        public void RemoveAdvanceReceiptDetail(AdvanceCashReceiptDetail detail)
        {
            // Deletes from the wrapped business collection, not from the wrapper list; the wrapper
            // learns of it through its own list events. A null detail throws
            // NullReferenceException.
            this.MyEntity.CashReceiptDetails.Delete(detail.MyEntity);
        }

        /// <summary>
        /// Perform some validations AFTER domain object validations are done
        /// Use this to set a read only property, like the balance of a list of reconcile items
        /// </summary>
        /// <remarks>This is called within the scope of save transaction</remarks>
        internal override void PreSave()
        {
            // Status is settled before the base save logic so that the value written in the same
            // transaction is the updated one.
            UpdateCreditCardAuthorizationStatus();
            base.PreSave();
        }

        /// <summary>
        /// Determines if all the fields in the Credit Card Authorization
        /// object are empty.
        /// </summary>
        /// <returns><i>true</i> if all the fields are empty;
        /// <i>false</i>otherwise.</returns>
        private bool AreCardHolderFieldsEmpty()
        {
            // Starts true and is ANDed with each check, so a single non-empty field makes the
            // result false.
            bool result = true;

            result &= string.IsNullOrEmpty(MyEntity.CreditCardAddress.Name);
            result &= string.IsNullOrEmpty(MyEntity.CreditCardAddress.Address1);
            result &= string.IsNullOrEmpty(MyEntity.CreditCardAddress.City);
            result &= string.IsNullOrEmpty(MyEntity.CreditCardAddress.State);
            result &= string.IsNullOrEmpty(MyEntity.CreditCardAddress.Zip);
            result &= string.IsNullOrEmpty(MyEntity.CreditCardAuthorizationCode);
            result &= string.IsNullOrEmpty(MyEntity.CreditCardNote);
            // Either the minimum date or null counts as an unset card date.
            result &= System.DateTime.MinValue == MyEntity.CreditCardDate ||
                null == MyEntity.CreditCardDate;
            result &= string.IsNullOrEmpty(MyEntity.CreditCardMaskedNumber);

            return result;
        }

        /// <summary>
        /// Updates the credit card authorization status.
        /// </summary>
        /// <remarks>This is called within the scope of save transaction</remarks>
        protected void UpdateCreditCardAuthorizationStatus()
        {
            // Update the credit card authorization status if the credit card
            // authorization info object property has been created and
            // it's status is not Authorized or Pending Authorization.
            if (m_creditCardAuthorizationInfo != null &&
                MyEntity.CreditCardAuthorizationStatus != CreditCardAuthStatus.JAS_Authorized &&
                MyEntity.CreditCardAuthorizationStatus != CreditCardAuthStatus.JAS_NotAuthorized)
            {
                if (!string.IsNullOrEmpty(MyEntity.CreditCardMaskedNumber))
                {
                    // A masked card number outranks every other field, so the status becomes
                    // pending even when the cardholder fields are blank.
                    MyEntity.CreditCardAuthorizationStatus = CreditCardAuthStatus.JAS_NotAuthorized;
                }
                else if (AreCardHolderFieldsEmpty())
                {
                    MyEntity.CreditCardAuthorizationStatus = CreditCardAuthStatus.JAS_AuthStatusNA;
                }
                else
                {
                    // Cardholder name/address fields are not empty
                    // (but the Credit Card Number
                    // field is empty). Set the status to Not Complete.
                    MyEntity.CreditCardAuthorizationStatus = CreditCardAuthStatus.JAS_Incomplete;
                }
            }
        }

        /// <summary>
        /// Called whenever a property is modified.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        protected override void OnPropertyChanged(string propertyName)
        {
            // Customer changes are handled before the base notification, so listeners already see
            // the copied bill-to address.
            if (propertyName == "CustomerReference")
            {
                OnCustomerReferenceChanged(this.CustomerReference);
            }

            base.OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Called when [customer reference changed].
        /// </summary>
        /// <param name="custRef">The cust ref.</param>
        protected override void OnCustomerReferenceChanged(EntityReference<Customer> custRef)
        {
            base.OnCustomerReferenceChanged(custRef);

            // The base handler runs first. Address copying and account updates happen only for a
            // customer that exists, so an empty or unknown reference leaves the current address
            // and line accounts as they are.
            if (Sage.Zenvato.BusinessLogic.Customer.DoesCustomerExist(custRef.Guid))
            {
                Customer cust = Context.Factories.CustomerFactory.Load(custRef);

                MainAddress.Name = cust.BillToContact.Address.Name;
                MainAddress.Address.Address1 = cust.BillToContact.Address.Address1;
                MainAddress.Address.Address2 = cust.BillToContact.Address.Address2;
                MainAddress.Address.City = cust.BillToContact.Address.City;
                MainAddress.Address.State = cust.BillToContact.Address.State;
                MainAddress.Address.Zip = cust.BillToContact.Address.Zip;
                MainAddress.Address.SalesTaxCode = cust.BillToContact.Address.SalesTaxCode;
                MainAddress.Address.Country = cust.BillToContact.Address.Country;

                // Pushes the new customer's default account to the existing detail lines.
                UpdateTransactionDetailsAccountReference(this.DefaultNonItemAccount);
            }
        }

        /// <summary>
        /// Calls after a Detail is added.
        /// </summary>
        /// <param name="newIndex">The new index.</param>
        public override void OnDetailAdded(int newIndex)
        {
            AdvanceCashReceiptDetail detail = AllTransactionLines[newIndex] as AdvanceCashReceiptDetail;
            // Parent info is set only when missing, so a detail that already has a parent keeps
            // it.
            if (detail != null && detail.Parent == null)
            {
                detail.SetParentInfo(this, "AdvanceCashReceiptDetails");
            }

            base.OnDetailAdded(newIndex);
        }

        /// <summary>
        /// Removes the receipt detail rows from the AdvanceCashReceiptDetails list.
        /// The header row, total row, and out of balance detail rows are
        /// not removed from the AdvanceCashReceiptDetails list.  After the operation
        /// completes the AdvanceCashReceiptDetails list contains only the header row,
        /// total row, and out of balance detail rows (if there were out of balance rows).
        /// </summary>
        public void ClearDetails()
        {
            // The count is taken once. Each pass either steps past a kept row or removes the row
            // at the current index, which shifts the next row into that index, so every row is
            // visited exactly once.
            int count = AdvanceCashReceiptDetails.Count;
            int index = 0;

            for (int loop = 0; loop < count; loop++)
            {
                AdvanceCashReceiptDetail detail = AdvanceCashReceiptDetails[index];
                // The row 0 header and every row of another type (total, out of balance) are
                // kept; the numbered normal rows are removed by this loop.
                if (0 == detail.RowNumber || JrnlRowType.Normal != detail.RowType)
                {
                    index++;
                }
                else
                {
                    // The index is not advanced here because the removal shifts the following rows
                    // down by one.
                    this.RemoveAdvanceReceiptDetail(detail);
                }
            }
        }

        /// <summary>
        /// Gets number of days from invoice date to the date specified.
        /// </summary>
        /// <param name="date">The date.</param>
        /// <returns>Number of days from the invoice date to the specified date.</returns>
        public int AgeOnDate(DateTime date)
        {
            // Dates on or before the receipt date give 0, never a negative age.
            if (date <= this.Date)
            {
                return 0;
            }

            // The cast truncates part days. For example, 2.9 days gives 2.
            return (int)date.Subtract(this.Date).TotalDays;
        }

        /// <summary>
        /// Gets the amount remaining (i.e. not paid) on this invoice.
        /// </summary>
        public decimal AmountRemaining
        {
            get
            {
                // Loads the invoice through the cash receipt shadow key of this receipt's journal
                // key. A new business object and a load are made on every read.
                JournalKey1KeyInfo key = new JournalKey1KeyInfo(this.MyEntity.JournalKey.MakeShadowOfJournalKey(JrnlShadowType.ShadowForPrePay));
                Sage.Zenvato.BusinessLogic.SalesInvoice teletranEntity = new Sage.Zenvato.BusinessLogic.SalesInvoice();
                teletranEntity.Load(key);
                // The as-cast yields null if the loaded object is not an AccountingInvoice; the
                // next line then throws NullReferenceException.
                Sage.Zenvato.BusinessLogic.AccountingInvoice teletranEntity2 = teletranEntity;

                return teletranEntity2.AmountDue;
            }
        }

        /// <summary>
        /// Gets a reference to this object
        /// </summary>
        public EntityReference<AdvanceCashReceipt> Key
        {
            get
            {
                // The as-cast gives null when the base key is not an EntityReference of this type.
                return this.KeyAsBaseType as EntityReference<AdvanceCashReceipt>;
            }
        }

        /// <summary>
        /// Generates the key from wrapped entity.
        /// </summary>
        protected override EntityReference GenerateKeyFromWrappedEntity()
        {
            return EntityReference.Create<AdvanceCashReceipt>(WrappedEntity.GetKeys());
        }

        /// <summary>
        /// This should be used by methods to access the local entity.
        /// </summary>
        internal Sage.Zenvato.BusinessLogic.CashReceipt MyEntity
        {
            get
            {
                // The cast assumes the base wrapped entity is always a business CashReceipt, as
                // the constructor supplies.
                return (Sage.Zenvato.BusinessLogic.CashReceipt)base.WrappedEntity;
            }
        }

        /// <summary>
        /// Gets the list of advance cash receipt detail items.
        /// </summary>
        public EntityList<AdvanceCashReceiptDetail> AdvanceCashReceiptDetails
        {
            get
            {
                // The wrapper is built once per attachment and cleared in DetachFromDataSource so
                // that a later access rebuilds it.
                if (m_advanceCashReceiptDetails == null)
                {
                    // Hook up the new wrapper back up to the business layer, and to us.
                    m_advanceCashReceiptDetails =
                        new EntityList<AdvanceCashReceiptDetail>(
                            this.Context,
                            this.MyEntity.CashReceiptDetails);

                    // The field is assigned before SetParentForLineItems, which enumerates
                    // AdvanceCashReceiptDetails again. Assigning it later would recurse into this
                    // getter.
                    SetParentForLineItems();

                    m_advanceCashReceiptDetails.ListChanged += TransactionDetails_ListChanged;
                    m_advanceCashReceiptDetails.RemovedItem += TransactionDetails_RemovedItem;
                }

                return m_advanceCashReceiptDetails;
            }
        }

        /// <summary>
        /// Reference to the customer.
        /// </summary>
        public EntityReference<Customer> CustomerReference
        {
            get
            {
                // Built lazily from the ledger record number. When that number is 0, the reference
                // still holds key 0 rather than null.
                if (m_customerReference == null)
                {
                    m_customerReference = EntityReference.Create<Customer>(
                        new KeyInfo<int>(MyEntity.LedgerKey.RecordNumber));
                }

                return m_customerReference;
            }
            set
            {
                // The comparison is by reference unless EntityReference overloads !=.
                if (CustomerReference != value)
                {
                    // A null or empty reference clears the customer by writing record number 0.
                    if (value != null && !value.IsEmpty)
                    {
                        KeyInfo<int> key = value.GetKey<KeyInfo<int>>();
                        if (null != key)
                        {
                            MyEntity.LedgerKey.RecordNumber = key.Key;
                        }
                        else
                        {
                            // A reference that has no int key throws. The cached reference is then
                            // left unchanged.
                            throw new RecordNotFoundException(value.ToString(), string.Empty);
                        }
                    }
                    else
                    {
                        MyEntity.LedgerKey.RecordNumber = 0;
                    }

                    // The cache is updated only after the stored number is written, so a throw
                    // above leaves the old state in both.
                    m_customerReference = value;
                    PostPropertySet("CustomerReference", value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the description of the method used to pay the customer (Cash, Visa, Check, etc...)
        /// </summary>
        public string PaymentMethod
        {
            get
            {
                return MyEntity.PaymentMethod;
            }
            set
            {
                try
                {
                    if (this.PaymentMethod != value)
                    {
                        MyEntity.PaymentMethod = value;
                        PostPropertySet("PaymentMethod", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets or sets the customer's unique reference number for this cash receipt.
        /// </summary>
        public string ReceiptNumber
        {
            get
            {
                return MyEntity.ReceiptNum;
            }
            set
            {
                try
                {
                    if (this.ReceiptNumber != value)
                    {
                        MyEntity.ReceiptNum = value;
                        PostPropertySet("ReceiptNumber", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets or sets the reference to the receipt's sales representative.
        /// </summary>
        public EntityReference<Employee> SalesRepresentativeReference
        {
            get
            {
                // Created lazily from the stored employee number. Record 0 still produces a
                // reference.
                if(m_salesRepresentativeReference == null)
                {
                    m_salesRepresentativeReference = 
                        EntityReference.Create<Employee>(
                            new KeyInfo<int>(MyEntity.EmpRecordNumber));
                }
                
                return this.m_salesRepresentativeReference;
            }
            set
            {
                if(this.SalesRepresentativeReference != value)
                {
                    // A null or empty value stores employee number 0.
                    if(value != null && !value.IsEmpty)
                    {
                        KeyInfo<int> key = value.GetKey<KeyInfo<int>>();

                        if(null != key)
                        {
                            MyEntity.EmpRecordNumber = key.Key;
                        }
                        else
                        {
                            // A reference that has no int key throws before the cache or the
                            // stored number changes.
                            throw new RecordNotFoundException(value.ToString(), string.Empty);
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
        /// Gets the collection of rows belonging to this invoice wich contain line items.
        /// </summary>
        public EntityList<AdvanceCashReceiptDetail> Rows
        {
            get
            {
                if (m_rows == null)
                {
                    m_rows = new EntityList<AdvanceCashReceiptDetail>(
                        this.Context,
                        this.AllTransactionLines,
                        delegate(AdvanceCashReceiptDetail detail)
                        {
                            // Keeps only header-type rows whose row number is greater than 0, so
                            // the row 0 header kept by ClearDetails is excluded.
                            return (detail.RowNumber > 0) && (detail.RowType == JrnlRowType.Normal);
                        });
                }
                return m_rows;
            }
        }


        #region Events

        /// <summary>
        /// Called when [transaction details_ list changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.ListChangedEventArgs"/> instance containing the event data.</param>
        protected override void OnTransactionDetails_ListChanged(object sender, ListChangedEventArgs e)
        {
            base.OnTransactionDetails_ListChanged(sender, e);

            // Each newly added row gets this receipt as parent. This repeats the work of
            // OnDetailAdded, but only this handler overwrites an existing parent.
            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                this.AdvanceCashReceiptDetails[e.NewIndex].SetParentInfo(this, "AdvanceCashReceiptDetails");
            }
        }

        /// <summary>
        /// Override to do detach logic last for this instance.
        /// </summary>
        protected override void DetachFromDataSource()
        {
            // Clears every lazy cache so that the next access rebuilds it from the new data
            // source; the base detach runs last.
            m_advanceCashReceiptDetails = null;
            m_rows = null;
            m_creditCardAuthorizationInfo = null;
            m_customerReference = null;
            m_salesRepresentativeReference = null;
            base.DetachFromDataSource();
        }

        #endregion

        /// <summary>
        /// Reset the parent for all the correct collections
        /// </summary>
        private void SetParentForLineItems()
        {
            // Only detail rows without a parent are changed, so existing parent links are kept.
            foreach (AdvanceCashReceiptDetail item in AdvanceCashReceiptDetails)
            {
                // Every item created must give us a pointer to it's parent.
                if (item.Parent == null)
                {
                    item.SetParentInfo(this, "AdvanceCashReceiptDetails");
                }
            }
        }

        #endregion

        #region QueryApi for Domain side

        /// <summary>
        /// Maps a domain property name to a data store property name.
        /// </summary>
        /// <param name="propertyPath">The property.</param>
        /// <returns>The business logic property name.</returns>
        /// <exception cref="System.ArgumentException">Specifed property path <paramref name="propertyPath"/> is not mapped.</exception>
        internal static string MapAdvanceCashReceiptPropertyPath(string propertyPath)
        {
            string propertyName = String.Empty;

            // Only the last segment of the path is matched; names not listed here fall through to
            // the Check mapping.
            switch(GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    propertyName = "JournalGUID";
                    break;
                case "CustomerReference":
                    propertyName = "LedgerKey_RecordNumber";
                    break;
                case "PaymentMethod":
                    propertyName = "PaymentMethod";
                    break;
                case "ReceiptNumber":
                    propertyName = "ReceiptNum";
                    break;
                case "SalesRepresentativeReference":
                    propertyName = "EmpRecordNumber";
                    break;
                default:
                    propertyName = Check.MapCheckPropertyPath(propertyPath);
                    break;
            }

            return propertyName;
        }

        /// <summary>
        /// Transforms the value to a domain object to one which can be passed
        /// to the BLL to perform the query.
        /// </summary>
        /// <param name="propertyPath">The property path.</param>
        /// <param name="value">The value.</param>
        /// <exception cref="System.ArgumentException">Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'</exception>
        internal static object TransformAdvanceCashReceiptPropertyValue(string propertyPath, object value)
        {
            object propValue = value;

            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    // Anything other than an EntityReference of this type throws. A reference with
                    // no Guid key passes the original value through unchanged.
                    if (value is EntityReference<AdvanceCashReceipt>)
                    {
                        KeyInfo<System.Guid> key = ((EntityReference<AdvanceCashReceipt>)value).GetKey<KeyInfo<System.Guid>>();
                        if (null != key)
                        {
                            propValue = key.Key;
                        }
                    }
                    else
                    {
                        throw new System.ArgumentException(
                            string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;
                case "CustomerReference":
                    // A customer reference is turned into its int record number, which matches the
                    // LedgerKey_RecordNumber column.
                    if (value is EntityReference<Customer>)
                    {
                        KeyInfo<System.Int32> key = ((EntityReference<Customer>)value).GetKey<KeyInfo<System.Int32>>();
                        if (null != key)
                        {
                            propValue = key.Key;
                        }
                    }
                    else
                    {
                        throw new System.ArgumentException(
                            string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;
                case "SalesRepresentativeReference":
                    // An employee reference is turned into its int record number for
                    // EmpRecordNumber.
                    if (value is EntityReference<Employee>)
                    {
                        KeyInfo<System.Int32> key = ((EntityReference<Employee>)value).GetKey<KeyInfo<System.Int32>>();
                        if (null != key)
                        {
                            propValue = key.Key;
                        }
                    }
                    else
                    {
                        throw new System.ArgumentException(
                            string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;
                default:
                    propValue = Check.TransformCheckPropertyValue(propertyPath, value);
                    break;
            }

            return propValue;
        }

        /// <summary>
        /// Translate a filter expression on this domain entity into a filter expression
        /// suitable for the BLL.
        /// </summary>
        /// <param name="propExpr">The prop expr.</param>
        /// <param name="propertyPath">The property path.</param>
        internal static FilterExpression TranslateAdvanceCashReceiptPropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            FilterExpression resultExpr = null;

            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                // These properties map straight to stored columns, so the filter is passed through
                // unchanged.
                case "Key":
                    resultExpr = propExpr;
                    break;
                case "CustomerReference":
                case "PaymentMethod":
                case "ReceiptNumber":
                case "SalesRepresentativeReference":
                    resultExpr = propExpr;
                    break;
                default:
                    resultExpr = Check.TranslateCheckPropertyFilterExpression(propExpr, propertyPath);
                    break;
            }

            return resultExpr;
        }

        /// <summary>
        /// Translates a sorter into a construct recognized by the BLL.
        /// </summary>
        /// <param name="domainPropertyPath">The domain property path.</param>
        /// <param name="bllPropertyPath">The BLL property path.
        /// This is the value returned from <see cref="MapAdvanceCashReceiptPropertyPath"/>.</param>
        /// <param name="isAscending">if set to <c>true</c> [is ascending].</param>
        internal static SortExpression TranslateAdvanceCashReceiptSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
            SortExpression resultSorter = null;

            switch (GetPropertyNameFromPropertyPath(domainPropertyPath))
            {
                case "Key":
                    // The sort uses the mapped BLL path, not the domain name.
                    resultSorter = isAscending ? SortExpression.OrderByAscending(bllPropertyPath) : SortExpression.OrderByDescending(bllPropertyPath);
                    break;
                case "CustomerReference":
                case "PaymentMethod":
                case "ReceiptNumber":
                case "SalesRepresentativeReference":
                    resultSorter = isAscending ? SortExpression.OrderByAscending(bllPropertyPath) : SortExpression.OrderByDescending(bllPropertyPath);

                    break;
                default:
                    resultSorter = Check.TranslateCheckSorter(domainPropertyPath, bllPropertyPath, isAscending);
                    break;
            }

            return resultSorter;
        }

        #endregion

        #region Entity Data Contract support

        /// <summary>
        /// Gets the domain side property name for the corresponding wrapped property.
        /// </summary>
        /// <param name="wrappedPropertyName">Name of the wrapped property.</param>
        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string s = String.Empty;
            
            // Looks up the own table first, then the base; detail types are asked only when both
            // fail.
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out s))
            {
                s = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }

            // Each distinct detail type is asked only once, and the search stops at the first
            // non-empty answer. With no details, the result can stay null or empty.
            if (string.IsNullOrEmpty(s) && this.AdvanceCashReceiptDetails.Count > 0)
            {
                // Ask the detail underlying type to supply the matching domain side property.
                // We must make this call for each unique type.
                HashSet<Type> detailTypes = new HashSet<Type>();
                foreach (AdvanceCashReceiptDetail detail in this.AdvanceCashReceiptDetails)
                {
                    Type detailType = detail.GetType();

                    if (detailTypes.Add(detailType))
                    {
                        s = detail.GetPropertyFromWrappedProperty(wrappedPropertyName);

                        if (!string.IsNullOrEmpty(s))
                        {
                            break;
                        }
                    }
                }
            }

            return s;
        }

        /// <summary>
        /// Determines whether the sepcified property name exists on the domain object.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        internal static bool DoesAdvanceCashReceiptPropertyExist(string propertyName)
        {
            // Searches the dictionary values, which are the domain names, not the wrapped names
            // used as keys.
            return s_propertyToWrappedPropertyList.ContainsValue(propertyName) ||
                Check.DoesCheckPropertyExist(propertyName);
        }

        /// <summary>
        /// This is the hard-coded list of domain-side properties in this class.
        /// </summary>
        private static Dictionary<string, string> s_propertyToWrappedPropertyList =
            new Dictionary<string, string>
            {
                { "CashReceiptDetails", "AdvanceCashReceiptDetails" },
                { "CreditCardAuthorizationInfo", "CreditCardAuthorizationInfo" },
                { "RecordNumber", "CustomerReference" },
                { "PaymentMethod", "PaymentMethod" },
                { "ReceiptNum", "ReceiptNumber" },
                { "EmpRecordNumber", "SalesRepresentativeReference" }
            };

        #endregion
    }
}
