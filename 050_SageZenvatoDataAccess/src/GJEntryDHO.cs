/*
 * Holds a general journal entry: a transaction preset to the general journal and the 'G' ledger
 * module, with two flags and a lazily built list of detail rows. The detail list is created on the
 * first read of GJEntryDetails, over a data source tied to this entry. HasGJEntryDetailsBeenLoaded
 * only reports whether that has happened. The two flags and the detail list share load group 0, so
 * IsPropertyLoaded answers for them through the base class's group tracking and leaves every other
 * name to the base. Cloning builds a fresh detail list for the copy only when the original's list
 * already exists.
 */
namespace Sage.Zenvato.DataAccess {
    using System;
    using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
    using Sage.DALRONO.RALNONO.Framework.Common.Collections;
    using Sage.DALRONO.RALNONO.Framework.DataAccess;
    using Sage.DALRONO.RALNONO.Framework.DataTypes;
    using Sage.Zenvato.DataTypes;
    using Sage.Zenvato.DataAccess.Collections;

    [Serializable]
    public class GJEntryDHO : TransactionDHO {
        private bool m_hasPartner = false;
        private bool m_isReversed = false;
        private EntityDHOList m_gJEntryDetails;

        /// <summary>
        /// Every new entry starts fixed to the general journal, its extended type and ledger module
        /// 'G', before any data is loaded.
        /// </summary>
        public GJEntryDHO() : base() {
            this.JournalKey.Journal = JournalType.General;
            this.JournalEx = JournalExType.GeneralEx;
            this.LedgerKey.Module = 'G';
        }

        public bool HasPartner {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_hasPartner; }
            [System.Diagnostics.DebuggerStepThrough]
            set { m_hasPartner = value; }
        }
		public bool IsReversed {
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_isReversed; }
			[System.Diagnostics.DebuggerStepThrough]
			set { m_isReversed = value; }
        }

        public bool HasGJEntryDetailsBeenLoaded {
            // True as soon as GJEntryDetails has been read once, even if its data source has not
            // yet fetched any rows.
            get { return m_gJEntryDetails != null; }
        }

        public EntityDHOList GJEntryDetails {
            get {
                if ( m_gJEntryDetails == null ) {
                    m_gJEntryDetails = new EntityDHOList(new GJEntryDetailDHODataSource(this));
                }
                return m_gJEntryDetails;
            }
        }

        /// <summary>
        /// Group 0 ties the three names together, so loading one group marks all three as loaded;
        /// -1 means the name belongs to no group here.
        /// </summary>
        public override int GetGroupNumber(string propertyName) {
            if ( propertyName == "GJEntryDetails" || 
                 propertyName == "HasPartner" || 
				 propertyName == "IsReversed" )
			{
                return 0;
            }
            else {
                return -1;
            }
        }
        
        public override bool IsPropertyLoaded(string propertyName) {
            int group = GetGroupNumber(propertyName);
            if ( group >= 0 ) {
                return base.HasGroupBeenLoaded(group);
            }
            else {
                return base.IsPropertyLoaded(propertyName);
            }
        }

        public override KeyInfoBase Key {
            // A new key is built from JournalGUID on each read, so it follows any later change to
            // that value.
            get { return (new KeyInfo<Guid>(this.JournalGUID)); }
        }

        public override Object Clone() {
            GJEntryDHO target = (GJEntryDHO)base.Clone();

            if ( m_gJEntryDetails != null ) {
                // The data source is built over the clone, not this entry, with its second
                // argument set to false.
                GJEntryDetailDHODataSource targetSource = new GJEntryDetailDHODataSource(target, false);
                target.m_gJEntryDetails = new EntityDHOList(targetSource);
                // The clone gets its own list object, filled from this entry's list, instead of
                // sharing the original list.
                target.m_gJEntryDetails.CopyFrom(m_gJEntryDetails);
            }
            return target;
        }
    }
}
