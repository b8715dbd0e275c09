/*
 * Provides a form that frames a Wizard control under a title strip made of an icon and a caption,
 * and keeps that strip in step with the wizard's current page. UpdateOnChange applies the title
 * and icon once on load and again after each page change. It only overwrites what a page supplies,
 * so a page with no title or icon keeps the previous one. Outside design mode, a default icon
 * loaded once by the static constructor is given to every instance.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sage.Zenvato.Common;
using Sage.Zenvato.UI.Controls;
using Sage.DALRONO.RALNONO.Framework.UI;

namespace Sage.Zenvato.UI
{
    /// <summary>
    /// Summary description for BaseWizardView.
    /// </summary>
    public partial class BaseWizardView : System.Windows.Forms.Form

    {
        #region members

        /// <summary>
        /// Shared by every wizard window; loaded once per process and made transparent once, so
        /// instances must not dispose it.
        /// </summary>
        private static Bitmap s_defaultPageIcon;

        #endregion // members

        #region Constructors and class initializers

        /// <summary>
        /// Skipped in design mode, where the resource manager is not available; the default icon
        /// then stays null.
        /// </summary>
        static BaseWizardView()
        {
            if (!BaseUserControl.IsDesignMode)
            {
                // The cast needs the resource to be a Bitmap; if it is not, the static constructor
                // throws and every later use of the type fails with TypeInitializationException.
                s_defaultPageIcon = (Bitmap)ResourceManager.Instance.GetImage("NewUserSetup.Images.Peach");
                // White pixels become transparent so the icon shows the title panel's gradient
                // behind it, matching m_Icon's transparent back color.
                s_defaultPageIcon.MakeTransparent(Color.White);
            }
        }
        /// <summary>
        /// Handlers are attached after InitializeComponent because wizard1 does not exist before it
        /// runs.
        /// </summary>
        public BaseWizardView()
        {
            InitializeComponent();

            if ( !BaseUserControl.IsDesignMode )
            {
                this.Icon = ResourceManager.Instance.GetIcon("PEACH.ICO");
                this.PageIcon = s_defaultPageIcon;
                // Clears the designer placeholder text "_" so no title shows until a page supplies
                // one.
                this.PageTitle = string.Empty;
            }

            wizard1.OnPageChanged += new PageChangeEventHandler(wizard1_OnPageChanged);
            wizard1.OnWizardButtonClick += new WizardButtonEventHandler(wizard1_OnWizardButtonClick);
        }
        #endregion //Constructors and class initializers

        #region Overrides

        /// <summary>
        /// Handlers are detached before wizard1 is disposed so the wizard holds no reference back
        /// to this form.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                // Removing a freshly built delegate works because delegates are equal when their
                // target and method match.
                wizard1.OnPageChanged -= new PageChangeEventHandler(wizard1_OnPageChanged);
                wizard1.OnWizardButtonClick -= new WizardButtonEventHandler(wizard1_OnWizardButtonClick);
                if (components != null) 
                {
                    components.Dispose();
                }
                wizard1.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion //Overrides

        #region Properties
        /// <summary>
        /// Reads and writes the caption label directly, so a caller can set a title that the next
        /// page change will replace.
        /// </summary>
        public string PageTitle
        {
            get { return m_PageTitle.Text; }
            set { m_PageTitle.Text = value; }
        }

        /// <summary>
        /// Setting null clears the icon box, but UpdateOnChange never passes null.
        /// </summary>
        public Image PageIcon
        {
            get { return m_Icon.Image; }
            set { m_Icon.Image = value; }
        }
        #endregion // Properties

        #region Event handlers

        /// <summary>
        /// Only reads the current page's help ID; a Help click has no other effect here.
        /// </summary>
        private void wizard1_OnWizardButtonClick(object sender, WizardButtonEventArgs e)
        {
            if ((e.Button == WizardButton.Help) && (wizard1.CurrentPage != null))
            {
                int id = wizard1.CurrentPage.HelpID;
            }
        }

        private void wizard1_OnPageChanged(object sender, PageChangeEventArgs e)
        {
            // The title follows the destination page, looked up by its index in Pages.
            UpdateOnChange(wizard1.Pages[e.ToPage]);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Page changes only fire on navigation, so the first page's title and icon are applied
            // here.
            UpdateOnChange(wizard1.CurrentPage);
        }

        /// <summary>
        /// Updates the title and icons
        /// </summary>
        /// <param name="page"></param>
        private void UpdateOnChange(WizardPage page)
        {
            // A null page, such as an empty wizard at load, leaves the strip as it is.
            if (page != null)
            {                
                // Example: page A has the title "Setup" and page B's title is empty, so after
                // moving to B the strip still reads "Setup".
                if (!String.IsNullOrEmpty(page.Title))
                {
                    this.PageTitle = page.Title;
                }
                // Until some page supplies an icon, the default icon set in the constructor stays
                // shown.
                if (page.PageIcon != null)
                {
                    this.PageIcon = page.PageIcon;
                }
            }
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// InitializeComponent never assigns this container, so it stays null here, which is why
        /// Dispose checks it first.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Sage.Zenvato.UI.Controls.StackedBorderPanelBorderDef stackedBorderPanelBorderDef1 = new Sage.Zenvato.UI.Controls.StackedBorderPanelBorderDef();
            Sage.Zenvato.UI.Controls.StackedBorderPanelBorderDef stackedBorderPanelBorderDef2 = new Sage.Zenvato.UI.Controls.StackedBorderPanelBorderDef();
            Sage.Zenvato.UI.Controls.StackedBorderPanelBorderDef stackedBorderPanelBorderDef3 = new Sage.Zenvato.UI.Controls.StackedBorderPanelBorderDef();
            Sage.Zenvato.UI.Controls.GradientPanelSection wizardGradientPanelSection1 = new Sage.Zenvato.UI.Controls.GradientPanelSection();
            Sage.Zenvato.UI.Controls.GradientPanelSection wizardGradientPanelSection2 = new Sage.Zenvato.UI.Controls.GradientPanelSection();
            Sage.Zenvato.UI.Controls.GradientPanelSection wizardGradientPanelSection3 = new Sage.Zenvato.UI.Controls.GradientPanelSection();
            Sage.Zenvato.UI.Controls.GradientPanelSection wizardGradientPanelSection4 = new Sage.Zenvato.UI.Controls.GradientPanelSection();
            Sage.Zenvato.UI.Controls.GradientPanelSection m_titlePanelGradientPanelSection1 = new Sage.Zenvato.UI.Controls.GradientPanelSection();
            Sage.Zenvato.UI.Controls.GradientPanelSection m_titlePanelGradientPanelSection2 = new Sage.Zenvato.UI.Controls.GradientPanelSection();
            Sage.Zenvato.UI.Controls.GradientPanelSection m_titlePanelGradientPanelSection3 = new Sage.Zenvato.UI.Controls.GradientPanelSection();
            Sage.Zenvato.UI.Controls.GradientPanelSection m_titlePanelGradientPanelSection4 = new Sage.Zenvato.UI.Controls.GradientPanelSection();
            this.stackedBorderPanel1 = new Sage.Zenvato.UI.Controls.StackedBorderPanel();
            this.wizard1 = new Sage.Zenvato.UI.Controls.Wizard();
            this.m_titlePanel = new Sage.Zenvato.UI.Controls.VerticalGradientPanel();
            this.m_Icon = new System.Windows.Forms.PictureBox();
            this.m_PageTitle = new System.Windows.Forms.Label();
            this.stackedBorderPanel1.SuspendLayout();
            this.m_titlePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_Icon)).BeginInit();
            this.SuspendLayout();
            // 
            // stackedBorderPanel1
            // 
            stackedBorderPanelBorderDef1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(123)))), ((int)(((byte)(122)))), ((int)(((byte)(122)))));
            stackedBorderPanelBorderDef1.Width = 1;
            stackedBorderPanelBorderDef2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(170)))), ((int)(((byte)(170)))));
            stackedBorderPanelBorderDef2.Width = 3;
            stackedBorderPanelBorderDef3.Color = System.Drawing.Color.FromArgb(((int)(((byte)(123)))), ((int)(((byte)(122)))), ((int)(((byte)(122)))));
            stackedBorderPanelBorderDef3.Width = 1;
            this.stackedBorderPanel1.BorderDefs = new Sage.Zenvato.UI.Controls.StackedBorderPanelBorderDef[] {
        stackedBorderPanelBorderDef1,
        stackedBorderPanelBorderDef2,
        stackedBorderPanelBorderDef3};
            this.stackedBorderPanel1.Controls.Add(this.wizard1);
            this.stackedBorderPanel1.Controls.Add(this.m_titlePanel);
            this.stackedBorderPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.stackedBorderPanel1.Location = new System.Drawing.Point(0, 0);
            this.stackedBorderPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.stackedBorderPanel1.Name = "stackedBorderPanel1";
            this.stackedBorderPanel1.Padding = new System.Windows.Forms.Padding(5);
            this.stackedBorderPanel1.Size = new System.Drawing.Size(682, 432);
            this.stackedBorderPanel1.TabIndex = 0;
            // 
            // wizard1
            // 
            this.wizard1.BackColor = System.Drawing.SystemColors.Control;
            this.wizard1.ButtonLayout = Sage.Zenvato.UI.Controls.ButtonLayout.HelpCancelBackNext;
            this.wizard1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizard1.GradientBackgroundEnabled = true;
            wizardGradientPanelSection1.ColorFrom = System.Drawing.Color.White;
            wizardGradientPanelSection1.ColorTo = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(238)))), ((int)(((byte)(232)))));
            wizardGradientPanelSection1.GradientCenter = false;
            wizardGradientPanelSection1.Height = 0;
            wizardGradientPanelSection2.ColorFrom = System.Drawing.Color.White;
            wizardGradientPanelSection2.ColorTo = System.Drawing.Color.White;
            wizardGradientPanelSection2.GradientCenter = false;
            wizardGradientPanelSection2.Height = 31;
            wizardGradientPanelSection3.ColorFrom = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(254)))), ((int)(((byte)(254)))));
            wizardGradientPanelSection3.ColorTo = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(247)))));
            wizardGradientPanelSection3.GradientCenter = false;
            wizardGradientPanelSection3.Height = 7;
            wizardGradientPanelSection4.ColorFrom = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
            wizardGradientPanelSection4.ColorTo = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(203)))), ((int)(((byte)(203)))));
            wizardGradientPanelSection4.GradientCenter = false;
            wizardGradientPanelSection4.Height = 10;
            this.wizard1.GradientPanels = new Sage.Zenvato.UI.Controls.GradientPanelSection[] {
        wizardGradientPanelSection1,
        wizardGradientPanelSection2,
        wizardGradientPanelSection3,
        wizardGradientPanelSection4};
            this.wizard1.Index = 0;
            this.wizard1.Location = new System.Drawing.Point(5, 52);
            this.wizard1.Name = "wizard1";
            this.wizard1.SeparatorHighlightColor = System.Drawing.SystemColors.ControlLightLight;
            this.wizard1.SeparatorShadeColor = System.Drawing.SystemColors.ControlDark;
            this.wizard1.ShowButtonPanel = true;
            this.wizard1.Size = new System.Drawing.Size(672, 375);
            this.wizard1.TabIndex = 2;
            this.wizard1.TabStop = true;
            // 
            // m_titlePanel
            // 
            this.m_titlePanel.Controls.Add(this.m_Icon);
            this.m_titlePanel.Controls.Add(this.m_PageTitle);
            this.m_titlePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_titlePanel.GradientBackgroundEnabled = true;
            m_titlePanelGradientPanelSection1.ColorFrom = System.Drawing.Color.FromArgb(((int)(((byte)(181)))), ((int)(((byte)(181)))), ((int)(((byte)(180)))));
            m_titlePanelGradientPanelSection1.ColorTo = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
            m_titlePanelGradientPanelSection1.GradientCenter = false;
            m_titlePanelGradientPanelSection1.Height = 7;
            m_titlePanelGradientPanelSection2.ColorFrom = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            m_titlePanelGradientPanelSection2.ColorTo = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(254)))), ((int)(((byte)(254)))));
            m_titlePanelGradientPanelSection2.GradientCenter = false;
            m_titlePanelGradientPanelSection2.Height = 7;
            m_titlePanelGradientPanelSection3.ColorFrom = System.Drawing.Color.White;
            m_titlePanelGradientPanelSection3.ColorTo = System.Drawing.Color.White;
            m_titlePanelGradientPanelSection3.GradientCenter = false;
            m_titlePanelGradientPanelSection3.Height = 0;
            m_titlePanelGradientPanelSection4.ColorFrom = System.Drawing.Color.FromArgb(((int)(((byte)(149)))), ((int)(((byte)(159)))), ((int)(((byte)(160)))));
            m_titlePanelGradientPanelSection4.ColorTo = System.Drawing.Color.FromArgb(((int)(((byte)(149)))), ((int)(((byte)(159)))), ((int)(((byte)(160)))));
            m_titlePanelGradientPanelSection4.GradientCenter = false;
            m_titlePanelGradientPanelSection4.Height = 1;
            this.m_titlePanel.GradientPanels = new Sage.Zenvato.UI.Controls.GradientPanelSection[] {
        m_titlePanelGradientPanelSection1,
        m_titlePanelGradientPanelSection2,
        m_titlePanelGradientPanelSection3,
        m_titlePanelGradientPanelSection4};
            this.m_titlePanel.Location = new System.Drawing.Point(5, 5);
            this.m_titlePanel.Margin = new System.Windows.Forms.Padding(0);
            this.m_titlePanel.Name = "m_titlePanel";
            this.m_titlePanel.Size = new System.Drawing.Size(672, 47);
            this.m_titlePanel.TabIndex = 1;
            // 
            // m_Icon
            // 
            this.m_Icon.BackColor = System.Drawing.Color.Transparent;
            this.m_Icon.Location = new System.Drawing.Point(7, 10);
            this.m_Icon.Name = "m_Icon";
            this.m_Icon.Size = new System.Drawing.Size(32, 32);
            this.m_Icon.TabIndex = 6;
            this.m_Icon.TabStop = false;
            // 
            // m_PageTitle
            // 
            this.m_PageTitle.AutoSize = true;
            this.m_PageTitle.BackColor = System.Drawing.Color.Transparent;
            this.m_PageTitle.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_PageTitle.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_PageTitle.Location = new System.Drawing.Point(46, 17);
            this.m_PageTitle.Name = "m_PageTitle";
            this.m_PageTitle.Size = new System.Drawing.Size(19, 19);
            this.m_PageTitle.TabIndex = 5;
            this.m_PageTitle.Text = "_";
            this.m_PageTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // BaseWizardView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(682, 432);
            this.Controls.Add(this.stackedBorderPanel1);
            this.Name = "BaseWizardView";
            this.Text = "BaseWizardView";
            this.stackedBorderPanel1.ResumeLayout(false);
            this.m_titlePanel.ResumeLayout(false);
            this.m_titlePanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_Icon)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// Protected so derived forms can restyle the border.
        /// </summary>
        protected StackedBorderPanel stackedBorderPanel1;
        /// <summary>
        /// Protected so derived forms can add pages to the wizard and handle its events.
        /// </summary>
        protected Wizard wizard1;
        /// <summary>
        /// Private, so derived forms reach the title text only through PageTitle.
        /// </summary>
        private System.Windows.Forms.Label m_PageTitle;
        private VerticalGradientPanel m_titlePanel;
        /// <summary>
        /// Protected so derived forms can adjust the icon box.
        /// </summary>
        protected System.Windows.Forms.PictureBox m_Icon;
    }
}
