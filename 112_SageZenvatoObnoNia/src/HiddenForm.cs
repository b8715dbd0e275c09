using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sage.Zenvato.ObnoNia
{
    /// <summary>
    /// An invisible window that keeps the process alive under Application.Run until the session
    /// ends.
    /// </summary>
    public class HiddenForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;

        public HiddenForm()
        {
            //
            // Required for Windows Form Designer support
            //
			InitializeComponent();
        }

        /// <summary>
        /// Keep the form hidden and disabled when it is loaded.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
			// These are set before base.OnLoad so the form is never shown.
			this.Visible = false;
			this.Enabled = false;
			base.OnLoad(e);;
        }

        /// <summary>
        /// Intercept window messages, specifically looking for WM_ENDSESSION.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
	        switch ( m.Msg )
	        {
		        case 0x11:  //WM_QUERYENDSESSION
			        base.WndProc(ref m);
			        // A nonzero result lets the session end.
			        m.Result = (IntPtr) 1;
			        Logger.LogWriteLine("WM_QUERYENDSESSION received");
			        break;
							
		        case 0x16:  //WM_ENDSESSION
			        base.WndProc(ref m);

			        //"If an application processes this message, it should return zero."
			        if (m.WParam != IntPtr.Zero)
			        {
				        // Only a nonzero WParam (session really ending) closes the form, which ends Application.Run in Main.
				        // A zero WParam (shutdown cancelled) leaves the process running.
				        m.Result = IntPtr.Zero;
				        Logger.LogWriteLine("WM_ENDSESSION received, shutting down");
				        //Close the window
				        this.Close();
			        }
			        break;

                default:
			        base.WndProc(ref m);
			        break;
	        }
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Enabled = false;
            this.Name = "HiddenForm";
            this.ShowInTaskbar = false;
            this.Text = "HiddenForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.ResumeLayout(false);
        }
    }
}
