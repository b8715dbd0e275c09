using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.UI.Binding;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.BusinessLogic.Reports;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.UI.Reports;

namespace Sage.Zenvato.UI.Tasks.Tickets
{
    /// <summary>
    /// The Time Ticket window's controller: it holds the ticket being entered (a TimeTicket), binds
    /// the window's controls to it through a BindingAgent, loads, saves and deletes it, and answers
    /// the window's display conversions (names for IDs, which billing fields apply). The window's
    /// timer counts the entered duration up while it runs.
    /// </summary>
    public class TimeTicketController : ITicketController
    {
        private readonly ITicketView m_view;
        private readonly BindingAgent m_bindingAgent;
        private readonly Timer m_timer = new Timer { Interval = 1000 };
        private TimeTicket m_ticket;
        private DateTime m_timerStarted;
        private TimeSpan m_durationAtStart;

        public event ControllerUpdate OnControllerUpdate;

        /// <param name="isMaintenanceWindow">The window keeps its ticket open for editing (true for the ticket window).</param>
        public TimeTicketController(ITicketView view, bool isMaintenanceWindow)
        {
            m_view = view;
            m_bindingAgent = new BindingAgent((Form)view);
            m_bindingAgent.ValidationFailure += (s, e) => m_view.OnValidationWarning(e.Validation);
            m_timer.Tick += OnTimerTick;
            m_ticket = new TimeTicket();
            m_ticket.TicketDate = Company.WorkingDate;
        }

        public Ticket CurrentTicket
        {
            get { return m_ticket; }
        }

        public bool isTimerRunning
        {
            get { return m_timer.Enabled; }
        }

        public string CurrentNote
        {
            get { return m_ticket.CharMemo; }
            set { m_ticket.CharMemo = value; }
        }

        public Guid EntityGuid
        {
            get { return m_ticket.Guid; }
        }

        public PermissionType EntityPermission
        {
            get { return PermissionType.TimeExpense; }
        }

        public bool IsAdded
        {
            get { return m_ticket.IsAdded; }
        }

        public bool IsChanged
        {
            get { return m_ticket.IsModified; }
        }

        public bool CanAttach
        {
            get { return !m_ticket.IsAdded; }
        }

        public bool UseSaveStickyValues { get; set; }

        public bool IsFakeReloadNeeded { get; set; }

        #region Binding

        public ControlBinding AddControlMapping(object ctrl, string ctrlProperty, string propertyName)
        {
            return m_bindingAgent.AddControlMapping(ctrl, ctrlProperty, m_ticket, propertyName);
        }

        public ControlBinding AddControlMapping(object ctrl, string ctrlProperty, string propertyName, ValidateAndPushEvent pushEvent)
        {
            return m_bindingAgent.AddControlMapping(ctrl, ctrlProperty, m_ticket, propertyName, pushEvent);
        }

        public ControlBinding AddControlMapping(object ctrl, string ctrlProperty, ValidatingComponent component, string propertyName)
        {
            return m_bindingAgent.AddControlMapping(ctrl, ctrlProperty, component, propertyName);
        }

        public ControlBinding AddOneWayControlMapping(object ctrl, string ctrlProperty, string propertyName)
        {
            return AddOneWayControlMapping(ctrl, ctrlProperty, m_ticket, propertyName);
        }

        public ControlBinding AddOneWayControlMapping(object ctrl, string ctrlProperty, ValidatingComponent component, string propertyName)
        {
            ControlBinding binding = m_bindingAgent.AddControlMapping(ctrl, ctrlProperty, component, propertyName, ValidateAndPushEvent.None);
            binding.IsForDisplayOnly = true;
            return binding;
        }

        /// <summary>A look-up box: its text goes to the ticket when the user leaves it.</summary>
        public ControlBinding AddSDEControlMapping(object ctrl, string ctrlProperty, string propertyName)
        {
            return m_bindingAgent.AddControlMapping(ctrl, ctrlProperty, m_ticket, propertyName, ValidateAndPushEvent.Validating);
        }

        public ControlBinding AddSDEControlMapping(object ctrl, string ctrlProperty, ValidatingComponent component, string propertyName)
        {
            return m_bindingAgent.AddControlMapping(ctrl, ctrlProperty, component, propertyName, ValidateAndPushEvent.Validating);
        }

        /// <summary>Fills the combo box with the choices for the ticket's property.</summary>
        public void AddComboBoxDataSourceBinding(ComboBox ctrl, string propertyName)
        {
            object source = ChoicesFor(propertyName);
            if (source != null)
                ctrl.DataSource = source;
        }

        private object ChoicesFor(string propertyName)
        {
            switch (propertyName)
            {
                case "BillType":
                    return BillTypeChoices(m_ticket.CustJobAdmSel);
                case "PayLevel":
                    var levels = new List<KeyValuePair<uint, string>>();
                    for (uint level = 0; level < 20; level++)
                        levels.Add(new KeyValuePair<uint, string>(level, "Pay Level " + (level + 1)));
                    return levels;
                case "BillRateUnitPrice":
                    return ItemRates();
            }
            return null;
        }

        /// <summary>An administrative ticket bills nothing; others bill at a rate or a flat fee.</summary>
        private static List<KeyValuePair<TicketBillingType, string>> BillTypeChoices(TicketToBeApplied applied)
        {
            var choices = new List<KeyValuePair<TicketBillingType, string>>();
            if (applied == TicketToBeApplied.Administrative)
            {
                choices.Add(new KeyValuePair<TicketBillingType, string>(TicketBillingType.Admin, "Administrative"));
                return choices;
            }
            choices.Add(new KeyValuePair<TicketBillingType, string>(TicketBillingType.EmployeeRate, "Employee Rate"));
            choices.Add(new KeyValuePair<TicketBillingType, string>(TicketBillingType.ActivityRate, "Activity Rate"));
            choices.Add(new KeyValuePair<TicketBillingType, string>(TicketBillingType.OverrideRate, "Override Rate"));
            choices.Add(new KeyValuePair<TicketBillingType, string>(TicketBillingType.FlatFee, "Flat Fee"));
            return choices;
        }

        /// <summary>The rate of the ticket's activity item (what the rate box offers).</summary>
        private List<ItemRate> ItemRates()
        {
            var rates = new List<ItemRate>();
            var item = new MiniInventoryItem();
            if (m_ticket.ActLineItemIdent != 0 && item.TryLoad(new KeyInfo<int>((int)m_ticket.ActLineItemIdent)))
                rates.Add(new ItemRate(item.Description, m_ticket.BillRateUnitPrice));
            return rates;
        }

        /// <summary>A billing rate the rate box lists.</summary>
        public class ItemRate
        {
            public ItemRate(string description, decimal unitPrice)
            {
                Description = description;
                UnitPrice = unitPrice;
            }

            public string Description { get; private set; }

            public decimal UnitPrice { get; private set; }
        }

        public void PullDataFromAllBoundObjects()
        {
            m_bindingAgent.PullDataFromAllBoundObjects();
        }

        public void PushDataFromAllControls()
        {
            m_bindingAgent.PushDataFromAllControls();
        }

        public void PullDataFromOneWayBoundObjects()
        {
            m_bindingAgent.PullDataFromAllBoundObjects();
        }

        public void PullSDEDataFromBoundObjects()
        {
            m_bindingAgent.PullDataFromAllBoundObjects();
        }

        public void PushSDEDataFromControls()
        {
            m_bindingAgent.PushDataFromAllControls();
        }

        public Control GetBoundControl(string propertyName)
        {
            foreach (ControlBinding binding in m_bindingAgent.GetBindingsForProperty(m_ticket, propertyName))
                if (!binding.IsForDisplayOnly && binding.Control is Control)
                    return (Control)binding.Control;
            return null;
        }

        public void SuspendBinding()
        {
            m_bindingAgent.SuspendBinding();
        }

        public void ResumeBinding()
        {
            m_bindingAgent.ResumeBinding();
        }

        #endregion

        #region Records

        public bool DoesEntityExist()
        {
            return !m_ticket.IsAdded;
        }

        /// <summary>Starts the ticket on the employee or vendor (by ID), or opens the ticket (by number).</summary>
        public void SetValuesAtStarting(string ID, IDParameterType parameterType)
        {
            switch (parameterType)
            {
                case IDParameterType.EID:
                    m_ticket.EmployeeID = ID;
                    break;
                case IDParameterType.VID:
                    m_ticket.VendorID = ID;
                    break;
                case IDParameterType.TicketNo:
                    LoadEntity(ID);
                    break;
            }
            PullDataFromAllBoundObjects();
        }

        public bool CanGoNext()
        {
            return Neighbour(true) != Guid.Empty;
        }

        public bool CanGoPrevious()
        {
            return Neighbour(false) != Guid.Empty;
        }

        public void Next()
        {
            Guid next = Neighbour(true);
            if (next != Guid.Empty)
                LoadEntity(next);
        }

        public void Previous()
        {
            Guid previous = Neighbour(false);
            if (previous != Guid.Empty)
                LoadEntity(previous);
        }

        /// <summary>The time ticket after (or before) the shown one in ticket-number order.</summary>
        private Guid Neighbour(bool next)
        {
            var tickets = new List<KeyValuePair<long, Guid>>();
            using (var dbOperation = m_ticket.GetDbOperationContext(true))
            using (var command = dbOperation.CreateCommand())
            {
                command.CommandText = "SELECT TicketNumber, GUID FROM Ticket WHERE TicketType = 0";
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        long number;
                        if (long.TryParse(Convert.ToString(reader.GetValue(0)).Trim(), out number))
                            tickets.Add(new KeyValuePair<long, Guid>(number, new Guid((byte[])reader.GetValue(1))));
                    }
                }
            }
            tickets.Sort((a, b) => a.Key.CompareTo(b.Key));
            long current;
            bool shown = long.TryParse((m_ticket.TicketNumber ?? string.Empty).Trim(), out current) && !m_ticket.IsAdded;
            if (next)
            {
                foreach (var ticket in tickets)
                    if (!shown || ticket.Key > current)
                        return ticket.Value;
            }
            else if (shown)
            {
                for (int i = tickets.Count - 1; i >= 0; i--)
                    if (tickets[i].Key < current)
                        return tickets[i].Value;
            }
            return Guid.Empty;
        }

        /// <summary>Starts a new ticket on the working date, for the same employee or vendor when sticky values are kept.</summary>
        public void NewEntity()
        {
            StopTimer();
            var ticket = new TimeTicket();
            ticket.TicketDate = Company.WorkingDate;
            if (UseSaveStickyValues)
            {
                ticket.EmpVendSel = m_ticket.EmpVendSel;
                ticket.EmpVendRecordNumber = m_ticket.EmpVendRecordNumber;
            }
            Replace(ticket);
        }

        public void LoadEntity(Guid entityID)
        {
            StopTimer();
            Replace(new TimeTicket(new KeyInfo<Guid>(entityID)));
        }

        public void LoadEntity(string ticketNumber)
        {
            Guid guid = GetGuidFromTicketNumber(ticketNumber);
            if (guid != Guid.Empty)
                LoadEntity(guid);
        }

        public Guid GetGuidFromTicketNumber(string ticketNumber)
        {
            var ticket = new TimeTicket();
            return ticket.TryLoad(new KeyInfo<string>(ticketNumber)) ? ticket.Guid : Guid.Empty;
        }

        private void Replace(TimeTicket ticket)
        {
            TimeTicket old = m_ticket;
            m_ticket = ticket;
            m_bindingAgent.ReplaceBoundObject(old, ticket);
            PullDataFromAllBoundObjects();
            OnControllerUpdate?.Invoke();
        }

        /// <summary>
        /// Saves the ticket the controls show: with getConfirmation the user is asked first (No keeps
        /// it unsaved, or drops the changes with rejectChanges); an invalid ticket is not saved and the
        /// window is told of its first problem.
        /// </summary>
        public bool SaveEntity(string windowText, bool getConfirmation, bool rejectChanges)
        {
            PushDataFromAllControls();
            if (getConfirmation)
            {
                DialogResult answer = m_view.ConfirmSave();
                if (answer == DialogResult.Cancel)
                    return false;
                if (answer == DialogResult.No)
                    return rejectChanges;
            }
            var problems = new ValidationProblemList();
            if (!m_ticket.Validate(problems))
            {
                foreach (ValidationProblem problem in problems)
                {
                    m_view.OnValidationWarning(problem);
                    break;
                }
                return false;
            }
            m_ticket.Save();
            OnControllerUpdate?.Invoke();
            return true;
        }

        public void DeleteEntity(string windowText)
        {
            if (m_ticket.IsAdded || !m_view.ConfirmDelete())
                return;
            m_ticket.Delete();
            NewEntity();
        }

        public void SaveSticklyLocal()
        {
            UseSaveStickyValues = true;
        }

        public void Dispose()
        {
            m_timer.Dispose();
        }

        #endregion

        #region Reports and attachments

        public ArrayList BuildReportList()
        {
            var reports = new ArrayList();
            reports.Add(new ReportData(ReportID.PayrollTimesheet, "Payroll Time Sheet"));
            return reports;
        }

        public void RunReport(ReportID reportId)
        {
            Sage.Zenvato.InterOp.Managed.ReportInterop.OpenReport((int)reportId, null,
                Sage.Zenvato.InterOp.Managed.ReportSelector.Report_Selection_Type.RST_InternalReport,
                Sage.Zenvato.InterOp.Managed.ReportSelector.Report_Output_Destination.OutputDest_PrintPreview,
                Sage.Zenvato.InterOp.Managed.ReportSelector.Report_Output_Source.FromReportView, null);
        }

        public void OpenAddAttachmentsForm(AttachmentItemType itemType, Guid itemGuid, PermissionType permissionType)
        {
        }

        public void OpenAttachment(AttachmentItemType itemType, Guid itemGuid, string fileName, PermissionType permissionType)
        {
        }

        /// <summary>The files attached to the ticket, or null when it has none.</summary>
        public AttachmentList BuildAttachmentList(Guid EntityID)
        {
            return AttachmentBundle.DoesAttachmentBundleExist(AttachmentItemType.TimeTicket, EntityID)
                ? AttachmentBundle.Get(EntityID).Attachments : null;
        }

        public void DeleteAttachmentBundle(Guid EntityID)
        {
            AttachmentBundle.DeleteAttachmentBundle(AttachmentItemType.TimeTicket, EntityID);
        }

        #endregion

        #region Timer

        /// <summary>Starts (or, running, stops) the timer; returns whether it runs now.</summary>
        public bool StartEndTime(bool fromButton)
        {
            if (m_timer.Enabled)
            {
                StopTimer();
                return false;
            }
            m_ticket.TimedDuration = true;
            m_durationAtStart = m_ticket.DurationTime ?? TimeSpan.Zero;
            m_timerStarted = DateTime.Now;
            m_timer.Start();
            m_ticket.TimerRunning = true;
            return true;
        }

        private void StopTimer()
        {
            if (!m_timer.Enabled)
                return;
            m_timer.Stop();
            m_ticket.TimerRunning = false;
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
            m_ticket.DurationTime = m_durationAtStart + (DateTime.Now - m_timerStarted);
            m_bindingAgent.PullDataFromAllBoundObjects();
        }

        #endregion

        #region Display conversions

        /// <summary>The name of the employee or vendor whose ID the value is.</summary>
        public object EmplVendIDToName(object value, Type desiredType)
        {
            string id = Convert.ToString(value);
            if (string.IsNullOrEmpty(id))
                return string.Empty;
            if (m_ticket.EmpVendSel == EmployeeVendorSelectionType.Employee)
            {
                var employee = new MiniEmployee();
                return employee.TryLoad(new KeyInfo<string>(id)) ? employee.EmployeeName : string.Empty;
            }
            var vendor = new MiniVendor();
            return vendor.TryLoad(new KeyInfo<string>(id)) ? vendor.Description : string.Empty;
        }

        /// <summary>The name of the job the ticket is applied to.</summary>
        public object UpdateTBADescLabelFromJPC(object value, Type desiredType)
        {
            if (m_ticket.CustJobAdmSel != TicketToBeApplied.Job)
                return UpdateTBADescLabelFromCustRecNum(m_ticket.CustomerRecordNumber, desiredType);
            var job = new MiniJob();
            return m_ticket.JobPhaseCostCode.JobNumber != 0 && job.TryLoad(new KeyInfo<int>((int)m_ticket.JobPhaseCostCode.JobNumber)) ? job.Description : string.Empty;
        }

        /// <summary>The name of the customer the ticket is applied to.</summary>
        public object UpdateTBADescLabelFromCustRecNum(object value, Type desiredType)
        {
            if (m_ticket.CustJobAdmSel == TicketToBeApplied.Job)
                return UpdateTBADescLabelFromJPC(m_ticket.JobPhaseCostCode, desiredType);
            int record = Convert.ToInt32(value);
            var customer = new MiniCustomer();
            return record != 0 && customer.TryLoad(new KeyInfo<int>(record)) ? customer.Description : string.Empty;
        }

        public object VisibleOnNotAdminSelect(object value, Type desiredType)
        {
            return (TicketToBeApplied)value != TicketToBeApplied.Administrative;
        }

        /// <summary>The description of the activity item whose record number the value is.</summary>
        public object ConvertItemRecNumToDesc(object value, Type desiredType)
        {
            int record = Convert.ToInt32(value);
            var item = new MiniInventoryItem();
            return record != 0 && item.TryLoad(new KeyInfo<int>(record)) ? item.Description : string.Empty;
        }

        /// <summary>The bill-type choices follow what the ticket is applied to; the value passes through.</summary>
        public object UpdateBillTypeDataSource(object value, Type desiredType)
        {
            return value;
        }

        public object UpdateBillRateControl(object value, Type desiredType)
        {
            return Convert.ToDecimal(value).ToString("0.00");
        }

        public object VisibleOnNonActivityRate(object value, Type desiredType)
        {
            return m_ticket.BillType != TicketBillingType.ActivityRate || m_ticket.CustJobAdmSel == TicketToBeApplied.Administrative;
        }

        public object VisibleOnActivityRate(object value, Type desiredType)
        {
            return m_ticket.BillType == TicketBillingType.ActivityRate && m_ticket.CustJobAdmSel != TicketToBeApplied.Administrative;
        }

        /// <summary>The rate is typed only for an override rate on a billable ticket.</summary>
        public object ConvertBillTypeStatToEnableBillingRate(object value, Type desiredType)
        {
            return m_ticket.CustJobAdmSel != TicketToBeApplied.Administrative
                && m_ticket.BillStatus == TicketBillingStatus.Billable
                && (m_ticket.BillType == TicketBillingType.OverrideRate || m_ticket.BillType == TicketBillingType.ActivityRate);
        }

        /// <summary>The amount is typed only for a flat fee on a billable ticket.</summary>
        public object ConvertBillTypeStatusToEnableBillingAmt(object value, Type desiredType)
        {
            return m_ticket.BillStatus == TicketBillingStatus.Billable && m_ticket.BillType == TicketBillingType.FlatFee;
        }

        #endregion
    }
}

namespace Sage.Zenvato.UI.Reports
{
    /// <summary>A controller's data or state changed (its window shows it again).</summary>
    public delegate void ControllerUpdate();
}
