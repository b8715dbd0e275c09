/*
 * Wraps a business-logic journal transaction as an abstract domain entity. Settable properties
 * such as Amount, Date and ReferenceNumber write a field on the wrapped entity, rethrow failures
 * through the exception translator and report changes with PostPropertySet. Static helpers map
 * domain property names, filter values and sort keys onto business-logic names so that domain
 * queries can run against the wrapped layer. Lines come from AllTransactionLines, which derived
 * types override; detail add, change and remove hooks feed RefreshTransactionData, which resizes
 * tax rows, splits tax across agencies, totals the amount, renumbers rows and offsets the main
 * row, in that order. Save hooks stamp the date on every line, drop a zero freight row and
 * recompute the ledger period, while validation helpers reject serialized items, retainage and
 * edits to voided or voiding transactions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using SBD = Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using SBDTypes = Sage.DALRONO.RALNONO.Framework.DataTypes;
using SBC = Sage.DALRONO.RALNONO.Framework.Common;
using SBCC = Sage.DALRONO.RALNONO.Framework.Common.Collections;
using SBCCG = Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;

using PTBL = Sage.Zenvato.BusinessLogic;
using PTC = Sage.Zenvato.Common;
using PTDT = Sage.Zenvato.DataTypes;
using SPD = Sage.Zenvato.Domain;
using SPDC = Sage.Zenvato.Domain.Collections;
using SPDCG = Sage.Zenvato.Domain.Collections.Generic;
using SPDEx = Sage.Zenvato.Domain.Exceptions;
using SPDValidations = Sage.Zenvato.Domain.Validations;


namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// Serves as a base for transaction domain entities
    /// </summary>
    public abstract class Transaction : BaseDomainEntity
    {
        /// <summary>
        /// Takes the owning company context and the wrapped business-logic transaction and passes
        /// both to the base entity, which holds the wrapped object that MyEntity later casts back.
        /// </summary>
        internal Transaction(SPD.CompanyContext owningContext, PTBL.Transaction zenvatoEntity)
            : base(owningContext, zenvatoEntity) { }

        /// <summary>
        /// Hides the base property to give the wrapped entity its transaction type; the cast relies
        /// on the wrapped object being the business-logic transaction that the constructor handed
        /// to the base.
        /// </summary>
        internal new PTBL.Transaction MyEntity
        {
            get { return (PTBL.Transaction)WrappedEntity; }
        }

        #region Public Properties

        /// <summary>
        /// Contains a reference to the main account
        /// </summary>
        public EntityReference<Account> AccountReference
        {
            get
            {
                // The reference is built lazily from the stored account number and cached in
                // m_accountReference, so repeated reads return the same instance until the setter
                // or DetachFromDataSource replaces or clears it.
                if (m_accountReference == null)
                    m_accountReference = EntityReference.Create<Account>(
                        new SBDTypes.KeyInfo<int>(MyEntity.GLAcntNumber));

                return m_accountReference;
            }
            set
            {
                // The comparison goes through the getter, so the cache is filled first; assigning
                // an equal reference changes nothing and posts no change.
                if (AccountReference != value)
                {
                    // A non-empty reference must carry an integer key, whose value becomes the
                    // stored account number; a reference without such a key throws
                    // RecordNotFoundException before anything changes. A null or empty reference
                    // stores account number 0.
                    if (value != null && !value.IsEmpty)
                    {
                        SBDTypes.KeyInfo<int> key = value.GetKey<SBDTypes.KeyInfo<int>>();
                        if (null != key)
                            MyEntity.GLAcntNumber = key.Key;
                        else
                            throw new SBDTypes.RecordNotFoundException(value.ToString(), "");
                    }
                    else
                        MyEntity.GLAcntNumber = 0;

                    // The given reference is cached as is, even when null; a later read with a
                    // null cache rebuilds it from the stored number, which is 0 in that case.
                    m_accountReference = value;
                    // The change is posted only after the stored number and the cache agree, so
                    // anything reacting to it reads the new account.
                    PostPropertySet("AccountReference", value);
                }
            }
        }

        /// <summary>
        /// Contains the main amount
        /// </summary>
        public virtual Decimal Amount
        {
            get { return MyEntity.MainAmount; }
            set
            {
                try
                {
                    // Setting the same amount is a no-op with no PostPropertySet; any failure
                    // while assigning or posting is rethrown as the translated domain exception.
                    if (Amount != value)
                    {
                        MyEntity.MainAmount = value;
                        PostPropertySet("Amount", value);
                    }
                }
                catch (Exception ex)
                {
                    throw SPDEx.ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Contains the date
        /// </summary>
        public DateTime Date
        {
            // The date lives in the ledger key of the wrapped entity; PreSave derives the journal
            // period from this value.
            get { return MyEntity.LedgerKey.Date; }
            set
            {
                try
                {
                    if (Date != value)
                    {
                        MyEntity.LedgerKey.Date = value;
                        PostPropertySet("Date", value);
                    }
                }
                catch (Exception ex)
                {
                    throw SPDEx.ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Contains whether the transaction has been posted
        /// </summary>
        public bool IsPosted
        {
            // No setter: the posted state is only read from the wrapped entity.
            get { return MyEntity.Posted; }
        }

        /// <summary>
        /// Contains the journal type
        /// </summary>
        protected PTDT.JournalExType JournalEx
        {
            // Protected, so derived transaction types can set the journal type; it follows the
            // same compare, assign, post and translate pattern as Amount.
            get { return MyEntity.JournalEx; }
            set
            {
                try
                {
                    if (JournalEx != value)
                    {
                        MyEntity.JournalEx = value;
                        PostPropertySet("JournalEx", value);
                    }
                }
                catch (Exception ex)
                {
                    throw SPDEx.ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Contains the lastSavedAt
        /// </summary>
        public DateTime LastSavedAt
        {
            get { return MyEntity.LastSavedAt; }
        }

        /// <summary>
        /// Contains the reference number for the transaction
        /// </summary>
        public virtual string ReferenceNumber
        {
            // Stored in the wrapped entity's Reference field; MapTransactionPropertyPath and the
            // name table translate between the two names.
            get { return MyEntity.Reference; }
            set
            {
                try
                {
                    if (ReferenceNumber != value)
                    {
                        MyEntity.Reference = value;
                        PostPropertySet("ReferenceNumber", value);
                    }
                }
                catch (Exception ex)
                {
                    throw SPDEx.ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        #endregion

        #region Overrides
        /// <summary>
        /// Clears the cached account reference and main row before the base detaches, so both are
        /// rebuilt from the new data instead of pointing at objects of the old source.
        /// </summary>
        protected override void DetachFromDataSource()
        {
            m_accountReference = null;
            m_mainDetail = null;
            base.DetachFromDataSource();
        }
        #endregion

        #region Public/Internal Methods
        /// <summary>
        /// Maps the specified property path from the Transaction domain entity to the
        /// corresponding property path on the business logic layer
        /// </summary>
        /// <param name="propertyPath">The property path to map.</param>
        /// <returns>The corresponding property path on <c>PTBL.Transaction</c>, or null if no corresponding
        /// property exists.</returns>
        internal static string MapTransactionPropertyPath(string propertyPath)
        {
            string wrappedPropertyPath = string.Empty;
            string firstPropertyPart = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);

            // Switches on the name that GetPropertyNameFromPropertyPath takes from the path. For
            // the names listed the result is a fixed business-logic path, so anything after that
            // name is not carried over; for example "Amount" gives "MainAmount" and "Date" gives
            // "LedgerKey_Date". Other names fall through to the base mapping.
            switch (firstPropertyPart)
            {
                case "Key":
                    wrappedPropertyPath = "JournalGUID";
                    break;
                case "AccountReference":
                    wrappedPropertyPath = "GLAcntNumber";
                    break;
                case "Amount":
                    wrappedPropertyPath = "MainAmount";
                    break;
                case "Date":
                    wrappedPropertyPath = "LedgerKey_Date";
                    break;
                case "JournalEx":
                    wrappedPropertyPath = "JournalEx";
                    break;
                case "LastSavedAt":
                    wrappedPropertyPath = "LastSavedAt";
                    break;
                case "ReferenceNumber":
                    wrappedPropertyPath = "Reference";
                    break;
                default:
                    wrappedPropertyPath =
                        BaseDomainEntity.MapBaseDomainEntityPropertyPath(propertyPath);
                    break;
            }

            return wrappedPropertyPath;
        }

        /// <summary>
        /// Transforms the specified property value appropriately (if required).
        /// This method is used by parts of the SDK that call methods on the underlying Business Logic layer
        /// on behalf of Domain layer code.  This is useful for reading values out of properties of the underlying business logic
        /// objects (since the inputs don't need to be transformed), but the methods can't be called directly because the methods
        /// may include parameters that don't make sense in the domain layer has no counterpart in the BLL layer (e.g. as is sometimes
        /// the case when EntityReference<T> is used)
        /// </summary>
        /// <param name="propertyPath">The property path.</param>
        /// <param name="value">The property value.</param>
        internal static object TransformTransactionPropertyValue(string propertyPath, object value)
        {
            // Starts as the input, so a reference whose key can't be read as the expected key type
            // passes through unchanged.
            object transformedValue = value;

            string firstPropName = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);

            switch (firstPropName)
            {
                // Key filters must use an EntityReference<Transaction>, whose Guid key replaces
                // it, matching the JournalGUID column chosen by MapTransactionPropertyPath; any
                // other value type throws ArgumentException.
                case "Key":
                    if (value is EntityReference<Transaction>)
                    {
                        SBDTypes.KeyInfo<Guid> key =
                            ((EntityReference<Transaction>)value).GetKey<SBDTypes.KeyInfo<Guid>>();
                        if (null != key)
                            transformedValue = key.Key;
                    }
                    else
                        throw new ArgumentException(
                            string.Format("Invalid filter construct: use EntityReference instances when filtering on " +
                                          "EntityReference property '{0}'", propertyPath));
                    break;
                // AccountReference filters are unwrapped to the integer account number held in
                // GLAcntNumber; a plain number passed here is rejected with ArgumentException
                // rather than used directly.
                case "AccountReference":
                    if (value is EntityReference<Account>)
                    {
                        SBDTypes.KeyInfo<int> key =
                            ((EntityReference<Account>)value).GetKey<SBDTypes.KeyInfo<int>>();
                        if (null != key)
                            transformedValue = key.Key;
                    }
                    else
                        throw new ArgumentException(
                            string.Format("Invalid filter construct: use EntityReference instances when filtering on " +
                                          "EntityReference property '{0}'", propertyPath));
                    break;
                default:
                    transformedValue =
                        BaseDomainEntity.TransformBaseDomainEntityPropertyValue(propertyPath, value);
                    break;
            }

            return transformedValue;
        }

        /// <summary>
        /// Translate required Transaction property filter expression nodes from a domain layer filter expression tree
        /// to one that can be used in the SDK's Business Logic layer
        /// </summary>
        /// <param name="propExpr">The property filter expression.</param>
        /// <param name="propertyPath">The property path.</param>
        /// <returns></returns>
        internal static SBCC.Generic.FilterExpression TranslateTransactionPropertyFilterExpression(
            SBCCG.PropertyFilterExpression propExpr, string propertyPath)
        {
            SBCC.Generic.FilterExpression convertedExpr = null;

            string firstPropName = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);

            // The listed properties map onto single business-logic fields, so their filter nodes
            // are passed through unchanged; any other name is handed to the base translation.
            switch (firstPropName)
            {
                case "Key":
                case "AccountReference":
                case "Amount":
                case "Date":
                case "JournalEx":
                case "LastSavedAt":
                case "ReferenceNumber":
                    convertedExpr = propExpr;
                    break;
                default:
                    convertedExpr =
                        BaseDomainEntity.TranslateBaseDomainEntityPropertyFilterExpression(propExpr, propertyPath);
                    break;
            }

            return convertedExpr;
        }

        /// <summary>
        /// Translate required sorters from domain layer sorters to corresponding sort operators in the underlying BLL layer
        /// </summary>
        /// <param name="domainPropertyPath">The domain property name to sort on</param>
        /// <param name="bllPropertyPath">The corresponding BLL property name to sort on</param>
        /// <param name="isAscending">Whether to sort in ascending order.</param>
        /// <returns></returns>
        internal static SBCCG.SortExpression TranslateTransactionSorter(string domainPropertyPath,
                                                                        string bllPropertyPath, bool isAscending)
        {
            SBCC.Generic.SortExpression convertedExpr = null;

            string firstPropName = BaseDomainEntity.GetPropertyNameFromPropertyPath(domainPropertyPath);

            // Every listed name, Key included, becomes a plain ascending or descending sort on the
            // business-logic path the caller already mapped; only unknown names go to the base
            // sorter.
            switch (firstPropName)
            {
                case "Key":
                    if (isAscending)
                        convertedExpr = SBCCG.SortExpression.OrderByAscending(bllPropertyPath);
                    else
                        convertedExpr = SBCCG.SortExpression.OrderByDescending(bllPropertyPath);
                    break;
                case "AccountReference":
                case "Amount":
                case "Date":
                case "JournalEx":
                case "LastSavedAt":
                case "ReferenceNumber":
                    if (isAscending)
                        convertedExpr = SBCCG.SortExpression.OrderByAscending(bllPropertyPath);
                    else
                        convertedExpr = SBCCG.SortExpression.OrderByDescending(bllPropertyPath);
                    break;
                default:
                    convertedExpr =
                        BaseDomainEntity.TranslateBaseDomainEntitySorter(domainPropertyPath, bllPropertyPath, isAscending);
                    break;
            }

            return convertedExpr;
        }

        /// <summary>
        /// Translates the wrapped (BLL layer) property name to the appropriate Domain layer property name suitable for the end user
        /// </summary>
        /// <param name="wrappedPropertyName">The corresponding property name in the BLL layer</param>
        /// <returns></returns>
        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string property = string.Empty;
            // Looks the business-logic name up among the table's keys, so "MainAmount" gives
            // "Amount"; names not in the table are resolved by the base entity.
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out property))
            {
                property = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }
            return property;
        }

        internal static bool DoesTransactionPropertyExist(string propertyName)
        {
            // Checks the table's values, which are domain names, so this answers for a domain name
            // such as "AllTransactionLines"; the base check covers the remaining names.
            return (s_propertyToWrappedPropertyList.ContainsValue(propertyName) ||
                    BaseDomainEntity.DoesBaseDomainEntityPropertyExist(propertyName));
        }
        #endregion

        #region Protected Properties
        /// <summary>
        /// The base returns null; every method here that walks or adds lines needs a derived class
        /// to override this with the real line list, since a foreach or Count on null throws.
        /// </summary>
        protected virtual SPDCG.IEntityList AllTransactionLines
        {
            get { return null; }
        }

        /// <summary>
        /// Gets the main row.
        /// </summary>
        public TransactionDetail MainRow
        {
            // The main row is found lazily as the normal row numbered 0 and then cached.
            // DetachFromDataSource clears the cache.
            get
            {
                // When the transaction uses no main row nothing is searched and the cached value,
                // null unless set earlier, is returned. Only a line with row number 0 and row type
                // Normal qualifies, and the first one found is kept.
                if (MyEntity.UsesMainRow && null == m_mainDetail)
                {
                    foreach (TransactionDetail detail in AllTransactionLines)
                    {
                        if ((0 == detail.RowNumber) && (PTDT.JrnlRowType.Normal == detail.RowType))
                        {
                            m_mainDetail = detail;
                            break;
                        }
                    }
                }

                return m_mainDetail;
            }
        }

        /// <summary>
        /// Original period number before modified records changed date.
        /// </summary>
        protected uint? OriginalPeriod { get; private set; }
        #endregion

        #region Overrides

        internal override void PostLoad()
        {
            // Records the highest distribution number among lines not marked as added, so
            // OnDetailAdded can hand out the next one. For example saved lines numbered 1, 2 and 5
            // leave m_lastDistributionNumber at 5; the field is only ever raised here, never
            // lowered.
            if (MyEntity.UsesDistributionNumber)
            {
                // make sure the last distribution number is up to date
                for (int lineIndex = 0; lineIndex < AllTransactionLines.Count; lineIndex++)
                {
                    TransactionDetail detail = (TransactionDetail)AllTransactionLines[lineIndex];
                    if (!detail.MyEntity.IsAdded
                        && detail.DistributionNumber > m_lastDistributionNumber)
                        m_lastDistributionNumber = detail.DistributionNumber;
                }
            }

            base.PostLoad();
        }

        public override void LoadDefaults()
        {
            // Creates and caches a main row only for transactions that use one and don't have it
            // yet, so a second call adds no second row.
            if (MyEntity.UsesMainRow && null == m_mainDetail)
            {
                m_mainDetail = this.CreateMainRow();
            }
        }

        internal override void PreSave()
        {
            // Removes a zero-amount freight row before the base pre-save runs.
            RemoveUnusedFreightDistribution();

            base.PreSave();

            // Changes to detail dates such as within the date transfer don't appear as child entity changes,
            // so we need to pick up changes to the detail date in the pre save stage before we save modified child entities.
            // Add AFTER removing unused freight because the freight might be faulted and therefore would cause us to materialize
            // a collection that doesn't need it if we are only going to delete it.
            UpdateDetailsDate();

            // For an existing record the ledger period it was stored under is captured once; the
            // null check keeps the first captured value if PreSave runs again before PostSave
            // clears it. New records get no OriginalPeriod.
            if (!this.IsAdded)
            {
                if (null == OriginalPeriod)
                    OriginalPeriod = MyEntity.JournalKey.Period;
            }
            // The period is then recomputed from the current date, so moving the date into another
            // period moves the journal key with it.
            MyEntity.JournalKey.Period = GLPeriods.Instance.GetPeriodForDate(Date);
        }

        internal override void PostSave()
        {
            base.PostSave();

            // Cleared after the base post-save, ending the window in which OriginalPeriod reports
            // the period from before the date change.
            OriginalPeriod = null;
        }

        protected internal override void PreDelete()
        {
            base.PreDelete();

            // A local problem list is used only to learn whether the Original details hold a
            // serialized item; a hit becomes an InvalidOperationException, so the delete stops
            // instead of reporting a validation problem.
            Sage.Zenvato.Domain.ValidationProblemList problemList = new Sage.Zenvato.Domain.ValidationProblemList();
            if (!ValidateNoSerializedItems(MyEntity.Original.TransactionDetails, problemList))
                throw new InvalidOperationException("Currently transactions involving serialized " +
                                                    "inventory items cannot be deleted using the .NET SDK.");
        }

        protected override void PreValidate(Sage.Zenvato.Domain.ValidationProblemList problemList)
        {
            // Freight cleanup runs only when something changed, so validating an untouched
            // transaction doesn't alter its lines.
            if (!IsUnchanged)
                RemoveUnusedFreightDistribution();

            base.PreValidate(problemList);
        }

        protected override bool ValidateInternal(Sage.Zenvato.Domain.ValidationProblemList problemList)
        {
            // Serialized items are checked in the current lines first and then in the Original
            // lines; the line-usage check runs only if both passed. The value returned comes from
            // the base validation.
            bool valid = ValidateNoSerializedItems(MyEntity.TransactionDetails, problemList);
            if (valid)
                valid = ValidateNoSerializedItems(MyEntity.Original.TransactionDetails, problemList);
            if (valid)
                ValidateDetailsAreUsed(problemList);

            return base.ValidateInternal(problemList);
        }

        protected bool ValidateEditingVoidedTransactions(Sage.Zenvato.Domain.ValidationProblemList problemList)
        {
            // TrxVoidedBy is compared with PostOrder on both the current and the Original values:
            // a larger TrxVoidedBy is reported as a voided transaction and a smaller one as a
            // voiding transaction. For example PostOrder 10 with TrxVoidedBy 15 is reported as
            // voided; equal values add no problem.
            if (MyEntity.TrxVoidedBy != 0)  // voided transaction or voiding transaction
            {
                if (MyEntity.TrxVoidedBy > MyEntity.PostOrder
                    || MyEntity.Original.TrxVoidedBy > MyEntity.Original.PostOrder)
                    // editing a voided transaction
                    problemList.Add(new SPDValidations.VoidTransactionProblem(ProblemSeverity.Error, "TrxVoidedBy",
                                                    "Voided transactions cannot be edited"));
                else if (MyEntity.TrxVoidedBy < MyEntity.PostOrder
                         || MyEntity.Original.TrxVoidedBy < MyEntity.Original.PostOrder)
                    // editing a voiding transaction
                    problemList.Add(new SPDValidations.VoidTransactionProblem(ProblemSeverity.Error, "TrxVoidedBy",
                                                    "Voiding transactions cannot be edited"));
            }

            // HadNoErrors covers the whole list, so errors added before this call also make it
            // return false.
            return problemList.HadNoErrors;
        }

        protected bool ValidateDeletingVoidedTransactions()
        {
            // Only a voided transaction, with TrxVoidedBy larger than PostOrder, is blocked, by
            // throwing; a voiding transaction or one never voided passes and the method returns
            // true.
            if ((MyEntity.TrxVoidedBy != 0)
                && (MyEntity.TrxVoidedBy > MyEntity.PostOrder))
            {
                throw new InvalidOperationException("Voided transactions cannot be deleted");
            }
            return true;
        }

        private void ValidateDetailsAreUsed(Sage.Zenvato.Domain.ValidationProblemList problemList)
        {
            // Each line reports into the same problem list.
            foreach (TransactionDetail transactionDetail in AllTransactionLines)
                transactionDetail.ValidateDetailIsUsed(problemList);
        }

        /// <summary>
        /// adding a server side ValidateRetainageSupported method that returns a validation error if the transaction is a modified transaction or the transaction being deleted
        /// contains retainage. This method is being inserted here for the logic to be consistent across PO,SO, Inventory Assemblies,
        /// Inventory Adjustments, Inventory Transfers, Inventory Multi Adjustments, Credit Memo's
        /// </summary>
        /// <param name="problemList"></param>
        /// <param name="retainage"></param>
        /// <returns></returns>
        public bool ValidateRetainageSupported(Sage.Zenvato.Domain.ValidationProblemList problemList, SPDCG.IEntityList retainage)
        {
            //Validation checks on the original trx first
            if (ValidateOriginalTrxHasRetainage(problemList))
            {
                //Validation checks on the modified trx next
                ValidateModifiedTrxHasRetainage(problemList, retainage);
            }

            // The modified-transaction check runs only when the list still had no errors after the
            // original check, so one retainage error is reported at most from that stage; the
            // returned value reflects every error in the list.
            return problemList.HadNoErrors;
        }

        public bool ValidateOriginalTrxHasRetainage(Sage.Zenvato.Domain.ValidationProblemList problemList)
        {
            // Scans the Original lines and adds one error at the first retainage row, then stops;
            // lines added in this edit are not looked at here.
            foreach (PTBL.TransactionDetail det in MyEntity.Original.TransactionDetails)
            {
                if (det.RowType == PTDT.JrnlRowType.Retainage)
                {
                    problemList.Add(new SPDValidations.UnsupportedFeatureProblem(ProblemSeverity.Error, "WithholdRetainageLines",
                                                    "Currently, Transactions involving retainage cannot be saved using the .NET SDK."));
                    break;
                }
            }

            return problemList.HadNoErrors;
        }

        public bool ValidateModifiedTrxHasRetainage(Sage.Zenvato.Domain.ValidationProblemList problemList, SPDCG.IEntityList retainage)
        {
            // A non-empty retainage list is an error by itself. Otherwise each line that supports
            // jobs and names a job has that job loaded; a job with a retainage percent above zero
            // adds one error and ends the scan, and a job that fails to load leaves job1 null and
            // is skipped.
            if (retainage != null && retainage.Count > 0)
            {
                problemList.Add(new SPDValidations.UnsupportedFeatureProblem(ProblemSeverity.Error, "AllTransactionLines",
                "Transactions involving retainage cannot currently be saved or deleted using the .NET SDK."));
            }
            else
            {
                foreach (TransactionDetail line in AllTransactionLines)
                {
                    ISupportsJobs job = line as ISupportsJobs;
                    if (job != null)
                    {
                        if (job.JobReference != null && !job.JobReference.IsEmpty)
                        {
                            Job job1 = null;
                            this.Context.Factories.JobFactory.TryLoad(job.JobReference, out job1);
                            if (job1 != null && job1.MyEntity.RetainagePercent > 0m)
                            {
                                problemList.Add(new SPDValidations.UnsupportedFeatureProblem(ProblemSeverity.Error, "AllTransactionLines",
                                    "Transactions involving retainage cannot currently be saved or deleted using the .NET SDK."));
                                break;
                            }
                        }

                    }
                }
            }

            return problemList.HadNoErrors;
        }
        #endregion

        #region Private/Protected Methods
        /// <summary>
        /// Only lines with an empty account get the given account, and only when they carry no
        /// inventory item reference; lines with their own account or an item keep what they have.
        /// </summary>
        protected virtual void UpdateTransactionDetailsAccountReference(EntityReference<Account> accountRef)
        {
            foreach (TransactionDetail transactionDetail in AllTransactionLines)
            {
                if (transactionDetail.AccountReference.IsEmpty)
                {
                    IInventoryItemReference inventoryItem = transactionDetail as IInventoryItemReference;
                    if (inventoryItem == null || inventoryItem.InventoryItemReference.IsEmpty)
                        transactionDetail.AccountReference = accountRef;
                }
            }
        }

        protected void AssignRowNumbers()
        {
            // Numbers rows in four passes sharing one counter, so numbers run on from pass to
            // pass: non-taxable normal lines, then every sales tax row, then taxable lines other
            // than the main row and other than COGS, inventory charge, sales tax, freight and
            // discount rows, then the first freight row. Example where all lines implement
            // ISalesTaxableLine: a main row, two item lines numbered 1, one tax row and one
            // freight row give tax 1, items 2 and 3, freight 4, main row still 0.
            int rowNumber = 0;
            foreach (TransactionDetail transactionDetail in AllTransactionLines)
            {
                if (transactionDetail.IsNormalLine) // distribution is a normal row
                {
                    if (!(transactionDetail is ISalesTaxableLine))
                    {
                        transactionDetail.RowNumber = (uint)(++rowNumber);
                    }
                }
            }

            foreach (TransactionDetail transactionDetail in AllTransactionLines)
            {

                if (transactionDetail.RowType == PTDT.JrnlRowType.SalesTax)
                {
                    transactionDetail.RowNumber = (uint)(++rowNumber);
                }
            }

            foreach (TransactionDetail transactionDetail in AllTransactionLines)
            {
                // Skips only a Normal row still numbered 0, which is how the main row is marked.
                if (transactionDetail.RowNumber != 0 || transactionDetail.RowType != PTDT.JrnlRowType.Normal)
                {
                    if (transactionDetail is ISalesTaxableLine)
                    {
                        switch (transactionDetail.RowType)
                        {
                            case PTDT.JrnlRowType.COGS:
                            case PTDT.JrnlRowType.InventoryCharge:
                            case PTDT.JrnlRowType.SalesTax:
                            case PTDT.JrnlRowType.Freight:
                            case PTDT.JrnlRowType.Discount:
                                break;
                            default:
                                transactionDetail.RowNumber = (uint)(++rowNumber);
                                break;
                        }
                    }
                }
            }

            foreach (TransactionDetail transactionDetail in AllTransactionLines)
            {
                if (transactionDetail.RowType == PTDT.JrnlRowType.Freight)
                {
                    transactionDetail.RowNumber = (uint)(++rowNumber);
                    // Only the first freight row gets a number; any further freight row keeps the
                    // number it had.
                    break;
                }
            }
        }

        protected virtual void UpdateTransaction()
        {
            // Sums distribution rows (Normal with row number above 0, so the main row is left out)
            // plus sales tax, freight, discount and retainage rows; COGS and other row types don't
            // count. Each line also takes the transaction date on the way. Example: distributions
            // 100 and 50 with a tax row of 12 give Amount 162.
            decimal amount = 0;
            foreach (TransactionDetail transactionDetail in AllTransactionLines)
            {
                transactionDetail.Date = Date;

                switch (transactionDetail.RowType)
                {
                    case PTDT.JrnlRowType.Normal:
                        if (transactionDetail.RowNumber > 0)
                        {
                            amount += transactionDetail.Amount;
                        }
                        break;
                    case PTDT.JrnlRowType.SalesTax:
                    case PTDT.JrnlRowType.Freight:
                    case PTDT.JrnlRowType.Discount:
                    case PTDT.JrnlRowType.Retainage:
                        amount += transactionDetail.Amount;
                        break;
                    default:
                        break;
                }
            }
            // Assigning through the property posts a change only when the total actually differs.
            Amount = amount;
        }

        protected virtual TransactionDetail UpdateMainTransactionDetail()
        {
            TransactionDetail mainTransactionDetail = MainRow;
            // The main row is set to the negated total and the transaction's account, so Amount
            // 162 gives it -162; without a main row the detail is returned untouched.
            if (MyEntity.UsesMainRow)
            {
                mainTransactionDetail.Amount = -Amount;
                mainTransactionDetail.AccountReference = AccountReference;
            }
            return mainTransactionDetail;
        }



        private TransactionDetail CreateNewDistribution()
        {
            // Creates a detail of the list's item type through the factory; it isn't added to the
            // lines here.
            return Context.Factories.TransactionDetailFactory.Create(AllTransactionLines.ItemType);
        }

        private TransactionDetail CreateNewDistribution(object initializingData)
        {
            // Same as above, but the factory builds the detail from the initializing data.
            return Context.Factories.TransactionDetailFactory.Create(initializingData);
        }


        protected virtual TransactionDetail CreateMainRow()
        {
            // The main row is marked by row number 0 and type Normal, which MainRow and
            // AssignRowNumbers rely on, and unlike the distribution helpers it is added to the
            // lines at once.
            TransactionDetail transactionDetail = this.CreateNewDistribution();

            transactionDetail.RowNumber = 0;
            transactionDetail.RowType = PTDT.JrnlRowType.Normal;
            AllTransactionLines.Add(transactionDetail);
            return transactionDetail;
        }

        public virtual TransactionDetail CreateNormalDistribution()
        {
            // Row number 1 marks the detail as a distribution rather than the main row, so
            // UpdateTransaction counts it; the caller adds it to the lines, and AssignRowNumbers
            // gives its final number.
            TransactionDetail transactionDetail = this.CreateNewDistribution();
            transactionDetail.RowNumber = 1;
            transactionDetail.RowType = PTDT.JrnlRowType.Normal;
            return transactionDetail;
        }

        public virtual TransactionDetail CreateNormalDistribution(object initializingData)
        {
            TransactionDetail transactionDetail = CreateNewDistribution(initializingData);
            transactionDetail.RowNumber = 1;
            transactionDetail.RowType = PTDT.JrnlRowType.Normal;
            return transactionDetail;
        }



        protected virtual TransactionDetail UpdateFreightDistribution(decimal freight, EntityReference<Account> freightAccountReference)
        {
            // Reuses the first freight row if one exists, else creates one with row number 1.
            // Description, amount and account are set before a new row is appended, so the row is
            // complete when it joins the list; an existing row is updated in place.
            TransactionDetail freightDistributionDetail = null;
            for (int i = 0; i < AllTransactionLines.Count; i++)
            {
                TransactionDetail transactionDetail = (TransactionDetail)(AllTransactionLines[i]);
                if (transactionDetail.RowType == PTDT.JrnlRowType.Freight)
                {
                    freightDistributionDetail = transactionDetail;
                    break;
                }
            }
            bool addingDistribution = null == freightDistributionDetail;
            if (null == freightDistributionDetail)
            {
                freightDistributionDetail = this.CreateNewDistribution();
                freightDistributionDetail.RowNumber = 1;
                freightDistributionDetail.RowType = PTDT.JrnlRowType.Freight;
            }
            freightDistributionDetail.Description = "Freight Amount";
            freightDistributionDetail.Amount = freight;
            freightDistributionDetail.AccountReference = freightAccountReference;
            if (addingDistribution)
            {
                AllTransactionLines.Add(freightDistributionDetail);
            }
            return freightDistributionDetail;
        }

        protected virtual decimal GetFreightAmount()
        {
            // Only the first freight row is read, so the result is 0 when none exists.
            decimal freightAmount = 0;
            foreach (TransactionDetail transactionDetail in AllTransactionLines)
            {
                if (transactionDetail.RowType == PTDT.JrnlRowType.Freight)
                {
                    freightAmount = transactionDetail.Amount;
                    break;
                }
            }
            return freightAmount;
        }

        protected virtual EntityReference<Account> GetFreightAccount()
        {
            // Starts from the company's default inventory freight account and replaces it with the
            // first freight row's account when such a row exists.
            EntityReference<Account> accountRef = Context.Defaults.Inventory.FreightAccountReference;
            foreach (TransactionDetail transactionDetail in AllTransactionLines)
            {
                if (transactionDetail.RowType == PTDT.JrnlRowType.Freight)
                {
                    accountRef = transactionDetail.AccountReference;
                    break;
                }
            }
            return accountRef;
        }

        protected virtual TransactionDetail CreateSalesTaxDistribution(SalesTaxAgency agency, decimal tax)
        {
            // A new tax row starts at row number 0 with an empty description; CalculateSalesTax
            // later fills in amount, description and account, and AssignRowNumbers numbers it.
            TransactionDetail transactionDetail = this.CreateNewDistribution();
            transactionDetail.RowNumber = 0;
            transactionDetail.RowType = PTDT.JrnlRowType.SalesTax;
            transactionDetail.Description = string.Empty;
            return transactionDetail;
        }

        protected virtual decimal GetSalesTaxAmount()
        {
            // Unlike freight, every sales tax row is added in, one per agency.
            decimal salesTaxAmount = 0;
            foreach (TransactionDetail transactionDetail in AllTransactionLines)
            {
                if (transactionDetail.RowType == PTDT.JrnlRowType.SalesTax)
                {
                    salesTaxAmount += transactionDetail.Amount;
                }
            }
            return salesTaxAmount;
        }



        protected EntityReference<Account> DefaultNonItemAccountFromCustomerReference(EntityReference<Customer> customerRef)
        {
            // Returns null for an empty customer reference; otherwise loads the customer and uses
            // its usual sales account.
            EntityReference<Account> account = null;
            if (!customerRef.IsEmpty)
            {
                account = Context.Factories.CustomerFactory.Load(customerRef).UsualSalesAccountReference;
            }

            return account;
        }

        protected EntityReference<Account> DefaultNonItemAccountFromVendorReference(EntityReference<Vendor> vendorRef)
        {
            // Returns null for an empty vendor reference; otherwise loads the vendor and uses its
            // expense account.
            EntityReference<Account> account = null;
            if (!vendorRef.IsEmpty)
            {
                account = Context.Factories.VendorFactory.Load(vendorRef).ExpenseAccountReference;
            }

            return account;
        }
        #endregion

        #region Overrided Methods

        protected override void OnPropertyChanged(string propertyName)
        {
            // An account change refreshes the main row's amount and account; a date change reruns
            // UpdateTransaction, which stamps the new date on every line and recomputes the total.
            // The base handler runs afterwards in both cases.
            switch (propertyName)
            {
                case "AccountReference":
                    UpdateMainTransactionDetail();
                    break;
                case "Date":
                    UpdateTransaction();
                    break;
            }

            base.OnPropertyChanged(propertyName);
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Update the details with the transaction date prior to saving the Transaction.
        /// This has to be done prior to save because the edits on the date are not (automatically)
        /// flowed to the Details in all cases.
        /// (e.g. setting Date on an AR Trx results in recalculating Payment Terms on the Trx, but this value
        ///  is never passed down to the details)
        /// </summary>
        private void UpdateDetailsDate()
        {
            // Every line, the main row and tax rows included, gets the header date.
            int detailCount = AllTransactionLines.Count;
            for (int index = 0; index < detailCount; index++)
            {
                ((TransactionDetail)AllTransactionLines[index]).Date = Date;
            }
        }

        /// <summary>
        /// Removes the unused freight distribution.
        /// </summary>
        private void RemoveUnusedFreightDistribution()
        {
            // Applies only to types that support freight. Walking from the end, the loop stops at
            // the first freight row it meets: a nonzero one is kept, a zero one is deleted from
            // the wrapped entity's details, and any earlier freight row is left as it is.
            if (this is ISupportsFreight)
            {
                for (int transactionDetailIndex = AllTransactionLines.Count - 1; transactionDetailIndex >= 0; transactionDetailIndex--)
                {
                    TransactionDetail transactionDetail = (TransactionDetail)AllTransactionLines[transactionDetailIndex];
                    if (transactionDetail.RowType == PTDT.JrnlRowType.Freight)
                    {
                        if (transactionDetail.Amount != 0)
                            break;
                        MyEntity.TransactionDetails.Delete(transactionDetail.MyEntity);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Removes the sales tax rows that have a zero amount.
        /// </summary>
        protected void RemoveUnusedSalesTaxRows()
        {
            // The flag makes IsReadyForRecalculation false, so any recalculation triggered while
            // rows are deleted is skipped; finally resets it even when a delete throws. Walking
            // backward keeps the indices still to be visited valid if a deletion shrinks the list.
            m_updatingTaxLines = true;
            try
            {
                if (this is ISalesTaxable)
                {
                    for (int transactionDetailIndex = AllTransactionLines.Count - 1;
                         transactionDetailIndex >= 0;
                         transactionDetailIndex--)
                    {
                        TransactionDetail transactionDetail = (TransactionDetail)AllTransactionLines[transactionDetailIndex];
                        if (transactionDetail.RowType == PTDT.JrnlRowType.SalesTax)
                        {
                            if (transactionDetail.Amount == 0)
                                MyEntity.TransactionDetails.Delete(transactionDetail.MyEntity);
                        }
                    }
                }
            }
            finally
            {
                m_updatingTaxLines = false;
            }
        }

        protected virtual void OnCustomerReferenceChanged(EntityReference<Customer> custRef)
        {
            // Acts only when a customer with that Guid exists. The transaction description keeps
            // at most the first 30 characters of the name, while the main row gets the full name;
            // a 45-character name is cut to 30 on the transaction.
            if (true == PTBL.Customer.DoesCustomerExist(custRef.Guid))
            {
                string custName = Context.Factories.CustomerFactory.Load(custRef).Name;
                MyEntity.Description = (custName.Length > 30) ? custName.Substring(0, 30) : custName;
                MainRow.Description = custName;
            }
        }

        protected virtual void OnVendorReferenceChanged(EntityReference<Vendor> vendRef)
        {
            // Acts only when a vendor with that Guid exists, with the same 30-character cut on the
            // transaction description and the full name on the main row.
            if (true == PTBL.Vendor.DoesVendorExist(vendRef.Guid))
            {
                string vendName = Context.Factories.VendorFactory.Load(vendRef).Name;
                MyEntity.Description = (vendName.Length > 30) ? vendName.Substring(0, 30) : vendName;
                MainRow.Description = vendName;
            }
        }

        /// <summary>
        /// Overridden to maintain the internal m_beingMarkedForDeletion flag.
        /// </summary>
        public override void MarkForDeletion()
        {
            // The flag stops recalculation while the base marks the entity for deletion; finally
            // clears it even if marking throws.
            try
            {
                m_beingMarkedForDeletion = true;
                base.MarkForDeletion();
            }
            finally
            {
                m_beingMarkedForDeletion = false;
            }
        }

        /// <summary>
        /// Gets or sets the main account number.
        /// </summary>
        /// <value>The main account number.</value>
        public int MainAccountNumber
        {
            get { return MyEntity.GLAcntNumber; }
            set
            {
                // Setting the number goes through AccountReference, so the stored number, the
                // cached reference and the change notification stay consistent.
                AccountReference =
                    EntityReference.Create<Account>(new SBDTypes.KeyInfo<int>(value));
            }
        }

        /// <summary>
        /// This method is called when the InnerList of the TransactionDetails collection is rebuilt.
        /// This gets invoked within the framework to set up some internal housekeeping.
        /// </summary>
        protected void TransactionDetails_ListChanged(object sender, ListChangedEventArgs e)
        {
            OnTransactionDetails_ListChanged(sender, e);
        }
        /// <summary>
        /// This is a hook for the domain layer to pick up changes to child transaction details.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event args.</param>
        protected virtual void OnTransactionDetails_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Additions and property changes are routed to the detail hooks by index; deletions
            // and moves are ignored here, and removals are handled through
            // TransactionDetails_RemovedItem, whose arguments carry the removed item.
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    OnDetailAdded(e.NewIndex);
                    break;

                case ListChangedType.ItemChanged:
                    // The index is resolved against AllTransactionLines, so it must match
                    // positions in the domain line list.
                    OnDetailUpdated(AllTransactionLines[e.NewIndex] as TransactionDetail, e.PropertyDescriptor.Name);
                    break;

                case ListChangedType.ItemDeleted:
                case ListChangedType.ItemMoved:
                    break;

                default:
                    break;
            }
        }
        /// <summary>
        /// This method is called when an item was removed to the Business Logic Layer's TransactionDetails collection
        /// at the BLL layer.  This gets invoked within the framework to set up some internal housekeeping.
        /// </summary>
        protected void TransactionDetails_RemovedItem(object sender, SBD.Collections.Generic.RemoveItemEventArgs e)
        {
            OnDetailRemoved(e);
        }
        public virtual void OnDetailUpdated(TransactionDetail detail, string propertyName)
        {
            // Only distribution rows trigger recalculation, and only when their amount or sales
            // tax type changes; edits to tax, freight or main rows, such as those made by
            // recalculation itself, don't start another pass.
            if (detail.RowNumber > 0 && detail.RowType == PTDT.JrnlRowType.Normal) // normal row(distribution)
            {
                if (propertyName == "Amount" ||
                    propertyName == "SalesTaxType")
                {
                    RefreshTransactionData();
                }
            }
        }
        public virtual void OnDetailAdded(int newIndex)
        {
            // Nothing is recalculated or numbered on a deleted transaction. Adding a tax or
            // freight row doesn't recalculate, so rows added by tax and freight updates don't
            // start another pass; any other row does.
            if (!MyEntity.IsDeleted)
            {
                // A new distribution gets one more than the highest number seen so far: after
                // PostLoad found 5, the next added distribution gets 6 and the one after it 7.
                TransactionDetail modifiedDetail = AllTransactionLines[newIndex] as TransactionDetail;
                if (modifiedDetail.RowType != PTDT.JrnlRowType.SalesTax && modifiedDetail.RowType != PTDT.JrnlRowType.Freight)
                {
                    // In this case, we will just mark it as updated so that tax lines will get recalculated.
                    RefreshTransactionData();
                }

                // assign a correct distribution number
                if (MyEntity.UsesDistributionNumber &&
                    modifiedDetail.RowNumber > 0 &&
                    modifiedDetail.RowType == PTDT.JrnlRowType.Normal &&
                    modifiedDetail.MyEntity.IsAdded)
                    modifiedDetail.DistributionNumber = ++m_lastDistributionNumber;
            }
        }
        public void OnDetailRemoved(SBD.Collections.Generic.RemoveItemEventArgs args)
        {
            TransactionDetail removedItem = args.Item as TransactionDetail;

            // Recalculates when the removed item isn't a transaction detail (null after the cast)
            // or is a distribution; removing the main row, a tax row or a freight row doesn't.
            if (null == removedItem
                || (null != removedItem
                    && removedItem.RowNumber > 0
                    && removedItem.RowType == PTDT.JrnlRowType.Normal))
                RefreshTransactionData();
        }

        #endregion Internal Methods

        #region Recalculation Methods

        protected bool IsReadyForRecalculation
        {
            get
            {
                // Recalculation is off while the entity is deleted, while tax rows are being
                // changed and while it is being marked for deletion; RefreshTransactionData,
                // UpdateTaxLines and CalculateSalesTax check this first.
                return !IsDeleted &&
                       !m_updatingTaxLines &&
                       !m_beingMarkedForDeletion;
            }
        }

        protected void RefreshTransactionData()
        {
            // The order matters: tax rows are first matched to the agency count, then priced;
            // UpdateTransaction totals them into Amount, AssignRowNumbers numbers the rows, and
            // UpdateMainTransactionDetail offsets the new Amount. Pricing before resizing would
            // index tax rows that don't exist yet, and updating the main row before the total
            // would leave it at the old amount.
            if (IsReadyForRecalculation)
            {
                if (this is ISalesTaxable)
                {
                    UpdateTaxLines();
                    CalculateSalesTax();
                }
                UpdateTransaction();
                AssignRowNumbers();
                UpdateMainTransactionDetail();
            }
        }

        protected virtual void UpdateTaxLines()
        {
            if (IsReadyForRecalculation)
            {
                try
                {
                    // The flag is held for the whole resize and cleared in finally, so rows added
                    // or deleted here don't trigger recalculation, and CalculateSalesTax, which
                    // runs next, finds it cleared again.
                    m_updatingTaxLines = true;
                    if (this is ISalesTaxable)
                    {
                        List<TransactionDetail> taxLines;
                        int taxableLineCount;
                        GetSalesTaxLines(out taxLines, out taxableLineCount);

                        int agencyCount = 0;
                        // The target is the tax code's agency count, or 0 when no line is taxable
                        // or no code is set, in which case every tax row is removed.
                        if (taxableLineCount > 0 && !((ISalesTaxable)this).SalesTaxCodeReference.IsEmpty)
                        {
                            SalesTaxCode code = ((ISalesTaxable)this).SalesTaxCodeReference.Load(Context);
                            agencyCount = code.SalesTaxAgencies.Count;
                        }

                        // Adjust the number of tax lines to match the number of agencies
                        while (agencyCount != taxLines.Count)
                        {
                            // Deletes from the end of the tax row list or appends blank tax rows
                            // until the counts match; with three tax rows and a two-agency code,
                            // the last tax row is deleted once.
                            if (agencyCount < taxLines.Count)
                            {
                                int deleteIndex = taxLines.Count - 1;
                                MyEntity.TransactionDetails.Delete(taxLines[deleteIndex].MyEntity);
                                taxLines.Remove(taxLines[deleteIndex]);
                            }
                            else if (agencyCount > taxLines.Count)
                            {
                                TransactionDetail newTaxLine = this.CreateSalesTaxDistribution(null, 0);
                                AllTransactionLines.Add(newTaxLine);
                                taxLines.Add(newTaxLine);
                            }
                        }
                    }
                }
                finally
                {
                    m_updatingTaxLines = false;
                }
            }
        }

        private void GetSalesTaxLines(out List<TransactionDetail> salesTaxLines, out int taxableLineCount)
        {
            // Tax rows are collected in list order. When the transaction uses a main row, rows
            // numbered 0 are not counted as taxable, so the main row never counts; freight and
            // Normal rows count only with a nonzero amount. Non-taxable transactions get an empty
            // list and a count of 0.
            salesTaxLines = new List<TransactionDetail>();
            taxableLineCount = 0;
            if (this is ISalesTaxable)
            {
                for (int lineIndex = 0; lineIndex < AllTransactionLines.Count; lineIndex++)
                {
                    TransactionDetail transactionDetail = AllTransactionLines[lineIndex] as TransactionDetail;
                    if (PTDT.JrnlRowType.SalesTax == transactionDetail.RowType)
                    {
                        salesTaxLines.Add(transactionDetail);
                    }
                    else if (!MyEntity.UsesMainRow || 0 < transactionDetail.RowNumber)
                    {
                        if (PTDT.JrnlRowType.Freight == transactionDetail.RowType ||
                            PTDT.JrnlRowType.Normal == transactionDetail.RowType)
                        {
                            if (transactionDetail.Amount != 0)
                            {
                                taxableLineCount++;
                            }
                        }
                    }
                }
            }
        }

        private List<TransactionDetail> CollateSalesTaxLines(SalesTaxCode taxCode, out int taxableLineCount)
        {
            List<TransactionDetail> salesTaxLines = null;
            taxableLineCount = 0;
            // Reorders the tax rows so the row at index i belongs to agency i. Each search starts
            // at the agency's own index, so rows placed for earlier agencies are never taken
            // again; preference goes to a row tied to the agency, then one with no agency, then
            // one with a zero amount, and if none is found that position is left as is. Example:
            // rows for B then A with the code listing A then B end as A at 0, B at 1.
            GetSalesTaxLines(out salesTaxLines, out taxableLineCount);

            // make sure the tax lines are in the same order as the agencies
            if (salesTaxLines.Count > 0)
            {
                for (int agencyIndex = 0; agencyIndex < taxCode.SalesTaxAgencies.Count; agencyIndex++)
                {
                    SalesTaxAgency agency = taxCode.SalesTaxAgencies[agencyIndex];

                    // make sure we are using the correct tax line for this agency
                    int taxLineIndex = salesTaxLines.FindIndex(agencyIndex,
                        td => ((ISalesTaxableLine)td).SalesTaxAgencyReference == agency.Key);
                    if (taxLineIndex < 0)
                    {
                        // the next open (actually it should be the next for this agency since we are processing line-by-line in agency order)
                        taxLineIndex = salesTaxLines.FindIndex(agencyIndex,
                            td => ((ISalesTaxableLine)td).SalesTaxAgencyReference.IsEmpty);
                        if (taxLineIndex < 0)
                        {
                            taxLineIndex = salesTaxLines.FindIndex(agencyIndex, td => td.Amount == 0);
                            if (taxLineIndex < 0)
                            {
                                // this should never happen, but we'll just continue processing
                                continue;
                            }
                        }
                    }
                    if (taxLineIndex >= 0 && taxLineIndex != agencyIndex)
                    {
                        TransactionDetail td = salesTaxLines[taxLineIndex];
                        salesTaxLines.Remove(td);
                        salesTaxLines.Insert(agencyIndex, td);
                    }
                }
            }
            return salesTaxLines;
        }

        protected virtual void CalculateSalesTax()
        {
            // Prices tax in two passes. The first adds up the unrounded tax of every agency into
            // taxAmountSum and rounds it to currency; the second recomputes each agency's tax,
            // scales it by rounded over unrounded total and writes it negated to that agency's
            // row. The last agency instead receives whatever makes the rows add up to the negated
            // rounded total, so rounding differences land on the last row.
            if (IsReadyForRecalculation)
            {
                if (!(this is ISalesTaxable))
                    return;	// by this point, we know we ought to be able to assume the presence of ISalesTaxable and SalesTaxCodeReference
                if (((ISalesTaxable)this).SalesTaxCodeReference.IsEmpty)
                    return;	// a tax code is required to calculate

                // Tax rows are read by agency index, so there must be at least as many rows as
                // agencies; UpdateTaxLines sets that up before RefreshTransactionData calls this.
                SalesTaxCode taxCode = ((ISalesTaxable)this).SalesTaxCodeReference.Load(Context);
                int taxableLineCount = 0;
                List<TransactionDetail> salesTaxLines = CollateSalesTaxLines(taxCode, out taxableLineCount);

                TransactionDetail salesTaxTransactionDetail = null;

                decimal taxableAmountForTotal = 0;

                decimal taxAmountSum = 0;

                decimal salesTaxAmountInCents = 0;
                decimal salesTaxAmountInCentsTotal = 0;

                if (salesTaxLines.Count > 0)
                {
                    // Only distribution rows whose sales tax type is marked taxable contribute.
                    // Per-line agencies add the tax of each such line; total-based agencies tax
                    // the accumulated negated sum of AmountForTax; freight joins one or the other
                    // when the code applies to freight.
                    for (int agencyIndex = 0; agencyIndex < taxCode.SalesTaxAgencies.Count; agencyIndex++)
                    {
                        decimal taxAmount = 0;
                        taxableAmountForTotal = 0;

                        SalesTaxAgency agency = taxCode.SalesTaxAgencies[agencyIndex];
                        for (int lineIndex = 0; lineIndex < AllTransactionLines.Count; lineIndex++)
                        {
                            TransactionDetail transactionDetail = AllTransactionLines[lineIndex] as TransactionDetail;
                            ISalesTaxableLine salesTaxableLine = transactionDetail as ISalesTaxableLine;

                            if (salesTaxableLine != null)
                            {
                                // SalesTaxType is used as a one-based index into the sales type
                                // table.
                                bool bSalesTaxTypeIsTaxable = PTBL.ARDefaults.Instance.SalesType[salesTaxableLine.SalesTaxType - 1].Taxable;
                                if ((0 < transactionDetail.RowNumber)
                                    && (PTDT.JrnlRowType.Normal == transactionDetail.RowType)
                                    && bSalesTaxTypeIsTaxable)
                                {
                                    taxableAmountForTotal -= salesTaxableLine.AmountForTax;

                                    if (salesTaxableLine.AmountForTax != 0)
                                    {
                                        if (agency.RateCalculation.ApplyToEachTaxableLine)
                                        {
                                            taxAmount = agency.CalculateTax(-salesTaxableLine.AmountForTax);
                                            taxAmountSum += taxAmount;
                                        }
                                    }
                                }
                            }
                        }
                        if (taxCode.AppliesToFreight && (this is ISupportsFreight))
                        {
                            if (agency.RateCalculation.ApplyToEachTaxableLine)
                            {
                                taxAmount = agency.CalculateTax(-((ISupportsFreight)this).FreightAmount);
                                taxAmountSum += taxAmount;
                            }
                            else
                                taxableAmountForTotal -= ((ISupportsFreight)this).FreightAmount;
                        }
                        if (agency.RateCalculation.ApplyToTotalTaxableSales)
                        {
                            taxAmount = agency.CalculateTax(taxableAmountForTotal);
                            taxAmountSum += taxAmount;
                        }
                    }

                    // This rounded figure is the total the tax rows will add up to, negated; it
                    // also seeds the running total used for the last row.
                    salesTaxAmountInCents = new SBDTypes.Currency(taxAmountSum);
                    salesTaxAmountInCentsTotal = salesTaxAmountInCents;

                    for (int agencyIndex = 0; agencyIndex < taxCode.SalesTaxAgencies.Count; agencyIndex++)
                    {
                        decimal taxAmount = 0;
                        taxableAmountForTotal = 0;

                        salesTaxTransactionDetail = salesTaxLines[agencyIndex];
                        // The row's amount is reset to 0 before its share is written.
                        salesTaxTransactionDetail.Amount = 0;

                        SalesTaxAgency agency = taxCode.SalesTaxAgencies[agencyIndex];

                        for (int lineIndex = 0; lineIndex < AllTransactionLines.Count; lineIndex++)
                        {
                            TransactionDetail transactionDetail = AllTransactionLines[lineIndex] as TransactionDetail;
                            ISalesTaxableLine salesTaxableLine = transactionDetail as ISalesTaxableLine;

                            if (salesTaxableLine != null)
                            {
                                bool bSalesTaxTypeIsTaxable = PTBL.ARDefaults.Instance.SalesType[salesTaxableLine.SalesTaxType - 1].Taxable;
                                if ((0 < transactionDetail.RowNumber)
                                    && (PTDT.JrnlRowType.Normal == transactionDetail.RowType)
                                    && bSalesTaxTypeIsTaxable)
                                {
                                    taxableAmountForTotal -= salesTaxableLine.AmountForTax;

                                    if (salesTaxableLine.AmountForTax != 0)
                                    {
                                        if (agency.RateCalculation.ApplyToEachTaxableLine)
                                        {
                                            taxAmount += agency.CalculateTax(-salesTaxableLine.AmountForTax);
                                        }
                                    }
                                }
                            }
                        }

                        if (taxCode.AppliesToFreight && (this is ISupportsFreight))
                        {
                            if (agency.RateCalculation.ApplyToEachTaxableLine)
                            {
                                taxAmount += agency.CalculateTax(-((ISupportsFreight)this).FreightAmount);
                                // The first pass has already counted freight in the rounded
                                // total.
                            }
                            else
                                taxableAmountForTotal -= ((ISupportsFreight)this).FreightAmount;
                        }
                        if (agency.RateCalculation.ApplyToTotalTaxableSales)
                        {
                            taxAmount = agency.CalculateTax(taxableAmountForTotal);
                        }

                        salesTaxTransactionDetail.Description = agency.Description;

                        // Example with two agencies each taxed 0.333: the rounded total is 0.67,
                        // the first row gets -0.34 and the running total drops to 0.33, so the
                        // last row gets -0.33 and the rows sum to -0.67.
                        if (agencyIndex == taxCode.SalesTaxAgencies.Count - 1)
                        {
                            salesTaxTransactionDetail.Amount = new SBDTypes.Currency(-salesTaxAmountInCentsTotal);
                        }
                        else
                        {
                            // If either the unrounded or the rounded total is zero the share is 0,
                            // which also keeps the ratio from dividing by zero.
                            if (taxAmountSum.Equals(0) || salesTaxAmountInCents.Equals(0))
                            {
                                salesTaxTransactionDetail.Amount = new SBDTypes.Currency(0);
                            }
                            else
                            {
                                // The agency's tax is scaled by rounded-total over raw-total, then
                                // negated and rounded. Example: 0.333 × (0.67 / 0.666) is about
                                // 0.335, which gives -0.34 after rounding. With
                                // ApplyToEachTaxableLine, taxAmount holds the sum of the tax
                                // over all taxable lines.
                                salesTaxTransactionDetail.Amount =
                                    new SBDTypes.Currency(-(taxAmount) * (salesTaxAmountInCents / taxAmountSum));
                            }
                            salesTaxAmountInCentsTotal += salesTaxTransactionDetail.Amount;
                        }

                        // Each tax row takes the agency's account; SetTaxAgency then lets derived
                        // types record the agency on the row.
                        salesTaxTransactionDetail.AccountReference = agency.AccountReference;
                        SetTaxAgency(agency, salesTaxTransactionDetail);
                    }
                }
            }
        }

        protected void LoadLines<T>(SPDC.Generic.EntityList<T> list, Predicate<T> includeWhenMatchesFilter) where T : TransactionDetail
        {
            // Adds each line the predicate accepts to the given list, in line order; a line that
            // is not a T reaches the predicate as null.
            for (int lineIndex = 0; lineIndex < AllTransactionLines.Count; lineIndex++)
            {
                TransactionDetail transactionDetail = AllTransactionLines[lineIndex] as T;

                if (includeWhenMatchesFilter((T)transactionDetail))
                {
                    list.Add((T)transactionDetail);
                }
            }
        }

        /// <summary>
        /// This method can be overridden to set the transaction detail TaxAgency
        /// </summary>
        /// <param name="agency">agency that the salesTaxLine belongs to </param>
        /// <param name="salesTaxLine">salesTaxLine that the taxAgency is set on </param>
        protected virtual void SetTaxAgency(SalesTaxAgency agency, TransactionDetail salesTaxLine)
        {
        }
        #endregion

        #region Save and Delete

        /// <summary>
        /// Processes the saved or updated items.
        /// </summary>
        internal override void SaveInternal()
        {
            try
            {
                // PostAndSave runs first and changes are accepted only if it succeeds; on any
                // failure pending changes are rejected and the error is rethrown as a translated
                // domain exception.
                MyEntity.PostAndSave();

                AcceptChanges(SBD.BatchSequence.None);
            }
            catch (Exception ex)
            {
                RejectChanges();

                throw SPDEx.ExceptionTranslator.TranslateDomainException(this, ex);
            }
        }
        /// <summary>
        /// Processes the deleted items.
        /// </summary>
        protected internal override void DeleteInternal()
        {
            try
            {
                // Same order as saving, but the original exception is rethrown unchanged rather
                // than translated.
                MyEntity.PostAndDelete();
                
                AcceptChanges(SBD.BatchSequence.None);
            }
            catch
            {
                RejectChanges();
                throw;
            }
        }

        public bool ValidateNoSerializedItems(SBD.Collections.EntityList trxDetails,
                                              Sage.Zenvato.Domain.ValidationProblemList problemList)
        {
            // transactions involving serialized inventory items are not supported here
            foreach (PTBL.TransactionDetail detail in trxDetails)
            {
                // Only inventory line items with a nonzero item record number are checked; each
                // such item is loaded to test IsSerializedType, and the first serialized item adds
                // one error and ends the scan.
                PTBL.ILineItemInventoryDetail item = detail as PTBL.ILineItemInventoryDetail;
                if (item != null)
                {
                    if (item.ItemRecordNumber != 0)
                    {
                        PTBL.InventoryItem inventoryItem = new PTBL.InventoryItem();
                        inventoryItem.Load(item.ItemRecordNumber);
                        if (inventoryItem.IsSerializedType)
                        {
                            problemList.Add(new SPDValidations.UnsupportedFeatureProblem(ProblemSeverity.Error, "AllTransactionLines",
                                                                                  "Currently, Transactions involving serialized inventory item " +
                                                                                  "cannot be saved using the .NET SDK."));
                            break;
                        }
                    }
                }
            }

            // HadNoErrors covers the whole list, so earlier problems also make this return false.
            return problemList.HadNoErrors;
        }
        #endregion

        #region Properties

        public override bool IsUpdateAllowed
        {
            // Updates additionally require that the wrapped transaction is not a shadow.
            get { return base.IsUpdateAllowed && !MyEntity.IsAShadow; }
        }

        #endregion

        #region Fields

        /// <summary>
        /// This is an internal mapping of the BLL property names to Domain property names.
        /// It's MUCH faster to initialize a hashtable to do this mapping
        /// then to call ReflectionCache.GetPropertyDescriptors.
        /// NOTE:  The keys are the BLL properties, since this is
        /// used only when a BLL object is being replicated into a Domain entity.
        /// </summary>
        private static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>()
    {
        { "GLAcntNumber", "AccountReference" },
        { "TransactionDetails", "AllTransactionLines" },
        { "MainAmount", "Amount" },
        { "Date", "Date" },
        { "Posted", "IsPosted" },
        { "JournalEx", "JournalEx" },
        { "LastSavedAt", "LastSavedAt" },
        { "Reference", "ReferenceNumber" }
    };
        /// <summary>
        /// Cache for AccountReference, filled on first read and cleared by DetachFromDataSource.
        /// </summary>
        private EntityReference<Account> m_accountReference;
        /// <summary>
        /// Cache for MainRow; null until the main row is found or created.
        /// </summary>
        private TransactionDetail m_mainDetail = null;
        /// <summary>
        /// Highest distribution number seen; PostLoad raises it from saved lines and OnDetailAdded
        /// increments it for each new distribution.
        /// </summary>
        private uint m_lastDistributionNumber = 0;
        /// <summary>
        /// The following happens when a Tax Line is "recalculated".
        /// When a Tax Line is "recalculated", there can be a command-line
        /// of PropertySets on transactions and details which are being logged
        /// as UsersOnly Changes to the records that should not need to be recorded
        /// with the changes.
        /// In order to avoid the commands from flowing to the client, this flag is
        /// set whenever we are updating the TaxLines so that we can avoid the PostPropertySet
        /// at the entity level.
        /// </summary>
        protected bool m_updatingTaxLines = false;

        /// <summary>
        /// Set to <lang cref="true">true</lang> while the transaction is in the process of being marked for deletion.
        /// </summary>
        protected bool m_beingMarkedForDeletion = false;

        #endregion
    }
}
