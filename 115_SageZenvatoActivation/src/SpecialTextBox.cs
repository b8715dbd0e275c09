/*
 * Shows a grey prompt over an input box: both boxes share one spot, entering the input hides the
 * prompt, leaving it empty shows it again, and clicking the prompt moves focus to the input.
 */
using System;
using System.Windows.Forms;

namespace Sage.Zenvato.Activation
{
#pragma warning disable 169

    public partial class SpecialTextBox : UserControl
    {
        public SpecialTextBox()
        {
            InitializeComponent();

        }

        private void m_textContactName_Enter(object sender, EventArgs e)
        {
            FirstNameLabel.Visible = false;
        }

        private void m_textContactName_Leave(object sender, EventArgs e)
        {
            // Only an empty string restores the prompt; whitespace counts as text.
            if (m_textContactName.Text == "")
            {
                FirstNameLabel.Visible = true;
            }
            else
                FirstNameLabel.Visible = false;
        }

        private void FirstNameLabel_Click(object sender, EventArgs e)
        {
            m_textContactName.Focus();
        }

        public void ChangeText(String myText)
        {
            FirstNameLabel.Text = myText;
        }

        public string GetText()
        {
            return m_textContactName.Text;
        }

        public void SetText(string myText)
        {
            // Null or empty input is ignored, leaving the current text and the prompt as they are.
            if (!string.IsNullOrEmpty(myText))
            {
                RemoveCueText();
                m_textContactName.Text = myText;
            }
        }

        void RemoveCueText()
        {
            FirstNameLabel.Visible = false;
        }

    }
}
