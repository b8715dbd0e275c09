/*
 * Shows the progress of a company conversion as a Windows Forms page with a fixed message, an
 * overall progress bar, and a per-phase label and progress bar. InitializeComponent builds and
 * places the controls and registers each one, and the page itself, with the
 * m_toolTipCtrlrEmbeddedHelp tooltip controller under a null key. No progress logic lives here.
 * Callers get both bars and the phase label through read-only properties and update them directly.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sage.Zenvato.UI.Controls;

namespace Sage.Zenvato.Import.QuickBooks.UI
{
    /// <summary>
    /// Summary description for Conversion Status.  This page is specific for Company
    /// Conversion.
    /// </summary>
    [DesignTimeVisible(false)]
    public class ConversionStatusPageControl : BasePageControl
    {
        #region constructor/destructor
        /// <summary>
        /// Constructor
        /// </summary>
        public ConversionStatusPageControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null and this check keeps
            // the call from throwing.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // This runs whether or not disposing is true, so the base class can release its own
            // resources, including the child controls added in InitializeComponent.
            base.Dispose(disposing);
        }
        #endregion

        #region Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblContent117 = new System.Windows.Forms.Label();
            this.lblOverallStatusText = new System.Windows.Forms.Label();
            this.prgOverallStatus = new System.Windows.Forms.ProgressBar();
            this.lblContent118 = new System.Windows.Forms.Label();
            this.prgStatus = new System.Windows.Forms.ProgressBar();
            ((Sage.DALRONO.RALNONO.Framework.UI.Controls.SageToolTipController)this.m_toolTipCtrlrEmbeddedHelp).ContentProvider = new Sage.Zenvato.UI.Controls.EmbeddedHelpTextProvider();
            ((Sage.DALRONO.RALNONO.Framework.UI.Controls.SageToolTipController)this.m_toolTipCtrlrEmbeddedHelp).Parent = this;
            this.SuspendLayout();
            // 
            // lblContent117
            // 
            this.lblContent117.AutoSize = true;
            this.lblContent117.Location = new System.Drawing.Point(7, 15);
            this.lblContent117.Name = "lblContent117";
            this.lblContent117.Size = new System.Drawing.Size(551, 13);
            this.lblContent117.TabIndex = 26;
            this.lblContent117.Text = "Your company is being converted to Sage 50. When the conversion is complete, you" +
    " will receive a confirmation.";
            ((Sage.DALRONO.RALNONO.Framework.UI.Controls.SageToolTipController)this.m_toolTipCtrlrEmbeddedHelp).SetToolTipKey(this.lblContent117, null);
            // 
            // lblOverallStatusText
            // 
            this.lblOverallStatusText.AutoSize = true;
            this.lblOverallStatusText.Location = new System.Drawing.Point(113, 67);
            this.lblOverallStatusText.Name = "lblOverallStatusText";
            this.lblOverallStatusText.Size = new System.Drawing.Size(74, 13);
            this.lblOverallStatusText.TabIndex = 25;
            this.lblOverallStatusText.Text = "Overall status";
            ((Sage.DALRONO.RALNONO.Framework.UI.Controls.SageToolTipController)this.m_toolTipCtrlrEmbeddedHelp).SetToolTipKey(this.lblOverallStatusText, null);
            // 
            // prgOverallStatus
            // 
            this.prgOverallStatus.Location = new System.Drawing.Point(116, 92);
            this.prgOverallStatus.Name = "prgOverallStatus";
            this.prgOverallStatus.Size = new System.Drawing.Size(392, 23);
            this.prgOverallStatus.TabIndex = 24;
            ((Sage.DALRONO.RALNONO.Framework.UI.Controls.SageToolTipController)this.m_toolTipCtrlrEmbeddedHelp).SetToolTipKey(this.prgOverallStatus, null);
            // 
            // lblContent118
            // 
            this.lblContent118.AutoSize = true;
            this.lblContent118.Location = new System.Drawing.Point(113, 136);
            this.lblContent118.Name = "lblPhasedStatus";
            this.lblContent118.Size = new System.Drawing.Size(0, 13);
            this.lblContent118.TabIndex = 28;
            ((Sage.DALRONO.RALNONO.Framework.UI.Controls.SageToolTipController)this.m_toolTipCtrlrEmbeddedHelp).SetToolTipKey(this.lblContent118, null);
            // 
            // prgStatus
            // 
            this.prgStatus.Location = new System.Drawing.Point(116, 161);
            this.prgStatus.Name = "prgStatus";
            this.prgStatus.Size = new System.Drawing.Size(392, 23);
            this.prgStatus.TabIndex = 27;
            ((Sage.DALRONO.RALNONO.Framework.UI.Controls.SageToolTipController)this.m_toolTipCtrlrEmbeddedHelp).SetToolTipKey(this.prgStatus, null);
            // 
            // ConversionStatusPageControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Controls.Add(this.lblContent118);
            this.Controls.Add(this.prgStatus);
            this.Controls.Add(this.lblContent117);
            this.Controls.Add(this.lblOverallStatusText);
            this.Controls.Add(this.prgOverallStatus);
            this.Name = "ConversionStatusPageControl";
            ((Sage.DALRONO.RALNONO.Framework.UI.Controls.SageToolTipController)this.m_toolTipCtrlrEmbeddedHelp).SetToolTipKey(this, null);
            this.Controls.SetChildIndex(this.prgOverallStatus, 0);
            this.Controls.SetChildIndex(this.lblOverallStatusText, 0);
            this.Controls.SetChildIndex(this.lblContent117, 0);
            this.Controls.SetChildIndex(this.prgStatus, 0);
            this.Controls.SetChildIndex(this.lblContent118, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

		#region Private Members
        /// <summary>
        /// showing status [in percent] for the phased processing step
        /// </summary>
        public ProgressBar StatusProgressBar
        {
            get
            {
                // Returns the live control, so setting Value or Maximum on it changes what the
                // page shows.
                return this.prgStatus;
            }
        }

        /// <summary>
        /// showing the overall status in percent
        /// </summary>
        public ProgressBar OverallStatusProgressBar
        {
            get
            {
                return this.prgOverallStatus;
            }
        }

        /// <summary>
        /// Phase Status
        /// </summary>
        public Label PhaseStatusLabel
        {
            get
            {
                // The label starts with no text and zero width. AutoSize lets it grow once a
                // caller sets the phase text.
                return lblContent118;
            }
        }

		private IContainer components;
        
        /// <summary>
        /// Text telling the user that the company is being converted
        /// </summary>
        private Label lblContent117;
        /// <summary>
        /// Overall statuslabel
        /// </summary>
        private Label lblOverallStatusText;
        /// <summary>
        /// Overall status for the conversion.
        /// </summary>
        private ProgressBar prgOverallStatus;
        /// <summary>
        /// Status for the current phase.
        /// </summary>
        private Label lblContent118;
        /// <summary>
        /// Progress bar for the current phase.
        /// </summary>
        private ProgressBar prgStatus;
		#endregion
	}
}
