namespace Sage.Zenvato.UI.Tasks.Tickets
{
    using System;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;

    using Sage.Zenvato.Common;
    using Sage.Zenvato.DataTypes;
    using Sage.Zenvato.UI.Controls;
    using Sage.DALRONO.RALNONO.Framework.DataTypes;
    using Sage.DALRONO.RALNONO.Framework.UI;
    using Sage.DALRONO.RALNONO.Framework.UI.Binding;
    using Sage.DALRONO.RALNONO.Framework.UI.Controls;

    using Validation = Sage.DALRONO.RALNONO.Framework.DataTypes.ValidationResult;
    using Size = System.Drawing.Size;

    /// <summary>
    /// TimeTicketView with designer code 
    /// </summary>
    [Dialog(DialogID.TimeTicket)]
    public class TimeTicketView : BaseTicketView
    {
        #region Define private fields

        private System.ComponentModel.IContainer components;

        #region controls for buttons on toolbar

        private ToolStripButton m_toolStripButtonTimesheet;

        #endregion


        #region consts

        private const string STR_DEBUG_WRONG_BILLING_TYPE = "Any new Biling type that needs to be considered here?";

        /// <summary>
        /// Display duration format - times
        /// </summary>
        private const string STR_FORMAT_DURATION_HR_MIN = "#0";

        /// <summary>
        /// Display duration format - minutes only
        /// </summary>
        private const string STR_FORMAT_DURATION_MIN = "00";

        /// <summary>
        /// Display duration format - calculated time
        /// </summary>
        private const string STR_FORMAT_CALC_DURATION_TIME = "{0}:{1}";

        /// <summary>
        /// Display duration format - checker timer running
        /// </summary>
        private const string STR_FORMAT_ENTER_DURATION_TIMER_RUNNING = "h:mm:ss";

        /// <summary>
        /// Display duration format - timer not running
        /// </summary>
        private const string STR_FORMAT_ENTER_DURATION_TIMER_STOPPED = "h:mm";

        /// <summary>
        /// First combo selection - baseline index
        /// </summary>
        private const int _FIRST_COMBO_SEL_INDEX = 0;

        #endregion


        #region Controls

        private ZenvatoLabel m_lblDlg;
        private Sage.Zenvato.UI.Controls.StackedBorderPanel m_panelBackground;
        private TicketHeading ticketHeading1;
        public ZenvatoGroupBox m_groupboxTicketDetails;
        private TextBox m_textboxTDTicketDescriptionInvoice;
        private ZenvatoLabel m_labelTDTicketDescriptionInvoice;
        private Sage.Zenvato.UI.Controls.ZenvatoDateTimePicker m_datetpTmDTicketDate;
        private Sage.Zenvato.UI.Controls.ZenvatoRadioButton m_radioTmDEnterTime;
        private Sage.Zenvato.UI.Controls.ZenvatoPanel m_panelTmDEnterTime;
        private Sage.Zenvato.UI.Controls.ZenvatoTimeSpanEdit m_timespanTmDETDuration;
        private Sage.Zenvato.UI.Controls.ZenvatoButton m_buttonTmDETStartTimer;
        private ZenvatoGroupBox m_groupboxWhoseTime;
        private Sage.Zenvato.UI.Controls.ZenvatoRadioButton m_radioWTVendor;
        private Sage.Zenvato.UI.Controls.ZenvatoRadioButton m_radioWTEmployee;
        private Sage.Zenvato.UI.Controls.EmployeeSDEControl m_sdeemployeeWTId;
        private Sage.Zenvato.UI.Controls.VendorSDEControl m_sdevendorWTId;
        private Sage.Zenvato.UI.Controls.ZenvatoGroupBox m_groupboxWhyRecorded;
        private Sage.Zenvato.UI.Controls.ZenvatoLabel m_labelWRToBeAppplied;
        private ComboBox m_comboboxWRToBeApplied;
        private Sage.Zenvato.UI.Controls.CustomerSDEControl m_sdecustomerWRId;
        private Sage.Zenvato.UI.Controls.JobPhaseCostSDE m_sdejobWRId;
        private Sage.Zenvato.UI.Controls.ZenvatoPanel m_panelTmDCalculateTime;
        private Sage.Zenvato.UI.Controls.InventoryClassItemSDEControl m_sdeinventoryTDActivityItem;
        private Sage.Zenvato.UI.Controls.ZenvatoDateEdit m_dateeditTmDCTEndTime;
        private Sage.Zenvato.UI.Controls.ZenvatoDateEdit m_dateeditTmDCTStartTime;
        private Sage.Zenvato.UI.Controls.ZenvatoTimeSpanEdit m_timespanTmDCTBreak;
        private ComboBox m_comboboxBDBillingType;
        private ComboBox m_comboboxBDBillingStatus;
        private Sage.Zenvato.UI.Controls.ZenvatoDecimalEdit m_decimalBDBillingRate;
        private Sage.Zenvato.UI.Controls.ZenvatoDecimalEdit m_decimalBDBillingAmount;
        private ZenvatoCheckBox m_checkboxPDAppliedToPayroll;
        private ComboBox m_comboboxPDPayLevel;
        private RecordNavControl m_recNavControl;
        private Label m_labelWRNameValue;
        private Label m_labelWRNamelabel;
        private Label m_labelWTEmplNameValue;
        private Label m_labelWTNamelabel;
        private Label m_labelTDActivityNameLabel;
        private Label m_labelTDActivityName;
        private Label m_labelTmDCTDurationLabel;
        private Label m_labelTmDCTDurationValue;
        private Label m_labelBDUnitDurationValue;
        private Label m_labelBDUnitDurationLabel;
        private Label m_labelTmDETDuration;
        private Label m_labelTmDCTEndTime;
        private Label m_labelTmDCTStartTime;
        private Label m_labelTmDCTBreak;
        private Label m_labelBDBillingRate;
        private Label m_labelBDBillingType;
        private Label m_labelBDBillingStatus;
        private Label m_labelPDPayLevel;
        private Label m_labelBDBillingAmount;
        private SageMultiColumnComboBox m_comboboxBDBillingRate;
        private ZenvatoLabel m_labelWTId;
        private ZenvatoLabel m_labelTmDTicketDate;
        private ZenvatoLabel m_labelWRId;
        private Label m_labelWTVendNameValue;
        private System.Windows.Forms.Panel m_panelWTEmployeeVendorSel;
        private System.Windows.Forms.Panel m_panelTmDEnterCalculateTimeSel;
        private ZenvatoRadioButton m_radioTmDCalculateTime;
        private ZenvatoLabel m_labelTDActivityItem;
        private ZenvatoGroupBox m_groupboxTimeDetails;
        private ZenvatoGroupBox m_groupboxBillingDetails;
        private ZenvatoGroupBox m_groupboxPayrollDetails;
        #endregion

        #endregion



        #region Constructors

        public TimeTicketView() : this(Guid.Empty)
        {
        }

        public TimeTicketView(Guid guid) : base(DialogID.TimeTicket, MenuID.TimeTicketSpecialized, MessageHelp.HelpID.Ticketing)
        {
            InitializeComponent();

            Initialize();

            InitializeData(guid);
        }

        public TimeTicketView(string ID, int nIDType) : base(DialogID.TimeTicket, MenuID.TimeTicketSpecialized, MessageHelp.HelpID.Ticketing)
        {
            InitializeComponent();

            Initialize();

            if (nIDType == (int)IDParameterType.EID || nIDType == (int)IDParameterType.VID || nIDType == (int)IDParameterType.TicketNo)
            {
                InitializeData(Guid.Empty);
                // Initialize the Id property of the controller directly.
                this.m_Controller.SetValuesAtStarting(ID, (IDParameterType)nIDType);
            }
            else if (nIDType == (int)IDParameterType.LID)
            {
                InitializeData(ID);
            }
        }

        #endregion

        #region Overrides

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The SDE control type added for JobPhaseCost needs special handling due to its tree base drop NOTE: For the designer code to work, make
                // sure that you cast up to VirtualSDE before unwiring.
                ((VirtualSDE)m_sdecustomerWRId).SelectionChangeCommitted -= new EventHandler(SDESelectionCommitted);
                ((VirtualSDE)m_sdeemployeeWTId).SelectionChangeCommitted -= new EventHandler(SDESelectionCommitted);
                ((VirtualSDE)m_sdeinventoryTDActivityItem).SelectionChangeCommitted -= new EventHandler(SDESelectionCommitted);
                ((VirtualSDE)m_sdevendorWTId).SelectionChangeCommitted -= new EventHandler(SDESelectionCommitted);
                ((VirtualTreeSDE)m_sdejobWRId).SelectionChangeCommitted -= new EventHandler(SDESelectionCommitted);
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        protected override void LoadImages()
        {
            base.LoadImages();
            m_toolStripButtonTimesheet.Image = ResourceManager.Instance.GetImage("Toolbar.SpreadSheetButton");
        }

        protected override void LoadToolbar()
        {
            base.LoadToolbar();
            this.m_toolStripButtonTimesheet = new ToolStripButton();
            // 
            // buttonTimesheet
            // 
            this.m_toolStripButtonTimesheet.ImageTransparentColor = Color.Magenta;
            this.m_toolStripButtonTimesheet.Name = "m_buttonTimesheet";
            this.m_toolStripButtonTimesheet.Size = new Size(37, 22);
            m_toolStripButtonTimesheet.Text = ResourceManager.Instance.GetString("TimeTicketView.m_toolStripButtonTimesheet.Title");
            m_toolStripButtonTimesheet.ToolTipText = ResourceManager.Instance.GetString("TimeTicketView.m_toolStripButtonTimesheet.ToolTip");
            this.m_toolStripButtonTimesheet.Click += new System.EventHandler(this.m_toolStripButtonTimesheet_Click);

            m_toolbar.Items.Insert(3, m_toolStripButtonTimesheet);
        }

        protected override void LoadTooltips()
        {
            base.LoadTooltips();
        }

        protected override MenuID GetListViewMenuID()
        {
            return MenuID.ViewTimeTickets;
        }

        protected override InventoryItemType RequiredItemClass
        {
            get
            {
                return InventoryItemType.Activity;
            }
        }

        protected override ITicketController CreateController()
        {
            return new TimeTicketController(this, true);
        }

        public override bool Save(bool getConfirmation)
        {
            TimeTicketController ctlr = m_Controller as TimeTicketController;
            this.ControlWithFocus = m_buttonTmDETStartTimer;
            if (ctlr.isTimerRunning)
            {
                ZenvatoMessageBox.Show(this,
                                         (long)MessageId.TimeTicketRunning,
                                         MessageBoxIcon.Warning,
                                         MessageBoxExButtons.Help);
                UpdateFocus();
                return false;
            }

            return base.Save(getConfirmation);
        }
        #endregion

        #region Overridables
        // From IView

        public override void Initialize()
        {
            base.Initialize();

            // Set associated entity
            m_currentItemType = AttachmentItemType.TimeTicket;
            this.Text = ResourceManager.Instance.GetString("TimeTicketView.Title");
            m_lblDlg.Text = ResourceManager.Instance.GetString("TimeTicket.m_lblDlg.Text");

            m_groupboxWhoseTime.Text = ResourceManager.Instance.GetString("TimeTicket.m_groupboxWhoseTime.Text");
            m_radioWTEmployee.Text = ResourceManager.Instance.GetString("TimeTicket.m_radioWTEmployee.Text");
            m_radioWTVendor.Text = ResourceManager.Instance.GetString("TimeTicket.m_radioWTVendor.Text");
            m_labelWTId.Text = ResourceManager.Instance.GetString("Ticket.LabelEmpVendId.Empl.Text");
            m_labelWTNamelabel.Text = ResourceManager.Instance.GetString("Ticket.LabelEmpVendName.Empl.Text");

            m_groupboxWhyRecorded.Text = ResourceManager.Instance.GetString("TimeTicket.m_groupboxWhyRecorded.Text");
            m_labelWRToBeAppplied.Text = ResourceManager.Instance.GetString("TimeTicket.m_labelWRToBeAppplied.Text");
            m_labelWRId.Text = ResourceManager.Instance.GetString("TimeTicket.m_labelWRId.Text");
            m_labelWRNamelabel.Text = ResourceManager.Instance.GetString("TimeTicket.m_labelWRNamelabel.Text");

            m_groupboxTicketDetails.Text = ResourceManager.Instance.GetString("TimeTicket.m_groupboxTicketDetails.Text");


            m_labelTDActivityItem.HotSpots[1].Value = ResourceManager.Instance.GetString("TimeTicket.m_labelTDActivityItem.Text");
            m_labelTDActivityName.Text = ResourceManager.Instance.GetString("TimeTicket.m_labelTDActivityName.Text");
            m_labelTDTicketDescriptionInvoice.Text = ResourceManager.Instance.GetString("TimeTicket.m_labelTDTicketDescriptionInvoice.Text");

            m_groupboxTimeDetails.Text = ResourceManager.Instance.GetString("TimeTicket.m_groupboxTimeDetails.Text");
            m_labelTmDTicketDate.HotSpots[1].Value = ResourceManager.Instance.GetString("TimeTicket.m_labelTmDTicketDate.Text");
            m_radioTmDEnterTime.Text = ResourceManager.Instance.GetString("TimeTicket.m_radioTmDEnterTime.Text");
            m_radioTmDCalculateTime.HotSpots[0].Value = ResourceManager.Instance.GetString("TimeTicket.m_radioTmDCalculateTime.Text");
            m_labelTmDETDuration.Text = ResourceManager.Instance.GetString("TimeTicket.m_labelTmDETDuration.Text");
            m_buttonTmDETStartTimer.Text = ResourceManager.Instance.GetString("TimeTicket.m_buttonTmDETStartTimer.Text");
            m_labelTmDCTStartTime.Text = ResourceManager.Instance.GetString("TimeTicket.m_labelTmDCTStartTime.Text");
            m_labelTmDCTEndTime.Text = ResourceManager.Instance.GetString("TimeTicket.m_labelTmDCTEndTime.Text");
            m_labelTmDCTBreak.Text = ResourceManager.Instance.GetString("TimeTicket.m_labelTmDCTBreak.Text");
            m_labelTmDCTDurationLabel.Text = ResourceManager.Instance.GetString("TimeTicket.m_labelTmDCTDurationLabel.Text");

            m_groupboxBillingDetails.Text = ResourceManager.Instance.GetString("TimeTicket.m_groupboxBillingDetails.Text");
            m_labelBDBillingStatus.Text = ResourceManager.Instance.GetString("TimeTicket.m_labelBDBillingStatus.Text");
            m_labelBDBillingType.Text = ResourceManager.Instance.GetString("TimeTicket.m_labelBDBillingType.Text");
            m_labelBDBillingRate.Text = ResourceManager.Instance.GetString("TimeTicket.m_labelBDBillingRate.Text");
            m_labelBDUnitDurationLabel.Text = ResourceManager.Instance.GetString("TimeTicket.m_labelBDUnitDurationLabel.Text");
            m_labelBDBillingAmount.Text = ResourceManager.Instance.GetString("TimeTicket.m_labelBDBillingAmount.Text");
            // Preserve the currency decimal places of the Amount control
            m_decimalBDBillingAmount.EditFormatMode = DecimalFormatMode.PreformattedText;
            NumberFormatInfo nfi = new NumberFormatInfo();
            nfi.NumberDecimalDigits = Currency.CurrencyPrecision;
            m_decimalBDBillingAmount.DisplayNumericFormatProvider = nfi;
            m_decimalBDBillingAmount.EditNumericFormatProvider = nfi;

            m_groupboxPayrollDetails.Text = ResourceManager.Instance.GetString("TimeTicket.m_groupboxPayrollDetails.Text");
            m_labelPDPayLevel.Text = ResourceManager.Instance.GetString("TimeTicket.m_labelPDPayLevel.Text");
            m_checkboxPDAppliedToPayroll.HotSpots[0].Value = ResourceManager.Instance.GetString("TimeTicket.m_checkboxPDAppliedToPayroll.Text");

            // Set up value changed event handling for sdes
            ((VirtualSDE)m_sdecustomerWRId).SelectionChangeCommitted += new EventHandler(SDESelectionCommitted);
            ((VirtualSDE)m_sdeemployeeWTId).SelectionChangeCommitted += new EventHandler(SDESelectionCommitted);
            ((VirtualSDE)m_sdeinventoryTDActivityItem).SelectionChangeCommitted += new EventHandler(SDESelectionCommitted);
            ((VirtualSDE)m_sdevendorWTId).SelectionChangeCommitted += new EventHandler(SDESelectionCommitted);
            ((VirtualTreeSDE)m_sdejobWRId).SelectionChangeCommitted += new EventHandler(SDESelectionCommitted);

            // initialize controls that should need initialization prior to 'BindControl':
            // ComboToBeApplied data source has nothing to do with a collection related on bindng source, so
            // its content should be initialized before 'BindControl' method is called.
            this.m_comboboxWRToBeApplied.DataSource = ToBeAppliedDataSource;
            this.m_comboboxWRToBeApplied.DisplayMember = "Value";
            this.m_comboboxWRToBeApplied.ValueMember = "Key";
            // ComboBillingStatus data source has nothing to do with a collection related on bindng source, so its content should be initialized before
            // 'BindControl' method is called.
            this.m_comboboxBDBillingStatus.DataSource = BillingStatusDataSource;
            this.m_comboboxBDBillingStatus.DisplayMember = "Value";
            this.m_comboboxBDBillingStatus.ValueMember = "Key";
            // Billingtype data source is initialized in the controller
            this.m_comboboxBDBillingType.DisplayMember = "Value";
            this.m_comboboxBDBillingType.ValueMember = "Key";
            m_comboboxBDBillingRate.DisplayMember = "UnitPrice";
            m_comboboxBDBillingRate.ValueMember = "UnitPrice";
            this.m_comboboxPDPayLevel.DisplayMember = "Value";
            this.m_comboboxPDPayLevel.ValueMember = "Key";

            InitializeItemRateComboSettings(this.m_comboboxBDBillingRate);

            //Initialize Time detail settings
            InitializeTimeDetailSettings();

            InitializeLabelsFormat();
        }

        protected override Control InitialFocusCtrl
        {
            get
            {
                Control focusCtrl = m_radioWTEmployee;

                if (m_sdeemployeeWTId.Visible)
                {
                    focusCtrl = m_sdeemployeeWTId;
                }
                else if (m_sdevendorWTId.Visible)
                {
                    focusCtrl = m_sdevendorWTId;
                }
                return focusCtrl;
            }
        }


        /// <summary>
        /// Called when a value has been selected in an SDE
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void SDESelectionCommitted(object sender, EventArgs e)
        {
            this.CommitSecondarySDEValues();
        }

        protected override RecordNavControl RecordNavCtrl
        {
            get
            {
                return m_recNavControl;
            }
        }
        protected override TicketHeading TicketHeadingCtrl
        {
            get { return ticketHeading1; }
        }

        /// <summary>
        /// Shows the warning message.
        /// </summary>
        /// <param name="problem">The problem.</param>
        /// <returns>Returns the error control that caused this error</returns>
        protected override Control ShowWarningMessage(ValidationProblem problem)
        {

            Control warningControl = null;

            MessageId msgId = (MessageId)ExtractHelpID(problem);
            if (msgId == MessageId.TicketAlreadyExistsInPayrollOrSales)
            {
                warningControl = this.InitialFocusCtrl;
                DialogResult oneTimeMessageResult = OneTimeMessage.Show(null,
                                                      "PPSTicketWarn",
                                                      problem.Message,
                                                      (int)msgId,
                                                      MessageBoxIcon.Information,
                                                      OneTimeMessageBoxButtons.YesNo,
                                                      MessageBoxDefaultButton.Button1
                                                      );

                // This message is already handled and shown to user. So they don't need to be bothered again at controller level.
                //Tip: cast to the known validation type and set its handle property to true.
                if (problem is Sage.Zenvato.BusinessLogic.ZenvatoValidationProblem)
                {
                    ((Sage.Zenvato.BusinessLogic.ZenvatoValidationProblem)problem).Handled = true;
                }

                if (oneTimeMessageResult == DialogResult.No)
                {
                    // dirty data... block next save triggered validation(controller level) on this specific message.
                    problem.Result = Validation.ValidatedAlready;
                }
            }
            else
            {
                warningControl = base.ShowWarningMessage(problem);
            }

            return warningControl;
        }

        protected override void BindControls()
        {
            if (m_Controller == null)
            {
                // means work offline, stay in code behind validation
                return;
            }

            TimeTicketController controller = m_Controller as TimeTicketController;

            //base class binding action
            m_Controller.AddOneWayControlMapping(this.ticketHeading1, "TabStop", "AlreadyUsedInSales").ConvertForControlDelegate = ConvertInvoiceNumberReferenceToBool;
            m_Controller.AddOneWayControlMapping(this.ticketHeading1, "TicketNumber", "TicketNumber");
            m_Controller.AddOneWayControlMapping(this.ticketHeading1, "IsTicketApplied", "AlreadyUsedInSales");
            m_Controller.AddOneWayControlMapping(this.ticketHeading1, "InvoiceNumber", "AlreadyUsedInSales").ConvertForControlDelegate = ConvertInvoicePostOrderToInvoiceRefNum;


            //====1 TBA FIELDS===================================
            //EMPLOYEE AND VENDOR
            ControlBinding binding = m_Controller.AddControlMapping(m_radioWTEmployee, "Checked", "EmpVendSel");
            binding.ConvertForControlDelegate = ConvertEmployeeCheckedToControl;
            binding.ConvertForBoundObjectDelegate = ConvertEmployeeCheckedFromControl;

            ControlBinding binding2 = m_Controller.AddControlMapping(m_radioWTVendor, "Checked", "EmpVendSel");
            binding2.ConvertForControlDelegate = ConvertVendorCheckedToControl;
            binding2.ConvertForBoundObjectDelegate = ConvertVendorCheckedFromControl;

            this.m_Controller.AddSDEControlMapping(m_sdeemployeeWTId, "Text", "EmployeeID");
            this.m_Controller.AddOneWayControlMapping(m_sdeemployeeWTId, "Visible", "EmpVendSel").ConvertForControlDelegate = ConvertEmployeeCheckedToControl;
            this.m_Controller.AddOneWayControlMapping(m_sdeemployeeWTId, "Enabled", "EmpVendSel").ConvertForControlDelegate = ConvertEmployeeCheckedToControl;
            this.m_Controller.AddOneWayControlMapping(m_labelWTEmplNameValue, "Visible", "EmpVendSel").ConvertForControlDelegate = ConvertEmployeeCheckedToControl;
            this.m_Controller.AddOneWayControlMapping(m_labelWTEmplNameValue, "Text", "EmployeeID").ConvertForControlDelegate = new ConvertForControlHandler(controller.EmplVendIDToName);

            this.m_Controller.AddSDEControlMapping(m_sdevendorWTId, "Text", "VendorID");
            this.m_Controller.AddOneWayControlMapping(m_sdevendorWTId, "Visible", "EmpVendSel").ConvertForControlDelegate = ConvertVendorCheckedToControl;
            this.m_Controller.AddOneWayControlMapping(m_sdevendorWTId, "Enabled", "EmpVendSel").ConvertForControlDelegate = ConvertVendorCheckedToControl;
            this.m_Controller.AddOneWayControlMapping(m_labelWTVendNameValue, "Visible", "EmpVendSel").ConvertForControlDelegate = ConvertVendorCheckedToControl;
            this.m_Controller.AddOneWayControlMapping(m_labelWTVendNameValue, "Text", "VendorID").ConvertForControlDelegate = new ConvertForControlHandler(controller.EmplVendIDToName);

            m_Controller.AddOneWayControlMapping(m_labelWTId, "HotSpots", "EmpVendSel").ConvertForControlDelegate = ConvertTimeEmplVendIdLabelToControl;
            m_Controller.AddOneWayControlMapping(m_labelWTNamelabel, "Text", "EmpVendSel").ConvertForControlDelegate = ConvertEmplVendNameLabelToControl;
            //Custormer - To Be Applied ComboBox
            m_Controller.AddControlMapping(m_comboboxWRToBeApplied, "SelectedValue", "CustJobAdmSel");
            this.m_Controller.AddOneWayControlMapping(m_labelWRId, "HotSpots", "CustJobAdmSel").ConvertForControlDelegate = ConvertTBAIDLabelFromTypeSelect;
            //set the description of the Tba ID accordingly ([Job Description - Cost Code Description]| [Customer name]
            //TBAID data fields come from JobPhaseCostCode data filed or CustomerRecordNumber
            this.m_Controller.AddOneWayControlMapping(m_labelWRNameValue, "Text", "JobPhaseCostCode").ConvertForControlDelegate = new ConvertForControlHandler(controller.UpdateTBADescLabelFromJPC);
            this.m_Controller.AddOneWayControlMapping(m_labelWRNamelabel, "Text", "CustJobAdmSel").ConvertForControlDelegate = UpdateTBADescLabelFromTypeSelect;
            this.m_Controller.AddOneWayControlMapping(m_labelWRNameValue, "Text", "CustomerRecordNumber").ConvertForControlDelegate = new ConvertForControlHandler(controller.UpdateTBADescLabelFromCustRecNum);
            //The two SDE Controlls for both JOB and Customer IDs:
            this.m_Controller.AddSDEControlMapping(m_sdejobWRId, "Text", "JobPhaseCostCodeID");
            this.m_Controller.AddSDEControlMapping(m_sdecustomerWRId, "Text", "CustomerID");
            // On Type Selection
            this.m_Controller.AddOneWayControlMapping(m_labelWRId, "Visible", "CustJobAdmSel").ConvertForControlDelegate = new ConvertForControlHandler(controller.VisibleOnNotAdminSelect);
            this.m_Controller.AddOneWayControlMapping(m_labelWRNamelabel, "Visible", "CustJobAdmSel").ConvertForControlDelegate = new ConvertForControlHandler(controller.VisibleOnNotAdminSelect);
            this.m_Controller.AddOneWayControlMapping(m_labelWRNameValue, "Visible", "CustJobAdmSel").ConvertForControlDelegate = new ConvertForControlHandler(controller.VisibleOnNotAdminSelect);
            m_Controller.AddOneWayControlMapping(m_sdejobWRId, "Visible", "CustJobAdmSel").ConvertForControlDelegate = VisibleOnJobSelect;
            m_Controller.AddOneWayControlMapping(m_sdecustomerWRId, "Visible", "CustJobAdmSel").ConvertForControlDelegate = VisibleOnCustomerSelect;

            //=== TD AND TME FIELDS ============================================

            //Activity Item Number
            m_sdeinventoryTDActivityItem.AddClassFilter(this.RequiredItemClass);
            this.m_Controller.AddSDEControlMapping(m_sdeinventoryTDActivityItem, "Text", "ItemID");
            this.m_Controller.AddOneWayControlMapping(m_labelTDActivityNameLabel, "Text", "ActLineItemIdent").ConvertForControlDelegate = new ConvertForControlHandler(controller.ConvertItemRecNumToDesc);
            //Ticket Description
            this.m_Controller.AddControlMapping(this.m_textboxTDTicketDescriptionInvoice, "Text", "InternalMemo");
            m_Controller.AddControlMapping(m_datetpTmDTicketDate, "NullableValue", "TicketDate");
            this.m_Controller.AddControlMapping(m_radioTmDEnterTime, "Checked", "TimedDuration");
            ControlBinding binding3 = this.m_Controller.AddControlMapping(m_radioTmDCalculateTime, "Checked", "TimedDuration");
            binding3.ConvertForControlDelegate = new ConvertForControlHandler(ConvertBoolToNot);
            binding3.ConvertForBoundObjectDelegate = new ConvertForBoundObjectHandler(ConvertBoolToNot); //this logic works in both ways, so it could implemented as ConvertForControl or ConvertForObject
            this.m_Controller.AddOneWayControlMapping(m_panelTmDEnterTime, "Visible", "TimedDuration");
            this.m_Controller.AddControlMapping(m_timespanTmDETDuration, "NullableValue", "DurationTime");
            this.m_Controller.AddOneWayControlMapping(m_panelTmDCalculateTime, "Visible", "TimedDuration").ConvertForControlDelegate = new ConvertForControlHandler(ConvertBoolToNot);
            this.m_Controller.AddControlMapping(m_dateeditTmDCTStartTime, "NullableValue", "StartTime");
            this.m_Controller.AddControlMapping(m_dateeditTmDCTEndTime, "NullableValue", "EndTime");
            this.m_Controller.AddControlMapping(m_timespanTmDCTBreak, "NullableValue", "BreakTime");
            this.m_Controller.AddOneWayControlMapping(m_labelTmDCTDurationValue, "Text", "DurationTime").ConvertForControlDelegate = new ConvertForControlHandler(this.ConvertCalcDurationTimeToControl);
            this.m_Controller.AddOneWayControlMapping(m_buttonTmDETStartTimer, "Text", "TimerRunning").ConvertForControlDelegate = new ConvertForControlHandler(this.UpdatePropertyWithTimer);

            //=== BD FIELDS =================================

            this.m_Controller.AddControlMapping(m_comboboxBDBillingStatus, "SelectedValue", "BillStatus");

            m_Controller.AddComboBoxDataSourceBinding(m_comboboxBDBillingType, "BillType");
            m_Controller.AddControlMapping(m_comboboxBDBillingType, "SelectedValue", "BillType").ConvertForControlDelegate = new ConvertForControlHandler(controller.UpdateBillTypeDataSource);
            m_Controller.AddOneWayControlMapping(m_comboboxBDBillingType, "Enabled", "CustJobAdmSel").ConvertForControlDelegate = new ConvertForControlHandler(controller.VisibleOnNotAdminSelect);

            m_Controller.AddComboBoxDataSourceBinding(m_comboboxBDBillingRate, "BillRateUnitPrice");
            ControlBinding BDBinding = m_Controller.AddControlMapping(m_comboboxBDBillingRate, "Text", "BillRateUnitPrice");
            BDBinding.ConvertForControlDelegate = new ConvertForControlHandler(controller.UpdateBillRateControl);
            BDBinding.ConvertForBoundObjectDelegate = new ConvertForBoundObjectHandler(ConvertStringToDecimal);

            m_Controller.AddControlMapping(m_decimalBDBillingRate, "Value", "BillRateUnitPrice");
            m_Controller.AddOneWayControlMapping(m_decimalBDBillingRate, "Visible", "BillType").ConvertForControlDelegate = new ConvertForControlHandler(controller.VisibleOnNonActivityRate);
            m_Controller.AddOneWayControlMapping(m_decimalBDBillingRate, "Visible", "CustJobAdmSel").ConvertForControlDelegate = new ConvertForControlHandler(controller.VisibleOnNonActivityRate);

            m_Controller.AddOneWayControlMapping(m_comboboxBDBillingRate, "Visible", "BillType").ConvertForControlDelegate = new ConvertForControlHandler(controller.VisibleOnActivityRate);
            m_Controller.AddOneWayControlMapping(m_comboboxBDBillingRate, "Visible", "CustJobAdmSel").ConvertForControlDelegate = new ConvertForControlHandler(controller.VisibleOnActivityRate);

            m_Controller.AddOneWayControlMapping(m_decimalBDBillingRate, "Enabled", "EmpVendSel").ConvertForControlDelegate = new ConvertForControlHandler(controller.ConvertBillTypeStatToEnableBillingRate);
            m_Controller.AddOneWayControlMapping(m_decimalBDBillingRate, "Enabled", "CustJobAdmSel").ConvertForControlDelegate = new ConvertForControlHandler(controller.ConvertBillTypeStatToEnableBillingRate);
            m_Controller.AddOneWayControlMapping(m_decimalBDBillingRate, "Enabled", "BillStatus").ConvertForControlDelegate = new ConvertForControlHandler(controller.ConvertBillTypeStatToEnableBillingRate);
            m_Controller.AddOneWayControlMapping(m_decimalBDBillingRate, "Enabled", "BillType").ConvertForControlDelegate = new ConvertForControlHandler(controller.ConvertBillTypeStatToEnableBillingRate);

            m_Controller.AddOneWayControlMapping(m_comboboxBDBillingRate, "Enabled", "EmpVendSel").ConvertForControlDelegate = new ConvertForControlHandler(controller.ConvertBillTypeStatToEnableBillingRate);
            m_Controller.AddOneWayControlMapping(m_comboboxBDBillingRate, "Enabled", "BillStatus").ConvertForControlDelegate = new ConvertForControlHandler(controller.ConvertBillTypeStatToEnableBillingRate);
            m_Controller.AddOneWayControlMapping(m_comboboxBDBillingRate, "Enabled", "BillType").ConvertForControlDelegate = new ConvertForControlHandler(controller.ConvertBillTypeStatToEnableBillingRate);

            m_Controller.AddOneWayControlMapping(m_labelBDUnitDurationValue, "Text", "DurationUnitQty").ConvertForControlDelegate = new ConvertForControlHandler(ConvertDecimalToString);

            m_Controller.AddControlMapping(m_decimalBDBillingAmount, "Value", "BillAmount");
            m_Controller.AddOneWayControlMapping(m_decimalBDBillingAmount, "Enabled", "BillType").ConvertForControlDelegate = new ConvertForControlHandler(controller.ConvertBillTypeStatusToEnableBillingAmt);
            m_Controller.AddOneWayControlMapping(m_decimalBDBillingAmount, "Enabled", "BillStatus").ConvertForControlDelegate = new ConvertForControlHandler(controller.ConvertBillTypeStatusToEnableBillingAmt);

            //=== PD "PAYROLL DETAILS GROUP" FIELDS ============================================

            m_Controller.AddOneWayControlMapping(m_groupboxPayrollDetails, "Visible", "EmpVendSel").ConvertForControlDelegate = ConvertEmployeeCheckedToControl;
            //pay level combo data
            m_Controller.AddComboBoxDataSourceBinding(m_comboboxPDPayLevel, "PayLevel");
            m_Controller.AddControlMapping(m_comboboxPDPayLevel, "SelectedValue", "PayLevel");
            m_Controller.AddControlMapping(m_checkboxPDAppliedToPayroll, "Checked", "AlreadyUsedInPayroll");

        }

        private void InitializeLabelsFormat()
        {
            m_labelWTId.TextAlign = ContentAlignment.TopRight;
            m_labelWTNamelabel.TextAlign = ContentAlignment.TopRight;
            m_labelWTId.AutoSize = false;
            m_labelWTNamelabel.AutoSize = false;

            m_labelWRId.TextAlign = ContentAlignment.TopRight;
            m_labelWRNamelabel.TextAlign = ContentAlignment.TopRight;
            m_labelWRId.AutoSize = false;
            m_labelWRNamelabel.AutoSize = false;

            m_labelWTVendNameValue.AutoSize = true;
            m_textboxTDTicketDescriptionInvoice.ScrollBars = ScrollBars.Vertical;
        }

        public object ConvertBoolToNot(object value, Type desiredType)
        {
            return !(bool)value;
        }

        private void InitializeTimeDetailSettings()
        {
            this.m_dateeditTmDCTStartTime.EditDateFormat = DateTimePickerFormat.Time;
            this.m_dateeditTmDCTStartTime.DisplayDateFormat = DateTimePickerFormat.Time;
            this.m_dateeditTmDCTEndTime.EditDateFormat = DateTimePickerFormat.Time;
            this.m_dateeditTmDCTEndTime.DisplayDateFormat = DateTimePickerFormat.Time;
        }

        public object ConvertCalcDurationTimeToControl(object value, Type desiredType)
        {
            TimeSpan tsDuration = (TimeSpan)value;

            string sHours = tsDuration.Hours.ToString(STR_FORMAT_DURATION_HR_MIN);
            string sMinutes = tsDuration.Minutes.ToString(STR_FORMAT_DURATION_MIN);

            return Convert.ChangeType(string.Format(STR_FORMAT_CALC_DURATION_TIME, sHours, sMinutes), desiredType);
        }


        /// <summary>
        /// Update the timer button text
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="desiredType">Type of the desired.</param>
        /// <returns></returns>
        public object UpdatePropertyWithTimer(object value, System.Type desiredType)
        {
            bool isRunning = (bool)value;
            string text = "";
            if (isRunning)
            {
                text = ResourceManager.Instance.GetString("TimeTicket.m_buttonTmDETStartTimer.Text_Stop");
            }
            else
            {
                this.m_timespanTmDETDuration.CustomDisplayFormat = STR_FORMAT_ENTER_DURATION_TIMER_STOPPED;
                this.m_timespanTmDETDuration.CustomEditFormat = STR_FORMAT_ENTER_DURATION_TIMER_STOPPED;
                text = ResourceManager.Instance.GetString("TimeTicket.m_buttonTmDETStartTimer.Text");
                this.m_timespanTmDETDuration.Enabled = true;
            }
            return text;
        }

        #endregion

        #region Helpers

        //to update the labels for employee/vendor Identification and naming btn
        public object ConvertTBAIDLabelFromTypeSelect(object value, System.Type desiredType)
        {
            TicketToBeApplied cbindex = (TicketToBeApplied)value;
            return GetTBAIDLabelForType(cbindex, "TimeTicket.m_labelWRId.Text", "TimeTicket.m_labelWRJobId.Text");
        }

        private void m_toolStripButtonTimesheet_Click(object sender, EventArgs e)
        {
            //launch the timesheet
            object[] timesheetArgs = new string[2];
            if (m_radioWTVendor.Checked)
            {   //user has provided us a Vendor.
                timesheetArgs[0] = m_sdevendorWTId.Text; //Vendor ID
                timesheetArgs[1] = ((int)IDParameterType.VID).ToString();
            }
            else
            {   //user has provided us an Employee.
                timesheetArgs[0] = m_sdeemployeeWTId.Text; //EmployeeID
                timesheetArgs[1] = ((int)IDParameterType.EID).ToString();
            }
            ZenvatoWindowManager.LaunchWindow(DialogID.TimeSheet, timesheetArgs);
        }

        private void StartEndTime(object sender, EventArgs e)
        {
            if ((m_Controller as TimeTicketController).StartEndTime(true))
            {
                m_timespanTmDETDuration.CustomDisplayFormat = STR_FORMAT_ENTER_DURATION_TIMER_RUNNING;
                m_timespanTmDETDuration.CustomEditFormat = STR_FORMAT_ENTER_DURATION_TIMER_RUNNING;
                m_buttonTmDETStartTimer.Text = ResourceManager.Instance.GetString("TimeTicket.m_buttonTmDETStartTimer.Text_Stop");
                m_timespanTmDETDuration.Enabled = false;
            }
            else
            {
                this.m_timespanTmDETDuration.CustomDisplayFormat = STR_FORMAT_ENTER_DURATION_TIMER_STOPPED;
                this.m_timespanTmDETDuration.CustomEditFormat = STR_FORMAT_ENTER_DURATION_TIMER_STOPPED;
                m_buttonTmDETStartTimer.Text = ResourceManager.Instance.GetString("TimeTicket.m_buttonTmDETStartTimer.Text");
                m_timespanTmDETDuration.Enabled = true;
            }
        }

        protected override System.Windows.Forms.Control GetEditingControlByPropName(string propname)
        {
            Control ctrl = null;
            switch (propname)
            {
                case "JobID":
                case "PhaseID":
                case "CostCodeID":
                    ctrl = m_sdejobWRId;
                    break;

                case "AlreadyUsedInSalesOrPayroll":
                case "PPS_Warning":
                    ctrl = this.InitialFocusCtrl;
                    break;
                case "TicketNumber":
                    if (m_sdeemployeeWTId.Visible)
                    {
                        ctrl = m_sdeemployeeWTId;
                    }
                    else
                    {
                        ctrl = m_sdevendorWTId;
                    }
                    break;
                default:
                    ctrl = base.GetEditingControlByPropName(propname);
                    break;
            }

            return ctrl;
        }
        #endregion

        #region Designer Code


        /// <summary>
        /// This method is required for Windows Form Designer support. Do not change the content of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo1 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.Zenvato.UI.Controls.StackedBorderPanelBorderDef stackedBorderPanelBorderDef1 = new Sage.Zenvato.UI.Controls.StackedBorderPanelBorderDef();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.SageComboBoxColumnDef sageComboBoxColumnDef1 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageComboBoxColumnDef();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.SageComboBoxColumnDef sageComboBoxColumnDef2 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageComboBoxColumnDef();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo2 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo3 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo4 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo5 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo6 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo7 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo8 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo9 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo10 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo11 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo12 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo13 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo14 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo15 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo16 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo17 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo18 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo19 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo20 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            this.m_lblDlg = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_panelBackground = new Sage.Zenvato.UI.Controls.StackedBorderPanel();
            this.m_groupboxWhoseTime = new Sage.Zenvato.UI.Controls.ZenvatoGroupBox();
            this.m_panelWTEmployeeVendorSel = new System.Windows.Forms.Panel();
            this.m_radioWTVendor = new Sage.Zenvato.UI.Controls.ZenvatoRadioButton();
            this.m_radioWTEmployee = new Sage.Zenvato.UI.Controls.ZenvatoRadioButton();
            this.m_labelWTEmplNameValue = new System.Windows.Forms.Label();
            this.m_labelWTId = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_labelWTVendNameValue = new System.Windows.Forms.Label();
            this.m_labelWTNamelabel = new System.Windows.Forms.Label();
            this.m_sdevendorWTId = new Sage.Zenvato.UI.Controls.VendorSDEControl();
            this.m_sdeemployeeWTId = new Sage.Zenvato.UI.Controls.EmployeeSDEControl();
            this.m_groupboxWhyRecorded = new Sage.Zenvato.UI.Controls.ZenvatoGroupBox();
            this.m_labelWRId = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_labelWRNameValue = new System.Windows.Forms.Label();
            this.m_labelWRNamelabel = new System.Windows.Forms.Label();
            this.m_comboboxWRToBeApplied = new System.Windows.Forms.ComboBox();
            this.m_labelWRToBeAppplied = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_sdejobWRId = new Sage.Zenvato.UI.Controls.JobPhaseCostSDE();
            this.m_sdecustomerWRId = new Sage.Zenvato.UI.Controls.CustomerSDEControl();
            this.m_groupboxTicketDetails = new Sage.Zenvato.UI.Controls.ZenvatoGroupBox();
            this.m_labelTDActivityItem = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_labelTDActivityNameLabel = new System.Windows.Forms.Label();
            this.m_labelTDActivityName = new System.Windows.Forms.Label();
            this.m_textboxTDTicketDescriptionInvoice = new System.Windows.Forms.TextBox();
            this.m_labelTDTicketDescriptionInvoice = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_sdeinventoryTDActivityItem = new Sage.Zenvato.UI.Controls.InventoryClassItemSDEControl();
            this.m_groupboxTimeDetails = new Sage.Zenvato.UI.Controls.ZenvatoGroupBox();
            this.m_panelTmDEnterCalculateTimeSel = new System.Windows.Forms.Panel();
            this.m_radioTmDCalculateTime = new Sage.Zenvato.UI.Controls.ZenvatoRadioButton();
            this.m_radioTmDEnterTime = new Sage.Zenvato.UI.Controls.ZenvatoRadioButton();
            this.m_labelTmDTicketDate = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_datetpTmDTicketDate = new Sage.Zenvato.UI.Controls.ZenvatoDateTimePicker();
            this.m_panelTmDEnterTime = new Sage.Zenvato.UI.Controls.ZenvatoPanel();
            this.m_labelTmDETDuration = new System.Windows.Forms.Label();
            this.m_buttonTmDETStartTimer = new Sage.Zenvato.UI.Controls.ZenvatoButton();
            this.m_timespanTmDETDuration = new Sage.Zenvato.UI.Controls.ZenvatoTimeSpanEdit();
            this.m_panelTmDCalculateTime = new Sage.Zenvato.UI.Controls.ZenvatoPanel();
            this.m_labelTmDCTBreak = new System.Windows.Forms.Label();
            this.m_labelTmDCTEndTime = new System.Windows.Forms.Label();
            this.m_labelTmDCTStartTime = new System.Windows.Forms.Label();
            this.m_labelTmDCTDurationValue = new System.Windows.Forms.Label();
            this.m_labelTmDCTDurationLabel = new System.Windows.Forms.Label();
            this.m_timespanTmDCTBreak = new Sage.Zenvato.UI.Controls.ZenvatoTimeSpanEdit();
            this.m_dateeditTmDCTEndTime = new Sage.Zenvato.UI.Controls.ZenvatoDateEdit();
            this.m_dateeditTmDCTStartTime = new Sage.Zenvato.UI.Controls.ZenvatoDateEdit();
            this.m_groupboxBillingDetails = new Sage.Zenvato.UI.Controls.ZenvatoGroupBox();
            this.m_labelBDBillingAmount = new System.Windows.Forms.Label();
            this.m_labelBDBillingRate = new System.Windows.Forms.Label();
            this.m_labelBDBillingType = new System.Windows.Forms.Label();
            this.m_labelBDBillingStatus = new System.Windows.Forms.Label();
            this.m_labelBDUnitDurationValue = new System.Windows.Forms.Label();
            this.m_labelBDUnitDurationLabel = new System.Windows.Forms.Label();
            this.m_decimalBDBillingAmount = new Sage.Zenvato.UI.Controls.ZenvatoDecimalEdit();
            this.m_comboboxBDBillingStatus = new System.Windows.Forms.ComboBox();
            this.m_decimalBDBillingRate = new Sage.Zenvato.UI.Controls.ZenvatoDecimalEdit();
            this.m_comboboxBDBillingRate = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageMultiColumnComboBox();
            this.m_comboboxBDBillingType = new System.Windows.Forms.ComboBox();
            this.m_groupboxPayrollDetails = new Sage.Zenvato.UI.Controls.ZenvatoGroupBox();
            this.m_labelPDPayLevel = new System.Windows.Forms.Label();
            this.m_checkboxPDAppliedToPayroll = new Sage.Zenvato.UI.Controls.ZenvatoCheckBox();
            this.m_comboboxPDPayLevel = new System.Windows.Forms.ComboBox();
            this.ticketHeading1 = new Sage.Zenvato.UI.Tasks.Tickets.TicketHeading();
            this.m_recNavControl = new Sage.Zenvato.UI.Controls.RecordNavControl();
            this.m_panelBackground.SuspendLayout();
            this.m_groupboxWhoseTime.SuspendLayout();
            this.m_panelWTEmployeeVendorSel.SuspendLayout();
            this.m_groupboxWhyRecorded.SuspendLayout();
            this.m_groupboxTicketDetails.SuspendLayout();
            this.m_groupboxTimeDetails.SuspendLayout();
            this.m_panelTmDEnterCalculateTimeSel.SuspendLayout();
            this.m_panelTmDEnterTime.SuspendLayout();
            this.m_panelTmDCalculateTime.SuspendLayout();
            this.m_groupboxBillingDetails.SuspendLayout();
            this.m_groupboxPayrollDetails.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblDlg
            // 
            this.m_lblDlg.AutoSize = true;
            this.m_lblDlg.BackColor = System.Drawing.Color.Transparent;
            this.m_lblDlg.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.m_lblDlg.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(118)))), ((int)(((byte)(118)))), ((int)(((byte)(118)))));
            hotSpotInfo1.Color = null;
            hotSpotInfo1.HelpId = null;
            hotSpotInfo1.HoverColor = null;
            hotSpotInfo1.ID = null;
            hotSpotInfo1.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.HL_TEXT;
            hotSpotInfo1.Value = "Time Ticket";
            this.m_lblDlg.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo1};
            this.m_lblDlg.Location = new System.Drawing.Point(557, 34);
            this.m_lblDlg.Margin = new System.Windows.Forms.Padding(0, 1, 0, 2);
            this.m_lblDlg.Name = "m_lblDlg";
            this.m_lblDlg.Size = new System.Drawing.Size(106, 19);
            this.m_lblDlg.StatusString = null;
            this.m_lblDlg.TabIndex = 501;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_lblDlg, null);
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_lblDlg, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_lblDlg, 0);
            // 
            // panelBackground
            // 
            this.m_panelBackground.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(249)))), ((int)(((byte)(246)))));
            stackedBorderPanelBorderDef1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(172)))), ((int)(((byte)(175)))), ((int)(((byte)(146)))));
            stackedBorderPanelBorderDef1.Width = 1;
            this.m_panelBackground.BorderDefs = new Sage.Zenvato.UI.Controls.StackedBorderPanelBorderDef[] {
        stackedBorderPanelBorderDef1};
            this.m_panelBackground.Controls.Add(this.m_groupboxWhoseTime);
            this.m_panelBackground.Controls.Add(this.m_groupboxWhyRecorded);
            this.m_panelBackground.Controls.Add(this.m_groupboxTicketDetails);
            this.m_panelBackground.Controls.Add(this.m_groupboxTimeDetails);
            this.m_panelBackground.Controls.Add(this.m_groupboxBillingDetails);
            this.m_panelBackground.Controls.Add(this.m_groupboxPayrollDetails);
            this.m_panelBackground.Controls.Add(this.ticketHeading1);
            this.m_panelBackground.ForeColor = System.Drawing.SystemColors.WindowText;
            this.m_panelBackground.Location = new System.Drawing.Point(9, 66);
            this.m_panelBackground.Margin = new System.Windows.Forms.Padding(9);
            this.m_panelBackground.Name = "m_panelBackground";
            this.m_panelBackground.Padding = new System.Windows.Forms.Padding(1);
            this.m_panelBackground.Size = new System.Drawing.Size(713, 414);
            this.m_panelBackground.TabIndex = 503;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_panelBackground, null);
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_panelBackground, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_panelBackground, 0);
            // 
            // m_groupboxWhoseTime
            // 
            this.m_groupboxWhoseTime.Controls.Add(this.m_panelWTEmployeeVendorSel);
            this.m_groupboxWhoseTime.Controls.Add(this.m_labelWTEmplNameValue);
            this.m_groupboxWhoseTime.Controls.Add(this.m_labelWTId);
            this.m_groupboxWhoseTime.Controls.Add(this.m_labelWTVendNameValue);
            this.m_groupboxWhoseTime.Controls.Add(this.m_labelWTNamelabel);
            this.m_groupboxWhoseTime.Controls.Add(this.m_sdevendorWTId);
            this.m_groupboxWhoseTime.Controls.Add(this.m_sdeemployeeWTId);
            this.m_groupboxWhoseTime.ForeColor = System.Drawing.Color.Black;
            this.m_groupboxWhoseTime.Location = new System.Drawing.Point(9, 31);
            this.m_groupboxWhoseTime.Name = "m_groupboxWhoseTime";
            this.m_groupboxWhoseTime.Size = new System.Drawing.Size(340, 86);
            this.m_groupboxWhoseTime.TabIndex = 2;
            this.m_groupboxWhoseTime.TabStop = false;
            this.m_groupboxWhoseTime.Text = "Whose Time Is To Be Billed?";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_groupboxWhoseTime, null);
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_groupboxWhoseTime, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_groupboxWhoseTime, 0);
            // 
            // m_panelWTEmployeeVendorSel
            // 
            this.m_panelWTEmployeeVendorSel.Controls.Add(this.m_radioWTVendor);
            this.m_panelWTEmployeeVendorSel.Controls.Add(this.m_radioWTEmployee);
            this.m_panelWTEmployeeVendorSel.Location = new System.Drawing.Point(6, 17);
            this.m_panelWTEmployeeVendorSel.Name = "m_panelWTEmployeeVendorSel";
            this.m_panelWTEmployeeVendorSel.Size = new System.Drawing.Size(180, 20);
            this.m_panelWTEmployeeVendorSel.TabIndex = 3;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_panelWTEmployeeVendorSel, null);
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_panelWTEmployeeVendorSel, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_panelWTEmployeeVendorSel, 0);
            // 
            // m_radioWTVendor
            // 
            this.m_radioWTVendor.AutoSize = true;
            hotSpotInfo2.Color = null;
            hotSpotInfo2.HelpId = null;
            hotSpotInfo2.HoverColor = null;
            hotSpotInfo2.ID = null;
            hotSpotInfo2.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.HL_TEXT;
            hotSpotInfo2.Value = "&Vendor";
            this.m_radioWTVendor.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo2};
            this.m_radioWTVendor.Location = new System.Drawing.Point(94, 2);
            this.m_radioWTVendor.Name = "m_radioWTVendor";
            this.m_radioWTVendor.Size = new System.Drawing.Size(59, 17);
            this.m_radioWTVendor.StatusString = null;
            this.m_radioWTVendor.TabIndex = 3;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_radioWTVendor, null);
            this.m_radioWTVendor.UseVisualStyleBackColor = true;
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_radioWTVendor, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_radioWTVendor, 0);
            // 
            // m_radioWTEmployee
            // 
            this.m_radioWTEmployee.AutoSize = true;
            hotSpotInfo3.Color = null;
            hotSpotInfo3.HelpId = null;
            hotSpotInfo3.HoverColor = null;
            hotSpotInfo3.ID = null;
            hotSpotInfo3.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.HL_TEXT;
            hotSpotInfo3.Value = "Em&ployee";
            this.m_radioWTEmployee.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo3};
            this.m_radioWTEmployee.Location = new System.Drawing.Point(3, 2);
            this.m_radioWTEmployee.Name = "m_radioWTEmployee";
            this.m_radioWTEmployee.Size = new System.Drawing.Size(71, 17);
            this.m_radioWTEmployee.StatusString = null;
            this.m_radioWTEmployee.TabIndex = 3;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_radioWTEmployee, null);
            this.m_radioWTEmployee.UseVisualStyleBackColor = true;
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_radioWTEmployee, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_radioWTEmployee, 0);
            // 
            // m_labelWTEmplNameValue
            // 
            this.m_labelWTEmplNameValue.AutoSize = true;
            this.m_labelWTEmplNameValue.Location = new System.Drawing.Point(97, 66);
            this.m_labelWTEmplNameValue.MaximumSize = new System.Drawing.Size(215, 13);
            this.m_labelWTEmplNameValue.Name = "m_labelWTEmplNameValue";
            this.m_labelWTEmplNameValue.Size = new System.Drawing.Size(82, 13);
            this.m_labelWTEmplNameValue.TabIndex = 7;
            this.m_labelWTEmplNameValue.Text = "Employee name";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_labelWTEmplNameValue, null);
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_labelWTEmplNameValue, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_labelWTEmplNameValue, 0);
            // 
            // m_labelWTId
            // 
            this.m_labelWTId.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo4.Color = "red";
            hotSpotInfo4.HelpId = null;
            hotSpotInfo4.HoverColor = null;
            hotSpotInfo4.ID = null;
            hotSpotInfo4.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.HL_TEXT;
            hotSpotInfo4.Value = "* ";
            hotSpotInfo5.Color = null;
            hotSpotInfo5.HelpId = null;
            hotSpotInfo5.HoverColor = null;
            hotSpotInfo5.ID = null;
            hotSpotInfo5.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.HL_TEXT;
            hotSpotInfo5.Value = "Employee &ID:";
            this.m_labelWTId.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo4,
        hotSpotInfo5};
            this.m_labelWTId.Location = new System.Drawing.Point(6, 44);
            this.m_labelWTId.MinimumSize = new System.Drawing.Size(84, 13);
            this.m_labelWTId.Name = "m_labelWTId";
            this.m_labelWTId.Size = new System.Drawing.Size(84, 13);
            this.m_labelWTId.StatusString = null;
            this.m_labelWTId.TabIndex = 4;
            this.m_labelWTId.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_labelWTId, null);
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_labelWTId, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_labelWTId, 0);
            // 
            // m_labelWTVendNameValue
            // 
            this.m_labelWTVendNameValue.AutoSize = true;
            this.m_labelWTVendNameValue.Location = new System.Drawing.Point(97, 66);
            this.m_labelWTVendNameValue.MaximumSize = new System.Drawing.Size(215, 13);
            this.m_labelWTVendNameValue.Name = "m_labelWTVendNameValue";
            this.m_labelWTVendNameValue.Size = new System.Drawing.Size(70, 13);
            this.m_labelWTVendNameValue.TabIndex = 8;
            this.m_labelWTVendNameValue.Text = "Vendor name";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_labelWTVendNameValue, null);
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_labelWTVendNameValue, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_labelWTVendNameValue, 0);
            // 
            // m_labelWTNamelabel
            // 
            this.m_labelWTNamelabel.Location = new System.Drawing.Point(2, 66);
            this.m_labelWTNamelabel.MinimumSize = new System.Drawing.Size(88, 13);
            this.m_labelWTNamelabel.Name = "m_labelWTNamelabel";
            this.m_labelWTNamelabel.Size = new System.Drawing.Size(88, 13);
            this.m_labelWTNamelabel.TabIndex = 6;
            this.m_labelWTNamelabel.Text = "Employee name:";
            this.m_labelWTNamelabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_labelWTNamelabel, null);
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_labelWTNamelabel, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_labelWTNamelabel, 0);
            // 
            // m_sdevendorWTId
            // 
            this.m_sdevendorWTId.ControlValidationMode = Sage.DALRONO.RALNONO.Framework.UI.Controls.ValidationMode.OnLeave;
            this.m_sdevendorWTId.DropBoxSize = new System.Drawing.Size(402, 190);
            this.m_sdevendorWTId.EditEnabled = true;
            this.m_sdevendorWTId.ListSelectionRequired = false;
            this.m_sdevendorWTId.Location = new System.Drawing.Point(100, 41);
            this.m_sdevendorWTId.MaxLength = 20;
            this.m_sdevendorWTId.Name = "m_sdevendorWTId";
            this.m_sdevendorWTId.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_sdevendorWTId.ReloadOnLeave = true;
            this.m_sdevendorWTId.Size = new System.Drawing.Size(231, 21);
            this.m_sdevendorWTId.TabIndex = 5;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_sdevendorWTId, null);
            this.m_sdevendorWTId.ValidateOnKeyPress = true;
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_sdevendorWTId, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_sdevendorWTId, 0);
            // 
            // m_sdeemployeeWTId
            // 
            this.m_sdeemployeeWTId.ControlValidationMode = Sage.DALRONO.RALNONO.Framework.UI.Controls.ValidationMode.OnLeave;
            this.m_sdeemployeeWTId.DropBoxSize = new System.Drawing.Size(492, 190);
            this.m_sdeemployeeWTId.EditEnabled = true;
            this.m_sdeemployeeWTId.ExcludeSalesReps = true;
            this.m_sdeemployeeWTId.ListSelectionRequired = false;
            this.m_sdeemployeeWTId.Location = new System.Drawing.Point(100, 41);
            this.m_sdeemployeeWTId.MaxLength = 20;
            this.m_sdeemployeeWTId.Name = "m_sdeemployeeWTId";
            this.m_sdeemployeeWTId.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_sdeemployeeWTId.ReloadOnLeave = true;
            this.m_sdeemployeeWTId.Size = new System.Drawing.Size(231, 21);
            this.m_sdeemployeeWTId.TabIndex = 5;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_sdeemployeeWTId, null);
            this.m_sdeemployeeWTId.ValidateOnKeyPress = true;
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_sdeemployeeWTId, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_sdeemployeeWTId, 0);
            // 
            // m_groupboxWhyRecorded
            // 
            this.m_groupboxWhyRecorded.Controls.Add(this.m_labelWRId);
            this.m_groupboxWhyRecorded.Controls.Add(this.m_labelWRNameValue);
            this.m_groupboxWhyRecorded.Controls.Add(this.m_labelWRNamelabel);
            this.m_groupboxWhyRecorded.Controls.Add(this.m_comboboxWRToBeApplied);
            this.m_groupboxWhyRecorded.Controls.Add(this.m_labelWRToBeAppplied);
            this.m_groupboxWhyRecorded.Controls.Add(this.m_sdejobWRId);
            this.m_groupboxWhyRecorded.Controls.Add(this.m_sdecustomerWRId);
            this.m_groupboxWhyRecorded.ForeColor = System.Drawing.Color.Black;
            this.m_groupboxWhyRecorded.Location = new System.Drawing.Point(355, 31);
            this.m_groupboxWhyRecorded.Name = "m_groupboxWhyRecorded";
            this.m_groupboxWhyRecorded.Size = new System.Drawing.Size(349, 86);
            this.m_groupboxWhyRecorded.TabIndex = 8;
            this.m_groupboxWhyRecorded.TabStop = false;
            this.m_groupboxWhyRecorded.Text = "Why Is This Ticket Being Recorded?";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_groupboxWhyRecorded, null);
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_groupboxWhyRecorded, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_groupboxWhyRecorded, 0);
            // 
            // m_labelWRId
            // 
            this.m_labelWRId.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo6.Color = "Red";
            hotSpotInfo6.HelpId = null;
            hotSpotInfo6.HoverColor = null;
            hotSpotInfo6.ID = null;
            hotSpotInfo6.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.HL_TEXT;
            hotSpotInfo6.Value = "* ";
            hotSpotInfo7.Color = null;
            hotSpotInfo7.HelpId = null;
            hotSpotInfo7.HoverColor = null;
            hotSpotInfo7.ID = null;
            hotSpotInfo7.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.HL_TEXT;
            hotSpotInfo7.Value = "Customer ID:";
            this.m_labelWRId.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo6,
        hotSpotInfo7};
            this.m_labelWRId.Location = new System.Drawing.Point(5, 45);
            this.m_labelWRId.Name = "m_labelWRId";
            this.m_labelWRId.Size = new System.Drawing.Size(90, 13);
            this.m_labelWRId.StatusString = null;
            this.m_labelWRId.TabIndex = 11;
            this.m_labelWRId.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_labelWRId, null);
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_labelWRId, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_labelWRId, 0);
            // 
            // m_labelWRNameValue
            // 
            this.m_labelWRNameValue.AutoSize = true;
            this.m_labelWRNameValue.Location = new System.Drawing.Point(104, 66);
            this.m_labelWRNameValue.MaximumSize = new System.Drawing.Size(222, 13);
            this.m_labelWRNameValue.Name = "m_labelWRNameValue";
            this.m_labelWRNameValue.Size = new System.Drawing.Size(103, 13);
            this.m_labelWRNameValue.TabIndex = 14;
            this.m_labelWRNameValue.Text = "Customer/Job name";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_labelWRNameValue, null);
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_labelWRNameValue, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_labelWRNameValue, 0);
            // 
            // m_labelWRNamelabel
            // 
            this.m_labelWRNamelabel.Location = new System.Drawing.Point(5, 66);
            this.m_labelWRNamelabel.Name = "m_labelWRNamelabel";
            this.m_labelWRNamelabel.Size = new System.Drawing.Size(90, 13);
            this.m_labelWRNamelabel.TabIndex = 13;
            this.m_labelWRNamelabel.Text = "Customer name:";
            this.m_labelWRNamelabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_labelWRNamelabel, null);
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_labelWRNamelabel, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_labelWRNamelabel, 0);
            // 
            // m_comboboxWRToBeApplied
            // 
            this.m_comboboxWRToBeApplied.DisplayMember = "Value";
            this.m_comboboxWRToBeApplied.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboboxWRToBeApplied.FormattingEnabled = true;
            this.m_comboboxWRToBeApplied.Location = new System.Drawing.Point(103, 17);
            this.m_comboboxWRToBeApplied.Margin = new System.Windows.Forms.Padding(2, 3, 3, 3);
            this.m_comboboxWRToBeApplied.Name = "m_comboboxWRToBeApplied";
            this.m_comboboxWRToBeApplied.Size = new System.Drawing.Size(237, 21);
            this.m_comboboxWRToBeApplied.TabIndex = 10;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_comboboxWRToBeApplied, null);
            this.m_comboboxWRToBeApplied.ValueMember = "Key";
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_comboboxWRToBeApplied, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_comboboxWRToBeApplied, 0);
            // 
            // m_labelWRToBeAppplied
            // 
            this.m_labelWRToBeAppplied.AutoSize = true;
            this.m_labelWRToBeAppplied.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo8.Color = null;
            hotSpotInfo8.HelpId = "000036";
            hotSpotInfo8.HoverColor = null;
            hotSpotInfo8.ID = null;
            hotSpotInfo8.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.NLW_URL;
            hotSpotInfo8.Value = "To &be applied";
            hotSpotInfo9.Color = "Black";
            hotSpotInfo9.HelpId = null;
            hotSpotInfo9.HoverColor = null;
            hotSpotInfo9.ID = null;
            hotSpotInfo9.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.HL_TEXT;
            hotSpotInfo9.Value = ":";
            this.m_labelWRToBeAppplied.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo8,
        hotSpotInfo9};
            this.m_labelWRToBeAppplied.Location = new System.Drawing.Point(18, 21);
            this.m_labelWRToBeAppplied.Name = "m_labelWRToBeAppplied";
            this.m_labelWRToBeAppplied.Size = new System.Drawing.Size(75, 13);
            this.m_labelWRToBeAppplied.StatusString = null;
            this.m_labelWRToBeAppplied.TabIndex = 9;
            this.m_labelWRToBeAppplied.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_labelWRToBeAppplied, null);
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_labelWRToBeAppplied, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_labelWRToBeAppplied, 0);
            // 
            // m_sdejobWRId
            // 
            this.m_sdejobWRId.ControlValidationMode = Sage.DALRONO.RALNONO.Framework.UI.Controls.ValidationMode.OnLeave;
            this.m_sdejobWRId.DataSource = null;
            this.m_sdejobWRId.DropBoxSize = new System.Drawing.Size(519, 190);
            this.m_sdejobWRId.EditEnabled = true;
            this.m_sdejobWRId.Location = new System.Drawing.Point(103, 41);
            this.m_sdejobWRId.Name = "m_sdejobWRId";
            this.m_sdejobWRId.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_sdejobWRId.Size = new System.Drawing.Size(237, 21);
            this.m_sdejobWRId.TabIndex = 12;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_sdejobWRId, null);
            this.m_sdejobWRId.ValidateOnKeyPress = true;
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_sdejobWRId, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_sdejobWRId, 0);
            // 
            // m_sdecustomerWRId
            // 
            this.m_sdecustomerWRId.ControlValidationMode = Sage.DALRONO.RALNONO.Framework.UI.Controls.ValidationMode.OnLeave;
            this.m_sdecustomerWRId.DropBoxSize = new System.Drawing.Size(438, 190);
            this.m_sdecustomerWRId.EditEnabled = true;
            this.m_sdecustomerWRId.ListSelectionRequired = false;
            this.m_sdecustomerWRId.Location = new System.Drawing.Point(103, 41);
            this.m_sdecustomerWRId.MaxLength = 20;
            this.m_sdecustomerWRId.Name = "m_sdecustomerWRId";
            this.m_sdecustomerWRId.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_sdecustomerWRId.ReloadOnLeave = true;
            this.m_sdecustomerWRId.Size = new System.Drawing.Size(237, 21);
            this.m_sdecustomerWRId.TabIndex = 12;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_sdecustomerWRId, null);
            this.m_sdecustomerWRId.ValidateOnKeyPress = true;
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_sdecustomerWRId, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_sdecustomerWRId, 0);
            // 
            // m_groupboxTicketDetails
            // 
            this.m_groupboxTicketDetails.Controls.Add(this.m_labelTDActivityItem);
            this.m_groupboxTicketDetails.Controls.Add(this.m_labelTDActivityNameLabel);
            this.m_groupboxTicketDetails.Controls.Add(this.m_labelTDActivityName);
            this.m_groupboxTicketDetails.Controls.Add(this.m_textboxTDTicketDescriptionInvoice);
            this.m_groupboxTicketDetails.Controls.Add(this.m_labelTDTicketDescriptionInvoice);
            this.m_groupboxTicketDetails.Controls.Add(this.m_sdeinventoryTDActivityItem);
            this.m_groupboxTicketDetails.ForeColor = System.Drawing.Color.Black;
            this.m_groupboxTicketDetails.Location = new System.Drawing.Point(9, 119);
            this.m_groupboxTicketDetails.Name = "m_groupboxTicketDetails";
            this.m_groupboxTicketDetails.Size = new System.Drawing.Size(695, 82);
            this.m_groupboxTicketDetails.TabIndex = 15;
            this.m_groupboxTicketDetails.TabStop = false;
            this.m_groupboxTicketDetails.Text = "Ticket Details";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_groupboxTicketDetails, null);
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_groupboxTicketDetails, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_groupboxTicketDetails, 0);
            // 
            // m_labelTDActivityItem
            // 
            this.m_labelTDActivityItem.AutoSize = true;
            this.m_labelTDActivityItem.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo10.Color = "Red";
            hotSpotInfo10.HelpId = null;
            hotSpotInfo10.HoverColor = null;
            hotSpotInfo10.ID = null;
            hotSpotInfo10.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.HL_TEXT;
            hotSpotInfo10.Value = "* ";
            hotSpotInfo11.Color = null;
            hotSpotInfo11.HelpId = "000034";
            hotSpotInfo11.HoverColor = null;
            hotSpotInfo11.ID = null;
            hotSpotInfo11.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.NLW_URL;
            hotSpotInfo11.Value = "Activit&y Item";
            hotSpotInfo12.Color = "Black";
            hotSpotInfo12.HelpId = null;
            hotSpotInfo12.HoverColor = null;
            hotSpotInfo12.ID = null;
            hotSpotInfo12.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.HL_TEXT;
            hotSpotInfo12.Value = ":";
            this.m_labelTDActivityItem.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo10,
        hotSpotInfo11,
        hotSpotInfo12};
            this.m_labelTDActivityItem.Location = new System.Drawing.Point(11, 19);
            this.m_labelTDActivityItem.Name = "m_labelTDActivityItem";
            this.m_labelTDActivityItem.Size = new System.Drawing.Size(81, 13);
            this.m_labelTDActivityItem.StatusString = null;
            this.m_labelTDActivityItem.TabIndex = 22;
            this.m_labelTDActivityItem.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_labelTDActivityItem, null);
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_labelTDActivityItem, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_labelTDActivityItem, 0);
            // 
            // m_labelTDActivityNameLabel
            // 
            this.m_labelTDActivityNameLabel.AutoSize = true;
            this.m_labelTDActivityNameLabel.Location = new System.Drawing.Point(97, 40);
            this.m_labelTDActivityNameLabel.MaximumSize = new System.Drawing.Size(232, 13);
            this.m_labelTDActivityNameLabel.Name = "m_labelTDActivityNameLabel";
            this.m_labelTDActivityNameLabel.Size = new System.Drawing.Size(72, 13);
            this.m_labelTDActivityNameLabel.TabIndex = 19;
            this.m_labelTDActivityNameLabel.Text = "Activity name";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_labelTDActivityNameLabel, null);
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_labelTDActivityNameLabel, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_labelTDActivityNameLabel, 0);
            // 
            // m_labelTDActivityName
            // 
            this.m_labelTDActivityName.AutoSize = true;
            this.m_labelTDActivityName.Location = new System.Drawing.Point(17, 41);
            this.m_labelTDActivityName.Name = "m_labelTDActivityName";
            this.m_labelTDActivityName.Size = new System.Drawing.Size(76, 13);
            this.m_labelTDActivityName.TabIndex = 18;
            this.m_labelTDActivityName.Text = "Activity name:";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_labelTDActivityName, null);
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_labelTDActivityName, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_labelTDActivityName, 0);
            // 
            // m_textboxTDTicketDescriptionInvoice
            // 
            this.m_textboxTDTicketDescriptionInvoice.Location = new System.Drawing.Point(449, 16);
            this.m_textboxTDTicketDescriptionInvoice.MaxLength = 160;
            this.m_textboxTDTicketDescriptionInvoice.Multiline = true;
            this.m_textboxTDTicketDescriptionInvoice.Name = "m_textboxTDTicketDescriptionInvoice";
            this.m_textboxTDTicketDescriptionInvoice.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.m_textboxTDTicketDescriptionInvoice.Size = new System.Drawing.Size(237, 60);
            this.m_textboxTDTicketDescriptionInvoice.TabIndex = 21;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_textboxTDTicketDescriptionInvoice, null);
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_textboxTDTicketDescriptionInvoice, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_textboxTDTicketDescriptionInvoice, 0);
            // 
            // m_labelTDTicketDescriptionInvoice
            // 
            this.m_labelTDTicketDescriptionInvoice.AutoSize = true;
            this.m_labelTDTicketDescriptionInvoice.BackColor = System.Drawing.Color.Transparent;
            hotSpotInfo13.Color = null;
            hotSpotInfo13.HelpId = "000043";
            hotSpotInfo13.HoverColor = null;
            hotSpotInfo13.ID = "";
            hotSpotInfo13.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.NLW_URL;
            hotSpotInfo13.Value = "Invoice description";
            hotSpotInfo14.Color = "Black";
            hotSpotInfo14.HelpId = null;
            hotSpotInfo14.HoverColor = null;
            hotSpotInfo14.ID = null;
            hotSpotInfo14.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.HL_TEXT;
            hotSpotInfo14.Value = ":";
            this.m_labelTDTicketDescriptionInvoice.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo13,
        hotSpotInfo14};
            this.m_labelTDTicketDescriptionInvoice.Location = new System.Drawing.Point(345, 19);
            this.m_labelTDTicketDescriptionInvoice.Name = "m_labelTDTicketDescriptionInvoice";
            this.m_labelTDTicketDescriptionInvoice.Size = new System.Drawing.Size(101, 13);
            this.m_labelTDTicketDescriptionInvoice.StatusString = null;
            this.m_labelTDTicketDescriptionInvoice.TabIndex = 20;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_labelTDTicketDescriptionInvoice, null);
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_labelTDTicketDescriptionInvoice, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_labelTDTicketDescriptionInvoice, 0);
            // 
            // m_sdeinventoryTDActivityItem
            // 
            this.m_sdeinventoryTDActivityItem.ControlValidationMode = Sage.DALRONO.RALNONO.Framework.UI.Controls.ValidationMode.OnLeave;
            this.m_sdeinventoryTDActivityItem.DropBoxSize = new System.Drawing.Size(450, 190);
            this.m_sdeinventoryTDActivityItem.EditEnabled = true;
            this.m_sdeinventoryTDActivityItem.ListSelectionRequired = false;
            this.m_sdeinventoryTDActivityItem.Location = new System.Drawing.Point(100, 16);
            this.m_sdeinventoryTDActivityItem.MaxLength = 20;
            this.m_sdeinventoryTDActivityItem.Name = "m_sdeinventoryTDActivityItem";
            this.m_sdeinventoryTDActivityItem.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_sdeinventoryTDActivityItem.ReloadOnLeave = true;
            this.m_sdeinventoryTDActivityItem.Size = new System.Drawing.Size(231, 21);
            this.m_sdeinventoryTDActivityItem.TabIndex = 17;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_sdeinventoryTDActivityItem, null);
            this.m_sdeinventoryTDActivityItem.ValidateOnKeyPress = true;
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_sdeinventoryTDActivityItem, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_sdeinventoryTDActivityItem, 0);
            // 
            // m_groupboxTimeDetails
            // 
            this.m_groupboxTimeDetails.Controls.Add(this.m_panelTmDEnterCalculateTimeSel);
            this.m_groupboxTimeDetails.Controls.Add(this.m_labelTmDTicketDate);
            this.m_groupboxTimeDetails.Controls.Add(this.m_datetpTmDTicketDate);
            this.m_groupboxTimeDetails.Controls.Add(this.m_panelTmDEnterTime);
            this.m_groupboxTimeDetails.Controls.Add(this.m_panelTmDCalculateTime);
            this.m_groupboxTimeDetails.ForeColor = System.Drawing.Color.Black;
            this.m_groupboxTimeDetails.Location = new System.Drawing.Point(9, 203);
            this.m_groupboxTimeDetails.Name = "m_groupboxTimeDetails";
            this.m_groupboxTimeDetails.Size = new System.Drawing.Size(340, 159);
            this.m_groupboxTimeDetails.TabIndex = 22;
            this.m_groupboxTimeDetails.TabStop = false;
            this.m_groupboxTimeDetails.Text = "Time Details";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_groupboxTimeDetails, null);
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_groupboxTimeDetails, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_groupboxTimeDetails, 0);
            // 
            // m_panelTmDEnterCalculateTimeSel
            // 
            this.m_panelTmDEnterCalculateTimeSel.Controls.Add(this.m_radioTmDCalculateTime);
            this.m_panelTmDEnterCalculateTimeSel.Controls.Add(this.m_radioTmDEnterTime);
            this.m_panelTmDEnterCalculateTimeSel.Location = new System.Drawing.Point(36, 43);
            this.m_panelTmDEnterCalculateTimeSel.Name = "m_panelTmDEnterCalculateTimeSel";
            this.m_panelTmDEnterCalculateTimeSel.Size = new System.Drawing.Size(203, 26);
            this.m_panelTmDEnterCalculateTimeSel.TabIndex = 25;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_panelTmDEnterCalculateTimeSel, null);
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_panelTmDEnterCalculateTimeSel, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_panelTmDEnterCalculateTimeSel, 0);
            // 
            // m_radioTmDCalculateTime
            // 
            this.m_radioTmDCalculateTime.AutoSize = true;
            hotSpotInfo15.Color = "";
            hotSpotInfo15.HelpId = "000035";
            hotSpotInfo15.HoverColor = "";
            hotSpotInfo15.ID = null;
            hotSpotInfo15.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.NLW_URL;
            hotSpotInfo15.Value = "Calculate time";
            this.m_radioTmDCalculateTime.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo15};
            this.m_radioTmDCalculateTime.Location = new System.Drawing.Point(94, 5);
            this.m_radioTmDCalculateTime.Name = "m_radioTmDCalculateTime";
            this.m_radioTmDCalculateTime.Size = new System.Drawing.Size(92, 17);
            this.m_radioTmDCalculateTime.StatusString = null;
            this.m_radioTmDCalculateTime.TabIndex = 25;
            this.m_radioTmDCalculateTime.TabStop = true;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_radioTmDCalculateTime, null);
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_radioTmDCalculateTime, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_radioTmDCalculateTime, 0);
            // 
            // m_radioTmDEnterTime
            // 
            this.m_radioTmDEnterTime.AutoSize = true;
            this.m_radioTmDEnterTime.Checked = true;
            hotSpotInfo16.Color = null;
            hotSpotInfo16.HelpId = null;
            hotSpotInfo16.HoverColor = null;
            hotSpotInfo16.ID = null;
            hotSpotInfo16.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.HL_TEXT;
            hotSpotInfo16.Value = "Enter Time";
            this.m_radioTmDEnterTime.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo16};
            this.m_radioTmDEnterTime.Location = new System.Drawing.Point(4, 5);
            this.m_radioTmDEnterTime.Name = "m_radioTmDEnterTime";
            this.m_radioTmDEnterTime.Size = new System.Drawing.Size(76, 17);
            this.m_radioTmDEnterTime.StatusString = null;
            this.m_radioTmDEnterTime.TabIndex = 25;
            this.m_radioTmDEnterTime.TabStop = true;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_radioTmDEnterTime, null);
            this.m_radioTmDEnterTime.UseVisualStyleBackColor = true;
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_radioTmDEnterTime, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_radioTmDEnterTime, 0);
            // 
            // m_labelTmDTicketDate
            // 
            this.m_labelTmDTicketDate.AutoSize = true;
            this.m_labelTmDTicketDate.BackColor = System.Drawing.Color.Transparent;
            this.m_labelTmDTicketDate.CausesValidation = false;
            hotSpotInfo17.Color = "Red";
            hotSpotInfo17.HelpId = null;
            hotSpotInfo17.HoverColor = null;
            hotSpotInfo17.ID = null;
            hotSpotInfo17.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.HL_TEXT;
            hotSpotInfo17.Value = "* ";
            hotSpotInfo18.Color = null;
            hotSpotInfo18.HelpId = null;
            hotSpotInfo18.HoverColor = null;
            hotSpotInfo18.ID = null;
            hotSpotInfo18.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.HL_TEXT;
            hotSpotInfo18.Value = "Ticket d&ate:";
            this.m_labelTmDTicketDate.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo17,
        hotSpotInfo18};
            this.m_labelTmDTicketDate.Location = new System.Drawing.Point(22, 20);
            this.m_labelTmDTicketDate.Name = "m_labelTmDTicketDate";
            this.m_labelTmDTicketDate.Size = new System.Drawing.Size(73, 13);
            this.m_labelTmDTicketDate.StatusString = null;
            this.m_labelTmDTicketDate.TabIndex = 23;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_labelTmDTicketDate, null);
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_labelTmDTicketDate, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_labelTmDTicketDate, 0);
            // 
            // m_datetpTmDTicketDate
            // 
            this.m_datetpTmDTicketDate.BoldedDates = new System.DateTime[0];
            this.m_datetpTmDTicketDate.CalendarFont = new System.Drawing.Font("Tahoma", 8.25F);
            this.m_datetpTmDTicketDate.ControlValidationMode = Sage.DALRONO.RALNONO.Framework.UI.Controls.ValidationMode.OnLeave_OnDateSelected_CheckText;
            this.m_datetpTmDTicketDate.DisplayDateFormat = System.Windows.Forms.DateTimePickerFormat.Short;
            this.m_datetpTmDTicketDate.DropShadowEnabled = false;
            this.m_datetpTmDTicketDate.Location = new System.Drawing.Point(100, 17);
            this.m_datetpTmDTicketDate.MonthlyBoldedDates = new System.DateTime[0];
            this.m_datetpTmDTicketDate.Name = "m_datetpTmDTicketDate";
            this.m_datetpTmDTicketDate.Size = new System.Drawing.Size(109, 20);
            this.m_datetpTmDTicketDate.TabIndex = 24;
            this.m_datetpTmDTicketDate.TabStop = false;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_datetpTmDTicketDate, null);
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_datetpTmDTicketDate, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_datetpTmDTicketDate, 0);
            // 
            // m_panelTmDEnterTime
            // 
            this.m_panelTmDEnterTime.BorderColor = System.Drawing.Color.Transparent;
            this.m_panelTmDEnterTime.Controls.Add(this.m_labelTmDETDuration);
            this.m_panelTmDEnterTime.Controls.Add(this.m_buttonTmDETStartTimer);
            this.m_panelTmDEnterTime.Controls.Add(this.m_timespanTmDETDuration);
            this.m_panelTmDEnterTime.Location = new System.Drawing.Point(13, 65);
            this.m_panelTmDEnterTime.Name = "m_panelTmDEnterTime";
            this.m_panelTmDEnterTime.Size = new System.Drawing.Size(304, 92);
            this.m_panelTmDEnterTime.TabIndex = 26;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_panelTmDEnterTime, null);
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_panelTmDEnterTime, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_panelTmDEnterTime, 0);
            // 
            // m_labelTmDETDuration
            // 
            this.m_labelTmDETDuration.AutoSize = true;
            this.m_labelTmDETDuration.Location = new System.Drawing.Point(28, 13);
            this.m_labelTmDETDuration.Name = "m_labelTmDETDuration";
            this.m_labelTmDETDuration.Size = new System.Drawing.Size(52, 13);
            this.m_labelTmDETDuration.TabIndex = 27;
            this.m_labelTmDETDuration.Text = "Duration:";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_labelTmDETDuration, null);
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_labelTmDETDuration, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_labelTmDETDuration, 0);
            // 
            // m_buttonTmDETStartTimer
            // 
            this.m_buttonTmDETStartTimer.Location = new System.Drawing.Point(87, 38);
            this.m_buttonTmDETStartTimer.Name = "m_buttonTmDETStartTimer";
            this.m_buttonTmDETStartTimer.Size = new System.Drawing.Size(82, 22);
            this.m_buttonTmDETStartTimer.TabIndex = 29;
            this.m_buttonTmDETStartTimer.Text = "Start Timer";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_buttonTmDETStartTimer, null);
            this.m_buttonTmDETStartTimer.UseVisualStyleBackColor = true;
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_buttonTmDETStartTimer, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_buttonTmDETStartTimer, 0);
            this.m_buttonTmDETStartTimer.Click += new System.EventHandler(this.StartEndTime);
            // 
            // m_timespanTmDETDuration
            // 
            this.m_timespanTmDETDuration.ControlValidationMode = Sage.DALRONO.RALNONO.Framework.UI.Controls.ValidationMode.OnLeave;
            this.m_timespanTmDETDuration.Location = new System.Drawing.Point(87, 11);
            this.m_timespanTmDETDuration.MaxValue = new System.Nullable<System.TimeSpan>(System.TimeSpan.Parse("23:59:59"));
            this.m_timespanTmDETDuration.MinValue = new System.Nullable<System.TimeSpan>(System.TimeSpan.Parse("00:00:00"));
            this.m_timespanTmDETDuration.Name = "m_timespanTmDETDuration";
            this.m_timespanTmDETDuration.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_timespanTmDETDuration.Size = new System.Drawing.Size(107, 21);
            this.m_timespanTmDETDuration.TabIndex = 28;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_timespanTmDETDuration, null);
            this.m_timespanTmDETDuration.ValidateOnKeyPress = true;
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_timespanTmDETDuration, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_timespanTmDETDuration, 0);
            // 
            // m_panelTmDCalculateTime
            // 
            this.m_panelTmDCalculateTime.BorderColor = System.Drawing.Color.Transparent;
            this.m_panelTmDCalculateTime.Controls.Add(this.m_labelTmDCTBreak);
            this.m_panelTmDCalculateTime.Controls.Add(this.m_labelTmDCTEndTime);
            this.m_panelTmDCalculateTime.Controls.Add(this.m_labelTmDCTStartTime);
            this.m_panelTmDCalculateTime.Controls.Add(this.m_labelTmDCTDurationValue);
            this.m_panelTmDCalculateTime.Controls.Add(this.m_labelTmDCTDurationLabel);
            this.m_panelTmDCalculateTime.Controls.Add(this.m_timespanTmDCTBreak);
            this.m_panelTmDCalculateTime.Controls.Add(this.m_dateeditTmDCTEndTime);
            this.m_panelTmDCalculateTime.Controls.Add(this.m_dateeditTmDCTStartTime);
            this.m_panelTmDCalculateTime.Location = new System.Drawing.Point(13, 64);
            this.m_panelTmDCalculateTime.Name = "m_panelTmDCalculateTime";
            this.m_panelTmDCalculateTime.Size = new System.Drawing.Size(318, 93);
            this.m_panelTmDCalculateTime.TabIndex = 35;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_panelTmDCalculateTime, null);
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_panelTmDCalculateTime, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_panelTmDCalculateTime, 0);
            // 
            // m_labelTmDCTBreak
            // 
            this.m_labelTmDCTBreak.AutoSize = true;
            this.m_labelTmDCTBreak.Location = new System.Drawing.Point(42, 52);
            this.m_labelTmDCTBreak.Name = "m_labelTmDCTBreak";
            this.m_labelTmDCTBreak.Size = new System.Drawing.Size(38, 13);
            this.m_labelTmDCTBreak.TabIndex = 34;
            this.m_labelTmDCTBreak.Text = "Break:";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_labelTmDCTBreak, null);
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_labelTmDCTBreak, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_labelTmDCTBreak, 0);
            // 
            // m_labelTmDCTEndTime
            // 
            this.m_labelTmDCTEndTime.AutoSize = true;
            this.m_labelTmDCTEndTime.Location = new System.Drawing.Point(28, 30);
            this.m_labelTmDCTEndTime.Name = "m_labelTmDCTEndTime";
            this.m_labelTmDCTEndTime.Size = new System.Drawing.Size(52, 13);
            this.m_labelTmDCTEndTime.TabIndex = 32;
            this.m_labelTmDCTEndTime.Text = "End time:";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_labelTmDCTEndTime, null);
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_labelTmDCTEndTime, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_labelTmDCTEndTime, 0);
            // 
            // m_labelTmDCTStartTime
            // 
            this.m_labelTmDCTStartTime.AutoSize = true;
            this.m_labelTmDCTStartTime.Location = new System.Drawing.Point(22, 8);
            this.m_labelTmDCTStartTime.Name = "m_labelTmDCTStartTime";
            this.m_labelTmDCTStartTime.Size = new System.Drawing.Size(58, 13);
            this.m_labelTmDCTStartTime.TabIndex = 30;
            this.m_labelTmDCTStartTime.Text = "Start time:";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_labelTmDCTStartTime, null);
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_labelTmDCTStartTime, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_labelTmDCTStartTime, 0);
            // 
            // m_labelTmDCTDurationValue
            // 
            this.m_labelTmDCTDurationValue.AutoSize = true;
            this.m_labelTmDCTDurationValue.Location = new System.Drawing.Point(88, 74);
            this.m_labelTmDCTDurationValue.Name = "m_labelTmDCTDurationValue";
            this.m_labelTmDCTDurationValue.Size = new System.Drawing.Size(29, 13);
            this.m_labelTmDCTDurationValue.TabIndex = 37;
            this.m_labelTmDCTDurationValue.Text = "0:00";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_labelTmDCTDurationValue, null);
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_labelTmDCTDurationValue, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_labelTmDCTDurationValue, 0);
            // 
            // m_labelTmDCTDurationLabel
            // 
            this.m_labelTmDCTDurationLabel.AutoSize = true;
            this.m_labelTmDCTDurationLabel.Location = new System.Drawing.Point(28, 74);
            this.m_labelTmDCTDurationLabel.Name = "m_labelTmDCTDurationLabel";
            this.m_labelTmDCTDurationLabel.Size = new System.Drawing.Size(52, 13);
            this.m_labelTmDCTDurationLabel.TabIndex = 36;
            this.m_labelTmDCTDurationLabel.Text = "Duration:";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_labelTmDCTDurationLabel, null);
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_labelTmDCTDurationLabel, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_labelTmDCTDurationLabel, 0);
            // 
            // m_timespanTmDCTBreak
            // 
            this.m_timespanTmDCTBreak.ControlValidationMode = Sage.DALRONO.RALNONO.Framework.UI.Controls.ValidationMode.OnLeave_OnDateSelected_CheckText;
            this.m_timespanTmDCTBreak.Location = new System.Drawing.Point(87, 49);
            this.m_timespanTmDCTBreak.Name = "m_timespanTmDCTBreak";
            this.m_timespanTmDCTBreak.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_timespanTmDCTBreak.PromptText = "000000000";
            this.m_timespanTmDCTBreak.Size = new System.Drawing.Size(103, 21);
            this.m_timespanTmDCTBreak.TabIndex = 35;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_timespanTmDCTBreak, null);
            this.m_timespanTmDCTBreak.ValidateOnKeyPress = true;
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_timespanTmDCTBreak, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_timespanTmDCTBreak, 0);
            // 
            // m_dateeditTmDCTEndTime
            // 
            this.m_dateeditTmDCTEndTime.ControlValidationMode = Sage.DALRONO.RALNONO.Framework.UI.Controls.ValidationMode.OnLeave_OnDateSelected_CheckText;
            this.m_dateeditTmDCTEndTime.DisplayDateFormat = System.Windows.Forms.DateTimePickerFormat.Short;
            this.m_dateeditTmDCTEndTime.EditDateFormat = System.Windows.Forms.DateTimePickerFormat.Short;
            this.m_dateeditTmDCTEndTime.Location = new System.Drawing.Point(87, 27);
            this.m_dateeditTmDCTEndTime.Name = "m_dateeditTmDCTEndTime";
            this.m_dateeditTmDCTEndTime.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_dateeditTmDCTEndTime.PromptText = "00000000";
            this.m_dateeditTmDCTEndTime.Size = new System.Drawing.Size(103, 21);
            this.m_dateeditTmDCTEndTime.TabIndex = 33;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_dateeditTmDCTEndTime, null);
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_dateeditTmDCTEndTime, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_dateeditTmDCTEndTime, 0);
            // 
            // m_dateeditTmDCTStartTime
            // 
            this.m_dateeditTmDCTStartTime.ControlValidationMode = Sage.DALRONO.RALNONO.Framework.UI.Controls.ValidationMode.OnLeave_OnDateSelected_CheckText;
            this.m_dateeditTmDCTStartTime.DisplayDateFormat = System.Windows.Forms.DateTimePickerFormat.Short;
            this.m_dateeditTmDCTStartTime.EditDateFormat = System.Windows.Forms.DateTimePickerFormat.Short;
            this.m_dateeditTmDCTStartTime.Location = new System.Drawing.Point(87, 5);
            this.m_dateeditTmDCTStartTime.Name = "m_dateeditTmDCTStartTime";
            this.m_dateeditTmDCTStartTime.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_dateeditTmDCTStartTime.PromptText = "00000000";
            this.m_dateeditTmDCTStartTime.Size = new System.Drawing.Size(103, 21);
            this.m_dateeditTmDCTStartTime.TabIndex = 31;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_dateeditTmDCTStartTime, null);
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_dateeditTmDCTStartTime, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_dateeditTmDCTStartTime, 0);
            // 
            // m_groupboxBillingDetails
            // 
            this.m_groupboxBillingDetails.Controls.Add(this.m_labelBDBillingAmount);
            this.m_groupboxBillingDetails.Controls.Add(this.m_labelBDBillingRate);
            this.m_groupboxBillingDetails.Controls.Add(this.m_labelBDBillingType);
            this.m_groupboxBillingDetails.Controls.Add(this.m_labelBDBillingStatus);
            this.m_groupboxBillingDetails.Controls.Add(this.m_labelBDUnitDurationValue);
            this.m_groupboxBillingDetails.Controls.Add(this.m_labelBDUnitDurationLabel);
            this.m_groupboxBillingDetails.Controls.Add(this.m_decimalBDBillingAmount);
            this.m_groupboxBillingDetails.Controls.Add(this.m_comboboxBDBillingStatus);
            this.m_groupboxBillingDetails.Controls.Add(this.m_decimalBDBillingRate);
            this.m_groupboxBillingDetails.Controls.Add(this.m_comboboxBDBillingRate);
            this.m_groupboxBillingDetails.Controls.Add(this.m_comboboxBDBillingType);
            this.m_groupboxBillingDetails.ForeColor = System.Drawing.Color.Black;
            this.m_groupboxBillingDetails.Location = new System.Drawing.Point(355, 203);
            this.m_groupboxBillingDetails.Name = "m_groupboxBillingDetails";
            this.m_groupboxBillingDetails.Size = new System.Drawing.Size(349, 159);
            this.m_groupboxBillingDetails.TabIndex = 38;
            this.m_groupboxBillingDetails.TabStop = false;
            this.m_groupboxBillingDetails.Text = "Billing Details";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_groupboxBillingDetails, null);
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_groupboxBillingDetails, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_groupboxBillingDetails, 0);
            // 
            // m_labelBDBillingAmount
            // 
            this.m_labelBDBillingAmount.AutoSize = true;
            this.m_labelBDBillingAmount.Location = new System.Drawing.Point(22, 119);
            this.m_labelBDBillingAmount.Name = "m_labelBDBillingAmount";
            this.m_labelBDBillingAmount.Size = new System.Drawing.Size(76, 13);
            this.m_labelBDBillingAmount.TabIndex = 47;
            this.m_labelBDBillingAmount.Text = "Billing amount:";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_labelBDBillingAmount, null);
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_labelBDBillingAmount, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_labelBDBillingAmount, 0);
            // 
            // m_labelBDBillingRate
            // 
            this.m_labelBDBillingRate.AutoSize = true;
            this.m_labelBDBillingRate.Location = new System.Drawing.Point(38, 75);
            this.m_labelBDBillingRate.Name = "m_labelBDBillingRate";
            this.m_labelBDBillingRate.Size = new System.Drawing.Size(60, 13);
            this.m_labelBDBillingRate.TabIndex = 43;
            this.m_labelBDBillingRate.Text = "Billing rate:";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_labelBDBillingRate, null);
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_labelBDBillingRate, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_labelBDBillingRate, 0);
            // 
            // m_labelBDBillingType
            // 
            this.m_labelBDBillingType.AutoSize = true;
            this.m_labelBDBillingType.Location = new System.Drawing.Point(36, 49);
            this.m_labelBDBillingType.Name = "m_labelBDBillingType";
            this.m_labelBDBillingType.Size = new System.Drawing.Size(62, 13);
            this.m_labelBDBillingType.TabIndex = 41;
            this.m_labelBDBillingType.Text = "Billing type:";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_labelBDBillingType, null);
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_labelBDBillingType, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_labelBDBillingType, 0);
            // 
            // m_labelBDBillingStatus
            // 
            this.m_labelBDBillingStatus.AutoSize = true;
            this.m_labelBDBillingStatus.Location = new System.Drawing.Point(28, 23);
            this.m_labelBDBillingStatus.Name = "m_labelBDBillingStatus";
            this.m_labelBDBillingStatus.Size = new System.Drawing.Size(70, 13);
            this.m_labelBDBillingStatus.TabIndex = 39;
            this.m_labelBDBillingStatus.Text = "Billing status:";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_labelBDBillingStatus, null);
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_labelBDBillingStatus, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_labelBDBillingStatus, 0);
            // 
            // m_labelBDUnitDurationValue
            // 
            this.m_labelBDUnitDurationValue.Location = new System.Drawing.Point(101, 98);
            this.m_labelBDUnitDurationValue.Name = "m_labelBDUnitDurationValue";
            this.m_labelBDUnitDurationValue.Size = new System.Drawing.Size(100, 13);
            this.m_labelBDUnitDurationValue.TabIndex = 46;
            this.m_labelBDUnitDurationValue.Text = "0:00";
            this.m_labelBDUnitDurationValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_labelBDUnitDurationValue, null);
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_labelBDUnitDurationValue, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_labelBDUnitDurationValue, 0);
            // 
            // m_labelBDUnitDurationLabel
            // 
            this.m_labelBDUnitDurationLabel.AutoSize = true;
            this.m_labelBDUnitDurationLabel.Location = new System.Drawing.Point(25, 98);
            this.m_labelBDUnitDurationLabel.Name = "m_labelBDUnitDurationLabel";
            this.m_labelBDUnitDurationLabel.Size = new System.Drawing.Size(73, 13);
            this.m_labelBDUnitDurationLabel.TabIndex = 45;
            this.m_labelBDUnitDurationLabel.Text = "Unit duration:";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_labelBDUnitDurationLabel, null);
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_labelBDUnitDurationLabel, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_labelBDUnitDurationLabel, 0);
            // 
            // m_decimalBDBillingAmount
            // 
            this.m_decimalBDBillingAmount.AutoDecimalPosition = ((uint)(0u));
            this.m_decimalBDBillingAmount.Location = new System.Drawing.Point(103, 116);
            this.m_decimalBDBillingAmount.Name = "m_decimalBDBillingAmount";
            this.m_decimalBDBillingAmount.NegativeColor = System.Drawing.Color.Empty;
            this.m_decimalBDBillingAmount.ZenvatoNumericFieldType = Sage.Zenvato.UI.Controls.ZenvatoNumericFieldType.AmountField;
            this.m_decimalBDBillingAmount.PositiveColor = System.Drawing.Color.Empty;
            this.m_decimalBDBillingAmount.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_decimalBDBillingAmount.Size = new System.Drawing.Size(100, 21);
            this.m_decimalBDBillingAmount.TabIndex = 48;
            this.m_decimalBDBillingAmount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_decimalBDBillingAmount, null);
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_decimalBDBillingAmount, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_decimalBDBillingAmount, 0);
            // 
            // m_comboboxBDBillingStatus
            // 
            this.m_comboboxBDBillingStatus.DisplayMember = "Value";
            this.m_comboboxBDBillingStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboboxBDBillingStatus.FormattingEnabled = true;
            this.m_comboboxBDBillingStatus.Location = new System.Drawing.Point(103, 20);
            this.m_comboboxBDBillingStatus.Margin = new System.Windows.Forms.Padding(2, 3, 3, 3);
            this.m_comboboxBDBillingStatus.Name = "m_comboboxBDBillingStatus";
            this.m_comboboxBDBillingStatus.Size = new System.Drawing.Size(237, 21);
            this.m_comboboxBDBillingStatus.TabIndex = 40;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_comboboxBDBillingStatus, null);
            this.m_comboboxBDBillingStatus.ValueMember = "Key";
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_comboboxBDBillingStatus, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_comboboxBDBillingStatus, 0);
            // 
            // m_decimalBDBillingRate
            // 
            this.m_decimalBDBillingRate.AutoDecimalPosition = ((uint)(0u));
            this.m_decimalBDBillingRate.Location = new System.Drawing.Point(103, 72);
            this.m_decimalBDBillingRate.Margin = new System.Windows.Forms.Padding(3, 3, 2, 3);
            this.m_decimalBDBillingRate.Name = "m_decimalBDBillingRate";
            this.m_decimalBDBillingRate.NegativeColor = System.Drawing.Color.Empty;
            this.m_decimalBDBillingRate.ZenvatoNumericFieldType = Sage.Zenvato.UI.Controls.ZenvatoNumericFieldType.UnitPriceField;
            this.m_decimalBDBillingRate.PositiveColor = System.Drawing.Color.Empty;
            this.m_decimalBDBillingRate.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_decimalBDBillingRate.Size = new System.Drawing.Size(100, 21);
            this.m_decimalBDBillingRate.TabIndex = 44;
            this.m_decimalBDBillingRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_decimalBDBillingRate, null);
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_decimalBDBillingRate, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_decimalBDBillingRate, 0);
            // 
            // m_comboboxBDBillingRate
            // 
            sageComboBoxColumnDef1.Alignment = System.Windows.Forms.HorizontalAlignment.Left;
            sageComboBoxColumnDef1.DisplayMember = "Name";
            sageComboBoxColumnDef1.FillWeight = ((uint)(100u));
            sageComboBoxColumnDef2.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
            sageComboBoxColumnDef2.DisplayMember = "UnitPrice";
            sageComboBoxColumnDef2.FillWeight = ((uint)(50u));
            this.m_comboboxBDBillingRate.Columns.Add(sageComboBoxColumnDef1);
            this.m_comboboxBDBillingRate.Columns.Add(sageComboBoxColumnDef2);
            this.m_comboboxBDBillingRate.DisplayMember = "UnitPrice";
            this.m_comboboxBDBillingRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboboxBDBillingRate.DropDownWidth = 250;
            this.m_comboboxBDBillingRate.FormattingEnabled = true;
            this.m_comboboxBDBillingRate.Location = new System.Drawing.Point(103, 72);
            this.m_comboboxBDBillingRate.MaxDropDownItems = 10;
            this.m_comboboxBDBillingRate.Name = "m_comboboxBDBillingRate";
            this.m_comboboxBDBillingRate.Prompt = null;
            this.m_comboboxBDBillingRate.Size = new System.Drawing.Size(119, 22);
            this.m_comboboxBDBillingRate.TabIndex = 44;
            this.m_comboboxBDBillingRate.TextAlignment = System.Windows.Forms.HorizontalAlignment.Right;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_comboboxBDBillingRate, null);
            this.m_comboboxBDBillingRate.ValueMember = "UnitPrice";
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_comboboxBDBillingRate, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_comboboxBDBillingRate, 0);
            // 
            // m_comboboxBDBillingType
            // 
            this.m_comboboxBDBillingType.DisplayMember = "Value";
            this.m_comboboxBDBillingType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboboxBDBillingType.FormattingEnabled = true;
            this.m_comboboxBDBillingType.Location = new System.Drawing.Point(103, 46);
            this.m_comboboxBDBillingType.Margin = new System.Windows.Forms.Padding(2, 3, 3, 3);
            this.m_comboboxBDBillingType.Name = "m_comboboxBDBillingType";
            this.m_comboboxBDBillingType.Size = new System.Drawing.Size(237, 21);
            this.m_comboboxBDBillingType.TabIndex = 42;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_comboboxBDBillingType, null);
            this.m_comboboxBDBillingType.ValueMember = "Key";
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_comboboxBDBillingType, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_comboboxBDBillingType, 0);
            // 
            // m_groupboxPayrollDetails
            // 
            this.m_groupboxPayrollDetails.Controls.Add(this.m_labelPDPayLevel);
            this.m_groupboxPayrollDetails.Controls.Add(this.m_checkboxPDAppliedToPayroll);
            this.m_groupboxPayrollDetails.Controls.Add(this.m_comboboxPDPayLevel);
            this.m_groupboxPayrollDetails.ForeColor = System.Drawing.Color.Black;
            this.m_groupboxPayrollDetails.Location = new System.Drawing.Point(9, 364);
            this.m_groupboxPayrollDetails.Name = "m_groupboxPayrollDetails";
            this.m_groupboxPayrollDetails.Size = new System.Drawing.Size(695, 41);
            this.m_groupboxPayrollDetails.TabIndex = 49;
            this.m_groupboxPayrollDetails.TabStop = false;
            this.m_groupboxPayrollDetails.Text = "Payroll Details";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_groupboxPayrollDetails, null);
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_groupboxPayrollDetails, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_groupboxPayrollDetails, 0);
            // 
            // m_labelPDPayLevel
            // 
            this.m_labelPDPayLevel.AutoSize = true;
            this.m_labelPDPayLevel.Location = new System.Drawing.Point(39, 18);
            this.m_labelPDPayLevel.Name = "m_labelPDPayLevel";
            this.m_labelPDPayLevel.Size = new System.Drawing.Size(54, 13);
            this.m_labelPDPayLevel.TabIndex = 50;
            this.m_labelPDPayLevel.Text = "Pay level:";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_labelPDPayLevel, null);
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_labelPDPayLevel, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_labelPDPayLevel, 0);
            // 
            // m_checkboxPDAppliedToPayroll
            // 
            this.m_checkboxPDAppliedToPayroll.AutoSize = true;
            this.m_checkboxPDAppliedToPayroll.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            hotSpotInfo19.Color = null;
            hotSpotInfo19.HelpId = "000037";
            hotSpotInfo19.HoverColor = null;
            hotSpotInfo19.ID = null;
            hotSpotInfo19.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.NLW_URL;
            hotSpotInfo19.Value = "Has this ticket been applied to Payroll";
            hotSpotInfo20.Color = "Black";
            hotSpotInfo20.HelpId = null;
            hotSpotInfo20.HoverColor = null;
            hotSpotInfo20.ID = null;
            hotSpotInfo20.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.HL_TEXT;
            hotSpotInfo20.Value = "?";
            this.m_checkboxPDAppliedToPayroll.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo19,
        hotSpotInfo20};
            this.m_checkboxPDAppliedToPayroll.Location = new System.Drawing.Point(358, 16);
            this.m_checkboxPDAppliedToPayroll.Name = "m_checkboxPDAppliedToPayroll";
            this.m_checkboxPDAppliedToPayroll.Size = new System.Drawing.Size(210, 17);
            this.m_checkboxPDAppliedToPayroll.StatusString = null;
            this.m_checkboxPDAppliedToPayroll.TabIndex = 52;
            this.m_checkboxPDAppliedToPayroll.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_checkboxPDAppliedToPayroll, null);
            this.m_checkboxPDAppliedToPayroll.UseVisualStyleBackColor = true;
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_checkboxPDAppliedToPayroll, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_checkboxPDAppliedToPayroll, 0);
            // 
            // m_comboboxPDPayLevel
            // 
            this.m_comboboxPDPayLevel.DisplayMember = "Value";
            this.m_comboboxPDPayLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboboxPDPayLevel.FormattingEnabled = true;
            this.m_comboboxPDPayLevel.Location = new System.Drawing.Point(100, 14);
            this.m_comboboxPDPayLevel.Name = "m_comboboxPDPayLevel";
            this.m_comboboxPDPayLevel.Size = new System.Drawing.Size(231, 21);
            this.m_comboboxPDPayLevel.TabIndex = 51;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_comboboxPDPayLevel, null);
            this.m_comboboxPDPayLevel.ValueMember = "Key";
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_comboboxPDPayLevel, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_comboboxPDPayLevel, 0);
            // 
            // ticketHeading1
            // 
            this.ticketHeading1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(184)))));
            this.ticketHeading1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ticketHeading1.Location = new System.Drawing.Point(9, 7);
            this.ticketHeading1.Name = "ticketHeading1";
            this.ticketHeading1.Padding = new System.Windows.Forms.Padding(1);
            this.ticketHeading1.Size = new System.Drawing.Size(695, 22);
            this.ticketHeading1.TabIndex = 1;
            this.ticketHeading1.TabStop = false;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.ticketHeading1, null);
            this.whatsThisProvider.SetWhatsThisEnabled(this.ticketHeading1, false);
            this.whatsThisProvider.SetWhatsThisID(this.ticketHeading1, 0);
            // 
            // recNavControl
            // 
            this.m_recNavControl.Location = new System.Drawing.Point(662, 33);
            this.m_recNavControl.Name = "m_recNavControl";
            this.m_recNavControl.NextEnabled = true;
            this.m_recNavControl.PrevEnabled = true;
            this.m_recNavControl.Size = new System.Drawing.Size(51, 25);
            this.m_recNavControl.TabIndex = 502;
            this.m_recNavControl.TabStop = false;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_recNavControl, null);
            this.whatsThisProvider.SetWhatsThisEnabled(this.m_recNavControl, false);
            this.whatsThisProvider.SetWhatsThisID(this.m_recNavControl, 0);
            // 
            // TimeTicketView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.ClientSize = new System.Drawing.Size(732, 504);
            this.Controls.Add(this.m_recNavControl);
            this.Controls.Add(this.m_panelBackground);
            this.Controls.Add(this.m_lblDlg);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "TimeTicketView";
            this.Text = "TimeTicketView";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this, null);
            this.whatsThisProvider.SetWhatsThisEnabled(this, false);
            this.whatsThisProvider.SetWhatsThisID(this, 0);
            this.Controls.SetChildIndex(this.m_lblDlg, 0);
            this.Controls.SetChildIndex(this.m_panelBackground, 0);
            this.Controls.SetChildIndex(this.m_recNavControl, 0);
            this.m_panelBackground.ResumeLayout(false);
            this.m_groupboxWhoseTime.ResumeLayout(false);
            this.m_groupboxWhoseTime.PerformLayout();
            this.m_panelWTEmployeeVendorSel.ResumeLayout(false);
            this.m_panelWTEmployeeVendorSel.PerformLayout();
            this.m_groupboxWhyRecorded.ResumeLayout(false);
            this.m_groupboxWhyRecorded.PerformLayout();
            this.m_groupboxTicketDetails.ResumeLayout(false);
            this.m_groupboxTicketDetails.PerformLayout();
            this.m_groupboxTimeDetails.ResumeLayout(false);
            this.m_groupboxTimeDetails.PerformLayout();
            this.m_panelTmDEnterCalculateTimeSel.ResumeLayout(false);
            this.m_panelTmDEnterCalculateTimeSel.PerformLayout();
            this.m_panelTmDEnterTime.ResumeLayout(false);
            this.m_panelTmDEnterTime.PerformLayout();
            this.m_panelTmDCalculateTime.ResumeLayout(false);
            this.m_panelTmDCalculateTime.PerformLayout();
            this.m_groupboxBillingDetails.ResumeLayout(false);
            this.m_groupboxBillingDetails.PerformLayout();
            this.m_groupboxPayrollDetails.ResumeLayout(false);
            this.m_groupboxPayrollDetails.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }

}
