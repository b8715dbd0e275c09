/*
 * Shows a modal Windows Forms error dialog for a Tax Service failure, built around an error
 * identifier string and a CPAWPayrollDataInterface passed to the constructor. On load it makes the
 * warning icon's background transparent and, when the identifier matches "TooManyEINRequest"
 * ignoring case, fills the link label with an EIN-subscription message. OK closes with
 * DialogResult.OK, while clicking the link hides the dialog and closes it with
 * DialogResult.Cancel. Learn More, Help and the link hand work to the data interface.
 */
using System;
using PRForms;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace PRFormsUI
{
	/// <summary>
	/// Dialog that reports a Tax Service error.
	/// </summary>
	public class TaxServiceError : System.Windows.Forms.Form
	{
       
        #region Class Member Declarations

        /// <summary>
        /// Compared case-insensitively with "TooManyEINRequest" on load and on link click to choose
        /// the message and the link action.
        /// </summary>
        protected string m_sErrorIdentifier;

        /// <summary>
        /// Receives every external action: opening the purchase page and showing help.
        /// </summary>
        private CPAWPayrollDataInterface _DataInterface;
        private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonLearnMore;
        private System.Windows.Forms.Button buttonHelp;
		private System.Windows.Forms.PictureBox pictureBox;
		private System.Windows.Forms.LinkLabel linkLabel;

		// Required designer variable.
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Passed as the topic id to PRFormsHelp when Help is clicked.
        /// </summary>
        private static int ERROR_TAXSERVICE_SUBSCRIPTION_REQUIRED = 17540;

        #endregion

        #region Constructor

        public TaxServiceError(CPAWPayrollDataInterface m_DataInterface, string sErrorIdentifier)
        {
            try
            {
                _DataInterface = m_DataInterface;
                m_sErrorIdentifier = sErrorIdentifier;
                // Set before the controls exist so that the dialog reports OK by default unless a
                // handler later changes it.
                DialogResult = DialogResult.OK;

                InitializeComponent();
            }
            catch
            {
                // If InitializeComponent throws, the partly built form is disposed before the
                // exception is rethrown to the caller.
                base.Dispose(true);
                throw;
            }
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        private void DisposeComponents()
        {
            if (this.components != null)
            {
                this.components.Dispose();
            }
        }

        public string ErrorIdentifier
        {
            get
            {
                return m_sErrorIdentifier;
            }

        }

        protected override CreateParams CreateParams
        {
            get 
            { 
                CreateParams createParams = null;

                createParams = base.CreateParams;
                // Assignment, not OR, so every style bit from the base class is replaced by a
                // captioned popup. The cast is unchecked because WS_POPUP sets the sign bit of an
                // int.
                createParams.Style = unchecked((int)(WindowStyles.WS_POPUP | WindowStyles.WS_CAPTION));
                return createParams; 
            }
        }


        protected void SetDialogLinkLabelTextForToManyEINRequestedError()
        {
            StringBuilder linkMessageBuilder = null;

            linkMessageBuilder = new StringBuilder();

            linkMessageBuilder.Append("A separate e-File subscription is required for each different Employer ");
            linkMessageBuilder.Append("Identification Number (EIN) you are filing for. The number of EINs ");
            linkMessageBuilder.Append("you are filing exceeds the number purchased for the current year. ");
            linkMessageBuilder.Append("Click here to purchase additional EINs. If you have recently purchased ");
            linkMessageBuilder.Append("an additional e-File subscription, you may need to get a new Tax Service ");
            linkMessageBuilder.Append("registration number.");

            this.linkLabel.Text = linkMessageBuilder.ToString();
            // The link covers 4 characters starting at index 210, which is the word "here" in
            // "Click here". Editing the text before that point shifts the link off the word.
            this.linkLabel.Links.Add(210, 4, "TooManyEINRequest");
        }

		#region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = null;

            resources = new System.Resources.ResourceManager(typeof(TaxServiceError));
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonLearnMore = new System.Windows.Forms.Button();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.linkLabel = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(129, 143);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "&OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonLearnMore
            // 
            this.buttonLearnMore.Location = new System.Drawing.Point(210, 143);
            this.buttonLearnMore.Name = "buttonLearnMore";
            this.buttonLearnMore.TabIndex = 1;
            this.buttonLearnMore.Text = "&Learn More";
            this.buttonLearnMore.Click += new System.EventHandler(this.buttonLearnMore_Click);
            // 
            // buttonHelp
            // 
            this.buttonHelp.Location = new System.Drawing.Point(291, 143);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.TabIndex = 2;
            this.buttonHelp.Text = "&Help";
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // pictureBox
            // 
            this.pictureBox.BackColor = System.Drawing.Color.White;
            this.pictureBox.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox.Image")));
            this.pictureBox.Location = new System.Drawing.Point(4, 14);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(32, 32);
            this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox.TabIndex = 3;
            this.pictureBox.TabStop = false;
            // 
            // linkLabel
            // 
            this.linkLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.linkLabel.Location = new System.Drawing.Point(40, 14);
            this.linkLabel.Name = "linkLabel";
            this.linkLabel.Size = new System.Drawing.Size(447, 120);
            this.linkLabel.TabIndex = 4;
            this.linkLabel.VisitedLinkColor = System.Drawing.Color.Blue;
            this.linkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_Click);
            // 
            // TaxServiceError
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(494, 172);
            this.ControlBox = false;
            this.Controls.Add(this.linkLabel);
            this.Controls.Add(this.pictureBox);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.buttonLearnMore);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TaxServiceError";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Payroll Tax Form Selector";
            this.TransparencyKey = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(0)), ((System.Byte)(192)));
            this.Load += new System.EventHandler(this.TaxServiceError_Load);
            this.ResumeLayout(false);

        }
		#endregion

		private void TaxServiceError_Load(object sender, System.EventArgs e)
		{
			Bitmap theBitMap = null;

			this.StartPosition = FormStartPosition.CenterParent;

			// Hide the border of the link label.
			linkLabel.BorderStyle = BorderStyle.None;

			// We want the ugly white box behind the picture (warning icon) to be invisible.  
			pictureBox.BackColor = this.BackColor;

			// We need a way to make the warning icon transparent.  In general you
			// can't do that (since images are not sets of pixels), but because
			// we know that this warning icon is bitmap we can make one particular 
			// color (that it, one palette index) transparent.  We will use the pixel 
			// at 2,2 as our "auto transparency" color.
			theBitMap = new Bitmap(this.pictureBox.Image);
			// The image must be at least 3 by 3 pixels, because GetPixel throws for coordinates
			// outside the bitmap.
			Color transparentColor = theBitMap.GetPixel(2, 2);
			// this chooses one pixel
			theBitMap.MakeTransparent(transparentColor);
			// The transparent copy replaces the resource image, so the pixel sampling runs again
			// on every load.
			pictureBox.Image = theBitMap;

			// The third argument makes the comparison ignore case. For any other identifier the
			// label text is not set here.
			if (0 == string.Compare(this.ErrorIdentifier, "TooManyEINRequest", true))
			{
				SetDialogLinkLabelTextForToManyEINRequestedError();
			}
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.OK;
			this.Close();
		}

		private void buttonLearnMore_Click(object sender, System.EventArgs e)
		{
            _DataInterface.PRFormsOpenFullPRSolutions();
		}

        private void buttonHelp_Click(object sender, System.EventArgs e)
        {
            int nHwnd;
            IntPtr hwndPtr = this.Handle;

            // The window handle is narrowed to an int because PRFormsHelp takes the handle as an
            // int.
            nHwnd = hwndPtr.ToInt32();

            _DataInterface.PRFormsHelp(nHwnd, ERROR_TAXSERVICE_SUBSCRIPTION_REQUIRED);
            
        }

		private void linkLabel_Click(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
            // Hiding the dialog first keeps it off screen while the purchase page opens.
            this.Visible = false;

			if (0 == string.Compare(this.ErrorIdentifier, "TooManyEINRequest", true))
			{
                _DataInterface.PRFormsOpenFullPRSolutions();
			}
			// Any link click ends the dialog as Cancel, whatever the identifier, so callers can
			// tell it apart from OK.
			DialogResult = DialogResult.Cancel;
			this.Close();
		}

        #region Dispose

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // The finally block makes sure the base form is disposed even if disposing the
                    // component container throws.
                    this.DisposeComponents();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        #endregion



    }
}
