namespace PelvoVia.End
{
    partial class PTCoreThankYou
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._okbtn = new System.Windows.Forms.Button();
            this._webBrowser = new PelvoVia.End.FormControls.TLWebBrowserControl();
            this.SuspendLayout();
            // 
            // _okbtn
            // 
            this._okbtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this._okbtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._okbtn.Location = new System.Drawing.Point(244, 362);
            this._okbtn.Name = "_okbtn";
            this._okbtn.Size = new System.Drawing.Size(95, 23);
            this._okbtn.TabIndex = 1;
            this._okbtn.Text = "&OK";
            this._okbtn.UseVisualStyleBackColor = true;
            // 
            // _webBrowser
            // 
            this._webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this._webBrowser.Location = new System.Drawing.Point(0, 0);
            this._webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this._webBrowser.Name = "_webBrowser";
            this._webBrowser.Size = new System.Drawing.Size(592, 396);
            this._webBrowser.TabIndex = 0;
            // 
            // PTCoreThankYou
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._okbtn;
            this.ClientSize = new System.Drawing.Size(592, 396);
            this.Controls.Add(this._okbtn);
            this.Controls.Add(this._webBrowser);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PTCoreThankYou";
            this.Text = "PTCoreThankYou";
            this.ResumeLayout(false);

        }

        #endregion

        private PelvoVia.End.FormControls.TLWebBrowserControl _webBrowser;
        private System.Windows.Forms.Button _okbtn;
    }
}
