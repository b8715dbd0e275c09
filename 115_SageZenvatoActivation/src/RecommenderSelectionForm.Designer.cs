namespace Sage.Zenvato.Activation
{
    partial class RecommenderSelectionForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_webBrowserCtl = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // m_webBrowserCtl
            // 
            this.m_webBrowserCtl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_webBrowserCtl.Location = new System.Drawing.Point(0, 0);
            this.m_webBrowserCtl.MinimumSize = new System.Drawing.Size(20, 20);
            this.m_webBrowserCtl.Name = "m_webBrowserCtl";
            this.m_webBrowserCtl.ScrollBarsEnabled = false;
            this.m_webBrowserCtl.Size = new System.Drawing.Size(993, 626);
            this.m_webBrowserCtl.TabIndex = 0;
            this.m_webBrowserCtl.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.m_webBrowserCtl_PreviewKeyDown);
            // 
            // RecommenderSelectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(993, 626);
            this.Controls.Add(this.m_webBrowserCtl);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RecommenderSelectionForm";
            this.ShowIcon = false;
            this.Text = "Find a Contoso 50 Recommender ID";
            this.Load += new System.EventHandler(this.RecommenderSelectionForm_Load);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.WebBrowser m_webBrowserCtl;
    }
}
