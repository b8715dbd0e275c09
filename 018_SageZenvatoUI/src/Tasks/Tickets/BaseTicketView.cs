using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.UI.Controls;

namespace Sage.Zenvato.UI.Tasks.Tickets
{
    /// <summary>
    /// The ticket windows' base (time and expense tickets): a toolbar (Close, Save, Delete, New,
    /// then the window's own buttons, then List), the record navigation and heading, and the ticket
    /// controller that binds the controls to the ticket. The derived window lays out its controls,
    /// binds them (BindControls), names its controller, heading and navigation; this base loads a
    /// ticket (InitializeData), saves and deletes it, and shows the ticket's validation problems on
    /// the control of the property.
    /// </summary>
    public abstract class BaseTicketView : ZenvatoForm, ITicketView
    {
        protected ITicketController m_Controller;
        protected ToolStrip m_toolbar;
        protected ZenvatoToolTipController m_toolTipCtrlrEmbeddedHelp;
        protected AttachmentItemType m_currentItemType;
        private readonly DialogID m_dialogId;
        private readonly MenuID m_menuId;
        private ToolStripButton m_buttonClose;
        private ToolStripButton m_buttonSave;
        private ToolStripButton m_buttonDelete;
        private ToolStripButton m_buttonNew;
        private ToolStripButton m_buttonList;

        protected BaseTicketView(DialogID dialogId, MenuID menuId, MessageHelp.HelpID helpId)
        {
            m_dialogId = dialogId;
            m_menuId = menuId;
            HelpLevel = (int)helpId;
            m_toolTipCtrlrEmbeddedHelp = new ZenvatoToolTipController();
            m_toolbar = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden, Name = "m_toolbar" };
            Controls.Add(m_toolbar);
        }

        /// <summary>The control that had the focus when a save or message took it away.</summary>
        protected Control ControlWithFocus { get; set; }

        /// <summary>The kinds of item the activity look-up offers.</summary>
        protected abstract InventoryItemType RequiredItemClass { get; }

        protected abstract Control InitialFocusCtrl { get; }

        protected abstract RecordNavControl RecordNavCtrl { get; }

        protected abstract TicketHeading TicketHeadingCtrl { get; }

        protected abstract ITicketController CreateController();

        protected abstract MenuID GetListViewMenuID();

        protected abstract void BindControls();

        public override void Initialize()
        {
            base.Initialize();
            LoadToolbar();
            LoadImages();
            LoadTooltips();
        }

        protected virtual void LoadToolbar()
        {
            m_buttonClose = Button("m_buttonClose", "BaseTicketView.Close", (s, e) => Close());
            m_buttonSave = Button("m_buttonSave", "BaseTicketView.Save", (s, e) => Save(false));
            m_buttonDelete = Button("m_buttonDelete", "BaseTicketView.Delete", (s, e) => m_Controller?.DeleteEntity(Text));
            m_buttonNew = Button("m_buttonNew", "BaseTicketView.New", (s, e) => NewTicket());
            m_buttonList = Button("m_buttonList", "BaseTicketView.List", (s, e) => LaunchListView());
            m_toolbar.Items.AddRange(new ToolStripItem[] { m_buttonClose, m_buttonSave, m_buttonDelete, m_buttonNew, m_buttonList });
        }

        private static ToolStripButton Button(string name, string textKey, EventHandler click)
        {
            var button = new ToolStripButton { Name = name, Text = ResourceManager.Instance.GetString(textKey), DisplayStyle = ToolStripItemDisplayStyle.ImageAndText };
            button.Click += click;
            return button;
        }

        protected virtual void LoadImages()
        {
            m_buttonClose.Image = ResourceManager.Instance.GetImage("Toolbar.CloseButton");
            m_buttonSave.Image = ResourceManager.Instance.GetImage("Toolbar.SaveButton");
            m_buttonDelete.Image = ResourceManager.Instance.GetImage("Toolbar.DeleteButton");
            m_buttonNew.Image = ResourceManager.Instance.GetImage("Toolbar.NewButton");
            m_buttonList.Image = ResourceManager.Instance.GetImage("Toolbar.ListButton");
        }

        protected virtual void LoadTooltips()
        {
            foreach (ToolStripItem item in m_toolbar.Items)
                item.ToolTipText = item.Text;
        }

        /// <summary>Opens the window's ticket list (the host's list view menu command).</summary>
        private void LaunchListView()
        {
            Sage.Zenvato.InterOp.Managed.LaunchUnmanagedWindow.LaunchMenuCommandID((int)GetListViewMenuID());
        }

        /// <summary>Makes the controller and shows the ticket (a new one for an empty guid).</summary>
        protected void InitializeData(Guid guid)
        {
            StartController();
            if (guid == Guid.Empty)
                m_Controller.NewEntity();
            else
                m_Controller.LoadEntity(guid);
            ShowTicket();
        }

        /// <summary>Makes the controller and shows the ticket with the number.</summary>
        protected void InitializeData(string ticketNumber)
        {
            StartController();
            m_Controller.NewEntity();
            m_Controller.LoadEntity(ticketNumber);
            ShowTicket();
        }

        private void StartController()
        {
            if (m_Controller != null)
                return;
            m_Controller = CreateController();
            m_Controller.OnControllerUpdate += ShowTicket;
            BindControls();
            RecordNavCtrl.NextClicked += (s, e) => { if (Save(true)) { m_Controller.Next(); } };
            RecordNavCtrl.PreviousClicked += (s, e) => { if (Save(true)) { m_Controller.Previous(); } };
        }

        private void NewTicket()
        {
            if (Save(true))
                m_Controller.NewEntity();
        }

        /// <summary>The shown ticket's values in the controls, the navigation and delete as it allows.</summary>
        private void ShowTicket()
        {
            if (m_Controller == null)
                return;
            m_Controller.PullDataFromAllBoundObjects();
            RecordNavCtrl.NextEnabled = m_Controller.CanGoNext();
            RecordNavCtrl.PrevEnabled = m_Controller.CanGoPrevious();
            if (m_buttonDelete != null)
                m_buttonDelete.Enabled = !m_Controller.IsAdded;
        }

        /// <summary>
        /// Saves the ticket (asking first when getConfirmation and it changed); a saved ticket gives way
        /// to a new one. Returns false when the ticket stays unsaved and the window should stay on it.
        /// </summary>
        public virtual bool Save(bool getConfirmation)
        {
            if (m_Controller == null)
                return true;
            if (getConfirmation && !m_Controller.IsChanged)
                return true;
            bool saved = m_Controller.SaveEntity(Text, getConfirmation, true);
            if (saved && !getConfirmation)
                m_Controller.NewEntity();
            UpdateFocus();
            return saved;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            InitialFocusCtrl?.Focus();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (!e.Cancel && m_Controller != null && m_Controller.IsChanged && !Save(true))
                e.Cancel = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_Controller != null)
            {
                m_Controller.Dispose();
                m_Controller = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>Puts the focus back where it was before a save or message.</summary>
        protected void UpdateFocus()
        {
            Control focus = ControlWithFocus ?? InitialFocusCtrl;
            if (focus != null && focus.CanFocus)
                focus.Focus();
        }

        /// <summary>The look-up boxes' typed IDs go to the ticket (a selection was committed).</summary>
        protected void CommitSecondarySDEValues()
        {
            m_Controller?.PushSDEDataFromControls();
        }

        #region ITicketView

        public DialogResult ConfirmSave()
        {
            return ZenvatoMessageBox.Show(this, 0, ResourceManager.Instance.GetString("BaseTicketView.ConfirmSave"),
                MessageBoxIcon.Question, MessageBoxExButtons.YesNoCancel);
        }

        public bool ConfirmDelete()
        {
            return ZenvatoMessageBox.Show(this, 0, ResourceManager.Instance.GetString("BaseTicketView.ConfirmDelete"),
                MessageBoxIcon.Question, MessageBoxExButtons.YesNo) == DialogResult.Yes;
        }

        public void PushDataForView()
        {
            m_Controller?.PushDataFromAllControls();
        }

        public void OnValidationWarning(ValidationProblem problem)
        {
            Control control = ShowWarningMessage(problem);
            if (control != null && control.CanFocus)
                control.Focus();
        }

        #endregion

        /// <summary>Shows the problem's message; returns the control of the property it is about.</summary>
        protected virtual Control ShowWarningMessage(ValidationProblem problem)
        {
            ZenvatoMessageBox.Show(this, ExtractHelpID(problem), problem.Message, MessageBoxIcon.Warning, MessageBoxExButtons.OK);
            return GetEditingControlByPropName(problem.PropertyName);
        }

        /// <summary>The help (message) id a problem carries in its tag, else 0.</summary>
        protected int ExtractHelpID(ValidationProblem problem)
        {
            return problem.Tag is int ? (int)problem.Tag : problem.Tag is Enum ? Convert.ToInt32(problem.Tag) : 0;
        }

        protected virtual Control GetEditingControlByPropName(string propname)
        {
            return m_Controller?.GetBoundControl(propname);
        }

        #region Binding helpers

        /// <summary>What a ticket may be applied to.</summary>
        protected List<KeyValuePair<TicketToBeApplied, string>> ToBeAppliedDataSource
        {
            get
            {
                return new List<KeyValuePair<TicketToBeApplied, string>>
                {
                    new KeyValuePair<TicketToBeApplied, string>(TicketToBeApplied.Customer, ResourceManager.Instance.GetString("Ticket.ToBeApplied.Customer")),
                    new KeyValuePair<TicketToBeApplied, string>(TicketToBeApplied.Job, ResourceManager.Instance.GetString("Ticket.ToBeApplied.Job")),
                    new KeyValuePair<TicketToBeApplied, string>(TicketToBeApplied.Administrative, ResourceManager.Instance.GetString("Ticket.ToBeApplied.Administrative")),
                };
            }
        }

        /// <summary>The billing statuses a ticket may have.</summary>
        protected List<KeyValuePair<TicketBillingStatus, string>> BillingStatusDataSource
        {
            get
            {
                return new List<KeyValuePair<TicketBillingStatus, string>>
                {
                    new KeyValuePair<TicketBillingStatus, string>(TicketBillingStatus.Billable, ResourceManager.Instance.GetString("Ticket.BillingStatus.Billable")),
                    new KeyValuePair<TicketBillingStatus, string>(TicketBillingStatus.NonBillable, ResourceManager.Instance.GetString("Ticket.BillingStatus.NonBillable")),
                    new KeyValuePair<TicketBillingStatus, string>(TicketBillingStatus.NoCharge, ResourceManager.Instance.GetString("Ticket.BillingStatus.NoCharge")),
                    new KeyValuePair<TicketBillingStatus, string>(TicketBillingStatus.Hold, ResourceManager.Instance.GetString("Ticket.BillingStatus.Hold")),
                };
            }
        }

        /// <summary>The rate box lists the rates by description and price, and shows the price.</summary>
        protected void InitializeItemRateComboSettings(SageMultiColumnComboBox combo)
        {
            combo.DropDownStyle = ComboBoxStyle.DropDown;
        }

        /// <summary>The ID label's hot spot: the customer or the job label, as the ticket is applied.</summary>
        protected HotSpotInfo[] GetTBAIDLabelForType(TicketToBeApplied applied, string customerLabelKey, string jobLabelKey)
        {
            var hotSpot = new HotSpotInfo
            {
                Type = Enum_HotSpotType.Text,
                Value = ResourceManager.Instance.GetString(applied == TicketToBeApplied.Job ? jobLabelKey : customerLabelKey),
            };
            return new[] { hotSpot };
        }

        public object ConvertInvoiceNumberReferenceToBool(object value, Type desiredType)
        {
            return Convert.ToUInt32(value) != 0;
        }

        /// <summary>The reference of the invoice the ticket was billed on (its journal post order), else empty.</summary>
        public object ConvertInvoicePostOrderToInvoiceRefNum(object value, Type desiredType)
        {
            uint postOrder = Convert.ToUInt32(value);
            return postOrder == 0 ? string.Empty : postOrder.ToString(CultureInfo.InvariantCulture);
        }

        public object ConvertEmployeeCheckedToControl(object value, Type desiredType)
        {
            return (EmployeeVendorSelectionType)value == EmployeeVendorSelectionType.Employee;
        }

        public object ConvertEmployeeCheckedFromControl(object value, Type desiredType)
        {
            return (bool)value ? EmployeeVendorSelectionType.Employee : EmployeeVendorSelectionType.Vendor;
        }

        public object ConvertVendorCheckedToControl(object value, Type desiredType)
        {
            return (EmployeeVendorSelectionType)value == EmployeeVendorSelectionType.Vendor;
        }

        public object ConvertVendorCheckedFromControl(object value, Type desiredType)
        {
            return (bool)value ? EmployeeVendorSelectionType.Vendor : EmployeeVendorSelectionType.Employee;
        }

        public object ConvertTimeEmplVendIdLabelToControl(object value, Type desiredType)
        {
            return GetEmplVendLabel((EmployeeVendorSelectionType)value, "Ticket.LabelEmpVendId.Empl.Text", "Ticket.LabelEmpVendId.Vend.Text");
        }

        public object ConvertEmplVendNameLabelToControl(object value, Type desiredType)
        {
            return ResourceManager.Instance.GetString((EmployeeVendorSelectionType)value == EmployeeVendorSelectionType.Employee
                ? "Ticket.LabelEmpVendName.Empl.Text" : "Ticket.LabelEmpVendName.Vend.Text");
        }

        private static HotSpotInfo[] GetEmplVendLabel(EmployeeVendorSelectionType selection, string employeeKey, string vendorKey)
        {
            return new[]
            {
                new HotSpotInfo
                {
                    Type = Enum_HotSpotType.Text,
                    Value = ResourceManager.Instance.GetString(selection == EmployeeVendorSelectionType.Employee ? employeeKey : vendorKey),
                },
            };
        }

        public object UpdateTBADescLabelFromTypeSelect(object value, Type desiredType)
        {
            return ResourceManager.Instance.GetString((TicketToBeApplied)value == TicketToBeApplied.Job
                ? "Ticket.LabelTBAName.Job.Text" : "Ticket.LabelTBAName.Customer.Text");
        }

        public object VisibleOnJobSelect(object value, Type desiredType)
        {
            return (TicketToBeApplied)value == TicketToBeApplied.Job;
        }

        public object VisibleOnCustomerSelect(object value, Type desiredType)
        {
            return (TicketToBeApplied)value == TicketToBeApplied.Customer;
        }

        public object ConvertStringToDecimal(object value, Type desiredType)
        {
            decimal number;
            return decimal.TryParse(Convert.ToString(value), NumberStyles.Number, CultureInfo.CurrentCulture, out number) ? number : 0m;
        }

        public object ConvertDecimalToString(object value, Type desiredType)
        {
            return Convert.ToDecimal(value).ToString("0.00", CultureInfo.CurrentCulture);
        }

        #endregion
    }
}
