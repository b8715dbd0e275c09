using Sage.Zenvato.UI;

namespace Sage.Zenvato.CompanyTiering.UI
{
   partial class StartupInfoMessagePanel : ZenvatoDialog
   {
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
      protected override void Dispose( bool disposing )
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose( disposing );
      }

      #region Component Designer generated code

      private void InitializeComponent()
      {
         this.m_zenvatoWebBrowser = new Sage.Zenvato.UI.Controls.ZenvatoWebBrowser();
         this.m_button_OK = new System.Windows.Forms.Button();
         this.SuspendLayout();
         // 
         // AdvisorNotificationIcon
         // 
         this.m_advisorNotificationIcon.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
         this.m_advisorNotificationIcon.Location = new System.Drawing.Point( 382, 31 );
         // 
         // m_zenvatoWebBrowser
         // 
         this.m_zenvatoWebBrowser.BrowserContainer = this;
         this.m_zenvatoWebBrowser.IsFocusDisabled = false;
         this.m_zenvatoWebBrowser.IsWebBrowserContextMenuEnabled = false;
         this.m_zenvatoWebBrowser.Location = new System.Drawing.Point( 26, 12 );
         this.m_zenvatoWebBrowser.MinimumSize = new System.Drawing.Size( 20, 20 );
         this.m_zenvatoWebBrowser.Name = "m_zenvatoWebBrowser";
         this.m_zenvatoWebBrowser.ScrollBarsEnabled = false;
         this.m_zenvatoWebBrowser.Size = new System.Drawing.Size( 540, 369 );
         this.m_zenvatoWebBrowser.TabIndex = 0;
         this.m_zenvatoWebBrowser.Url = new System.Uri( "", System.UriKind.Relative );
         // 
         // button_OK
         // 
         this.m_button_OK.BackColor = System.Drawing.SystemColors.Control;
         this.m_button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
         this.m_button_OK.Location = new System.Drawing.Point( 519, 391 );
         this.m_button_OK.Name = "button_OK";
         this.m_button_OK.Size = new System.Drawing.Size( 75, 25 );
         this.m_button_OK.TabIndex = 1;
         this.m_button_OK.Text = "&OK";
         this.m_button_OK.UseVisualStyleBackColor = false;
         // 
         // StartupInfoMessagePanel
         // 
         this.AcceptButton = this.m_button_OK;
         this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.BackColor = System.Drawing.SystemColors.Window;
         this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
         this.ClientSize = new System.Drawing.Size( 606, 427 );
         this.Controls.Add( this.m_button_OK );
         this.Controls.Add( this.m_zenvatoWebBrowser );
         this.Name = "StartupInfoMessagePanel";
         this.ShowIcon = false;
         this.Text = "";

         this.Controls.SetChildIndex( m_zenvatoWebBrowser, 0 );
         this.Controls.SetChildIndex( m_button_OK, 0 );
         this.Controls.SetChildIndex( m_advisorNotificationIcon, 0 );

         this.ResumeLayout( false );
      }

      #endregion

      private Sage.Zenvato.UI.Controls.ZenvatoWebBrowser m_zenvatoWebBrowser;
      private System.Windows.Forms.Button m_button_OK;
   }
}
