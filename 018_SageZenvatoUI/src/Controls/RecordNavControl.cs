using System;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.Zenvato.UI.Controls
{
    /// <summary>The previous / next record arrows of a record window.</summary>
    public class RecordNavControl : UserControl
    {
        private readonly Button m_buttonPrevious = new Button { Text = "<", Dock = DockStyle.Left, Width = 24, Name = "m_buttonPrevious" };
        private readonly Button m_buttonNext = new Button { Text = ">", Dock = DockStyle.Right, Width = 24, Name = "m_buttonNext" };

        public event EventHandler PreviousClicked;
        public event EventHandler NextClicked;

        public RecordNavControl()
        {
            Size = new Size(51, 25);
            Controls.Add(m_buttonPrevious);
            Controls.Add(m_buttonNext);
            m_buttonPrevious.Click += (s, e) => PreviousClicked?.Invoke(this, EventArgs.Empty);
            m_buttonNext.Click += (s, e) => NextClicked?.Invoke(this, EventArgs.Empty);
        }

        public bool PrevEnabled
        {
            get { return m_buttonPrevious.Enabled; }
            set { m_buttonPrevious.Enabled = value; }
        }

        public bool NextEnabled
        {
            get { return m_buttonNext.Enabled; }
            set { m_buttonNext.Enabled = value; }
        }
    }
}
