/*
 * Hosts a list of pages, shows one at a time, and arranges up to four buttons and a help link in a
 * bottom panel according to a chosen ButtonLayout. Every button click goes to
 * Wizard_ButtonClicked. GetButtonType uses the current layout to turn the clicked control into a
 * logical WizardButton, and CreateEventArgs proposes a target page. Then either a subscriber
 * decides, or the control steps to the next enabled page itself. Most page changes go through the
 * Index setter, which raises OnPageChanging, calls ShowPage and raises OnPageChanged. ReturnIDs
 * records, for each page, which page Back should go to.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;

using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.UI;

#endregion

namespace Sage.Zenvato.UI.Controls
{
	[DesignTimeVisible( true )]
	public class Wizard : VerticalGradientPanel
	{
		#region Constants
		/// <summary>
		/// Subtracted from pnlButtons.Width to get each button's Left in the PrevNext layout; at
		/// the default width of 472, Back lands at 302 and Next at 381.
		/// </summary>
		private const int	PrevNext1FromRight						= 170;
		private const int	PrevNext2FromRight						= 91;
		
		/// <summary>
		/// OKCancelHelp offsets; at width 472 they place the three buttons at 195, 288 and 381,
		/// which leaves a gap of about 14 pixels between 79- or 80-pixel-wide buttons.
		/// </summary>
		private const int	OKCancelHelp1FromRight					= 277;
		private const int	OKCancelHelp2FromRight					= 184;
		private const int	OKCancelHelp3FromRight					= 91;
		
		private const int	PrevNextCancel1FromRight				= 264;
		private const int	PrevNextCancel2FromRight				= 184;
		private const int	PrevNextCancel3FromRight				= 91;

		private const int	PrevNextCancelHelp1FromRight			= 357;
		private const int	PrevNextCancelHelp2FromRight			= 277;
		private const int	PrevNextCancelHelp3FromRight			= 184;
		private const int	PrevNextCancelHelp4FromRight			= 91;
		
		/// <summary>
		/// The first value is an absolute Left from the panel's left edge, not an offset from the
		/// right; HelpCancelBackNext reuses it for the help link.
		/// </summary>
		private const int	HelpBackNext1FromLeft					= 24;
		private const int	HelpBackNext2FromRight					= 186;
		private const int	HelpBackNext3FromRight					= 103;
		
		/// <summary>
		/// Offsets for the five-control layout; at width 472 they give Cancel 96, Save for Later
		/// 180 (93 wide, ending at 273), Back 293 and Next 378.
		/// </summary>
		private const int	HelpCancelOKPrevNext1FromLeft			= 12;
		private const int	HelpCancelOKPrevNext2FromRight			= 376;
		private const int	HelpCancelOKPrevNext3FromRight			= 292;
		private const int	HelpCancelOKPrevNext4FromRight			= 179;
		private const int	HelpCancelOKPrevNext5FromRight			= 94;

		private const int	HelpCancelPrevOK1FromLeft				= 12;
		private const int	HelpCancelPrevOK2FromRight				= 279;
		private const int	HelpCancelPrevOK3FromRight				= 179;
		private const int	HelpCancelPrevOK4FromRight				= 94;
		
		private const int	HelpCancelPrevNextFinish1FromLeft		= 12;
		private const int	HelpCancelPrevNextFinish2FromRight		= 376;
		private const int	HelpCancelPrevNextFinish3FromRight		= 264;
		private const int	HelpCancelPrevNextFinish4FromRight		= 179;
		private const int	HelpCancelPrevNextFinish5FromRight		= 94;

		/// <summary>
		/// The ampersand marks the access-key letter, so "&lt; &amp;Back" responds to Alt+B.
		/// </summary>
		private const string NextText								= "&Next >";
		private const string BackText								= "< &Back";
		private const string OKText									= "&OK";
		private const string CancelText								= "&Cancel";
		private const string HelpText								= "&Help";
		private const string SaveForLaterText						= "&Save for Later";
		private const string FinishText								= "&Finish";
		
		/// <summary>
		/// Only button2's width changes between layouts. It is set wide only for the Save for Later
		/// caption, and every other layout sets it back to short.
		/// </summary>
		private const int ButtonWidthShort							= 80;
		private const int ButtonWidthWide							= 93;
		#endregion
		#region Private Class Members
		private System.ComponentModel.Container components = null;

		private VerticalGradientPanel pnlButtons;
		private VerticalGradientPanel pnlLeftNav;
		private Panel pnlSeparator2;
		private Panel pnlSeparator;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button4;
		private LinkLabel helpLink;
		private Point		m_InitPosBack;
		private Point		m_InitPosNext;
		private Point		m_InitPosCancel;
		
		private ButtonLayout	m_ButtonLayout;
		
		/// <summary>
		/// Position in the full Pages list, counting disabled pages; it starts at 0.
		/// </summary>
		private int				m_Index;
		private WizardPageList	m_Pages;
		private WizardPage		m_CurrentPage;
		private Panel pnlSeparator3;
		/// <summary>
		/// Built lazily through the ReturnIDs property; set back to null whenever a page is
		/// inserted.
		/// </summary>
		private int[]			m_ReturnIDs;
		#endregion
		#region Public Events
		/// <summary>
		/// Raised for every button click at run time; the handler may change NextIndex or set
		/// NavigateManually to decide whether the wizard moves.
		/// </summary>
		[Category("Wizard")]
		public event WizardButtonEventHandler	OnWizardButtonClick;
		[Category("Wizard")]
		public event PageChangeEventHandler		OnPageChanged;
		/// <summary>
		/// Raised before the index changes; a handler can redirect the move by changing ToPage.
		/// </summary>
		[Category("Wizard")]
		public event PageChangeEventHandler		OnPageChanging;
		#endregion
		
		#region Constructors & Destructor

		public Wizard()
		{
			// The page list must exist before anything else runs, because HideAllPages, Dispose
			// and the Index setter all read it.
			m_Pages = new WizardPageList( this );
			
			InitializeComponent();
			
			m_InitPosBack = button1.Location;
			m_InitPosNext = button2.Location;
			m_InitPosCancel = button3.Location;
			// The field is assigned directly rather than through the ButtonLayout property, so the
			// setter's change check is bypassed and LayoutButtons has to be called explicitly on
			// the next line.
			m_ButtonLayout = ButtonLayout.PrevNextCancel;
			LayoutButtons();
			// The help icon is loaded from resources only at run time; the designer shows the link
			// without it.
			if( !BaseUserControl.IsDesignMode )
			{
				helpLink.Image = ResourceManager.Instance.GetImage(@"help.for.link");
			}

			// Hides any pages already in the list, so nothing is visible until ShowPage picks a
			// page.
			HideAllPages();
		}

		/// <summary>
		/// Disposes each page in Pages. ShowPage adds a page to Controls only when it is first
		/// shown, so pages that were never shown would not be reached through the Controls
		/// collection.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				//We need to dispose of our pages also.
				foreach( WizardPage page in Pages )
				{
					page.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            Sage.Zenvato.UI.Controls.GradientPanelSection gradientPanelSection8 = new Sage.Zenvato.UI.Controls.GradientPanelSection();
            Sage.Zenvato.UI.Controls.GradientPanelSection gradientPanelSection7 = new Sage.Zenvato.UI.Controls.GradientPanelSection();
            Sage.Zenvato.UI.Controls.GradientPanelSection gradientPanelSection6 = new Sage.Zenvato.UI.Controls.GradientPanelSection();
            Sage.Zenvato.UI.Controls.GradientPanelSection gradientPanelSection5 = new Sage.Zenvato.UI.Controls.GradientPanelSection();
            this.pnlButtons = new Sage.Zenvato.UI.Controls.VerticalGradientPanel();
            this.helpLink = new System.Windows.Forms.LinkLabel();
            this.button4 = new System.Windows.Forms.Button();
            this.pnlSeparator2 = new System.Windows.Forms.Panel();
            this.pnlSeparator = new System.Windows.Forms.Panel();
            this.button3 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.pnlLeftNav = new Sage.Zenvato.UI.Controls.VerticalGradientPanel();
            this.pnlSeparator3 = new System.Windows.Forms.Panel();
            this.pnlButtons.SuspendLayout();
            this.pnlLeftNav.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlButtons
            // 
            this.pnlButtons.BackColor = System.Drawing.Color.Transparent;
            this.pnlButtons.Controls.Add(this.helpLink);
            this.pnlButtons.Controls.Add(this.button4);
            this.pnlButtons.Controls.Add(this.pnlSeparator2);
            this.pnlButtons.Controls.Add(this.pnlSeparator);
            this.pnlButtons.Controls.Add(this.button3);
            this.pnlButtons.Controls.Add(this.button2);
            this.pnlButtons.Controls.Add(this.button1);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.GradientBackgroundEnabled = false;
            this.pnlButtons.Location = new System.Drawing.Point(0, 280);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(472, 48);
            this.pnlButtons.TabIndex = 0;
            // 
            // helpLink
            // 
            this.helpLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.helpLink.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.helpLink.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.helpLink.Location = new System.Drawing.Point(120, 13);
            this.helpLink.Name = "HelpLink";
            this.helpLink.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.helpLink.Size = new System.Drawing.Size(50, 22);
            this.helpLink.TabIndex = 0;
            this.helpLink.TabStop = true;
            this.helpLink.Text = "Help";
            this.helpLink.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.helpLink.Visible = false;
            this.helpLink.Click += new System.EventHandler(this.Wizard_ButtonClicked);
            this.helpLink.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_MouseDown);
            // 
            // button4
            // 
            this.button4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button4.BackColor = System.Drawing.SystemColors.Control;
            this.button4.Location = new System.Drawing.Point(376, 13);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(79, 22);
            this.button4.TabIndex = 4;
            this.button4.Text = "Help";
            this.button4.UseVisualStyleBackColor = false;
            this.button4.Click += new System.EventHandler(this.Wizard_ButtonClicked);
            this.button4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_MouseDown);
            // 
            // pnlSeparator2
            // 
            this.pnlSeparator2.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.pnlSeparator2.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSeparator2.Location = new System.Drawing.Point(0, 1);
            this.pnlSeparator2.Name = "pnlSeparator2";
            this.pnlSeparator2.Size = new System.Drawing.Size(472, 1);
            this.pnlSeparator2.TabIndex = 0;
            // 
            // pnlSeparator
            // 
            this.pnlSeparator.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pnlSeparator.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSeparator.Location = new System.Drawing.Point(0, 0);
            this.pnlSeparator.Name = "pnlSeparator";
            this.pnlSeparator.Size = new System.Drawing.Size(472, 1);
            this.pnlSeparator.TabIndex = 3;
            // 
            // button3
            // 
            this.button3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button3.BackColor = System.Drawing.SystemColors.Control;
            this.button3.Location = new System.Drawing.Point(288, 13);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(79, 22);
            this.button3.TabIndex = 2;
            this.button3.Text = "Cancel";
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Click += new System.EventHandler(this.Wizard_ButtonClicked);
            this.button3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_MouseDown);
            // 
            // button2
            // 
            this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button2.BackColor = System.Drawing.SystemColors.Control;
            this.button2.Location = new System.Drawing.Point(200, 13);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(79, 22);
            this.button2.TabIndex = 1;
            this.button2.Text = "&Next >";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler(this.Wizard_ButtonClicked);
            this.button2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_MouseDown);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.BackColor = System.Drawing.SystemColors.Control;
            this.button1.Location = new System.Drawing.Point(120, 13);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(79, 22);
            this.button1.TabIndex = 0;
            this.button1.Text = "< &Back";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.Wizard_ButtonClicked);
            this.button1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_MouseDown);
            // 
            // pnlLeftNav
            // 
            this.pnlLeftNav.BackColor = System.Drawing.Color.Transparent;
            this.pnlLeftNav.Controls.Add(this.pnlSeparator3);
            this.pnlLeftNav.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlLeftNav.GradientBackgroundEnabled = false;
            this.pnlLeftNav.Location = new System.Drawing.Point(0, 0);
            this.pnlLeftNav.Name = "pnlLeftNav";
            this.pnlLeftNav.Size = new System.Drawing.Size(206, 280);
            this.pnlLeftNav.TabIndex = 0;
            this.pnlLeftNav.Visible = false;
            // 
            // pnlSeparator3
            // 
            this.pnlSeparator3.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pnlSeparator3.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlSeparator3.Location = new System.Drawing.Point(149, 0);
            this.pnlSeparator3.Name = "pnlSeparator3";
            this.pnlSeparator3.Size = new System.Drawing.Size(1, 280);
            this.pnlSeparator3.TabIndex = 0;
            // 
            // Wizard
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.pnlLeftNav);
            this.Controls.Add(this.pnlButtons);
            this.GradientBackgroundEnabled = false;
            gradientPanelSection8.ColorFrom = System.Drawing.Color.White;
            gradientPanelSection8.ColorTo = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(238)))), ((int)(((byte)(232)))));
            gradientPanelSection8.GradientCenter = false;
            gradientPanelSection8.Height = 0;
            gradientPanelSection7.ColorFrom = System.Drawing.Color.White;
            gradientPanelSection7.ColorTo = System.Drawing.Color.White;
            gradientPanelSection7.GradientCenter = false;
            gradientPanelSection7.Height = 31;
            gradientPanelSection6.ColorFrom = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(254)))), ((int)(((byte)(254)))));
            gradientPanelSection6.ColorTo = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(247)))));
            gradientPanelSection6.GradientCenter = false;
            gradientPanelSection6.Height = 7;
            gradientPanelSection5.ColorFrom = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
            gradientPanelSection5.ColorTo = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(203)))), ((int)(((byte)(203)))));
            gradientPanelSection5.GradientCenter = false;
            gradientPanelSection5.Height = 10;
            this.GradientPanels = new Sage.Zenvato.UI.Controls.GradientPanelSection[] {
        gradientPanelSection8,
        gradientPanelSection7,
        gradientPanelSection6,
        gradientPanelSection5};
            this.Name = "Wizard";
            this.Size = new System.Drawing.Size(472, 328);
            this.pnlButtons.ResumeLayout(false);
            this.pnlLeftNav.ResumeLayout(false);
            this.ResumeLayout(false);

		}		
		#endregion

		#region Public/Protected Methods
		
		/// <summary>
		/// Each case sets visibility, captions, button2's width, Left positions measured from the
		/// current pnlButtons.Width, and DialogResult. Right-anchored buttons keep those distances
		/// if the panel is resized later. The role each button plays here must match GetButtonType,
		/// or clicks will be reported as the wrong button. A DialogResult other than None closes a
		/// modal form with that result when the button is clicked.
		/// </summary>
		private void LayoutButtons()
		{
			switch( m_ButtonLayout )
			{
				// Hides everything and clears DialogResult, but leaves captions and positions as
				// they were.
				case ButtonLayout.Custom:
				{
					button1.Visible = false;
					button2.Visible = false;
					button3.Visible = false;
					button4.Visible = false;
					helpLink.Visible = false;

					button1.DialogResult = DialogResult.None;
					button2.DialogResult = DialogResult.None;
					button3.DialogResult = DialogResult.None;
					button4.DialogResult = DialogResult.None;
				}
					break;
				case ButtonLayout.OKCancelHelp:
				{
					// Resets button1 to right anchoring, because the Help layouts anchor it to the
					// left.
					button1.Anchor =	AnchorStyles.Top | AnchorStyles.Right;

					button1.Visible = true;
					button2.Visible = true;
					button3.Visible = true;
					button4.Visible = false;
					helpLink.Visible = false;

					button1.Text = OKText;
					button2.Text = CancelText;
					button3.Text = HelpText;

					button2.Width = ButtonWidthShort;

					button1.Left = pnlButtons.Width - OKCancelHelp1FromRight;
					button2.Left = pnlButtons.Width - OKCancelHelp2FromRight;
					button3.Left = pnlButtons.Width - OKCancelHelp3FromRight;
		
					button1.DialogResult = DialogResult.OK;
					button2.DialogResult = DialogResult.Cancel;
					button3.DialogResult = DialogResult.None;
					button4.DialogResult = DialogResult.None;
				}
					break;
				case ButtonLayout.PrevNext:
				{
					button1.Anchor =	AnchorStyles.Top | AnchorStyles.Right;
					button1.Visible = true;
					button2.Visible = true;
					button3.Visible = false;
					button4.Visible = false;
					helpLink.Visible = false;

					button1.Text = BackText;
					button2.Text = NextText;

					button2.Width = ButtonWidthShort;

					button1.Left = pnlButtons.Width - PrevNext1FromRight;
					button2.Left = pnlButtons.Width - PrevNext2FromRight;
		
					button1.DialogResult = DialogResult.None;
					button2.DialogResult = DialogResult.None;
					button3.DialogResult = DialogResult.None;
					button4.DialogResult = DialogResult.None;
				}
					break;
				case ButtonLayout.PrevNextCancel:
				{
					button1.Anchor =	AnchorStyles.Top | AnchorStyles.Right;

					button1.Visible = true;
					button2.Visible = true;
					button3.Visible = true;
					button4.Visible = false;
					helpLink.Visible = false;

					button1.Text = BackText;
					button2.Text = NextText;
					button3.Text = CancelText;

					button2.Width = ButtonWidthShort;

					button1.Left = pnlButtons.Width - PrevNextCancel1FromRight;
					button2.Left = pnlButtons.Width - PrevNextCancel2FromRight;
					button3.Left = pnlButtons.Width - PrevNextCancel3FromRight;
	
					button1.DialogResult = DialogResult.None;
					button2.DialogResult = DialogResult.None;
					button3.DialogResult = DialogResult.Cancel;
					button4.DialogResult = DialogResult.None;
				}
					break;
				case ButtonLayout.PrevNextCancelHelp:
				{
					button1.Anchor =	AnchorStyles.Top | AnchorStyles.Right;

					button1.Visible = true;
					button2.Visible = true;
					button3.Visible = true;
					button4.Visible = true;
					helpLink.Visible = false;

					button1.Text = BackText;
					button2.Text = NextText;
					button3.Text = CancelText;
					button4.Text = HelpText;

					button2.Width = ButtonWidthShort;

					button1.Left = pnlButtons.Width - PrevNextCancelHelp1FromRight;
					button2.Left = pnlButtons.Width - PrevNextCancelHelp2FromRight;
					button3.Left = pnlButtons.Width - PrevNextCancelHelp3FromRight;
					button4.Left = pnlButtons.Width - PrevNextCancelHelp4FromRight;
	
					button1.DialogResult = DialogResult.None;
					button2.DialogResult = DialogResult.None;
					button3.DialogResult = DialogResult.Cancel;
					button4.DialogResult = DialogResult.None;
				}
					break;
				case ButtonLayout.HelpBackNext:
				{
					// button1 becomes a left-aligned Help button at a fixed Left of 24, while Back
					// and Next stay measured from the right edge.
					button1.Anchor =	AnchorStyles.Top | AnchorStyles.Left;

					button1.Visible = true;
					button2.Visible = true;
					button3.Visible = true;
					button4.Visible = false;
					helpLink.Visible = false;

					button1.Text = HelpText;
					button2.Text = BackText;
					button3.Text = NextText;

					button2.Width = ButtonWidthShort;

					button1.Left = HelpBackNext1FromLeft;
					button2.Left = pnlButtons.Width - HelpBackNext2FromRight;
					button3.Left = pnlButtons.Width - HelpBackNext3FromRight;

					button1.DialogResult = DialogResult.None;
					button2.DialogResult = DialogResult.None;
					button3.DialogResult = DialogResult.None;
					button4.DialogResult = DialogResult.None;
				}
					break;
				// The help link takes button1's place on the left. Positions reuse constants from
				// other layouts: at width 472, Cancel goes to 208, Back to 302 and Next to 381.
				case ButtonLayout.HelpCancelBackNext:
				{
					button1.Anchor =	AnchorStyles.Top | AnchorStyles.Left;
					helpLink.Anchor =	AnchorStyles.Top | AnchorStyles.Left;

					helpLink.Visible = true;
					button1.Visible = false;
					button2.Visible = true;
					button3.Visible = true;
					button4.Visible = true;

					helpLink.Text = HelpText;
					button2.Text = CancelText;
					button3.Text = BackText;
					button4.Text = NextText;

					button2.Width = ButtonWidthShort;

					helpLink.Left = HelpBackNext1FromLeft;
					button2.Left = pnlButtons.Width - PrevNextCancel1FromRight;
					button3.Left = pnlButtons.Width - PrevNext1FromRight;
					button4.Left = pnlButtons.Width - PrevNextCancel3FromRight;

					button1.DialogResult = DialogResult.None;
					button2.DialogResult = DialogResult.Cancel;
					button3.DialogResult = DialogResult.None;
					button4.DialogResult = DialogResult.None;
				}
					break;
				// button1 stays hidden and GetButtonType has no case for it here; button4 is
				// captioned Finish and closes the form with OK.
				case ButtonLayout.HelpCancelPrevOK:
				{
					button1.Anchor =	AnchorStyles.Top | AnchorStyles.Left;
					helpLink.Anchor =	AnchorStyles.Top | AnchorStyles.Left;

					helpLink.Visible = true;
					button1.Visible = false;
					button2.Visible = true;
					button3.Visible = true;
					button4.Visible = true;

					helpLink.Text = HelpText;
					button2.Text = CancelText;
					button3.Text = BackText;
					button4.Text = FinishText;

					button2.Width = ButtonWidthShort;

					helpLink.Left = HelpCancelPrevOK1FromLeft;
					button2.Left = pnlButtons.Width - HelpCancelPrevOK2FromRight;
					button3.Left = pnlButtons.Width - HelpCancelPrevOK3FromRight;
					button4.Left = pnlButtons.Width - HelpCancelPrevOK4FromRight;

					button1.DialogResult = DialogResult.None;
					button2.DialogResult = DialogResult.Cancel;
					button3.DialogResult = DialogResult.None;
					button4.DialogResult = DialogResult.OK;
				}
					break;
				// button1 is Cancel, and the wide button2 is Save for Later, which returns
				// DialogResult.OK; GetButtonType reports that button as Ok.
				case ButtonLayout.HelpCancelOKPrevNext:
				{
					button1.Anchor =	AnchorStyles.Top | AnchorStyles.Left;
					helpLink.Anchor =	AnchorStyles.Top | AnchorStyles.Left;

					helpLink.Visible = true;
					button1.Visible = true;
					button2.Visible = true;
					button3.Visible = true;
					button4.Visible = true;

					helpLink.Text = HelpText;
					button1.Text = CancelText;
					button2.Text = SaveForLaterText;
					button3.Text = BackText;
					button4.Text = NextText;

					button2.Width = ButtonWidthWide;

					helpLink.Left = HelpCancelOKPrevNext1FromLeft;
					button1.Left = pnlButtons.Width - HelpCancelOKPrevNext2FromRight;
					button2.Left = pnlButtons.Width - HelpCancelOKPrevNext3FromRight;
					button3.Left = pnlButtons.Width - HelpCancelOKPrevNext4FromRight;
					button4.Left = pnlButtons.Width - HelpCancelOKPrevNext5FromRight;

					button1.DialogResult = DialogResult.Cancel;
					button2.DialogResult = DialogResult.OK;
					button3.DialogResult = DialogResult.None;
					button4.DialogResult = DialogResult.None;
				}
					break;
				// Cancel and Finish carry dialog results, so they close a modal form directly;
				// Back and Next leave navigation to the click handler.
				case ButtonLayout.HelpCancelPrevNextFinish:
				{
					button1.Anchor = AnchorStyles.Top | AnchorStyles.Left;
					helpLink.Anchor = AnchorStyles.Top | AnchorStyles.Left;

					helpLink.Visible = true;
					button1.Visible = true;
					button2.Visible = true;
					button3.Visible = true;
					button4.Visible = true;

					helpLink.Text = HelpText;
					button1.Text = CancelText;
					button2.Text = BackText;
					button3.Text = NextText;
					button4.Text = FinishText;

					button2.Width = ButtonWidthShort;

					helpLink.Left = HelpCancelPrevNextFinish1FromLeft;
					button1.Left = pnlButtons.Width - HelpCancelPrevNextFinish2FromRight;
					button2.Left = pnlButtons.Width - HelpCancelPrevNextFinish3FromRight;
					button3.Left = pnlButtons.Width - HelpCancelPrevNextFinish4FromRight;
					button4.Left = pnlButtons.Width - HelpCancelPrevNextFinish5FromRight;

					button1.DialogResult = DialogResult.Cancel;
					button2.DialogResult = DialogResult.None;
					button3.DialogResult = DialogResult.None;
					button4.DialogResult = DialogResult.OK;
				}
					break;
			}
		}
		
		/// <summary>
		/// Only sets Visible; pages stay in Controls and m_CurrentPage is unchanged.
		/// </summary>
		private void HideAllPages()
		{
			foreach( WizardPage page in Pages )
			{
				page.Visible = false;
			}
		}

		/// <summary>
		/// Returns without doing anything when given null or the page already shown, so repeated
		/// calls do not re-dock or reorder it.
		/// </summary>
		private void ShowPage( WizardPage pPage )
		{
			if( pPage == null || pPage == m_CurrentPage )
				return;
			
			if( m_CurrentPage != null )
			{
				m_CurrentPage.Visible = false;
			}
			
			m_CurrentPage = pPage;
			if( m_CurrentPage != null )
			{	
				// Pages are added to Controls on their first showing.
				if( !Contains( m_CurrentPage ) )
				{
					Controls.Add( m_CurrentPage );
				}
				m_CurrentPage.Visible = true;
				// BringToFront puts the page at the front of the z-order, so it is docked last and
				// fills the space left after the bottom button panel and the left navigation
				// panel.
				m_CurrentPage.Dock = DockStyle.Fill;
				m_CurrentPage.BringToFront();	
			}
			
		}
		#endregion
		#region Private Methods

		/// <summary>
		/// Maps each page index to the page Back should return to. It is built on first use with no
		/// return set (-1), so with 4 pages it holds {0, -1, -1, -1}. Entry 0 stays 0 because
		/// that is the int default. PageInserted clears it so it is rebuilt for the new count.
		/// </summary>
		protected int[] ReturnIDs
		{
			get
			{
				if( m_ReturnIDs == null )
				{
					m_ReturnIDs = new int[ Pages.Count ];
				
					for( int i = 1; i < Pages.Count; i++ )
					{
						m_ReturnIDs[ i ] = -1;
					}
				}
				return m_ReturnIDs;
			}
		}
		
		/// <summary>
		/// Records the return page for the current Index. Negative values and an Index past the
		/// array length are ignored, so an entry can be overwritten here but never cleared.
		/// </summary>
		private void SetReturnIndex( int returnIndex )
		{
			if( Index < ReturnIDs.Length && returnIndex >= 0 )
			{
				ReturnIDs[ Index ] = returnIndex;
			}
		}
		
		/// <summary>
		/// Builds a separate list, created with a null owner, that holds the enabled pages in their
		/// original order; offsets then step over disabled pages.
		/// </summary>
		private WizardPageList	CreateEnabledPagesList()
		{
			WizardPageList enabledPages = new WizardPageList( null );
			
			for( int i = 0; i < Pages.Count; i++ )
			{
				//We need to return disabled pages in design mode so that user can select them to re-enable
				if( Pages[ i ].Enabled || DesignMode )
				{
					enabledPages.Add( Pages[ i ] );
				}
			}
			
			return enabledPages;
		}
		#endregion
		
		#region Public Methods
		/// <summary>
		/// If the insert lands at the current index, that page is shown directly, because Index
		/// does not change and its setter would skip the call. Clearing m_ReturnIDs drops every
		/// recorded return, and the array is rebuilt at the new size on next use.
		/// </summary>
		public void	PageInserted( int pIndex )
		{
			if( pIndex == m_Index )
			{
				ShowPage( Pages[ pIndex ] );
			}
			m_ReturnIDs = null;
		}
		
		/// <summary>
		/// Works in enabled-page positions and returns an index into the full Pages list. It
		/// returns -1 for a zero offset or when no page is enabled. With changePage false it only
		/// previews the target, which is how CreateEventArgs uses it.
		/// </summary>
		public int NavigateToOffset( int pOffset, bool changePage )
		{
			WizardPageList	enabledPages = CreateEnabledPagesList();
			
			if( pOffset == 0 || enabledPages.Count == 0 )
			{
				return -1;
			}
			
			int currIndex = enabledPages.IndexOf( CurrentPage );

			// The modulo keeps the offset below the count in size, so one wrap is enough below.
			// Example: with 5 enabled pages and the current page at 4, an offset of 1 gives 5. At
			// run time that is clamped to 4, so Next on the last page stays put; in the designer
			// it wraps to 0.
			pOffset %= enabledPages.Count;
			int newIndex = currIndex + pOffset;
			
			if( newIndex < 0 )
			{

				if( DesignMode )
				{
					newIndex = enabledPages.Count + newIndex;
				}
				else
				{
					// At run time Back on the first enabled page stays on it, so the proposed
					// index equals the current one and the click handler does not move.
					newIndex = 0;
				}
			}
			
			if( newIndex >= enabledPages.Count )
			{
				if( DesignMode )
				{
					newIndex = newIndex - enabledPages.Count;
				}
				else
				{
					newIndex = enabledPages.Count - 1;
				}
			}
			
			//We need to convert the index back into a base index
			newIndex = Pages.IndexOf( enabledPages[ newIndex ] );
			if( changePage )
			{
				if( this.DesignMode )
				{
					//We do the TypeDescriptor function because bt setting it this way the designer property
					//browser will update Index and CurrentPage when we change them.
					PropertyDescriptor property = TypeDescriptor.GetProperties( this )[ "Index" ];
					if (property != null) 
					{
						property.SetValue( this, newIndex );
					} 

				}
				else
				{
					Index = newIndex;
				}
			}
			return newIndex;
		}
		
		/// <summary>
		/// Both overloads go through the Index setter, so an index outside 0 to Count-1 is silently
		/// ignored and page-change events fire as usual.
		/// </summary>
		public void Navigate( int pIndex )
		{
			Index = pIndex;
		}
		public void Navigate( WizardPage pPage )
		{
			Index = Pages.IndexOf( pPage );
		}
		
		public int	PageIndex( WizardPage pPage)
		{
			return Pages.IndexOf( pPage );
		}
		
		/// <summary>
		/// Moves to pCurrent, then records pReturn as the page Back should return to. The return is
		/// recorded only if Index ended up where it was asked to go, because an OnPageChanging
		/// handler may redirect the move.
		/// </summary>
		public void SetCurrentWithReturn( WizardPage pCurrent , WizardPage pReturn )
		{
			int currentIndex = PageIndex( pCurrent );
			Index = currentIndex;
			if( Index == currentIndex ) //Verify navigation happened
			{
				SetReturnIndex( PageIndex( pReturn ) );
			}
		}
		#endregion

		#region Private Methods
			

		/// <summary>
		/// helpLink always maps to Help. Each button maps according to the layout, mirroring the
		/// captions set in LayoutButtons. Any combination with no case, such as every button under
		/// Custom or button4 under PrevNextCancel, gives None.
		/// </summary>
		private WizardButton GetButtonType( object button )
		{
			WizardButton type = WizardButton.None;
			
			if( button == helpLink )
				type = WizardButton.Help;
			
			if( button == button1 )
			{
				switch( m_ButtonLayout )
				{
						case ButtonLayout.HelpBackNext :
							type = WizardButton.Help;
							break;
						case ButtonLayout.HelpCancelBackNext :
							type = WizardButton.Help;
							break;
						case ButtonLayout.OKCancelHelp :
							type = WizardButton.Ok;
							break;
						case ButtonLayout.PrevNext :
							type = WizardButton.Back;
							break;
						case ButtonLayout.PrevNextCancel :
							type = WizardButton.Back;
							break;
						case ButtonLayout.PrevNextCancelHelp:
							type = WizardButton.Back;
							break;
						case ButtonLayout.HelpCancelOKPrevNext :
							type = WizardButton.Cancel;
							break;
						case ButtonLayout.HelpCancelPrevNextFinish :
							type = WizardButton.Cancel;
							break;
				}
			}
			else if( button == button2 )
			{
				switch( m_ButtonLayout )
				{
						case ButtonLayout.HelpBackNext :
							type = WizardButton.Back;
							break;
						case ButtonLayout.HelpCancelBackNext :
							type = WizardButton.Cancel;
							break;
						case ButtonLayout.OKCancelHelp :
							type = WizardButton.Cancel;
							break;
						case ButtonLayout.PrevNext :
							type = WizardButton.Next;
							break;
						case ButtonLayout.PrevNextCancel :
							type = WizardButton.Next;
							break;
						case ButtonLayout.PrevNextCancelHelp:
							type = WizardButton.Next;
							break;
						case ButtonLayout.HelpCancelPrevOK :
							type = WizardButton.Cancel;
							break;
						case ButtonLayout.HelpCancelOKPrevNext :
							type = WizardButton.Ok;
							break;
						case ButtonLayout.HelpCancelPrevNextFinish :
							type = WizardButton.Back;
							break;
				}
			}
			else if( button == button3 )
			{
				switch( m_ButtonLayout )
				{
						case ButtonLayout.HelpBackNext :
							type = WizardButton.Next;
							break;
						case ButtonLayout.HelpCancelBackNext :
							type = WizardButton.Back;
							break;
						case ButtonLayout.OKCancelHelp :
							type = WizardButton.Help;
							break;
						case ButtonLayout.PrevNextCancel :
							type = WizardButton.Cancel;
							break;
						case ButtonLayout.PrevNextCancelHelp:
							type = WizardButton.Cancel;
							break;
						case ButtonLayout.HelpCancelPrevOK :
							type = WizardButton.Back;
							break;
						case ButtonLayout.HelpCancelOKPrevNext :
							type = WizardButton.Back;
							break;
						case ButtonLayout.HelpCancelPrevNextFinish :
							type = WizardButton.Next;
							break;
				}
			}
			else if( button == button4 )
			{
				switch( m_ButtonLayout )
				{
						case ButtonLayout.HelpCancelBackNext :
							type = WizardButton.Next;
							break;
						case ButtonLayout.PrevNextCancelHelp :
							type = WizardButton.Help;
							break;
						case ButtonLayout.HelpCancelPrevOK:
							type = WizardButton.Ok;
							break;
						case ButtonLayout.HelpCancelOKPrevNext:
							type = WizardButton.Next;
							break;
						case ButtonLayout.HelpCancelPrevNextFinish:
							type = WizardButton.Ok;
							break;
				}
			}
			
			return type;
		}
		
		/// <summary>
		/// Ok, Cancel and Help propose staying on the current page and set NavigateManually, so the
		/// click handler never moves for them. Back and Next propose a target page that the handler
		/// will use.
		/// </summary>
		private WizardButtonEventArgs CreateEventArgs( object sender )
		{
			WizardButtonEventArgs e = new WizardButtonEventArgs( GetButtonType( sender ), Index, CurrentPage );
			
			switch( e.Button )
			{
				case WizardButton.Ok :
					e.NextIndex = e.CurrentIndex;
					e.NavigateManually = true;
					break;
				case WizardButton.Cancel :
					e.NextIndex = e.CurrentIndex;
					e.NavigateManually = true;
					break;
				case WizardButton.Help :
					e.NextIndex = e.CurrentIndex;
					e.NavigateManually = true;
					break;
				case WizardButton.Back :
					//Check to make sure we have a return page, if so then we want to go to it.
					//This allows us to skip pages only encountered in a special execution flow where
					//The user had to visit the page to get to the current one.  This should only be set
					//by using the SetCurrentWithReturn method.
					if( Index < ReturnIDs.Length && ReturnIDs[ Index ] >= 0 )
					{
						e.NextIndex = ReturnIDs[ e.CurrentIndex ];
					}
					else
					{
						e.NextIndex = NavigateToOffset( -1, false );
					}
					break;
				case WizardButton.Next :
					// Example: pages 0 to 3 with page 2 disabled, currently on page 1. The enabled
					// list is [0,1,3], so the next enabled position is 2 and NextIndex becomes 3.
					// ReturnIndex becomes 1, and after the move ReturnIDs[3] is set to 1.
					e.NextIndex = NavigateToOffset( 1, false );
					
					//We only track return ids when we previously traveled backwards and then returned forward.
					//i.e Next to Next to Back To Next we want to be sure that the last Next goes back to the
					//new page 2, not previous page 2.  But if we do Next to Next then the next Back should go
					//directly to page 1 and set the return id for that time page 1 page 2 time 2 time 1.
					if( e.NextIndex != e.CurrentIndex )
					{
						e.ReturnIndex = e.CurrentIndex; 
					}
					break;
			}

			return e;
		}
		#endregion
		#region Control events
		/// <summary>
		/// Does nothing in design mode; designer navigation is handled in Button_MouseDown.
		/// </summary>
		private void Wizard_ButtonClicked(object sender, EventArgs e)
		{
			if( !DesignMode )
			{
				WizardButtonEventArgs args = CreateEventArgs( sender );
				
				if( OnWizardButtonClick != null )
				{
					// The subscriber sees the proposed args and may change them before the wizard
					// acts on them.
					OnWizardButtonClick( this, args );
	
					// After the subscriber returns, the wizard moves to NextIndex unless it asked
					// to navigate manually or the target is the current page.
					if( !args.NavigateManually && args.NextIndex != args.CurrentIndex )
					{
						int	oldPage = Index;
						Index = args.NextIndex;
						// A return index is stored only after a Next that really changed the page.
						// It is stored against the new page, so Back from there leads to the page
						// just left.
						if( args.Button == WizardButton.Next )
						{
							if( Index != oldPage ) // Verify Navigate happened
							{
								SetReturnIndex( args.ReturnIndex );
							}
						}
					}
				}
				else
				{
					// With no subscriber, Back and Next step to the neighbouring enabled page and
					// ignore ReturnIDs. Ok, Cancel and Help do nothing here beyond whatever
					// DialogResult the button carries.
					switch( args.Button )
					{
						case WizardButton.Back :
							NavigateToOffset( -1, true );
							break;
						case WizardButton.Next :
							NavigateToOffset( 1, true );
							break;
						default :
							break;
					}
				}
			}
		}
		
		/// <summary>
		/// In design mode, pressing Back or Next pages through the wizard, wrapping past either
		/// end, and selects the new page in the designer. The help link is a LinkLabel, not a
		/// Button, so the cast gives null, GetButtonType returns None, and nothing happens.
		/// </summary>
		private void Button_MouseDown(object sender, MouseEventArgs e)
		{
			if( DesignMode )
			{
				int	updateIndex = 0;
				WizardButton	button = GetButtonType( sender as Button );
				switch( button )
				{
					case WizardButton.Back :
						updateIndex = -1;
						break;
					case WizardButton.Next :
						updateIndex = 1;
						break;
				}	
				if( updateIndex != 0 )
				{
					NavigateToOffset( updateIndex, true );

					 if( DesignMode && m_CurrentPage != null)
					{
						//We add this because by telling it we are changing  selection, it will update the selectioncollection
						//and the PropertyGrid will display our new page.
	                    ISelectionService srvSelectionService = (ISelectionService) Site.GetService( typeof( ISelectionService ) );
	                    if( srvSelectionService != null )
	                    {
                	        srvSelectionService.SetSelectedComponents( new object[] { m_CurrentPage } );
        	            }
					}
				}
			}
		}
		#endregion
		
		#region Public Properties
		/// <summary>
		/// Exposes the underlying buttons. LayoutButtons overwrites their text, visibility,
		/// position and DialogResult whenever the layout changes, so edits made through these
		/// properties can be lost.
		/// </summary>
		[Category("Wizard")]
		public Button Button1
		{
			get { return button1; }
		}
	
		[Category("Wizard")]
		public Button Button2
		{
			get { return button2; }
		}
		
		[Category("Wizard")]
		public Button Button3
		{
			get { return button3; }
		}
		
		[Category("Wizard")]
		public Button Button4
		{
			get { return button4; }
		}
		
		[Category("Wizard")]
		public LinkLabel HelpLink
		{
			get { return helpLink; }
		}
		
		[Category("Wizard")]
		public ButtonLayout	ButtonLayout
		{
			get { return m_ButtonLayout; }
			// Lays the buttons out again only when the value actually changes.
			set
			{
				if( m_ButtonLayout != value )
				{
					m_ButtonLayout = value;
					LayoutButtons();
				}
			}
		}
		
		/// <summary>
		/// pnlSeparator and pnlSeparator2 are two 1-pixel lines docked at the top of the button
		/// panel; this property colours the dark one and the next property colours the light one.
		/// </summary>
		[Category("Wizard")]
		public Color SeparatorShadeColor
		{
			get { return pnlSeparator.BackColor; }
			set { pnlSeparator.BackColor = value; }
		}
		
		[Category("Wizard")]
		public Color SeparatorHighlightColor
		{
			get { return pnlSeparator2.BackColor; }
			set { pnlSeparator2.BackColor = value; }
		}
		
		/// <summary>
		/// Hides or shows the whole bottom strip, including every button and the help link.
		/// </summary>
		[Category("Wizard")]
		public bool ShowButtonPanel
		{
			get { return pnlButtons.Visible; }
			set { pnlButtons.Visible = value; }
		}
		
		[Category("Wizard")]
		public bool ShowLeftNavPanel
		{
			get { return pnlLeftNav.Visible; }
			set { pnlLeftNav.Visible = value; }
		}
		
		[Category("Wizard")]
		public VerticalGradientPanel LeftNavPanel
		{
			get { return pnlLeftNav; }
		}
		
		/// <summary>
		/// The main path for changing pages. The setter ignores unchanged values, a missing page
		/// list and indexes outside 0 to Count-1. It does not check Enabled, so a disabled page can
		/// still be reached this way.
		/// </summary>
		[Category("Wizard")]
		public int	Index
		{
			get
			{
				return m_Index;
			}
			set
			{
				if( m_Index != value )
				{
					if( m_Pages != null )
					{
						if( value >= 0 && value < m_Pages.Count )
						{
							int fromIndex = m_Index;
							if( OnPageChanging != null )
							{
								PageChangeEventArgs e = new PageChangeEventArgs( );
								e.FromPage = m_Index;
								e.ToPage = value;
								
								OnPageChanging( this, e );
								
								// Whatever ToPage the OnPageChanging handler leaves in place
								// becomes the new index and is used without a further range check.
								m_Index = e.ToPage;
							}
							else
							{
								m_Index = value;
							}

							ShowPage( m_Pages[ m_Index ] );
							if( OnPageChanged != null )
							{
								PageChangeEventArgs e = new PageChangeEventArgs( );
								// OnPageChanged reports the index before the change and the final
								// index after any redirect by OnPageChanging.
								e.FromPage = fromIndex;
								e.ToPage = m_Index;
								
								OnPageChanged( this, e );
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Content serialization makes the designer write out the pages inside the list rather than
		/// replace the list itself.
		/// </summary>
		[Category("Wizard")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public WizardPageList Pages
		{
			get
			{
				return m_Pages;
			}
		}

		/// <summary>
		/// Not serialized, because it is derived from Index; setting it looks the page up in Pages
		/// and goes through the Index setter.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public WizardPage CurrentPage
		{
			get
			{
				return m_CurrentPage;
			}
			set
			{
				Index = PageIndex( value );
			}
		}
		#endregion
	}
}
