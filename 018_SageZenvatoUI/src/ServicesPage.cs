/*
 * Hosts a web page in a form with back, forward, stop, refresh and print toolbar buttons, and
 * exposes a script callback object to the page. The constructor chooses the callback, creates the
 * browser and registers the callback with it before InitializeComponent places the browser control
 * in the panel. Loading sets localized captions, initializes the browser and navigates to the
 * stored URL. After that, browser events keep the caption and the back and forward buttons in step
 * with the page.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;


using Sage.Zenvato.InterOp.Managed;
using Sage.Zenvato.Licensing;
using Sage.Zenvato.Common;
using Sage.Zenvato.Activation;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.Zenvato.UI.Controls;

namespace Sage.Zenvato.UI
{
    public class ServicesPage : ZenvatoForm
    {
        /// <summary>
        /// Stored by the constructor and read only in OnLoad, where it must parse as an absolute
        /// URI or new Uri throws.
        /// </summary>
        private String URL;
        private ServicesScriptCallback scriptCallback;

        private System.ComponentModel.IContainer components = null;
        private ZenvatoWebViewBrowser browser;
        private BaseZenvatoToolstrip toolStrip1;
        private System.Windows.Forms.ToolStripButton backBtn;
        private System.Windows.Forms.ToolStripButton forwardBtn;
        private System.Windows.Forms.ToolStripButton stopBtn;
        private System.Windows.Forms.ToolStripButton refreshBtn;
        private System.Windows.Forms.ToolStripButton printBtn;
        private System.Windows.Forms.Panel panel1;

        public ServicesPage(String strUrl, bool resize, bool obsPage)
        {
            // obsPage selects ObsolescenceScriptCallback, which adds the obsolete-service methods
            // to what the page's script can call.
            if (obsPage)
            {
                scriptCallback = new ObsolescenceScriptCallback();
            }
            else
            { 
                scriptCallback = new ServicesScriptCallback();
            }

            // The browser must exist before InitializeComponent, which sets BrowserControl's
            // layout and adds it to panel1.
            browser = new ZenvatoWebViewBrowser();
            browser.SetupJScriptObject(scriptCallback);
            InitializeComponent();

            URL = strUrl;

            // Runs after InitializeComponent, so the 796 by 600 size replaces the designer's 651
            // by 462.
            if (resize)
            {
                this.ClientSize = new Size(796, 600);
                browser.BrowserControl.ClientSize = new Size(796, 600);
            }

            this.browser.HistoryChanged += new EventHandler<object>(browser_HistoryChanged);
            this.browser.DocumentTitleChanged += new EventHandler<object>(zenvatoWebBrowser1_DocumentTitleChanged);
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.toolStrip1.Text = ResourceManager.Instance.GetString("ServicesPage.BrowserToolstrip");
            this.backBtn.Text = ResourceManager.Instance.GetString("ServicesPage.BrowserToolbar.Back");
            this.forwardBtn.Text = ResourceManager.Instance.GetString("ServicesPage.BrowserToolbar.Forward");
            this.stopBtn.Text = ResourceManager.Instance.GetString("ServicesPage.BrowserToolbar.Stop");
            this.refreshBtn.Text = ResourceManager.Instance.GetString("ServicesPage.BrowserToolbar.Refresh");
            this.printBtn.Text = ResourceManager.Instance.GetString("ServicesPage.BrowserToolbar.Print");

            // The browser is initialized before the first navigation.
            browser.Initialize(null);
            browser.NavigateTo(new Uri(URL));
        }
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            this.Focus();
        }
        private void zenvatoWebBrowser1_DocumentTitleChanged(object sender, object e)
        {
            this.Text = browser.DocumentTitle;
        }
        private void browser_HistoryChanged(object sender, object e)
        {
            // Back and forward start disabled in the designer and follow the browser's history
            // from here on.
            this.backBtn.Enabled = this.browser.CanGoBack;
            this.forwardBtn.Enabled = this.browser.CanGoForward;
        }
        private void backBtn_Click(object sender, EventArgs e)
        {
            this.browser.GoBack();
        }
        private void forwardBtn_Click(object sender, EventArgs e)
        {
            this.browser.GoForward();
        }
        private void stopBtn_Click(object sender, EventArgs e)
        {
            this.browser.Stop();
        }
        private void refreshBtn_Click(object sender, EventArgs e)
        {
            this.browser.Reload();
        }
        private void printBtn_Click(object sender, EventArgs e)
        {
            this.browser.Print();
        }
        protected override void CustomizeHelpMenu()
        {
            this.HasHowDoIMenu = false;
            base.CustomizeHelpMenu();
        }
        /// <summary>
        /// Replaces the base File menu without calling base, so this page's File menu holds only
        /// Close, wired to OnMenuClose.
        /// </summary>
        protected override void CustomizeFileMenu()
        {
            MenuItem mnuFile = new MenuItem();
            mnuFile.Text = ResourceManager.Instance.GetString("BaseFormFile");
            mnuFile.Name = Menus.File.ToString();
            this.m_FormMenu.MenuItems.Add(mnuFile);

            MenuItem newClose = new MenuItem(ResourceManager.Instance.GetString("BaseFormFileClose"), new EventHandler(this.OnMenuClose));
            newClose.Name = Menus.FileClose.ToString();
            mnuFile.MenuItems.Add(newClose);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Designer-generated layout: the toolbar sits at the top, and panel1 fills the rest with
        /// the browser control docked inside it.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolStrip1 = new Sage.Zenvato.UI.Controls.BaseZenvatoToolstrip();
            this.backBtn = new System.Windows.Forms.ToolStripButton();
            this.forwardBtn = new System.Windows.Forms.ToolStripButton();
            this.stopBtn = new System.Windows.Forms.ToolStripButton();
            this.refreshBtn = new System.Windows.Forms.ToolStripButton();
            this.printBtn = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_advisorNotificationIcon
            // 
            this.m_advisorNotificationIcon.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.m_advisorNotificationIcon.Location = new System.Drawing.Point(435, 31);
            // 
            // browser
            // 
            this.browser.BrowserControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browser.BrowserControl.Location = new System.Drawing.Point(0, 7);
            this.browser.BrowserControl.MinimumSize = new System.Drawing.Size(20, 20);
            this.browser.BrowserControl.Name = "browser";
            this.browser.BrowserControl.Size = new System.Drawing.Size(651, 430);
            this.browser.BrowserControl.TabIndex = 0;
            this.whatsThisProvider.SetWhatsThisEnabled(this.browser.BrowserControl, false);
            this.whatsThisProvider.SetWhatsThisID(this.browser.BrowserControl, 0);
            // 
            // toolStrip1
            // 
            this.toolStrip1.AllowActivation = true;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.backBtn,
            this.forwardBtn,
            this.stopBtn,
            this.refreshBtn,
            this.printBtn});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(796, 26);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "Toolstrip";
            this.whatsThisProvider.SetWhatsThisEnabled(this.toolStrip1, false);
            this.whatsThisProvider.SetWhatsThisID(this.toolStrip1, 0);
            // 
            // backBtn
            // 
            this.backBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.backBtn.Enabled = false;
            this.backBtn.Image = global::Sage.Zenvato.UI.Properties.Resources.Back;
            this.backBtn.Name = "backBtn";
            this.backBtn.Size = new System.Drawing.Size(40, 20);
            this.backBtn.Text = "Back";
            this.backBtn.Click += new System.EventHandler(this.backBtn_Click);
            // 
            // forwardBtn
            // 
            this.forwardBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.forwardBtn.Enabled = false;
            this.forwardBtn.Image = global::Sage.Zenvato.UI.Properties.Resources.Forward;
            this.forwardBtn.Name = "forwardBtn";
            this.forwardBtn.Size = new System.Drawing.Size(40, 20);
            this.forwardBtn.Text = "Forward";
            this.forwardBtn.Click += new System.EventHandler(this.forwardBtn_Click);
            // 
            // stopBtn
            // 
            this.stopBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.stopBtn.Image = global::Sage.Zenvato.UI.Properties.Resources.Stop;
            this.stopBtn.Name = "stopBtn";
            this.stopBtn.Size = new System.Drawing.Size(40, 20);
            this.stopBtn.Text = "Stop";
            this.stopBtn.Click += new System.EventHandler(this.stopBtn_Click);
            // 
            // refreshBtn
            // 
            this.refreshBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.refreshBtn.Image = global::Sage.Zenvato.UI.Properties.Resources.Refresh;
            this.refreshBtn.Name = "refreshBtn";
            this.refreshBtn.Size = new System.Drawing.Size(40, 20);
            this.refreshBtn.Text = "Refresh";
            this.refreshBtn.Click += new System.EventHandler(this.refreshBtn_Click);
            // 
            // printBtn
            // 
            this.printBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.printBtn.Image = global::Sage.Zenvato.UI.Properties.Resources.Print;
            this.printBtn.Name = "printBtn";
            this.printBtn.Size = new System.Drawing.Size(40, 20);
            this.printBtn.Text = "Print";
            this.printBtn.Click += new System.EventHandler(this.printBtn_Click);
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 135);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(651, 430);
            this.panel1.TabIndex = 2;
            this.whatsThisProvider.SetWhatsThisEnabled(this.panel1, false);
            this.whatsThisProvider.SetWhatsThisID(this.panel1, 0);
            this.panel1.Controls.Add(this.browser.BrowserControl);
            this.panel1.Controls.SetChildIndex(this.browser.BrowserControl, 0);
            // 
            // ServicesPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(651, 462);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStrip1);
            this.KeyPreview = true;
            this.Name = "ServicesPage";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Sage 50";
            this.whatsThisProvider.SetWhatsThisEnabled(this, false);
            this.whatsThisProvider.SetWhatsThisID(this, 0);
            this.Controls.SetChildIndex(this.toolStrip1, 0);
            this.Controls.SetChildIndex(this.m_advisorNotificationIcon, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion Windows Form Designer generated code

    }
}
