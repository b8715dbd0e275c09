using System.Drawing;
using System.Windows.Forms;

namespace MelmeNex.Monitor
{
    /// <summary>
    /// Small window telling the user that the monitor is in RAT communication mode.
    /// </summary>
    internal class InRemoteModeMessage : Form
    {
        private readonly Label m_label = new Label();

        public InRemoteModeMessage()
        {
            Text = "MelmeNex";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            TopMost = true;
            ShowInTaskbar = false;
            ClientSize = new Size(320, 90);
            m_label.Dock = DockStyle.Fill;
            m_label.TextAlign = ContentAlignment.MiddleCenter;
            Controls.Add(m_label);
        }

        public string Msg
        {
            get { return m_label.Text; }
            set { m_label.Text = value; }
        }
    }
}
