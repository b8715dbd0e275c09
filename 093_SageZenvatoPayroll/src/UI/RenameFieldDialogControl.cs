using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Sage.Zenvato.Payroll.BusinessLogic;
using Sage.Zenvato.UI;

namespace Sage.Zenvato.Payroll.UI
{
    /// <summary>
    /// Renames one payroll field of the reclassify utility: the new name must be a valid payroll field
    /// name not used by another field; OK puts it on the field's row.
    /// </summary>
    [DesignTimeVisible(false)]
    public class RenameFieldDialogControl : PayrollSetupDialogBaseControl
    {
        private readonly ReclassifyPayrollUI m_fields;
        private readonly DataRow m_row;
        private readonly TextBox m_name = new TextBox();

        public RenameFieldDialogControl(ReclassifyPayrollUI fields, int prFieldIdx)
        {
            m_fields = fields;
            m_row = fields.FindRow(prFieldIdx);
            Label label = new Label { Text = "New field name:", Left = 12, Top = 15, AutoSize = true };
            m_name.SetBounds(110, 12, 160, 20);
            m_name.Text = m_row == null ? string.Empty : (string)m_row["PRFieldName"];
            Controls.Add(label);
            Controls.Add(m_name);
            Size = new System.Drawing.Size(290, 48);
        }

        public override string DialogText
        {
            get { return "Rename Payroll Field"; }
            set { }
        }

        public override void OkButtonClickHandler(object sender, EventArgs e)
        {
            string name = m_name.Text.Trim();
            if (m_row == null || name == (string)m_row["PRFieldName"])
                return;
            bool used = false;
            foreach (DataTable table in m_fields.Tables)
            {
                foreach (DataRow row in table.Rows)
                {
                    if (row != m_row && row.RowState != DataRowState.Deleted && string.Equals((string)row["PRFieldName"], name, StringComparison.OrdinalIgnoreCase))
                        used = true;
                }
            }
            if (used || !PayrollField.ValidPayrollFieldName(name))
            {
                ZenvatoMessageBox.Show(this, ZenvatoMessageBox.NO_HELP_ID, "\"" + name + "\" is not a valid payroll field name or is in use.",
                    MessageBoxIcon.Exclamation, MessageBoxExButtons.OK);
                DialogResultValue = DialogResult.None;
                return;
            }
            m_row["PRFieldName"] = name;
        }
    }
}
