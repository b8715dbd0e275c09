/*
 * Window for the remote-process activation mode that shows an "Attempting to activate" marquee.
 * Once the window is shown, it reads the serial number and data path from the INI settings,
 * resolves the server name for the data path, and hands both to DirectActivationController. The
 * process then exits with 0 when the handler returns true and with -1 otherwise.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Sage.Zenvato.DataAccess;
using Sage.Zenvato.BusinessLogic.Liscensing;
using Sage.Zenvato.Common;
using Sage.Zenvato.Common.Tools;
using Sage.Zenvato.Licensing;
using Sage.Zenvato.UI.Activation;

namespace Sage.Zenvato.DorveNix
{
    public class RemoteProcessActivation : System.Windows.Forms.Form
    {
        #region UI Elements
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ProgressBar progressBar1;
        private Label label_Attemp;
        #endregion setup

        #region Constructor
        public RemoteProcessActivation()
        {
            InitializeComponent();
            this.progressBar1.Visible = true;
            this.progressBar1.Enabled = true;
        }
        #endregion

        #region Event OnLoad, OnShown
        private void OnLoad(object sender, System.EventArgs e)
        {
            
        }
        private void OnShown(object sender, System.EventArgs e)
        {
            // Any exception is swallowed and the window stays open, so the process ends only when
            // the user closes it, and Main then returns 0.
            try
            {
							// Read the installation settings
							Sage50IniInfo info = new Sage50IniInfo();
							string localPath = info.DataPath;
							string serverPath = ActivationManager.GetServerNameForPath(ActivationManager.AddTrailingBackslash(localPath));

							// The marquee and label are hidden before the activation call. That
							// call runs on the UI thread and blocks the window until it returns.
							progressBar1.Visible = false;
							progressBar1.Enabled = false;
							this.label_Attemp.Visible = false;

							DirectActivationController directController = new DirectActivationController(info.SerialNumber, serverPath);

							if (directController.RemoteActivationHandler())
							{
									Environment.Exit(0);
							}
							// Reached only when the handler returns false, since
							// Environment.Exit(0) does not return.
							Environment.Exit(-1);
        		}
        		catch (Exception)
        		{
        		}
    		}
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.label_Attemp = new Label();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(91, 35);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(354, 23);
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar1.TabIndex = 0;
            // 
            // label_Attemp
            // 
            this.label_Attemp.AutoSize = true;
            this.label_Attemp.Location = new System.Drawing.Point(12, 9);
            this.label_Attemp.Name = "label_Attemp";
            this.label_Attemp.Size = new System.Drawing.Size(110, 13);
            this.label_Attemp.TabIndex = 1;
            this.label_Attemp.Text = "Attempting to activate";
            // 
            // RemoteProcessActivation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(525, 179);
            this.Controls.Add(this.label_Attemp);
            this.Controls.Add(this.progressBar1);
            this.Name = "RemoteProcessActivation";
            this.Text = "Activation";
            this.Load += new EventHandler(OnLoad);
            this.Shown += new EventHandler(OnShown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
