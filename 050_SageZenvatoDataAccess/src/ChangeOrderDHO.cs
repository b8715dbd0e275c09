/*
 * Holds one record's values as plain fields behind properties and tells the data-access base class
 * which of them form its load groups. Every property name listed in the switch maps to group 0, so
 * IsPropertyLoaded answers for all of them at once through the base class's group tracking and
 * passes any other name to the base per-property check. The detail list is only created when
 * Details is first read, and Clone gives the copy its own list filled from this one instead of
 * sharing the list object. The Guid is generated on first read when none was assigned, and Key is
 * built from it.
 */
namespace Sage.Zenvato.DataAccess
{
    using Sage.Zenvato.DataAccess.Collections;
    using Sage.Zenvato.DataTypes;
    using Sage.DALRONO.RALNONO.Framework.DataAccess;
    using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
    using Sage.DALRONO.RALNONO.Framework.DataTypes;
    using System;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Marked serializable, so the instance fields below take part in binary serialization of this
    /// object.
    /// </summary>
    [Serializable]
    public class ChangeOrderDHO : MaintenanceDHO
    {
        // Fields
        private DateTime? m_appliedDateTime;
        private bool m_appliedToJob;
        private bool m_appliedToTrx;
        /// <summary>
        /// The nullable dates here and in the other DateTime? fields stay null until a value is
        /// assigned, so null means no date rather than a default date.
        /// </summary>
        private DateTime? m_approvalDate;
        /// <summary>
        /// String fields start as string.Empty so their getters return a non-null value until a
        /// caller assigns null.
        /// </summary>
        private string m_approvedBy = string.Empty;
        private bool m_approved;
        private string m_changeDescription = string.Empty;
        private bool m_changeInSchedule;
        private string m_changeNote = string.Empty;
        private decimal m_changeToEstExpenses;
        private decimal m_changeToEstRevenues;
        /// <summary>
        /// Left null until Details is first read or a clone fills it; HasDetailsBeenLoaded tests
        /// exactly this null.
        /// </summary>
        private EntityDHOList m_details;
        /// <summary>
        /// Starts as Guid.Empty, the default for a new instance; the Guid getter replaces that with
        /// a new value on first read.
        /// </summary>
        private Guid m_guid;
        private string m_id = string.Empty;
        private bool m_isInactive;
        private int m_jobRecordNumber;
        private DateTime? m_projectedEndDate;
        private int m_recordNumber;
        private DateTime? m_requestDate;

        // Methods
        public ChangeOrderDHO()
        {
        }

        /// <summary>
        /// Starts from the base class's copy. If this instance already created its detail list, the
        /// copy gets a new list over a fresh detail data source and the entries are copied into it,
        /// so adding or removing details on one object does not change the other's list. If the
        /// list was never created, the copy's field is left as base.Clone produced it.
        /// </summary>
        public override object Clone()
        {
            ChangeOrderDHO objChangeOrderDHO = (ChangeOrderDHO)base.Clone();
            if (this.m_details != null)
            {
                ChangeOrderDetailDHODataSource changeOrderDetailDHODataSource = new ChangeOrderDetailDHODataSource(this, false);
                objChangeOrderDHO.m_details = new EntityDHOList(changeOrderDetailDHODataSource);
                // Fills the new list from this instance's list only after the new list is bound to
                // its own data source.
                objChangeOrderDHO.m_details.CopyFrom(this.m_details);
            }
            return objChangeOrderDHO;
        }

        /// <summary>
        /// Every name listed below returns group 0, and any other name returns -1; the switch
        /// compares strings exactly, so "ChangeNote" gives 0 while "changeNote" gives -1.
        /// </summary>
        public override int GetGroupNumber(string propertyName)
        {
            switch (propertyName)
            {
                case "AppliedDateTime":
                case "AppliedToJob":
                case "AppliedToTrx":
                case "ApprovalDate":
                case "Approved":
                case "ApprovedBy":
                case "ChangeDescription":
                case "ChangeInSchedule":
                case "ChangeNote":
                case "ChangeToEstExpenses":
                case "ChangeToEstRevenues":
                case "Details":
                case "Guid":
                case "ID":
                case "IsInactive":
                case "JobRecordNumber":
                case "ProjectedEndDate":
                case "RecordNumber":
                case "RequestDate":
                case "Revision":
                    return 0;
            }
            return -1;
        }

        /// <summary>
        /// For "Approved" the group number is 0, so the answer is whether the base class recorded
        /// group 0 as loaded; for a name outside the switch, -1 sends the question to the base
        /// class's own per-property check.
        /// </summary>
        public override bool IsPropertyLoaded(string propertyName)
        {
            int groupNumber = this.GetGroupNumber(propertyName);
            return groupNumber >= 0 ? base.HasGroupBeenLoaded(groupNumber) : base.IsPropertyLoaded(propertyName);
        }

        // Properties
        public DateTime? AppliedDateTime
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_appliedDateTime;
            }
            [DebuggerStepThrough]
            set
            {
                this.m_appliedDateTime = value;
            }
        }

        public bool AppliedToJob
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_appliedToJob;
            }
            [DebuggerStepThrough]
            set
            {
                this.m_appliedToJob = value;
            }
        }

        public bool AppliedToTrx
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_appliedToTrx;
            }
            [DebuggerStepThrough]
            set
            {
                this.m_appliedToTrx = value;
            }
        }

        public DateTime? ApprovalDate
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_approvalDate;
            }
            [DebuggerStepThrough]
            set
            {
                this.m_approvalDate = value;
            }
        }

        public bool Approved
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_approved;
            }
            [DebuggerStepThrough]
            set
            {
                this.m_approved = value;
            }
        }

        public string ApprovedBy
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_approvedBy;
            }
            [DebuggerStepThrough]
            set
            {
                this.m_approvedBy = value;
            }
        }

        public string ChangeDescription
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_changeDescription;
            }
            [DebuggerStepThrough]
            set
            {
                this.m_changeDescription = value;
            }
        }

        public bool ChangeInSchedule
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_changeInSchedule;
            }
            [DebuggerStepThrough]
            set
            {
                this.m_changeInSchedule = value;
            }
        }

        public string ChangeNote
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_changeNote;
            }
            [DebuggerStepThrough]
            set
            {
                this.m_changeNote = value;
            }
        }

        public decimal ChangeToEstExpenses
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_changeToEstExpenses;
            }
            [DebuggerStepThrough]
            set
            {
                this.m_changeToEstExpenses = value;
            }
        }

        public decimal ChangeToEstRevenues
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_changeToEstRevenues;
            }
            [DebuggerStepThrough]
            set
            {
                this.m_changeToEstRevenues = value;
            }
        }

        /// <summary>
        /// Created on first read, so merely reading this property makes HasDetailsBeenLoaded true
        /// even if no details are ever fetched or added. With no setter, callers change the details
        /// only through the returned list.
        /// </summary>
        public EntityDHOList Details
        {
            get
            {
                if (this.m_details == null)
                {
                    ChangeOrderDetailDHODataSource changeOrderDetailDHODataSource = new ChangeOrderDetailDHODataSource(this);
                    this.m_details = new EntityDHOList(changeOrderDetailDHODataSource);
                }
                return this.m_details;
            }
        }

        /// <summary>
        /// Never returns Guid.Empty: the first read generates a new Guid and stores it, so later
        /// reads return the same value. Assigning Guid.Empty through the setter makes the next read
        /// generate a fresh one.
        /// </summary>
        public override Guid Guid
        {
            get
            {
                if (this.m_guid == Guid.Empty)
                {
                    this.m_guid = Guid.NewGuid();
                }
                return this.m_guid;
            }
            [DebuggerStepThrough]
            set
            {
                this.m_guid = value;
            }
        }

        /// <summary>
        /// Tests the field directly instead of reading Details, so checking it never creates the
        /// list.
        /// </summary>
        public bool HasDetailsBeenLoaded
        {
            get
            {
                return this.m_details != null;
            }
        }

        public override string ID
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_id;
            }
            [DebuggerStepThrough]
            set
            {
                this.m_id = value;
            }
        }

        public bool IsInactive
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_isInactive;
            }
            [DebuggerStepThrough]
            set
            {
                this.m_isInactive = value;
            }
        }

        /// <summary>
        /// Built from the Guid property, not the field, so reading Key on a new instance also
        /// assigns its Guid; each read returns a new KeyInfo object wrapping that value.
        /// </summary>
        public override KeyInfoBase Key
        {
            get
            {
                return new KeyInfo<Guid>(this.Guid);
            }
        }

        public int JobRecordNumber
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_jobRecordNumber;
            }
            [DebuggerStepThrough]
            set
            {
                this.m_jobRecordNumber = value;
            }
        }

        public DateTime? ProjectedEndDate
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_projectedEndDate;
            }
            [DebuggerStepThrough]
            set
            {
                this.m_projectedEndDate = value;
            }
        }

        public int RecordNumber
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_recordNumber;
            }
            [DebuggerStepThrough]
            set
            {
                this.m_recordNumber = value;
            }
        }

        public DateTime? RequestDate
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_requestDate;
            }
            [DebuggerStepThrough]
            set
            {
                this.m_requestDate = value;
            }
        }
    }
}
