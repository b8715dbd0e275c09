using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic.StatusNote
{
    /// <summary>
    /// The tracking statuses of one transaction kind, to add to or remove from (the Track It
    /// panel's "Add/Edit status" link). Each change is written to StatusCode at once; a new status
    /// goes to the end of the sequence.
    /// </summary>
    public class TransactionStatusSettings : Form
    {
        private readonly StatusCodeType m_type;
        private readonly ListBox m_list = new ListBox();
        private readonly TextBox m_name = new TextBox();
        private readonly TextBox m_instructions = new TextBox();
        private readonly Button m_add = new Button();
        private readonly Button m_remove = new Button();
        private readonly Button m_close = new Button();

        public TransactionStatusSettings(StatusCodeType type)
        {
            m_type = type;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(380, 260);

            m_list.SetBounds(10, 10, 220, 240);
            m_name.SetBounds(240, 10, 130, 20);
            m_instructions.SetBounds(240, 40, 130, 20);
            m_add.SetBounds(240, 70, 130, 25);
            m_remove.SetBounds(240, 100, 130, 25);
            m_close.SetBounds(240, 225, 130, 25);
            m_add.Text = "&Add";
            m_remove.Text = "&Remove";
            m_close.Text = "&Close";
            m_close.DialogResult = DialogResult.OK;
            m_add.Click += delegate { AddStatus(m_name.Text, m_instructions.Text); m_name.Clear(); m_instructions.Clear(); };
            m_remove.Click += delegate
            {
                StatusCode code = m_list.SelectedItem as StatusCode;
                if (code != null && code.RecordNumber != 0)
                {
                    RemoveStatus(code.RecordNumber);
                }
            };
            Controls.AddRange(new Control[] { m_list, m_name, m_instructions, m_add, m_remove, m_close });
            AcceptButton = m_add;
            CancelButton = m_close;
            Fill();
        }

        private void Fill()
        {
            List<StatusCode> codes = StatusCode.LoadFor(m_type);
            codes.RemoveAt(0);
            m_list.DataSource = codes;
        }

        /// <summary>A new status of this kind, after the last one.</summary>
        public void AddStatus(string name, string instructions)
        {
            if (string.IsNullOrEmpty(name) || name.Trim().Length == 0)
            {
                return;
            }
            List<StatusCode> codes = StatusCode.LoadFor(m_type);
            StatusCodeDHO dho = (StatusCodeDHO)StatusCodeDLO.Instance.CreateDHO();
            dho.StatusKey = Guid.NewGuid();
            dho.StatusName = name.Trim();
            dho.StatusType = m_type;
            dho.Sequence = codes[codes.Count - 1].Sequence + 1;
            dho.Instructions = instructions ?? string.Empty;
            dho.DefaultAssignee = string.Empty;
            using (DbOperationContext operation = StatusCodeDLO.Instance.GetDbOperationContext(true))
            {
                EntityDHO entity = dho;
                StatusCodeDLO.Instance.Save(ref entity, operation);
            }
            Fill();
        }

        public void RemoveStatus(int recordNumber)
        {
            StatusCodeDLO.Instance.Delete(new KeyInfo<int>(recordNumber));
            Fill();
        }
    }
}
