/*
 * A composite address-entry control that lays out two address text boxes, a city/state/zip row of
 * auto-fill combo boxes and a country auto-fill combo beside their labels in a table. Public
 * properties expose the label texts and the inner input controls. Whenever the city/state/zip
 * panel changes size, State and Zip are sized from sample text measured in this control's font,
 * and City takes what is left. SetVisibleWidth resizes the table's last column and then reruns
 * that same layout. When the control is created, each input gets an automation ID that combines an
 * ancestor name with this control's name and its own name.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Sage.Zenvato.UI.Controls
{
    [DesignTimeVisible(true)]
    public class ZenvatoAddressControl: ZenvatoUserControl
    {
        #region Members
        private IContainer components;
        private ZenvatoTextBox    m_textAddress1;
        private ZenvatoTextBox    m_textAddress2;
        private ZenvatoAutoFillComboBox   m_textCountry;
        private ZenvatoLabel      m_labelCityStateZip;
        private ZenvatoLabel      m_labelCountry;
        private ZenvatoLabel      m_labelAddress1;
        private ZenvatoLabel      m_labelAddress2;
        private TableLayoutPanel    tableLayoutPanel2;
        private Panel               m_pnlCityStateZip;
        private ZenvatoAutoFillComboBox        m_textCity;
        private ZenvatoAutoFillComboBox        m_textState;
        private ZenvatoAutoFillComboBox        m_textZip;
        /// <summary>
        /// Backing field for LabelsVisible; it starts true because the designer creates all four
        /// labels visible.
        /// </summary>
        private bool                m_labelsVisibile = true;
        #endregion

        #region Constructors

        public ZenvatoAddressControl()
        {
            this.InitializeComponent();

            // The handler is attached after InitializeComponent because the panel is only created
            // there. The panel is anchored left and right, so it resizes whenever the table lays
            // out again.
            m_pnlCityStateZip.SizeChanged += new EventHandler(m_pnlCityStateZip_SizeChanged);        
        }
                  
        #endregion

        #region Properties

        /// <summary>
        /// The Address1 label text
        /// </summary>
        [
        Category("Labels"),
        Description("Address1 label text"),
        DefaultValue("Mailing &Address:")
        ]
        public string Address1LabelText
        {
            get { return m_labelAddress1.Text; }
            set { m_labelAddress1.Text = value; }
        }//Address1LabelText

        /// <summary>
        /// The Address2 label text
        /// </summary>
        [
        Category("Labels"),
        Description("Address2 label text"),
        DefaultValue("")
        ]
        public string Address2LabelText
        {
            get { return m_labelAddress2.Text; }
            set { m_labelAddress2.Text = value; }
        }//Address2LabelText

        /// <summary>
        /// The CityStateZip label text
        /// </summary>
        [
        Category("Labels"),
        Description("City/State/Zip label text"),
        DefaultValue("City, ST, Zip:")
        ]
        public string CityStateZipLabelText
        {
            get { return m_labelCityStateZip.Text; }
            set { m_labelCityStateZip.Text = value; }
        }//CityStateZipLabelText

        /// <summary>
        /// The Country label text
        /// </summary>
        [
        Category("Labels"),
        Description("Country label text"),
        DefaultValue("Country:")
        ]
        public string CountryLabelText
        {
            get { return m_labelCountry.Text; }
            set { m_labelCountry.Text = value; }
        }//CountryLabelText

        /// <summary>
        /// The Address1 control
        /// </summary>
        [Browsable(false)]
        public Control Address1
        {
            get { return m_textAddress1; }
        }//Address1

        /// <summary>
        /// The Address2 control
        /// </summary>
        [Browsable(false)]
        public Control Address2
        {
            get { return m_textAddress2; }
        }//Address2

        /// <summary>
        /// The City control
        /// </summary>
        [Browsable(false)]
        public Control City
        {
            get { return m_textCity; }
        }//City

        /// <summary>
        /// The State control
        /// </summary>
        [Browsable(false)]
        public Control State
        {
            get { return m_textState; }
        }//State

        /// <summary>
        /// The Zip control
        /// </summary>
        [Browsable(false)]
        public Control Zip
        {
            get { return m_textZip; }
        }//Zip

        /// <summary>
        /// The Country control
        /// </summary>
        [Browsable(false)]
        public Control Country
        {
            get { return m_textCountry; }
        }//Country

        /// <summary>
        /// Sets the visibility of the Address row label controls.
        /// </summary>
        [
        Category("Labels"),
        Description("LabelsVisible"),
        DefaultValue(true)
        ]
        public bool LabelsVisible
        {
            // The setter applies the flag to all four labels together and leaves the input
            // controls untouched.
            set
            {
                m_labelsVisibile = value;

                m_labelAddress1.Visible = m_labelsVisibile;
                m_labelAddress2.Visible = m_labelsVisibile;
                m_labelCityStateZip.Visible = m_labelsVisibile;
                m_labelCountry.Visible = m_labelsVisibile;
            }
            get { return m_labelsVisibile; }
        }//LabelsVisible

        #endregion

        #region Methods

        /// <summary>
        /// Walks up the parent chain until it finds an ancestor whose parent is a TabPage, and uses
        /// that ancestor's name as the prefix. That ancestor may be this control itself. With no
        /// TabPage above, the prefix stays empty and every ID starts with "_". For example, control
        /// "addr" inside panel "pnlMain" on a tab page gives "pnlMain_addr_m_textCity".
        /// </summary>
        protected override void OnCreateControl()
        {
            Control parent = this;
            string form_name = "";

            while (null != parent.Parent)
            {
                // Only the simple type name is compared, so a class derived from TabPage under
                // another name does not stop the walk.
                string parent_class_name = parent.Parent.GetType().UnderlyingSystemType.Name;

                if (parent_class_name == "TabPage")
                {
                    form_name = parent.Name;

                    break;
                }//IF Parent is a TabPage  

                parent = parent.Parent;
            }//WHILE parent is not null
            
            m_textAddress1.OverridesAutomationID = form_name + "_" + this.Name + "_" + m_textAddress1.Name;
            m_textAddress1.OverridesAutomationName = "";

            m_textAddress2.OverridesAutomationID = form_name + "_" + this.Name + "_" + m_textAddress2.Name;
            m_textAddress2.OverridesAutomationName = "";

            m_textCity.OverridesAutomationID = form_name + "_" + this.Name + "_" + m_textCity.Name;
            m_textCity.OverridesAutomationName = "";

            m_textCountry.OverridesAutomationID = form_name + "_" + this.Name + "_" + m_textCountry.Name;
            m_textCountry.OverridesAutomationName = "";

            m_textState.OverridesAutomationID = form_name + "_" + this.Name + "_" + m_textState.Name;
            m_textState.OverridesAutomationName = "";

            m_textZip.OverridesAutomationID = form_name + "_" + this.Name + "_" + m_textZip.Name;
            m_textZip.OverridesAutomationName = "";

            base.OnCreateControl();
        }

        /// <summary>
        /// State is sized to fit "WW " and Zip to fit "888888-8888 ". City gets the panel width
        /// minus the table's last column and both of those widths, plus a net 1. Each field then
        /// starts one pixel left of the previous field's right edge, so their borders overlap.
        /// Example: panel 178, last column 32, State 25, Zip 75 gives City 47 at 0–47, State at
        /// 46–71 and Zip at 70–145. Neither sender nor e is read, which lets SetVisibleWidth pass
        /// nulls.
        /// </summary>
        private void m_pnlCityStateZip_SizeChanged(object sender, EventArgs e)
        {
            // Stop the panel layout
            m_pnlCityStateZip.SuspendLayout();

            m_textState.Width = Convert.ToInt32( GetFieldWidth("WW ") );
            m_textZip.Width = Convert.ToInt32(GetFieldWidth("888888-8888 "));
            // The panel spans columns 1–3. Subtracting the last column's width keeps the three
            // fields inside the two percent columns.
            m_textCity.Width = (m_pnlCityStateZip.Width - Convert.ToInt32(tableLayoutPanel2.ColumnStyles[tableLayoutPanel2.ColumnCount - 1].Width) - m_textState.Width - m_textZip.Width + 2 ) - 1;

            m_textCity.Left = 0;
            m_textState.Left = m_textCity.Right - 1;
            m_textZip.Left = m_textState.Right - 1;

            // Reactivate the panel layout
            m_pnlCityStateZip.ResumeLayout();
            // Passing true repaints the child fields as well as this control.
            this.Invalidate(true);
        }//m_pnlCityStateZip_SizeChanged

        /// <summary>
        /// Saves the City, State, Zip, and Country values to the autofill list.
        /// </summary>
        public void Save()
        {
            m_textCity.Save();
            m_textState.Save();
            m_textZip.Save();
            m_textCountry.Save();
        }//Save

        /// <summary>
        /// Builds a Graphics from the State box only to measure text, but measures in this
        /// control's font. The Graphics is disposed by the using block, and the width is returned
        /// as a float in pixels.
        /// </summary>
        private float GetFieldWidth(string valueTemplate)
        { 
          SizeF sz = SizeF.Empty;

          using (Graphics g = m_textState.CreateGraphics())
          {
            sz = g.MeasureString(valueTemplate, this.Font);
          }

          return sz.Width;
        }//GetFieldWidth

        /// <summary>
        /// Sizes the last layout column to the difference between this control's width and the given width,
        /// then lays out the City, State and Zip fields again.
        /// </summary>
        /// <param name="width">the width of the control</param>
        public void SetVisibleWidth( Int32 width )
        {
            // The last column becomes this control's width minus the given width. For example, 278
            // - 246 gives 32.
            Int32 newWidth = ( this.Width- width);

            tableLayoutPanel2.ColumnStyles[tableLayoutPanel2.ColumnCount - 1].Width = newWidth;

            // The panel spans the last column and the percent columns absorb the change, so the
            // panel's own width stays the same and SizeChanged would not fire. The layout is
            // therefore run directly.
            m_pnlCityStateZip_SizeChanged( null, null );
        }

        #endregion

        #region Designer Code

        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on the explicit-dispose path and only when
            // it exists.
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: four columns (100 px for labels, two percent columns, and 32 px last)
        /// and seven rows that alternate 21 px fields with 3 px gaps. The address boxes span
        /// columns 1–2, the city/state/zip panel spans 1–3, and Country sits in column 1 only.
        /// </summary>
        private void InitializeComponent()
        {
          Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo6 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
          Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo7 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
          Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo8 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
          Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo9 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
          this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
          this.m_textAddress1 = new Sage.Zenvato.UI.Controls.ZenvatoTextBox();
          this.m_labelAddress2 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
          this.m_textCountry = new Sage.Zenvato.UI.Controls.ZenvatoAutoFillComboBox();
          this.m_textAddress2 = new Sage.Zenvato.UI.Controls.ZenvatoTextBox();
          this.m_labelCountry = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
          this.m_labelCityStateZip = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
          this.m_labelAddress1 = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
          this.m_pnlCityStateZip = new System.Windows.Forms.Panel();
          this.m_textCity = new Sage.Zenvato.UI.Controls.ZenvatoAutoFillComboBox();
          this.m_textState = new Sage.Zenvato.UI.Controls.ZenvatoAutoFillComboBox();
          this.m_textZip = new Sage.Zenvato.UI.Controls.ZenvatoAutoFillComboBox();
          this.tableLayoutPanel2.SuspendLayout();
          this.m_pnlCityStateZip.SuspendLayout();
          this.SuspendLayout();
          // 
          // tableLayoutPanel2
          // 
          this.tableLayoutPanel2.ColumnCount = 4;
          this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
          this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 77.77778F));
          this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 22.22222F));
          this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
          this.tableLayoutPanel2.Controls.Add(this.m_textAddress1, 1, 0);
          this.tableLayoutPanel2.Controls.Add(this.m_labelAddress2, 0, 2);
          this.tableLayoutPanel2.Controls.Add(this.m_textCountry, 1, 6);
          this.tableLayoutPanel2.Controls.Add(this.m_textAddress2, 1, 2);
          this.tableLayoutPanel2.Controls.Add(this.m_labelCountry, 0, 6);
          this.tableLayoutPanel2.Controls.Add(this.m_labelCityStateZip, 0, 4);
          this.tableLayoutPanel2.Controls.Add(this.m_labelAddress1, 0, 0);
          this.tableLayoutPanel2.Controls.Add(this.m_pnlCityStateZip, 1, 4);
          this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
          this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
          this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
          this.tableLayoutPanel2.Name = "tableLayoutPanel2";
          this.tableLayoutPanel2.RowCount = 7;
          this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 21F));
          this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 3F));
          this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 21F));
          this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 3F));
          this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 21F));
          this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 3F));
          this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 21F));
          this.tableLayoutPanel2.Size = new System.Drawing.Size(278, 96);
          this.tableLayoutPanel2.TabIndex = 11;
          // 
          // m_textAddress1
          // 
          this.m_textAddress1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
          this.tableLayoutPanel2.SetColumnSpan(this.m_textAddress1, 2);
          this.m_textAddress1.Location = new System.Drawing.Point(100, 0);
          this.m_textAddress1.Margin = new System.Windows.Forms.Padding(0);
          this.m_textAddress1.MaxLength = 50;
          this.m_textAddress1.Name = "m_textAddress1";
          this.m_textAddress1.PromptColor = System.Drawing.SystemColors.GrayText;
          this.m_textAddress1.Size = new System.Drawing.Size(145, 21);
          this.m_textAddress1.TabIndex = 1;
          // 
          // m_labelAddress2
          // 
          this.m_labelAddress2.AutoSize = true;
          this.m_labelAddress2.BackColor = System.Drawing.Color.Transparent;
          this.m_labelAddress2.CausesValidation = false;
          hotSpotInfo6.Color = null;
          hotSpotInfo6.HelpId = null;
          hotSpotInfo6.HoverColor = null;
          hotSpotInfo6.ID = null;
          hotSpotInfo6.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.DashedUnderline;
          hotSpotInfo6.Value = "";
          this.m_labelAddress2.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo6};
          this.m_labelAddress2.Location = new System.Drawing.Point(6, 24);
          this.m_labelAddress2.Margin = new System.Windows.Forms.Padding(8, 0, 6, 0);
          this.m_labelAddress2.MinimumSize = new System.Drawing.Size(85, 13);
          this.m_labelAddress2.Name = "m_labelAddress2";
          this.m_labelAddress2.Size = new System.Drawing.Size(85, 13);
          this.m_labelAddress2.StatusString = null;
          this.m_labelAddress2.TabIndex = 2;
          this.m_labelAddress2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
          // 
          // m_textCountry
          // 
          this.m_textCountry.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
          this.m_textCountry.AutoFillSource = Sage.Zenvato.BusinessLogic.AutoFillQueryManager.AutoFillSourceType.Country;
          this.m_textCountry.ButtonVisible = false;
          this.m_textCountry.ControlValidationMode = Sage.DALRONO.RALNONO.Framework.UI.Controls.ValidationMode.AllowAnyTextValue;
          this.m_textCountry.Cursor = System.Windows.Forms.Cursors.IBeam;
          this.m_textCountry.DropBoxSize = new System.Drawing.Size(127, 172);
          this.m_textCountry.EditEnabled = false;
          this.m_textCountry.HideDropDownButtonOnLeave = true;
          this.m_textCountry.ListSelectionRequired = false;
          this.m_textCountry.Location = new System.Drawing.Point(100, 72);
          this.m_textCountry.Margin = new System.Windows.Forms.Padding(0);
          this.m_textCountry.MaxLength = 15;
          this.m_textCountry.Name = "m_textCountry";
          this.m_textCountry.PromptColor = System.Drawing.SystemColors.GrayText;
          this.m_textCountry.Size = new System.Drawing.Size(113, 21);
          this.m_textCountry.SortEnabled = false;
          this.m_textCountry.TabIndex = 6;
          this.m_textCountry.ValidateOnKeyPress = true;
          this.m_textCountry.WidenControlOnShowDropDownButton = true;
          // 
          // m_textAddress2
          // 
          this.m_textAddress2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
          this.tableLayoutPanel2.SetColumnSpan(this.m_textAddress2, 2);
          this.m_textAddress2.Location = new System.Drawing.Point(100, 24);
          this.m_textAddress2.Margin = new System.Windows.Forms.Padding(0);
          this.m_textAddress2.MaxLength = 50;
          this.m_textAddress2.Name = "m_textAddress2";
          this.m_textAddress2.PromptColor = System.Drawing.SystemColors.GrayText;
          this.m_textAddress2.Size = new System.Drawing.Size(145, 21);
          this.m_textAddress2.TabIndex = 3;
          // 
          // m_labelCountry
          // 
          this.m_labelCountry.AutoSize = true;
          this.m_labelCountry.BackColor = System.Drawing.Color.Transparent;
          this.m_labelCountry.CausesValidation = false;
          this.m_labelCountry.Dock = System.Windows.Forms.DockStyle.Fill;
          hotSpotInfo7.Color = null;
          hotSpotInfo7.HelpId = null;
          hotSpotInfo7.HoverColor = null;
          hotSpotInfo7.ID = null;
          hotSpotInfo7.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.DashedUnderline;
          hotSpotInfo7.Value = "Country:";
          this.m_labelCountry.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo7};
          this.m_labelCountry.Location = new System.Drawing.Point(6, 72);
          this.m_labelCountry.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
          this.m_labelCountry.MinimumSize = new System.Drawing.Size(85, 13);
          this.m_labelCountry.Name = "m_labelCountry";
          this.m_labelCountry.Size = new System.Drawing.Size(88, 24);
          this.m_labelCountry.StatusString = null;
          this.m_labelCountry.TabIndex = 5;
          this.m_labelCountry.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
          // 
          // m_labelCityStateZip
          // 
          this.m_labelCityStateZip.AutoSize = true;
          this.m_labelCityStateZip.BackColor = System.Drawing.Color.Transparent;
          this.m_labelCityStateZip.CausesValidation = false;
          this.m_labelCityStateZip.Dock = System.Windows.Forms.DockStyle.Fill;
          hotSpotInfo8.Color = null;
          hotSpotInfo8.HelpId = null;
          hotSpotInfo8.HoverColor = null;
          hotSpotInfo8.ID = null;
          hotSpotInfo8.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.DashedUnderline;
          hotSpotInfo8.Value = "City, ST, &Zip:";
          this.m_labelCityStateZip.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo8};
          this.m_labelCityStateZip.Location = new System.Drawing.Point(6, 48);
          this.m_labelCityStateZip.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
          this.m_labelCityStateZip.MinimumSize = new System.Drawing.Size(85, 13);
          this.m_labelCityStateZip.Name = "m_labelCityStateZip";
          this.m_labelCityStateZip.Size = new System.Drawing.Size(88, 21);
          this.m_labelCityStateZip.StatusString = null;
          this.m_labelCityStateZip.TabIndex = 4;
          this.m_labelCityStateZip.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
          // 
          // m_labelAddress1
          // 
          this.m_labelAddress1.AutoSize = true;
          this.m_labelAddress1.BackColor = System.Drawing.Color.Transparent;
          this.m_labelAddress1.CausesValidation = false;
          this.m_labelAddress1.Dock = System.Windows.Forms.DockStyle.Fill;
          hotSpotInfo9.Color = null;
          hotSpotInfo9.HelpId = null;
          hotSpotInfo9.HoverColor = null;
          hotSpotInfo9.ID = null;
          hotSpotInfo9.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.DashedUnderline;
          hotSpotInfo9.Value = "Mailing &Address:";
          this.m_labelAddress1.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo9};
          this.m_labelAddress1.Location = new System.Drawing.Point(6, 0);
          this.m_labelAddress1.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
          this.m_labelAddress1.MinimumSize = new System.Drawing.Size(85, 13);
          this.m_labelAddress1.Name = "m_labelAddress1";
          this.m_labelAddress1.Size = new System.Drawing.Size(88, 21);
          this.m_labelAddress1.StatusString = null;
          this.m_labelAddress1.TabIndex = 0;
          this.m_labelAddress1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
          // 
          // m_pnlCityStateZip
          // 
          this.m_pnlCityStateZip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
          this.tableLayoutPanel2.SetColumnSpan(this.m_pnlCityStateZip, 3);
          this.m_pnlCityStateZip.Controls.Add(this.m_textCity);
          this.m_pnlCityStateZip.Controls.Add(this.m_textState);
          this.m_pnlCityStateZip.Controls.Add(this.m_textZip);
          this.m_pnlCityStateZip.Location = new System.Drawing.Point(100, 48);
          this.m_pnlCityStateZip.Margin = new System.Windows.Forms.Padding(0);
          this.m_pnlCityStateZip.Name = "m_pnlCityStateZip";
          this.m_pnlCityStateZip.Size = new System.Drawing.Size(178, 21);
          this.m_pnlCityStateZip.TabIndex = 4;
          // 
          // m_textCity
          // 
          this.m_textCity.Anchor = System.Windows.Forms.AnchorStyles.None;
          this.m_textCity.AutoFillSource = Sage.Zenvato.BusinessLogic.AutoFillQueryManager.AutoFillSourceType.City;
          this.m_textCity.ButtonVisible = false;
          this.m_textCity.ControlValidationMode = Sage.DALRONO.RALNONO.Framework.UI.Controls.ValidationMode.AllowAnyTextValue;
          this.m_textCity.Cursor = System.Windows.Forms.Cursors.IBeam;
          this.m_textCity.DropBoxSize = new System.Drawing.Size(117, 172);
          this.m_textCity.EditEnabled = false;
          this.m_textCity.HideDropDownButtonOnLeave = true;
          this.m_textCity.ListSelectionRequired = false;
          this.m_textCity.Location = new System.Drawing.Point(0, 0);
          this.m_textCity.Margin = new System.Windows.Forms.Padding(0);
          this.m_textCity.MaxLength = 20;
          this.m_textCity.Name = "m_textCity";
          this.m_textCity.PromptColor = System.Drawing.SystemColors.GrayText;
          this.m_textCity.Size = new System.Drawing.Size(28, 21);
          this.m_textCity.SortEnabled = false;
          this.m_textCity.TabIndex = 0;
          this.m_textCity.ValidateOnKeyPress = true;
          // 
          // m_textState
          // 
          this.m_textState.Anchor = System.Windows.Forms.AnchorStyles.None;
          this.m_textState.AutoFillSource = Sage.Zenvato.BusinessLogic.AutoFillQueryManager.AutoFillSourceType.State;
          this.m_textState.ButtonVisible = false;
          this.m_textState.ControlValidationMode = Sage.DALRONO.RALNONO.Framework.UI.Controls.ValidationMode.AllowAnyTextValue;
          this.m_textState.Cursor = System.Windows.Forms.Cursors.IBeam;
          this.m_textState.DropBoxSize = new System.Drawing.Size(117, 172);
          this.m_textState.EditEnabled = false;
          this.m_textState.HideDropDownButtonOnLeave = true;
          this.m_textState.ListSelectionRequired = false;
          this.m_textState.Location = new System.Drawing.Point(28, 0);
          this.m_textState.Margin = new System.Windows.Forms.Padding(0);
          this.m_textState.MaxLength = 2;
          this.m_textState.Name = "m_textState";
          this.m_textState.PromptColor = System.Drawing.SystemColors.GrayText;
          this.m_textState.Size = new System.Drawing.Size(45, 21);
          this.m_textState.SortEnabled = false;
          this.m_textState.TabIndex = 1;
          this.m_textState.ValidateOnKeyPress = true;
          this.m_textState.WidenControlOnShowDropDownButton = true;
          // 
          // m_textZip
          // 
          this.m_textZip.Anchor = System.Windows.Forms.AnchorStyles.None;
          this.m_textZip.AutoFillSource = Sage.Zenvato.BusinessLogic.AutoFillQueryManager.AutoFillSourceType.Zip;
          this.m_textZip.ButtonVisible = false;
          this.m_textZip.ControlValidationMode = Sage.DALRONO.RALNONO.Framework.UI.Controls.ValidationMode.AllowAnyTextValue;
          this.m_textZip.Cursor = System.Windows.Forms.Cursors.IBeam;
          this.m_textZip.DropBoxSize = new System.Drawing.Size(117, 172);
          this.m_textZip.EditEnabled = false;
          this.m_textZip.HideDropDownButtonOnLeave = true;
          this.m_textZip.ListSelectionRequired = false;
          this.m_textZip.Location = new System.Drawing.Point(73, 0);
          this.m_textZip.Margin = new System.Windows.Forms.Padding(0);
          this.m_textZip.MaxLength = 12;
          this.m_textZip.Name = "m_textZip";
          this.m_textZip.PromptColor = System.Drawing.SystemColors.GrayText;
          this.m_textZip.Size = new System.Drawing.Size(81, 21);
          this.m_textZip.SortEnabled = false;
          this.m_textZip.TabIndex = 2;
          this.m_textZip.ValidateOnKeyPress = true;
          this.m_textZip.WidenControlOnShowDropDownButton = true;
          // 
          // ZenvatoAddressControl
          // 
          this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
          this.Controls.Add(this.tableLayoutPanel2);
          this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.MinimumSize = new System.Drawing.Size(200, 96);
          this.Name = "ZenvatoAddressControl";
          this.Size = new System.Drawing.Size(278, 96);
          this.tableLayoutPanel2.ResumeLayout(false);
          this.tableLayoutPanel2.PerformLayout();
          this.m_pnlCityStateZip.ResumeLayout(false);
          this.m_pnlCityStateZip.PerformLayout();
          this.ResumeLayout(false);

        }

        #endregion
    }
}
