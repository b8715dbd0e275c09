using System;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.BusinessLogic.StatusNote;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// The Track It model of one transaction window (DialogID): the status codes of its
    /// transaction kind, the assignees, and the status note of the transaction (PostOrder) with
    /// its history, loaded from and saved to StatusNote / StatusNoteHistory.
    /// </summary>
    public class ProcessFlowModel
    {
        private readonly StatusCodeType m_statusType;
        private StatusNoteDHO m_dho;
        private int m_savedStatusId;
        private string m_savedAssignee = string.Empty;
        private List<StatusCode> m_codes;
        private List<StatusAssignee> m_assignees;

        public ProcessFlowModel(DialogID dialogID)
        {
            m_statusType = StatusTypeOf(dialogID);
            ModelStatusNote = new StatusNoteModel();
            ModelStatusNote.StatusNameOf = delegate(int id)
            {
                StatusCode code = Codes.Find(c => c.RecordNumber == id);
                return code != null ? code.StatusName : string.Empty;
            };
            New();
        }

        /// <summary>The transaction kind of each Track It window.</summary>
        private static StatusCodeType StatusTypeOf(DialogID dialogID)
        {
            switch (dialogID)
            {
                case DialogID.PAYMENTS_DIALOG: return StatusCodeType.TRACK_IT_PAYMENTS;
                case DialogID.PURCHASE_ORDER_DIALOG: return StatusCodeType.TRACK_IT_PURCHASE_ORDER;
                case DialogID.PURCHASES_DIALOG: return StatusCodeType.TRACK_IT_PURCHASES;
                case DialogID.QUOTE_DIALOG: return StatusCodeType.TRACK_IT_QUOTE;
                case DialogID.RECEIPTS_DIALOG: return StatusCodeType.TRACK_IT_RECEIPTS;
                case DialogID.SALES_INVOICE_DIALOG: return StatusCodeType.TRACK_IT_SALESINVOICE;
                case DialogID.SALES_ORDER_DIALOG: return StatusCodeType.TRACK_IT_SALESORDER;
                case DialogID.SALES_PROPOSAL_DIALOG: return StatusCodeType.TRACK_IT_SALESPROPOSAL;
                case DialogID.CREDIT_MEMO_DIALOG: return StatusCodeType.TRACK_IT_VENDORCREDITMEMO;
                case DialogID.SETUP_CHECK_DIALOG: return StatusCodeType.TRACK_IT_WRITE_CHECK;
                default: throw new ArgumentOutOfRangeException("dialogID", dialogID, "No Track It statuses for this window.");
            }
        }

        public int PostOrder { get; set; }

        public StatusNoteModel ModelStatusNote { get; private set; }

        /// <summary>The note as last saved (what a cancelled edit goes back to).</summary>
        public string OriginalSavedNote
        {
            get { return m_dho.Notes ?? string.Empty; }
        }

        /// <summary>The kind's statuses as the company now holds them (read again each time, so a
        /// status added in the settings dialog shows when the panel binds the list anew).</summary>
        public List<StatusCode> AvailableCodesDataSource
        {
            get
            {
                m_codes = StatusCode.LoadFor(m_statusType);
                return m_codes;
            }
        }

        /// <summary>The statuses last read.</summary>
        private List<StatusCode> Codes
        {
            get { return m_codes ?? AvailableCodesDataSource; }
        }

        public List<StatusAssignee> AvailableAssigneesDataSource
        {
            get
            {
                if (m_assignees == null)
                {
                    m_assignees = CheckAssigneeDeletion();
                }
                return m_assignees;
            }
        }

        /// <summary>The index of the kind's default status in AvailableCodesDataSource (0, blank, when none is).</summary>
        public int DefaultStatusCodeIndex
        {
            get
            {
                int index = Codes.FindIndex(c => c.IsDefaultSelection);
                return index < 0 ? 0 : index;
            }
        }

        public bool HasTrackingStatus()
        {
            return ModelStatusNote.StatusId != 0;
        }

        /// <summary>The instructions (next step) of a status.</summary>
        public string LoadNextStep(int statusId)
        {
            StatusCode code = Codes.Find(c => c.RecordNumber == statusId);
            return code != null ? code.Instructions : string.Empty;
        }

        public string GetDefaultAssignee(int statusId)
        {
            StatusCode code = Codes.Find(c => c.RecordNumber == statusId);
            return code != null ? code.DefaultAssignee : string.Empty;
        }

        /// <summary>
        /// The assignees as the company now holds them; the note's assignee, if it is no longer
        /// among them, is kept at the end marked deleted.
        /// </summary>
        public List<StatusAssignee> CheckAssigneeDeletion()
        {
            List<StatusAssignee> assignees = StatusAssignee.LoadAll();
            string current = ModelStatusNote.StatusAssigneeBind;
            if (current.Length > 0 && !assignees.Exists(a => a.Key == current))
            {
                assignees.Add(new StatusAssignee(current, (StatusAssigneeType)ModelStatusNote.AssigneeType, current, true));
            }
            return assignees;
        }

        /// <summary>A new transaction: no note yet, the kind's default status and its default assignee.</summary>
        public void New()
        {
            PostOrder = 0;
            m_dho = (StatusNoteDHO)StatusNoteDLO.Instance.CreateDHO();
            m_dho.StatusNoteKey = Guid.NewGuid();
            m_dho.Notes = m_dho.Assignee = m_dho.CreatedBy = string.Empty;
            ModelStatusNote.History.Clear();
            m_codes = null;
            StatusCode defaultCode = Codes[DefaultStatusCodeIndex];
            m_savedStatusId = 0;
            m_savedAssignee = string.Empty;
            Fill(defaultCode.RecordNumber, defaultCode.DefaultAssignee, defaultCode.DefaultAssigneeType);
        }

        /// <summary>The status note of a saved transaction; one without a note starts as New does.</summary>
        public void Load(int postOrder)
        {
            EntityDHO loaded;
            using (DbOperationContext operation = StatusNoteDLO.Instance.GetDbOperationContext(true))
            {
                if (!StatusNoteDLO.Instance.TryLoad(new KeyInfo<int>(postOrder), operation, out loaded))
                {
                    New();
                    PostOrder = postOrder;
                    return;
                }
                m_dho = (StatusNoteDHO)loaded;
                PostOrder = postOrder;
                ModelStatusNote.History.Clear();
                foreach (EntityDHO line in StatusNoteHistoryDLO.Instance.LoadChildrenOf(new KeyInfo<int>(postOrder), new string[] { "PostOrder" }, operation))
                {
                    ModelStatusNote.History.Add((StatusNoteHistoryDHO)line);
                }
                ModelStatusNote.History.Sort((a, b) => a.CreationDate.CompareTo(b.CreationDate));
            }
            m_assignees = null;
            m_savedStatusId = m_dho.StatusId;
            m_savedAssignee = m_dho.Assignee ?? string.Empty;
            Fill(m_dho.StatusId, m_dho.Assignee, m_dho.AssigneeType);
            ModelStatusNote.Notes = m_dho.Notes;
            ModelStatusNote.CreatedBy = m_dho.CreatedBy ?? string.Empty;
            ModelStatusNote.CreationDate = m_dho.CreationDate;
            ModelStatusNote.MarkSaved();
        }

        private void Fill(int statusId, string assignee, int assigneeType)
        {
            ModelStatusNote.StatusId = statusId;
            ModelStatusNote.StatusAssigneeBind = assignee;
            ModelStatusNote.AssigneeType = assigneeType;
            ModelStatusNote.Notes = string.Empty;
            ModelStatusNote.FixedNotes = string.Empty;
            ModelStatusNote.CreatedBy = string.Empty;
            ModelStatusNote.CreationDate = DateTime.MinValue;
            ModelStatusNote.MarkSaved();
        }

        public bool HasChanges()
        {
            return ModelStatusNote.StatusId != m_savedStatusId
                || ModelStatusNote.StatusAssigneeBind != m_savedAssignee
                || ModelStatusNote.NoteAdded;
        }

        /// <summary>
        /// Writes the note of the transaction (PostOrder) and one history line for each thing
        /// that changed: the status, the assignee, the note.
        /// </summary>
        public void Save()
        {
            if (!HasChanges())
            {
                return;
            }
            User user = CompanyContext.Instance.CurrentUserIfLoggedIn;
            string userName = user != null ? user.Name : string.Empty;
            DateTime now = DateTime.Now;
            List<StatusNoteHistoryDHO> lines = new List<StatusNoteHistoryDHO>();
            if (ModelStatusNote.StatusId != m_savedStatusId)
            {
                lines.Add(HistoryLine(now, userName, ModelStatusNote.StatusId, string.Empty, 0, string.Empty));
            }
            if (ModelStatusNote.StatusAssigneeBind != m_savedAssignee)
            {
                lines.Add(HistoryLine(now, userName, 0, ModelStatusNote.StatusAssigneeBind, ModelStatusNote.AssigneeType, string.Empty));
            }
            if (ModelStatusNote.NoteAdded)
            {
                lines.Add(HistoryLine(ModelStatusNote.CreationDate, ModelStatusNote.CreatedBy, 0, string.Empty, 0, ModelStatusNote.Notes));
                m_dho.Notes = ModelStatusNote.Notes;
                m_dho.CreatedBy = ModelStatusNote.CreatedBy;
                m_dho.CreationDate = ModelStatusNote.CreationDate;
            }
            else if (m_dho.IsAdded)
            {
                m_dho.CreationDate = now;
                m_dho.CreatedBy = userName;
            }
            m_dho.PostOrder = PostOrder;
            m_dho.StatusId = ModelStatusNote.StatusId;
            m_dho.Assignee = ModelStatusNote.StatusAssigneeBind;
            m_dho.AssigneeType = ModelStatusNote.AssigneeType;

            using (DbOperationContext operation = StatusNoteDLO.Instance.GetDbOperationContext(true))
            {
                EntityDHO note = m_dho;
                StatusNoteDLO.Instance.Save(ref note, operation);
                m_dho = (StatusNoteDHO)note;
                foreach (StatusNoteHistoryDHO line in lines)
                {
                    EntityDHO saved = line;
                    StatusNoteHistoryDLO.Instance.Save(ref saved, operation);
                    ModelStatusNote.History.Add((StatusNoteHistoryDHO)saved);
                }
            }
            m_savedStatusId = m_dho.StatusId;
            m_savedAssignee = m_dho.Assignee;
            ModelStatusNote.MarkSaved();
        }

        private StatusNoteHistoryDHO HistoryLine(DateTime when, string who, int statusId, string assignee, int assigneeType, string notes)
        {
            StatusNoteHistoryDHO line = (StatusNoteHistoryDHO)StatusNoteHistoryDLO.Instance.CreateDHO();
            line.StatusHistoryKey = Guid.NewGuid();
            line.PostOrder = PostOrder;
            line.StatusId = statusId;
            line.Assignee = assignee;
            line.AssigneeType = assigneeType;
            line.Notes = notes;
            line.CreatedBy = who ?? string.Empty;
            line.CreationDate = when;
            return line;
        }

        /// <summary>The transaction is deleted: its note and history go with it.</summary>
        public void Delete()
        {
            if (PostOrder == 0)
            {
                return;
            }
            using (DbOperationContext operation = StatusNoteDLO.Instance.GetDbOperationContext(true))
            {
                StatusNoteDLO.Instance.Delete(new KeyInfo<int>(PostOrder), operation);
            }
            New();
        }
    }
}
