/*
 * Wraps a business-logic journal entry as a domain general journal entry with detail lines and a
 * reversing flag. The detail list is created lazily over the wrapped detail list; it gives each
 * line its parent and routes list events to the Transaction handlers, and Rows is a filtered view
 * of it. When the entry is reversing, a partner entry is located through a key derived from this
 * entry's journal key, with the partner flag flipped and the period moved by one. PreSave finds or
 * creates the partner and copies this entry into it, and PostSave then saves or deletes that
 * partner. PreDelete finds the partner and PostDelete deletes it, with m_partnerTrx carrying the
 * partner from each pre hook to its post hook. Static helpers translate property paths, filter
 * values, filters and sorts for this level and delegate everything else to Transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SBDFBL = Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;

using System.ComponentModel;
using Sage.Zenvato.Domain.Exceptions;
using Sage.Zenvato.Domain.Validations;
using DataTypes = Sage.Zenvato.DataTypes;
using Factory = Sage.Zenvato.Domain.Factories.GeneralJournalEntryFactory;

using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Domain = Sage.Zenvato.Domain;

namespace Sage.Zenvato.Domain.Entities
{
    using Zenvato = Sage.Zenvato.BusinessLogic;

    /// <summary>
    /// Domain entity containing all the data required to represent a general journal entry and each of its component general journal entry detail items.
    /// </summary>
    /// <pdk:generated version="1.0.0">
    /// <pdk:methods>
    ///   <pdk:method signature="GeneralJournalEntry" />
    /// </pdk:methods>
    /// </pdk:generated>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(Zenvato.GJEntry))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(Factory))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.CollectionDataSinkClass, typeof(Domain.Collections.Generic.TransactionDataSink<>))]
    public class GeneralJournalEntry : Transaction
    {
        /// <summary>
        /// Lazily created domain wrapper over the wrapped GJEntryDetails. It is cleared on detach
        /// so it is rebuilt over the next wrapped entity.
        /// </summary>
        private Domain.Collections.Generic.EntityList<GeneralJournalEntryDetail> m_generalJournalEntryDetails = null;
        /// <summary>
        /// Filtered view over AllTransactionLines, created on first access to Rows and cleared on
        /// detach.
        /// </summary>
        private Domain.Collections.Generic.EntityList<GeneralJournalEntryDetail> m_rows = null;
        /// <summary>
        /// Partner entry found or created in PreSave or PreDelete, then used and reset to null in
        /// PostSave or PostDelete.
        /// </summary>
        private Zenvato.GJEntry m_partnerTrx = null; 

        /// <pdk:generated>
        /// <pdk:constructors>
        ///   <pdk:constructor signature="GeneralJournalEntry(Sage.Zenvato.Domain.CompanyContext,Sage.Zenvato.BusinessLogic.GJEntry)" />
        /// </pdk:constructors>
        /// </pdk:generated>
        internal GeneralJournalEntry(CompanyContext owningContext, Zenvato.GJEntry zenvatoEntity) : 
            base(owningContext, zenvatoEntity)
        { }

        /// <pdk:generated>
        /// <pdk:properties>
        /// <pdk:property name="Key" />
        /// </pdk:properties>
        /// </pdk:generated>      
        
        public new EntityReference<GeneralJournalEntry> Key
        {
            get
            {
                // The cast relies on GenerateKeyFromWrappedEntity below creating the key with this
                // entity type.
                return (EntityReference<GeneralJournalEntry>)KeyAsBaseType;
            }
        }
        
        protected override EntityReference GenerateKeyFromWrappedEntity()
        {
            // The domain key is built from the wrapped entry's own key values.
            return EntityReference.Create<GeneralJournalEntry>(
                WrappedEntity.GetKeys());
        }

        /// <pdk:generated modified="true">
        /// <pdk:properties>
        /// <pdk:property name="MyEntity" />
        /// </pdk:properties>
        /// </pdk:generated>
        
        internal Zenvato.GJEntry MyEntity
        {
            get
            {
                return (Zenvato.GJEntry)base.WrappedEntity;
            }
        }
        /// <pdk:generated modified="true">
        /// <pdk:properties>
        /// <pdk:property name="GeneralJournalEntryDetails" />
        /// </pdk:properties>
        /// </pdk:generated>
        public Domain.Collections.Generic.EntityList<GeneralJournalEntryDetail> GeneralJournalEntryDetails
        {
            get
            {
                if (m_generalJournalEntryDetails == null)
                {
                    // The field is assigned before SetParentForLineItems runs. That call reads
                    // this property, so it gets the new list instead of recursing into creation
                    // again.
                    m_generalJournalEntryDetails = new Domain.Collections.Generic.EntityList<GeneralJournalEntryDetail>(
                            Context, 
                            MyEntity.GJEntryDetails);
                    SetParentForLineItems();    // if we don't do this, we run into problems in the DataView SaveAndReload scenario in C#.
                    // Handlers are attached only when the list is created, so each new list after
                    // a detach gets its own subscription exactly once.
                    m_generalJournalEntryDetails.ListChanged += new ListChangedEventHandler(TransactionDetails_ListChanged);
                    m_generalJournalEntryDetails.RemovedItem += new EventHandler<RemoveItemEventArgs>(TransactionDetails_RemovedItem);
                }
                return m_generalJournalEntryDetails;
            }
        }

        /// <pdk:generated modified="true">
        /// <pdk:properties>
        /// <pdk:property name="IsReversingTransaction" />
        /// </pdk:properties>
        /// </pdk:generated>
        public bool IsReversingTransaction
        {
            get
            {
                // The flag is read straight from the wrapped entry's IsReversed, so there is no
                // cached copy to keep in sync.
                return MyEntity.IsReversed;
            }
            set
            {
                try
                {
                    // An unchanged value is ignored, so no property notification is sent.
                    if (this.IsReversingTransaction != value)
                    {
                        MyEntity.IsReversed = value;
                        PostPropertySet("IsReversingTransaction", value);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure from the wrapped setter or the notification is rethrown as a
                    // translated domain exception.
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }
        /// <pdk:generated modified="false">
        /// <pdk:properties>
        /// <pdk:property name="Rows" />
        /// </pdk:properties>
        /// </pdk:generated>
        public Domain.Collections.Generic.EntityList<Domain.Entities.GeneralJournalEntryDetail> Rows
        {
            get
            {
                if (null == m_rows)
                {
                    // The view is built over AllTransactionLines, which for this class is
                    // GeneralJournalEntryDetails.
                    m_rows = new Domain.Collections.Generic.EntityList<Domain.Entities.GeneralJournalEntryDetail>
                        (Context,
                        AllTransactionLines,
                        delegate(Domain.Entities.GeneralJournalEntryDetail detail)
                        {
                            // A line is kept only if it has a positive row number and its row type
                            // is gjAR. For example, a line with row number 0, or of any other row
                            // type, is left out.
                            return detail.RowNumber > 0
                                            && detail.RowType == Sage.Zenvato.Journal.T_Rows.gjAR;
                        }
                         );
                }

                return m_rows;
            }
        }

        protected override void OnTransactionDetails_ListChanged(object sender, ListChangedEventArgs e)
        {
            // The base handling runs first, and then the newly added line is given this entry as
            // its parent. e.NewIndex is used as an index into GeneralJournalEntryDetails.
            base.OnTransactionDetails_ListChanged(sender, e);
            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                GeneralJournalEntryDetails[e.NewIndex].SetParentInfo(this, "GeneralJournalEntryDetails");   
            }
        }

        #region Internal Methods

        protected override void DetachFromDataSource()
        {
            // Both cached lists are dropped so they are rebuilt over the newly attached wrapped
            // entity; m_partnerTrx is not touched here.
            m_generalJournalEntryDetails = null;
            m_rows = null;
            base.DetachFromDataSource();
        }

        /// <summary>
        /// Called from the GeneralJournalEntryDetails getter right after the field is set. Lines
        /// that already have a parent are left alone, and only orphaned ones are attached to this
        /// entry.
        /// </summary>
        private void SetParentForLineItems()
        {
            //if we don't do this, we run into problems in the DataView SaveAndReload scenario in C#.
            //there are more children in collection than detected (it appearst there were 2 fetches results)
            foreach (var item in this.GeneralJournalEntryDetails)
            {
                if (item.Parent == null)    //workaround for issue with parent re-assignment, need it or will throw exception
                {
                    item.SetParentInfo(this, "GeneralJournalEntryDetails");
                }
            }
        }
                                             
        internal static String MapGeneralJournalEntryPropertyPath(String propertyPath)
        {
            String bllPropertyPath = String.Empty;

            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                #region Generated Code
                // Key maps to "JournalGUID" and IsReversingTransaction maps to "IsReversed"; every
                // other name goes to the Transaction mapper.
                case "Key": bllPropertyPath = "JournalGUID"; break;

                case "IsReversingTransaction": bllPropertyPath = "IsReversed"; break;
                #endregion
    
                default: bllPropertyPath = MapTransactionPropertyPath(propertyPath); break;
            }

            return bllPropertyPath;
        }

        internal static Object TransformGeneralJournalEntryPropertyValue(String propertyPath, Object value)
        {
            Object newValue = value;

            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                #region Generated Code
                  // A Key filter value must be an EntityReference<GeneralJournalEntry> and is
                  // replaced by its Guid; any other value type throws. IsReversingTransaction is
                  // not handled here, so its bool value passes through the Transaction transform.
                  case "Key": if (value is EntityReference<GeneralJournalEntry>)
                {
                    KeyInfo<Guid> key = ((EntityReference<GeneralJournalEntry>)value).GetKey<KeyInfo<Guid>>();
                    if (null != key)
                    {
                        newValue = key.Key;
                    }
                }
                else
                {
                    throw new ArgumentException(String.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                }
                break;
                #endregion

                default: newValue = TransformTransactionPropertyValue(propertyPath, value); break;
            }
            
            return newValue;
        }

        internal static FilterExpression TranslateGeneralJournalEntryPropertyFilterExpression(PropertyFilterExpression propExpr, String propertyPath)
        {
            FilterExpression filterExpr = null;

            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                #region Generated Code

                // Both properties of this level are used as is; only their values are converted,
                // by the transform method.
                case "Key": filterExpr = propExpr; break;
                 case "IsReversingTransaction": filterExpr = propExpr; break;
                #endregion

                default: filterExpr = TranslateTransactionPropertyFilterExpression(propExpr, propertyPath); break;
            }

            return filterExpr;
        }

        internal static Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.SortExpression TranslateGeneralJournalEntrySorter(String domainPropertyPath, String bllPropertyPath, bool isAscending)
        {
            Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.SortExpression sorter = null;

            switch (GetPropertyNameFromPropertyPath(domainPropertyPath))
            {
                #region Generated Code

                // The direction alone decides the sort built on the business-logic path the caller
                // already mapped.
                case "Key": sorter = isAscending ? SortExpression.OrderByAscending(bllPropertyPath)
                                                        : SortExpression.OrderByDescending(bllPropertyPath); break;
               case "IsReversingTransaction": sorter = isAscending ? SortExpression.OrderByAscending(bllPropertyPath)
                                                        : SortExpression.OrderByDescending(bllPropertyPath); break;
                #endregion GeneralJournalEntry

                default: sorter = TranslateTransactionSorter(domainPropertyPath, bllPropertyPath, isAscending); break;
            }

            return sorter;
        }

        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string domainPropertyName = String.Empty;

            // First: try the translators specific to this level in the hierarchy.
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out domainPropertyName))
            {
                // Second: if we don't find a specific translation, try the translators for the base class.
                domainPropertyName = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }

            // When neither this level nor the base class knows the name, each distinct runtime
            // type of detail line is asked once, and the first non-empty answer wins. For example,
            // three lines of the same type cause one query. Reading GeneralJournalEntryDetails
            // here creates the detail list if it does not exist yet.
            if (String.IsNullOrEmpty(domainPropertyName) && GeneralJournalEntryDetails.Count > 0)
            {
                HashSet<Type> lineItemTypes = new HashSet<Type>();
                foreach (GeneralJournalEntryDetail lineItem in GeneralJournalEntryDetails)
                {
                    Type lineItemType = lineItem.GetType();
                    if (lineItemTypes.Add(lineItemType))
                    {
                        domainPropertyName = lineItem.GetPropertyFromWrappedProperty(wrappedPropertyName);
                        if (!String.IsNullOrEmpty(domainPropertyName))
                        {
                            break;
                        }
                    }
                }
            }

            return domainPropertyName;
        }

        internal static bool DoesGeneralJournalEntryPropertyExist(string propertyName)
        {
            // Only this level and Transaction are checked; properties known only to the detail
            // lines do not count here.
            return (s_propertyToWrappedPropertyList.ContainsValue(propertyName)
                    || DoesTransactionPropertyExist(propertyName));
        }

        protected override Domain.Collections.Generic.IEntityList AllTransactionLines
        {
            get
            {
                // Hands the base class and Rows the same domain detail list that
                // GeneralJournalEntryDetails exposes.
                return this.GeneralJournalEntryDetails;
            }
        }

        public override bool IsUpdateAllowed
        {
            get
            {
                // A partner entry can never be updated, whatever the base class allows.
                return (!MyEntity.IsAPartner && base.IsUpdateAllowed);
            }
        }

        #endregion Internal Methods

        #region Overridable Actions

        internal override void PreSave()
        {
            base.PreSave();

            // HasPartner is reset on every save to match IsReversed.
            MyEntity.HasPartner = MyEntity.IsReversed;  
            // The partner is looked up even when the entry is not reversing. That way, if
            // reversing was switched off, PostSave still finds the old partner and deletes it.
            m_partnerTrx = FindPartnerTrx(); 

            if (this.IsReversingTransaction)
            {
                if (null == m_partnerTrx)
                {
                    // There is no saved partner yet, for example on a new entry, so an empty one
                    // is created to be filled by CopyToPartner.
                    m_partnerTrx = CreatePartnerTrx();
                }
                if (null != m_partnerTrx)
                {
                    // The partner is filled and validated before this entry's save completes; the
                    // partner itself is saved only in PostSave.
                    CopyToPartner(m_partnerTrx);
                    m_partnerTrx.Validate(); 
                }
            }
        }

        internal override void PostSave()
        {
            base.PostSave();
            if (m_partnerTrx != null)
            {
                // When the entry is not reversed, the found partner is deleted. Otherwise the
                // partner takes the transaction number this entry holds after its save and is then
                // saved.
                if (!MyEntity.IsReversed)
                {
                    m_partnerTrx.PostAndDelete();
                }
                else
                {
                    m_partnerTrx.JournalKey.TrxNumber = MyEntity.JournalKey.TrxNumber;
                    m_partnerTrx.PostAndSave();
                }
                // Cleared so a later save or delete starts without a partner left over from this
                // cycle.
                m_partnerTrx = null;
            }
        }


        protected internal override void PreDelete()
        {
            base.PreDelete();
            // Only a reversing entry looks for a partner to remove, and FindPartnerTrx returns
            // null for entries that were never saved.
            if (this.IsReversingTransaction)  
            {
                m_partnerTrx = FindPartnerTrx(); 
            }
        }

        protected internal override void PostDelete()
        {
            if (m_partnerTrx != null)
            {
                // The partner is deleted before the base post-delete logic runs.
                m_partnerTrx.PostAndDelete();
                m_partnerTrx = null; 
            }
            base.PostDelete();
        }
        #endregion Overridable Actions

        #region Validation

        protected override bool ValidateInternal(ValidationProblemList problemList)
        {
            // The date problem is only added to problemList; the return value is the base
            // validation's result.
            ValidateDateForPartnerTrx(problemList);
            return base.ValidateInternal(problemList);
        }

        #endregion
        #region Supporting Partner Trx Functionality

        private Zenvato.GJEntry CreatePartnerTrx()
        {
            return new Zenvato.GJEntry(); 
        }

        /// <summary>
        /// Builds the partner's journal key from a clone of this entry's key. For example, an
        /// original entry in period 5 gives Partner 1 and period 6, while a partner entry in period
        /// 6 gives Partner 0 and period 5. When OriginalPeriod has a value, it is used instead of
        /// the current journal period.
        /// </summary>
        private Sage.Zenvato.DataTypes.JournalKey1 GetBLLPartnerKey()
        {
            Sage.Zenvato.DataTypes.JournalKey1 partnerJournalKey = null;
            uint period = MyEntity.JournalKey.Period;
            if (this.OriginalPeriod.HasValue)
            {
                period = this.OriginalPeriod.Value;
            }

            partnerJournalKey = (Sage.Zenvato.DataTypes.JournalKey1)MyEntity.JournalKey.Clone();
            // The clone's parent link is cleared, so it is not attached to this entry's journal
            // key owner.
            partnerJournalKey.SetParentInfo(null, null);
            if (MyEntity.IsAPartner)
            {
                partnerJournalKey.Partner = 0;
                partnerJournalKey.Period = Sage.Zenvato.BusinessLogic.GLPeriods.Instance.DecrementPeriod(period);
            }
            else
            {
                partnerJournalKey.Partner = 1;

                // At EndPeriodNextOpenYear or later the period is left as is, because there is no
                // later period to step to.
                if (period < Sage.Zenvato.BusinessLogic.GLPeriods.Instance.EndPeriodNextOpenYear)
                {
                    partnerJournalKey.Period = Sage.Zenvato.BusinessLogic.GLPeriods.Instance.IncrementPeriod(period);
                }
            }

            return partnerJournalKey;
        }

        private Sage.Zenvato.DataTypes.JournalKey1KeyInfo GetBLLPartnerKeyInfo()
        {
            // Wraps the derived key as key info, the form used both for loading the partner and
            // for building PartnerReference.
            Sage.Zenvato.DataTypes.JournalKey1 partnerJournalKey = GetBLLPartnerKey(); 
            Sage.Zenvato.DataTypes.JournalKey1KeyInfo partnerKeyInfo = null;
            if (partnerJournalKey != null)
            {
                partnerKeyInfo = new Sage.Zenvato.DataTypes.JournalKey1KeyInfo(partnerJournalKey);
            }
            return partnerKeyInfo;
        }

        public EntityReference PartnerReference
        {
            get
            {
                // The reference is built from the derived key alone; it is not checked that such
                // an entry exists.
                EntityReference reference = null;
                Sage.Zenvato.DataTypes.JournalKey1KeyInfo partnerKeyInfo = GetBLLPartnerKeyInfo();

                if (partnerKeyInfo != null)
                {
                    reference = EntityReference.Create<GeneralJournalEntry>(partnerKeyInfo);
                }

                return reference;
            }
        }

        public Zenvato.GJEntry FindPartnerTrx()
        {
            Zenvato.GJEntry partnerTrx = null;
            // Entries that are still being added cannot have a saved partner, so no load is
            // attempted. A failed TryLoad also yields null.
            if (!IsAdded)
            {
                Sage.Zenvato.DataTypes.JournalKey1KeyInfo partnerKeyInfo = GetBLLPartnerKeyInfo(); 
                if (partnerKeyInfo != null)
                {
                    partnerTrx = new Zenvato.GJEntry();
                    if (!partnerTrx.TryLoad(partnerKeyInfo))
                    {
                        partnerTrx = null;
                    }
                }
            }
            return partnerTrx; 
        }

        private void CopyToPartner(Zenvato.GJEntry partnerTrx)
        {
            Zenvato.GLPeriods periodLib = Zenvato.GLPeriods.Instance;
            // The partner's period is the one after the period of this entry's ledger date, not
            // after its journal key period. For example, a ledger date in period 3 gives partner
            // period 4 and a partner date equal to the first day of period 4.
            uint partnerPeriod = periodLib.IncrementPeriod((periodLib.GetPeriodForDate(MyEntity.LedgerKey.Date)));
            DateTime partnerFromDate = periodLib.GetFromDateForPeriod(partnerPeriod);

            partnerTrx.LedgerKey.Date = partnerFromDate;
            partnerTrx.JournalKey.Period = partnerPeriod;
            partnerTrx.JournalKey.Shadow = MyEntity.JournalKey.Shadow;
            partnerTrx.JournalKey.TrxNumber = MyEntity.JournalKey.TrxNumber;
            partnerTrx.JournalKey.Partner = 1;
            partnerTrx.Reference = MyEntity.Reference;
            
            GJEntryDetailList sourceLines = MyEntity.GJEntryDetails;
            GJEntryDetailList targetLines = partnerTrx.GJEntryDetails;

            // Resizes the partner's lines to match this entry. For example, with 5 partner lines
            // and 3 source lines, indices 4 and 3 are deleted from the end; with 2 partner lines
            // and 4 source lines, 2 blank lines are added.
            if (sourceLines.Count < targetLines.Count)
            {
                for (int i = targetLines.Count - 1; i >= sourceLines.Count; i--)
                {
                    targetLines.Delete(targetLines[i]);
                }
            }
            else if (sourceLines.Count > targetLines.Count)
            {
                for (int i = targetLines.Count; i < sourceLines.Count; i++)
                {
                    targetLines.AddNew();
                }
            }

            for (int i = 0; i < sourceLines.Count; i++)
            {
                // Each partner line is dated to the partner's ledger date before its per-line copy
                // runs.
                targetLines[i].RowDate = partnerTrx.LedgerKey.Date;
                sourceLines[i].CopyToPartner(targetLines[i]) ;
            }
        }
        #endregion
        #region Supporting GeneralJournalEntryDetail Functionality
        public Domain.Entities.GeneralJournalEntryDetail AddGeneralJournalEntryDetail()
        {
            // The cast assumes CreateNormalDistribution returns a GeneralJournalEntryDetail.
            // Adding it through the domain list raises ListChanged, which sets its parent.
            GeneralJournalEntryDetail gjDistribution = (GeneralJournalEntryDetail)CreateNormalDistribution();

            GeneralJournalEntryDetails.Add(gjDistribution);
            return gjDistribution;          
        }
        public void RemoveGeneralJournalEntryDetail(Domain.Entities.GeneralJournalEntryDetail detail)
        {
            // Removal goes straight to the wrapped business-logic list, using the line's wrapped
            // row rather than the domain list.
            MyEntity.GJEntryDetails.Delete(detail.MyEntity);
        }
        #endregion

        private void ValidateDateForPartnerTrx(ValidationProblemList problemList)
        {
            // A reversing entry dated in the EndPeriodNextOpenYear period is rejected, because the
            // partner would need the period after it, which GetBLLPartnerKey does not step into.
            // The problem reports the entry's date together with the range bounds taken from
            // GLPeriods.
            if (MyEntity.IsReversed
                &&
                Zenvato.GLPeriods.Instance.GetPeriodForDate(MyEntity.LedgerKey.Date)
                    == Sage.Zenvato.BusinessLogic.GLPeriods.Instance.EndPeriodNextOpenYear)
            {
                ValueOutOfRangeProblem<DateTime> problem = new ValueOutOfRangeProblem
                    <DateTime>
                        (
                        ProblemSeverity.Error,
                        "Date",
                        "Reverse transaction cannot be in the last period of the second year.",
                        MyEntity.LedgerKey.Date,
                        GLPeriods.Instance.GetFromDateForPeriod(15),
                        GLPeriods.Instance.GetFromDateForPeriod
                            (
                          Zenvato.GLPeriods.Instance.EndPeriodNextOpenYear
                            - 1)
                    );

                problemList.Add(problem);
            }
            return;
        }

        #region PropertyList Logic

        /// <summary>
        /// Keys are business-logic names and values are domain names. Key/JournalGUID is not
        /// listed, so its reverse lookup falls to the base class or the detail lines.
        /// </summary>
        static Dictionary<string, string> s_propertyToWrappedPropertyList =
                new Dictionary<string, string>()
                {
                    { "GJEntryDetails", "GeneralJournalEntryDetails" },
                    { "IsReversed", "IsReversingTransaction"},
                };
        #endregion
    }
}
