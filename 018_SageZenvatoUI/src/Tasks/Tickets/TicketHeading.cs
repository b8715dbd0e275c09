using System.Drawing;
using System.Windows.Forms;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.UI.Tasks.Tickets
{
    /// <summary>
    /// The strip at the top of a ticket window: the ticket's number and, once the ticket was billed
    /// on an invoice, that invoice's number.
    /// </summary>
    public class TicketHeading : UserControl
    {
        private readonly Label m_labelNumber = new Label { Dock = DockStyle.Left, AutoSize = true, TextAlign = ContentAlignment.MiddleLeft, Name = "m_labelNumber" };
        private readonly Label m_labelApplied = new Label { Dock = DockStyle.Right, AutoSize = true, TextAlign = ContentAlignment.MiddleRight, Visible = false, Name = "m_labelApplied" };
        private string m_ticketNumber = string.Empty;
        private string m_invoiceNumber = string.Empty;

        public TicketHeading()
        {
            Controls.Add(m_labelNumber);
            Controls.Add(m_labelApplied);
            ShowNumber();
        }

        public string TicketNumber
        {
            get { return m_ticketNumber; }
            set
            {
                m_ticketNumber = value ?? string.Empty;
                ShowNumber();
            }
        }

        /// <summary>Whether the ticket was already used on an invoice.</summary>
        public bool IsTicketApplied
        {
            get { return m_labelApplied.Visible; }
            set { m_labelApplied.Visible = value; }
        }

        public string InvoiceNumber
        {
            get { return m_invoiceNumber; }
            set
            {
                m_invoiceNumber = value ?? string.Empty;
                m_labelApplied.Text = string.Format(ResourceManager.Instance.GetString("TicketHeading.AppliedToInvoice"), m_invoiceNumber);
            }
        }

        private void ShowNumber()
        {
            m_labelNumber.Text = string.Format(ResourceManager.Instance.GetString("TicketHeading.TicketNumber"), m_ticketNumber);
        }
    }
}
