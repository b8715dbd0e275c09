using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.Zenvato.UI.Controls.CloudOnboarding
{
    /// <summary>
    /// A wizard window that shows one page at a time from Pages; the pages ask it to move on,
    /// back, cancel or abort, and the concrete wizard decides in the overridable handlers.
    /// </summary>
    public abstract class SimpleCloudWizard : Form
    {
        protected int m_CurrentPage = 0;

        protected abstract List<SimpleCloudWizardPage> Pages { get; }

        public SimpleCloudWizardPage CurrentPage => Pages.Count > m_CurrentPage ? Pages[m_CurrentPage] : null;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            foreach (SimpleCloudWizardPage page in Pages)
            {
                page.Wizard = this;
            }
            ShowPage(0);
        }

        private void ShowPage(int index)
        {
            if (index < 0 || index >= Pages.Count) return;
            SimpleCloudWizardPage previous = CurrentPage;
            m_CurrentPage = index;
            SimpleCloudWizardPage page = Pages[index];
            SuspendLayout();
            if (previous != null && previous != page) Controls.Remove(previous);
            page.Dock = DockStyle.Fill;
            if (!Controls.Contains(page)) Controls.Add(page);
            page.BringToFront();
            ResumeLayout();
            page.Visible = true;
        }

        protected void NextPage() => ShowPage(m_CurrentPage + 1);
        protected void NextPage(int index) => ShowPage(index);
        protected void PreviousPage() => ShowPage(m_CurrentPage - 1);

        internal void PageContinue() => SimpleWizardPage_ContinueClickEvent();
        internal void PageBack() => SimpleWizardPage_BackClickEvent();
        internal void PageCancel(bool confirm) => SimpleWizardPage_CancelClick(confirm);
        internal void PageAbort() => SimpleWizardPage_AbortClickEvent();

        protected virtual void SimpleWizardPage_ContinueClickEvent() => NextPage();
        protected virtual void SimpleWizardPage_BackClickEvent() => PreviousPage();
        protected virtual void SimpleWizardPage_CancelClick(bool confirm) => DialogResult = DialogResult.Cancel;
        protected virtual void SimpleWizardPage_AbortClickEvent() => DialogResult = DialogResult.Abort;
    }

    /// <summary>One page of a SimpleCloudWizard.</summary>
    public partial class SimpleCloudWizardPage : UserControl
    {
        /// <summary>The frame colour of the pages' panels.</summary>
        protected static readonly Color BORDER_COLOR = Color.FromArgb(204, 214, 219);

        public SimpleCloudWizard Wizard { get; internal set; }

        protected void Next() => Wizard?.PageContinue();
        protected void Back() => Wizard?.PageBack();
        protected void GoBack() => Back();
        protected void CancelWizard(bool shouldDelete) => Wizard?.PageCancel(shouldDelete);
        protected void AbortWizard() => Wizard?.PageAbort();

        protected static void DrawBorderForRectangle(PaintEventArgs e, Rectangle bounds, Color color, int width, ButtonBorderStyle style)
        {
            ControlPaint.DrawBorder(e.Graphics, bounds, color, width, style, color, width, style, color, width, style, color, width, style);
        }

        /// <summary>
        /// Tells the user why the Sage ID sign-in did not go through (no connection, the service
        /// down, or the sign-in refused); the page stays where it is.
        /// </summary>
        protected void HandleCloudIdErrors()
        {
            var client = Sage.Zenvato.BusinessLogic.CloudID.CloudIdAuthClient.Instance;
            string message;
            if (client.UnableToConnectDueToConnectivityIssues())
                message = "Zenvato could not connect to your Sage account. Check your Internet connection and try again.";
            else if (client.IsServiceUnavailable())
                message = "The Sage account service is not available right now. Try again later.";
            else
                message = "Signing in to your Sage account did not succeed.";
            MessageBox.Show(this, message, "Zenvato", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
    }

    /// <summary>The flat buttons of the cloud pages: filled green, or bordered on white.</summary>
    public class CloudButton : Button
    {
        private static readonly Color Green = Color.FromArgb(0, 128, 93);

        public CloudButton()
        {
            FlatStyle = FlatStyle.Flat;
            Cursor = Cursors.Hand;
        }

        public void ApplySolidStyle()
        {
            BackColor = Green;
            ForeColor = Color.White;
            FlatAppearance.BorderSize = 0;
        }

        public void ApplyBorderedStyle()
        {
            BackColor = Color.White;
            ForeColor = Green;
            FlatAppearance.BorderColor = Green;
            FlatAppearance.BorderSize = 2;
        }
    }

    public class SolidCloudButton : CloudButton
    {
        public SolidCloudButton() { ApplySolidStyle(); }
    }

    public class BorderedCloudButton : CloudButton
    {
        public BorderedCloudButton() { ApplyBorderedStyle(); }
    }

    /// <summary>A switch that turns on and off at each click.</summary>
    public class OnOffCloudButton : CheckBox
    {
        public OnOffCloudButton()
        {
            Appearance = Appearance.Button;
            FlatStyle = FlatStyle.Flat;
            TextAlign = ContentAlignment.MiddleCenter;
            CheckedChanged += (s, e) => Text = Checked ? "On" : "Off";
            Text = "Off";
        }

        public bool IsButtonTurnedOn
        {
            get => Checked;
            set => Checked = value;
        }
    }

    /// <summary>The turning wait mark shown while a cloud service works.</summary>
    public class CloudWait : UserControl
    {
        public CloudWait()
        {
            Size = new Size(150, 20);
            Controls.Add(new ProgressBar { Dock = DockStyle.Fill, Style = ProgressBarStyle.Marquee, MarqueeAnimationSpeed = 30 });
        }
    }
}
