using System;
using System.Windows.Threading;
using System.Windows.Forms;
using System.ComponentModel;

namespace Sage.Zenvato.UI.SageId
{
    /// <summary>
    /// Window for hosting the web browser.
    /// </summary>
    public class WebBrowserContainer : Form
    {
        public WebBrowser Browser { get { return formsWebBrowser; } }
        /// <summary>
        /// Stays null until Load runs, so it is only set once the form has been shown.
        /// </summary>
        public Dispatcher FormDispatcher { get; private set; }

        /// <summary>
        /// Creates a new web browser container window
        /// </summary>
        public WebBrowserContainer()
        {
            InitializeComponent();
        }

        private void WebBrowserContainer_Load(object sender, EventArgs e)
        {
            // Records the dispatcher of the thread that shows the form, so another thread can
            // marshal the close and the shutdown onto it.
            FormDispatcher = Dispatcher.CurrentDispatcher;
        }


        #region Component Designer generated code
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.WebBrowser formsWebBrowser;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.formsWebBrowser = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // formsWebBrowser
            // 
            this.formsWebBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.formsWebBrowser.Location = new System.Drawing.Point(0, 0);
            this.formsWebBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.formsWebBrowser.Name = "formsWebBrowser";
            this.formsWebBrowser.Size = new System.Drawing.Size(853, 532);
            this.formsWebBrowser.TabIndex = 0;
            // 
            // WebBrowserContainer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(853, 532);
            this.Controls.Add(this.formsWebBrowser);
            this.Name = "WebBrowserContainer";
            this.Text = "Sage ID Login";
            this.Load += new System.EventHandler(this.WebBrowserContainer_Load);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
