/*
 * AdvanceCashDisbursement is a domain entity that wraps a business-logic CashDisbursement and
 * extends Check with detail lines, a vendor reference and electronic-payment fields. The detail
 * list, the vendor reference and the filtered Rows view are built lazily from the wrapped entity
 * and cached in fields, and DetachFromDataSource clears those fields. Electronic-payment values
 * and the remaining payable are read live from the wrapped entity each time. Static helpers map
 * domain property paths to BLL paths, convert filter values, and translate filters and sorters,
 * passing any name they don't handle to the matching Check helper. GetPropertyFromWrappedProperty
 * maps the other way: it tries a static map, then the base class, then the detail lines.
 */
using Sage.Zenvato.Domain.Collections.Generic;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using System;
using System.Collections.Generic;

namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// The attributes register, by category, the factory class, the wrapped BLL class and the
    /// generic collection data sink that the framework pairs with this entity.
    /// </summary>
    [Sage.DALRONO.RALNONO.Framework.BusinessLogic.RelatedFrameworkTypes(
        Sage.DALRONO.RALNONO.Framework.BusinessLogic.RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(Sage.Zenvato.Domain.Factories.AdvanceCashDisbursementFactory))]
    [Sage.DALRONO.RALNONO.Framework.BusinessLogic.RelatedFrameworkTypes(
        Sage.DALRONO.RALNONO.Framework.BusinessLogic.RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(Sage.Zenvato.BusinessLogic.CashDisbursement))]
    [Sage.DALRONO.RALNONO.Framework.BusinessLogic.RelatedFrameworkTypes(
        Sage.DALRONO.RALNONO.Framework.BusinessLogic.RelatedFrameworkTypesAttribute.Category.CollectionDataSinkClass, typeof(Sage.Zenvato.Domain.Collections.Generic.TransactionDataSink<>))]
    public class AdvanceCashDisbursement : Check
    {
        #region Private member variables

        /// <summary>
        /// Null until AdvanceCashDisbursementDetails is first read, and set back to null by
        /// DetachFromDataSource.
        /// </summary>
        private EntityList<AdvanceCashDisbursementDetail> m_advanceCashDisbursementDetails;
        /// <summary>
        /// Null means the reference is rebuilt from LedgerKey.RecordNumber on the next read.
        /// </summary>
        private EntityReference<Vendor> m_vendorEntityReference = null;
        /// <summary>
        /// Cached filtered view behind Rows, built over AllTransactionLines.
        /// </summary>
        private EntityList<AdvanceCashDisbursementDetail> m_rows;

        #endregion

        /// <summary>
        /// List of all transaction detail lines.
        /// </summary>
        protected override IEntityList AllTransactionLines
        {
            get
            {
                // Reading the lines here goes through the lazy getter, so the first access also
                // sets parent info and subscribes the list events.
                return this.AdvanceCashDisbursementDetails;
            }
        }

        #region Properties
        /// <summary>
        /// This property is needed for transforming the FK with which we load the account/vendors, to the PK of the account/vendor being created/loaded.
        /// </summary>
        public override EntityReference<Account> DefaultNonItemAccount
        {
            get
            {
                // The vendor reference is the foreign key from which the default non-item account
                // is resolved.
                return this.DefaultNonItemAccountFromVendorReference(this.VendorReference);
            }
        }

        /// <summary>
        /// Calculates the age of the transaction given a date.
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public new int AgeOnDate(DateTime date)
        {
            // Dates on or before the transaction date give 0, so the age is never negative.
            if (date <= this.Date) return 0;

            // TotalDays is truncated by the cast: with Date at Mar 1 00:00 and date at Mar 3
            // 12:00, TotalDays is 2.5 and the result is 2.
            return (int)date.Subtract(this.Date).TotalDays;
        }

        /// <summary>
        /// Get the amount that is remaining on the payable for this advance cash disbursement
        /// </summary>
        public decimal AmountRemaining
        {
            get
            {
                // The key is the prepay shadow of this disbursement's journal key. Every read
                // builds and loads a new PurchaseInvoice, so nothing is cached and each call does
                // a load.
                JournalKey1KeyInfo key1Info = new JournalKey1KeyInfo(this.MyEntity.JournalKey.MakeShadowOfJournalKey(JrnlShadowType.ShadowForPrePay));
                Zenvato.BusinessLogic.PurchaseInvoice bllPurchaseInvoice = new Zenvato.BusinessLogic.PurchaseInvoice();
                bllPurchaseInvoice.Load(key1Info);

                return bllPurchaseInvoice.AmountDue;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Internal, so code outside this assembly cannot construct the entity directly.
        /// </summary>
        internal AdvanceCashDisbursement(CompanyContext owningContext, Zenvato.BusinessLogic.CashDisbursement zenvatoEntity)
            : base(owningContext, zenvatoEntity)
        { }
        #endregion

        #region Public properties

        public EntityReference<AdvanceCashDisbursement> Key
        {
            // This cast holds because GenerateKeyFromWrappedEntity creates the key as an
            // EntityReference<AdvanceCashDisbursement>.
            get { return (EntityReference<AdvanceCashDisbursement>)this.KeyAsBaseType; }
        }
        #endregion

        protected override EntityReference GenerateKeyFromWrappedEntity()
        {
            // The key is built from the wrapped entity's own keys.
            return EntityReference.Create<AdvanceCashDisbursement>(this.WrappedEntity.GetKeys());
        }

        #region Internal properties
        /// <summary>
        /// Return my Zenvato Cash Disbursement entity
        /// </summary>
        internal Zenvato.BusinessLogic.CashDisbursement MyEntity
        {
            get
            {
                // The cast throws InvalidCastException if the wrapped entity is not a
                // CashDisbursement.
                return (Zenvato.BusinessLogic.CashDisbursement)this.WrappedEntity;
            }
        }
        #endregion

        #region Public properties
        public EntityList<AdvanceCashDisbursementDetail> AdvanceCashDisbursementDetails
        {
            get
            {
                if (this.m_advanceCashDisbursementDetails == null)
                {
                    this.m_advanceCashDisbursementDetails = new EntityList<AdvanceCashDisbursementDetail>(this.Context, this.MyEntity.CashDisbursementDetails);
                    // The field is assigned before this call, so when SetParentForLineItems reads
                    // AdvanceCashDisbursementDetails it gets this same list and does not re-enter
                    // this block.
                    this.SetParentForLineItems();

                    //Need to register with the list changed events
                    this.m_advanceCashDisbursementDetails.ListChanged += new System.ComponentModel.ListChangedEventHandler(this.TransactionDetails_ListChanged);
                    // Both handlers are subscribed once per list instance, because this block runs
                    // only while the field is null. After a detach, the next list gets its own
                    // subscriptions.
                    this.m_advanceCashDisbursementDetails.RemovedItem += new System.EventHandler<Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic.RemoveItemEventArgs>(this.TransactionDetails_RemovedItem);
                }
                return this.m_advanceCashDisbursementDetails;
            }
        }

        public DateTime? DateSent
        {
            get
            {
                // EBP_Data is read on every call and is not cached, unlike the detail list and
                // vendor reference.
                return this.MyEntity.EBP_Data.DateSent;
            }
        }

        public string ElectronicIdentifier
        {
            get
            {
                return this.MyEntity.EBP_Data.ElectronicId;
            }
        }

        public string FundingAccount
        {
            get
            {
                return this.MyEntity.EBP_Data.FundingAccount;
            }
        }

        public bool IsElectronicPayment
        {
            get
            {
                return this.MyEntity.EBP_Data.IsElectronicPayment;
            }
        }

        public EntityReference<Vendor> VendorReference
        {
            get
            {
                if (this.m_vendorEntityReference == null)
                {
                    // A RecordNumber of 0 still yields a reference, with key 0.
                    this.m_vendorEntityReference = EntityReference.Create<Vendor>(
                        new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>(this.MyEntity.LedgerKey.RecordNumber));
                }

                return this.m_vendorEntityReference;
            }
            set
            {
                // Reading VendorReference here may build the cached reference first. An equal
                // value changes nothing, and PostPropertySet is not called.
                if (this.VendorReference != value)
                {
                    if (value != null && !value.IsEmpty)
                    {
                        // Only an int key can be written to the ledger record number. Any other
                        // key type throws RecordNotFoundException and leaves the ledger key
                        // unchanged.
                        KeyInfo<int> keyInfo = value.GetKey<KeyInfo<int>>();
                        if (keyInfo != null)
                        {
                            this.MyEntity.LedgerKey.RecordNumber = keyInfo.Key;
                        }
                        else
                        {
                            throw new Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else
                    {
                        // A null or empty reference clears the vendor by writing record number 0.
                        this.MyEntity.LedgerKey.RecordNumber = 0;
                    }


                    // The value is cached as given, including null. A null cache is rebuilt on the
                    // next read, from record number 0 in that case.
                    this.m_vendorEntityReference = value;
                    // Notification is sent only after the wrapped ledger key has been updated.
                    this.PostPropertySet("VendorReference", value);
                }
            }
        }

        public EntityList<AdvanceCashDisbursementDetail> Rows
        {
            get
            {
                if (m_rows == null)
                {
                    // Only lines with a positive RowNumber and a Normal row type are kept. For
                    // example, a line with RowNumber 0, or one with any other row type, is left
                    // out.
                    m_rows = new EntityList<AdvanceCashDisbursementDetail>(
                        this.Context,
                        this.AllTransactionLines,
                        detail => detail.RowNumber > 0 && detail.RowType == JrnlRowType.Normal);
                }

                return m_rows;
            }
        }
        #endregion

        #region Overridden List changed event
        /// <summary>
        /// Handles list changed event of the advanceCashDisbursement type
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnTransactionDetails_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            // The base handling runs first, then the added line gets its parent.
            base.OnTransactionDetails_ListChanged(sender, e); //Note, we should fire the base class event...
            if (e.ListChangedType == System.ComponentModel.ListChangedType.ItemAdded)
            {
                // Lines added after the list was created are linked here through e.NewIndex. Lines
                // already present at creation were linked by SetParentForLineItems.
                this.AdvanceCashDisbursementDetails[e.NewIndex].SetParentInfo(this, "AdvanceCashDisbursementDetails");
            }
        }
        #endregion


        protected override void DetachFromDataSource()
        {
            // Clearing all three caches makes the next access rebuild them against the current
            // wrapped entity. The base detach runs last.
            this.m_advanceCashDisbursementDetails = null;
            this.m_vendorEntityReference = null;
            this.m_rows = null;
            base.DetachFromDataSource();
        }

        /// <summary>
        /// If the user adds any new line items before saving, make sure they get the parent set since we did not get a list change event for them
        /// </summary>
        private void SetParentForLineItems()
        {
            foreach (AdvanceCashDisbursementDetail detail in this.AdvanceCashDisbursementDetails)
            {
                // Only lines without a parent are set; existing parents are kept.
                if (detail.Parent == null)
                {
                    detail.SetParentInfo(this, "AdvanceCashDisbursementDetails");
                }
            }
        }

        #region Private / Internal / Static functions
        /// <summary>
        /// Keys are BLL property names and values are the matching domain property names.
        /// DoesAdvanceCashDisbursementPropertyExist also checks the values.
        /// </summary>
        private static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>()
        {
            {"CashDisbursementDetails", "AdvanceCashDisbursementDetails"},
            {"DateSent",                "DateSent"},
            {"ElectronicId",            "ElectronicIdentifier"},
            {"FundingAccount",          "FundingAccount"},
            {"IsElectronicPayment",     "IsElectronicPayment"},
            {"RecordNumber",            "VendorReference"}
        };

        internal static string MapAdvanceCashDisbursementPropertyPath(string propertyPath)
        {
            string BLLPropertyPath = String.Empty;

            // Only the property name taken from the path is switched on. For example,
            // "ElectronicIdentifier" maps to "EBP_Data_ElectronicId", and names not listed fall
            // through to the Check mapping.
            switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    BLLPropertyPath = "JournalGUID";
                    break;

                case "DateSent":
                    BLLPropertyPath = "EBP_Data_DateSent";
                    break;

                case "ElectronicIdentifier":
                    BLLPropertyPath = "EBP_Data_ElectronicId";
                    break;

                case "FundingAccount":
                    BLLPropertyPath = "EBP_Data_FundingAccount";
                    break;

                case "IsElectronicPayment":
                    BLLPropertyPath = "EBP_Data_IsElectronicPayment";
                    break;

                case "VendorReference":
                    BLLPropertyPath = "LedgerKey_RecordNumber";
                    break;

                default:
                    BLLPropertyPath = MapCheckPropertyPath(propertyPath);
                    break;
            }

            return BLLPropertyPath;
        }

        internal static object TransformAdvanceCashDisbursementPropertyValue(string propertyPath, object value)
        {
            object result = value;

            string propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);
            switch (propertyName)
            {
                case "Key":
                    // Key filter values must be EntityReference<AdvanceCashDisbursement>. A Guid
                    // key is unwrapped to the raw Guid. If the key is not a KeyInfo<Guid>, the
                    // reference is returned unchanged.
                    if (value is EntityReference<AdvanceCashDisbursement>)
                    {
                        KeyInfo<Guid> keyInfo = ((EntityReference<AdvanceCashDisbursement>)value).GetKey<KeyInfo<Guid>>();
                        if (keyInfo != null)
                        {
                            result = keyInfo.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(
                            String.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;

                case "VendorReference":
                    if (value is EntityReference<Vendor>)
                    {
                        // The same rule applies to vendors, except the key must be an int record
                        // number, which is what LedgerKey_RecordNumber holds.
                        KeyInfo<int> keyInfo = ((EntityReference<Vendor>)value).GetKey<KeyInfo<int>>();
                        if (keyInfo != null)
                        {
                            result = keyInfo.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(
                            String.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;

                default:
                    result = TransformCheckPropertyValue(propertyPath, value);
                    break;
            }

            return result;
        }

        internal static FilterExpression TranslateAdvanceCashDisbursementPropertyFilterExpression(
            PropertyFilterExpression propExpr,
            string propertyPath)
        {
            FilterExpression result = null;

            switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    // These properties map one-to-one onto BLL fields, so their filter expressions
                    // pass through untranslated.
                    result = propExpr;
                    break;

                case "DateSent":
                case "ElectronicIdentifier":
                case "FundingAccount":
                case "IsElectronicPayment":
                case "VendorReference":
                    result = propExpr;
                    break;

                default:
                    result = TranslateCheckPropertyFilterExpression(propExpr, propertyPath);
                    break;
            }

            return result;
        }

        internal static SortExpression TranslateAdvanceCashDisbursementSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
            SortExpression result = null;

            switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(domainPropertyPath))
            {
                case "Key":
                case "DateSent":
                case "ElectronicIdentifier":
                case "FundingAccount":
                case "IsElectronicPayment":
                case "VendorReference":
                    // Sorting uses the caller-supplied BLL path directly, in the requested
                    // direction.
                    if (isAscending)
                    {
                        result = Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.SortExpression.OrderByAscending(bllPropertyPath);
                    }
                    else
                    {
                        result = Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.SortExpression.OrderByDescending(bllPropertyPath);
                    }
                    break;

                default:
                    result = TranslateCheckSorter(domainPropertyPath, bllPropertyPath, isAscending);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Get the equivalent Domain property name for a given BLL property name.
        /// </summary>
        /// <param name="wrappedPropertyName"></param>
        /// <returns></returns>
        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string result = String.Empty;

            // TryGetValue sets result to null on a miss, and then the base lookup is used.
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out result))
            {
                result = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }

            //If the result is still empty, the line detail may correspond to the property.
            //This only applies to ItemTransactionDetail detail, GL Transactions add their properties directly to the Transaction entity (not TransactionDetail entity) 
            if (String.IsNullOrEmpty(result) && this.AdvanceCashDisbursementDetails.Count > 0)
            {
                //To save a little performance, we just want to grab one sample of the different transaction detail lines we have, no need to grab all...
                HashSet<System.Type> uniqueTransactionDetailTypes = new HashSet<System.Type>();

                // Only the first line of each concrete detail type is asked, and the loop stops at
                // the first non-empty mapping. If no type matches, the last type's empty or null
                // answer is returned.
                foreach (var lineDetail in this.AdvanceCashDisbursementDetails)
                {
                    System.Type lineType = lineDetail.GetType();
                    if (uniqueTransactionDetailTypes.Add(lineType))
                    {
                        //We haven't processed this detail type before... try it
                        result = lineDetail.GetPropertyFromWrappedProperty(wrappedPropertyName);
                        if (!String.IsNullOrEmpty(result))
                        {
                            //Found the  mapping for the property name... break out
                            break;
                        }
                    }
                }
            }

            return result;
        }

        internal static bool DoesAdvanceCashDisbursementPropertyExist(string propertyName)
        {
            // This checks domain property names, which are the dictionary values, and then falls
            // back to Check. "Key" is not among the values, so its answer comes from
            // DoesCheckPropertyExist.
            return s_propertyToWrappedPropertyList.ContainsValue(propertyName) || DoesCheckPropertyExist(propertyName);
        }
        #endregion
    }
}
