using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.Zenvato.Import.QuickBooks.UI
{
    /// <summary>The wizard's first page: what the conversion does, and whom to call.</summary>
    [DesignTimeVisible(false)]
    public class WelcomePageControl : BasePageControl
    {
        private const string WELCOME_TEXT =
            "This wizard converts a QuickBooks company into a new Zenvato company. Your QuickBooks " +
            "company file is read, not changed. For help with the conversion, call Customer Support at ";

        private readonly Label m_lblWelcome;

        public WelcomePageControl()
        {
            m_lblWelcome = new Label
            {
                Name = "lblWelcome",
                Location = new Point(20, 20),
                Size = new Size(520, 120),
                Text = WELCOME_TEXT
            };
            Controls.Add(m_lblWelcome);
        }

        /// <summary>The support number that ends the welcome text.</summary>
        public string CustomerSupportNumber
        {
            set { m_lblWelcome.Text = WELCOME_TEXT + value; }
        }
    }
}
