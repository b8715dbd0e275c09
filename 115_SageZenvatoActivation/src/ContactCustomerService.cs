using System.Windows.Forms;

namespace Sage.Zenvato.Activation
{
    /// <summary>
    /// The panel on the activation wizard's pages that tells the user how to reach customer
    /// service; the wizard also prints its text at the foot of the activation request.
    /// </summary>
    public class ContactCustomerService : UserControl
    {
        private readonly Label m_label;

        public ContactCustomerService()
        {
            m_label = new Label();
            m_label.Dock = DockStyle.Fill;
            m_label.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Controls.Add(m_label);
        }

        /// <summary>The text shown in the panel.</summary>
        public string CustomerSupportString
        {
            get { return m_label.Text; }
            set { m_label.Text = value; }
        }
    }
}
