using System;
using System.Collections.Generic;
using System.Text;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.BusinessLogic.StatusNote
{
    /// <summary>
    /// The status note of one transaction as the Track It panel binds it: status, assignee, the
    /// current note (and the note being typed, FixedNotes) and the change history, shown as rich
    /// text filtered by HistoryChangesList and NoteHistType.
    /// </summary>
    public class StatusNoteModel : ValidatingComponent
    {
        private int m_statusId;
        private string m_assignee = string.Empty;
        private string m_notes = string.Empty;
        private string m_fixedNotes = string.Empty;
        private string m_originalNotes = string.Empty;
        private readonly List<StatusNoteHistoryDHO> m_history = new List<StatusNoteHistoryDHO>();

        public StatusNoteModel()
        {
            HistoryChangesList = new List<HistoryChangeType>();
            CreatedBy = string.Empty;
        }

        public int StatusId
        {
            get { return m_statusId; }
            set { m_statusId = value; OnPropertyChanged("StatusId"); }
        }

        /// <summary>The key of the assignee picked (the assignee combo's SelectedValue).</summary>
        public string StatusAssigneeBind
        {
            get { return m_assignee; }
            set { m_assignee = value ?? string.Empty; OnPropertyChanged("StatusAssigneeBind"); }
        }

        public int AssigneeType { get; set; }

        public string Notes
        {
            get { return m_notes; }
            set { m_notes = value ?? string.Empty; OnPropertyChanged("Notes"); }
        }

        /// <summary>The text in the note editor.</summary>
        public string FixedNotes
        {
            get { return m_fixedNotes; }
            set { m_fixedNotes = value ?? string.Empty; }
        }

        /// <summary>A note other than the saved one was entered since the record was loaded.</summary>
        public bool NoteAdded
        {
            get { return m_notes.Length > 0 && m_notes != m_originalNotes; }
        }

        public DateTime CreationDate { get; set; }

        public string CreatedBy { get; set; }

        public NoteHistoryType NoteHistType { get; set; }

        public List<HistoryChangeType> HistoryChangesList { get; set; }

        /// <summary>The current note with who wrote it and when, as rich text.</summary>
        public string NotesField
        {
            get
            {
                if (m_notes.Length == 0)
                {
                    return ToRtf(string.Empty);
                }
                return ToRtf(string.Format("{0} {1}\n{2}", CreationDate.ToString("g"), CreatedBy, m_notes));
            }
        }

        /// <summary>The history lines of the kinds in HistoryChangesList, newest first, as rich text.</summary>
        public string NotesHistory
        {
            get
            {
                StringBuilder text = new StringBuilder();
                for (int i = m_history.Count - 1; i >= 0; i--)
                {
                    StatusNoteHistoryDHO line = m_history[i];
                    HistoryChangeType kind = KindOf(line);
                    if (!HistoryChangesList.Contains(kind))
                    {
                        continue;
                    }
                    text.AppendFormat("{0} {1}: ", line.CreationDate.ToString("g"), line.CreatedBy);
                    switch (kind)
                    {
                        case HistoryChangeType.TrackingStatus: text.Append(StatusNameOf(line.StatusId)); break;
                        case HistoryChangeType.AssignedTo: text.Append(line.Assignee); break;
                        default: text.Append(line.Notes); break;
                    }
                    text.Append('\n');
                    if (NoteHistType == NoteHistoryType.RecentNote)
                    {
                        break;
                    }
                }
                return ToRtf(text.ToString());
            }
        }

        internal Func<int, string> StatusNameOf = delegate(int id) { return id.ToString(); };

        internal List<StatusNoteHistoryDHO> History
        {
            get { return m_history; }
        }

        /// <summary>A history line's kind: a note when it carries one, else a status or an assignee change.</summary>
        internal static HistoryChangeType KindOf(StatusNoteHistoryDHO line)
        {
            if (!string.IsNullOrEmpty(line.Notes))
            {
                return HistoryChangeType.Notes;
            }
            return line.StatusId != 0 ? HistoryChangeType.TrackingStatus : HistoryChangeType.AssignedTo;
        }

        /// <summary>Takes the saved state (after Load or Save) as the one changes are measured from.</summary>
        internal void MarkSaved()
        {
            m_originalNotes = m_notes;
        }

        internal static string ToRtf(string text)
        {
            StringBuilder rtf = new StringBuilder(@"{\rtf1\ansi ");
            foreach (char c in text)
            {
                if (c == '\\' || c == '{' || c == '}') rtf.Append('\\').Append(c);
                else if (c == '\n') rtf.Append(@"\par ");
                else if (c > 127) rtf.Append(@"\u").Append((int)c).Append('?');
                else rtf.Append(c);
            }
            return rtf.Append('}').ToString();
        }

        public override object Clone()
        {
            return MemberwiseClone();
        }
    }
}
