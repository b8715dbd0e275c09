using System;
using System.Diagnostics;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// A time or expense ticket (050's TicketDHO in the Ticket table): whose time or expense it is (an
    /// employee or a vendor), what it is applied to (a customer, a job or administration), the
    /// activity or charge item, the date, and how it bills. The IDs the window shows (employee,
    /// vendor, customer, job, item) are the records' IDs, kept as their record numbers.
    /// </summary>
    public abstract class Ticket : ZenvatoBusinessObject, IKeyedData<KeyInfo<Guid>>
    {
        protected Ticket()
        {
        }

        protected TicketDHO MyDHO
        {
            [DebuggerStepThrough]
            get { return DHO as TicketDHO; }
        }

        public KeyInfo<Guid> Key
        {
            get { return new KeyInfo<Guid>(Guid); }
        }

        public Guid Guid
        {
            get { return MyDHO.Guid; }
        }

        public JobPhaseCostCodeData JobPhaseCostCode
        {
            get { return MyDHO.JobPhaseCostCode; }
        }

        public uint ActLineItemIdent
        {
            get { return MyDHO.ActLineItemIdent; }
            set
            {
                if (!Equals(ActLineItemIdent, value))
                {
                    PrePropertySet("ActLineItemIdent", ActLineItemIdent, value);
                    try
                    {
                        MyDHO.ActLineItemIdent = value;
                    }
                    finally
                    {
                        PostPropertySet("ActLineItemIdent", value);
                    }
                }
            }
        }
        public bool AlreadyUsedInPayroll
        {
            get { return MyDHO.AlreadyUsedInPayroll; }
            set
            {
                if (!Equals(AlreadyUsedInPayroll, value))
                {
                    PrePropertySet("AlreadyUsedInPayroll", AlreadyUsedInPayroll, value);
                    try
                    {
                        MyDHO.AlreadyUsedInPayroll = value;
                    }
                    finally
                    {
                        PostPropertySet("AlreadyUsedInPayroll", value);
                    }
                }
            }
        }
        public uint AlreadyUsedInSales
        {
            get { return MyDHO.AlreadyUsedInSales; }
            set
            {
                if (!Equals(AlreadyUsedInSales, value))
                {
                    PrePropertySet("AlreadyUsedInSales", AlreadyUsedInSales, value);
                    try
                    {
                        MyDHO.AlreadyUsedInSales = value;
                    }
                    finally
                    {
                        PostPropertySet("AlreadyUsedInSales", value);
                    }
                }
            }
        }
        public decimal BillAmount
        {
            get { return MyDHO.BillAmount; }
            set
            {
                if (!Equals(BillAmount, value))
                {
                    PrePropertySet("BillAmount", BillAmount, value);
                    try
                    {
                        MyDHO.BillAmount = value;
                    }
                    finally
                    {
                        PostPropertySet("BillAmount", value);
                    }
                }
            }
        }
        public decimal BillRateUnitPrice
        {
            get { return MyDHO.BillRateUnitPrice; }
            set
            {
                if (!Equals(BillRateUnitPrice, value))
                {
                    PrePropertySet("BillRateUnitPrice", BillRateUnitPrice, value);
                    try
                    {
                        MyDHO.BillRateUnitPrice = value;
                    }
                    finally
                    {
                        PostPropertySet("BillRateUnitPrice", value);
                    }
                }
            }
        }
        public TicketBillingStatus BillStatus
        {
            get { return MyDHO.BillStatus; }
            set
            {
                if (!Equals(BillStatus, value))
                {
                    PrePropertySet("BillStatus", BillStatus, value);
                    try
                    {
                        MyDHO.BillStatus = value;
                    }
                    finally
                    {
                        PostPropertySet("BillStatus", value);
                    }
                }
            }
        }
        public TicketBillingType BillType
        {
            get { return MyDHO.BillType; }
            set
            {
                if (!Equals(BillType, value))
                {
                    PrePropertySet("BillType", BillType, value);
                    try
                    {
                        MyDHO.BillType = value;
                    }
                    finally
                    {
                        PostPropertySet("BillType", value);
                    }
                }
            }
        }
        public string CharMemo
        {
            get { return MyDHO.CharMemo; }
            set
            {
                if (!Equals(CharMemo, value))
                {
                    PrePropertySet("CharMemo", CharMemo, value);
                    try
                    {
                        MyDHO.CharMemo = value;
                    }
                    finally
                    {
                        PostPropertySet("CharMemo", value);
                    }
                }
            }
        }
        public TicketToBeApplied CustJobAdmSel
        {
            get { return MyDHO.CustJobAdmSel; }
            set
            {
                if (!Equals(CustJobAdmSel, value))
                {
                    PrePropertySet("CustJobAdmSel", CustJobAdmSel, value);
                    try
                    {
                        MyDHO.CustJobAdmSel = value;
                    }
                    finally
                    {
                        PostPropertySet("CustJobAdmSel", value);
                    }
                }
            }
        }
        public int CustomerRecordNumber
        {
            get { return MyDHO.CustomerRecordNumber; }
            set
            {
                if (!Equals(CustomerRecordNumber, value))
                {
                    PrePropertySet("CustomerRecordNumber", CustomerRecordNumber, value);
                    try
                    {
                        MyDHO.CustomerRecordNumber = value;
                    }
                    finally
                    {
                        PostPropertySet("CustomerRecordNumber", value);
                    }
                }
            }
        }
        public decimal DurationUnitQty
        {
            get { return MyDHO.DurationUnitQty; }
            set
            {
                if (!Equals(DurationUnitQty, value))
                {
                    PrePropertySet("DurationUnitQty", DurationUnitQty, value);
                    try
                    {
                        MyDHO.DurationUnitQty = value;
                    }
                    finally
                    {
                        PostPropertySet("DurationUnitQty", value);
                    }
                }
            }
        }
        public bool EmpReimbursable
        {
            get { return MyDHO.EmpReimbursable; }
            set
            {
                if (!Equals(EmpReimbursable, value))
                {
                    PrePropertySet("EmpReimbursable", EmpReimbursable, value);
                    try
                    {
                        MyDHO.EmpReimbursable = value;
                    }
                    finally
                    {
                        PostPropertySet("EmpReimbursable", value);
                    }
                }
            }
        }
        public int EmpVendRecordNumber
        {
            get { return MyDHO.EmpVendRecordNumber; }
            set
            {
                if (!Equals(EmpVendRecordNumber, value))
                {
                    PrePropertySet("EmpVendRecordNumber", EmpVendRecordNumber, value);
                    try
                    {
                        MyDHO.EmpVendRecordNumber = value;
                    }
                    finally
                    {
                        PostPropertySet("EmpVendRecordNumber", value);
                    }
                }
            }
        }
        public EmployeeVendorSelectionType EmpVendSel
        {
            get { return MyDHO.EmpVendSel; }
            set
            {
                if (!Equals(EmpVendSel, value))
                {
                    PrePropertySet("EmpVendSel", EmpVendSel, value);
                    try
                    {
                        MyDHO.EmpVendSel = value;
                    }
                    finally
                    {
                        PostPropertySet("EmpVendSel", value);
                    }
                }
            }
        }
        public string InternalMemo
        {
            get { return MyDHO.InternalMemo; }
            set
            {
                if (!Equals(InternalMemo, value))
                {
                    PrePropertySet("InternalMemo", InternalMemo, value);
                    try
                    {
                        MyDHO.InternalMemo = value;
                    }
                    finally
                    {
                        PostPropertySet("InternalMemo", value);
                    }
                }
            }
        }
        public uint PayLevel
        {
            get { return MyDHO.PayLevel; }
            set
            {
                if (!Equals(PayLevel, value))
                {
                    PrePropertySet("PayLevel", PayLevel, value);
                    try
                    {
                        MyDHO.PayLevel = value;
                    }
                    finally
                    {
                        PostPropertySet("PayLevel", value);
                    }
                }
            }
        }
        public uint Period
        {
            get { return MyDHO.Period; }
            set
            {
                if (!Equals(Period, value))
                {
                    PrePropertySet("Period", Period, value);
                    try
                    {
                        MyDHO.Period = value;
                    }
                    finally
                    {
                        PostPropertySet("Period", value);
                    }
                }
            }
        }
        public DateTime? TicketDate
        {
            get { return MyDHO.TicketDate; }
            set
            {
                if (!Equals(TicketDate, value))
                {
                    PrePropertySet("TicketDate", TicketDate, value);
                    try
                    {
                        MyDHO.TicketDate = value;
                    }
                    finally
                    {
                        PostPropertySet("TicketDate", value);
                    }
                }
            }
        }
        public string TicketNumber
        {
            get { return MyDHO.TicketNumber; }
            set
            {
                if (!Equals(TicketNumber, value))
                {
                    PrePropertySet("TicketNumber", TicketNumber, value);
                    try
                    {
                        MyDHO.TicketNumber = value;
                    }
                    finally
                    {
                        PostPropertySet("TicketNumber", value);
                    }
                }
            }
        }

        /// <summary>The ID of the ticket's employee (empty for a vendor's ticket or none chosen).</summary>
        public string EmployeeID
        {
            get { return EmpVendSel == EmployeeVendorSelectionType.Employee ? EmployeeIdOf(EmpVendRecordNumber) : string.Empty; }
            set
            {
                if (Equals(EmployeeID, value ?? string.Empty))
                    return;
                PrePropertySet("EmployeeID", EmployeeID, value);
                try
                {
                    EmpVendSel = EmployeeVendorSelectionType.Employee;
                    EmpVendRecordNumber = RecordOf(new MiniEmployee(), value);
                }
                finally
                {
                    PostPropertySet("EmployeeID", value);
                }
            }
        }

        /// <summary>The ID of the ticket's vendor (empty for an employee's ticket or none chosen).</summary>
        public string VendorID
        {
            get { return EmpVendSel == EmployeeVendorSelectionType.Vendor ? VendorIdOf(EmpVendRecordNumber) : string.Empty; }
            set
            {
                if (Equals(VendorID, value ?? string.Empty))
                    return;
                PrePropertySet("VendorID", VendorID, value);
                try
                {
                    EmpVendSel = EmployeeVendorSelectionType.Vendor;
                    EmpVendRecordNumber = RecordOf(new MiniVendor(), value);
                }
                finally
                {
                    PostPropertySet("VendorID", value);
                }
            }
        }

        /// <summary>The ID of the customer the ticket is applied to.</summary>
        public string CustomerID
        {
            get
            {
                var customer = new MiniCustomer();
                return CustomerRecordNumber != 0 && customer.TryLoad(new KeyInfo<int>(CustomerRecordNumber)) ? customer.ID : string.Empty;
            }
            set
            {
                if (Equals(CustomerID, value ?? string.Empty))
                    return;
                PrePropertySet("CustomerID", CustomerID, value);
                try
                {
                    CustomerRecordNumber = RecordOf(new MiniCustomer(), value);
                }
                finally
                {
                    PostPropertySet("CustomerID", value);
                }
            }
        }

        /// <summary>The ID of the job the ticket is applied to.</summary>
        public string JobPhaseCostCodeID
        {
            get
            {
                var job = new MiniJob();
                return JobPhaseCostCode.JobNumber != 0 && job.TryLoad(new KeyInfo<int>((int)JobPhaseCostCode.JobNumber)) ? job.ID : string.Empty;
            }
            set
            {
                if (Equals(JobPhaseCostCodeID, value ?? string.Empty))
                    return;
                PrePropertySet("JobPhaseCostCodeID", JobPhaseCostCodeID, value);
                try
                {
                    JobPhaseCostCode.JobNumber = (uint)RecordOf(new MiniJob(), value);
                    JobPhaseCostCode.PhaseNumber = 0;
                    JobPhaseCostCode.CostCodeNumber = 0;
                }
                finally
                {
                    PostPropertySet("JobPhaseCostCodeID", value);
                }
            }
        }

        /// <summary>The ID of the ticket's activity (or charge) item.</summary>
        public string ItemID
        {
            get
            {
                var item = new MiniInventoryItem();
                return ActLineItemIdent != 0 && item.TryLoad(new KeyInfo<int>((int)ActLineItemIdent)) ? item.ID : string.Empty;
            }
            set
            {
                if (Equals(ItemID, value ?? string.Empty))
                    return;
                PrePropertySet("ItemID", ItemID, value);
                try
                {
                    ActLineItemIdent = (uint)RecordOf(new MiniInventoryItem(), value);
                }
                finally
                {
                    PostPropertySet("ItemID", value);
                }
            }
        }

        public static string EmployeeIdOf(int recordNumber)
        {
            var employee = new MiniEmployee();
            return recordNumber != 0 && employee.TryLoad(new KeyInfo<int>(recordNumber)) ? employee.ID : string.Empty;
        }

        public static string VendorIdOf(int recordNumber)
        {
            var vendor = new MiniVendor();
            return recordNumber != 0 && vendor.TryLoad(new KeyInfo<int>(recordNumber)) ? vendor.ID : string.Empty;
        }

        /// <summary>The record number of the record with the ID, or 0 when there is none.</summary>
        private static int RecordOf(ZenvatoBusinessObject mini, string id)
        {
            if (string.IsNullOrEmpty(id) || !mini.TryLoad(new KeyInfo<string>(id)))
                return 0;
            return (int)mini.GetType().GetProperty("RecordNumber").GetValue(mini, null);
        }

        /// <summary>
        /// A ticket needs its date, whose time or expense it is, and what it is applied to (a
        /// customer or a job unless it is administrative).
        /// </summary>
        public override bool Validate(ValidationProblemList problemList)
        {
            bool valid = base.Validate(problemList);
            if (!TicketDate.HasValue)
                valid &= Problem(problemList, "TicketDate", "Enter the ticket date.");
            if (EmpVendRecordNumber == 0)
                valid &= Problem(problemList, EmpVendSel == EmployeeVendorSelectionType.Employee ? "EmployeeID" : "VendorID",
                    EmpVendSel == EmployeeVendorSelectionType.Employee ? "Enter an existing employee ID." : "Enter an existing vendor ID.");
            if (CustJobAdmSel == TicketToBeApplied.Customer && CustomerRecordNumber == 0)
                valid &= Problem(problemList, "CustomerID", "Enter an existing customer ID.");
            if (CustJobAdmSel == TicketToBeApplied.Job && JobPhaseCostCode.JobNumber == 0)
                valid &= Problem(problemList, "JobPhaseCostCodeID", "Enter an existing job ID.");
            return valid;
        }

        private bool Problem(ValidationProblemList problemList, string propertyName, string message)
        {
            problemList.Add(new ZenvatoValidationProblem(ValidationResult.Error, this, propertyName, message));
            return false;
        }

        /// <summary>A new ticket gets the next ticket number (one past the highest number in use) when it is saved.</summary>
        protected override void PreSave()
        {
            if (IsAdded && string.IsNullOrEmpty(TicketNumber))
                TicketNumber = NextTicketNumber();
            base.PreSave();
        }

        private string NextTicketNumber()
        {
            long highest = 0;
            using (DbOperationContext dbOperation = GetDbOperationContext(true))
            using (System.Data.IDbCommand command = dbOperation.CreateCommand())
            {
                command.CommandText = "SELECT TicketNumber FROM Ticket";
                using (System.Data.IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        long number;
                        if (!reader.IsDBNull(0) && long.TryParse(reader.GetString(0).Trim(), out number))
                            highest = Math.Max(highest, number);
                    }
                }
            }
            return (highest + 1).ToString();
        }
    }

    /// <summary>
    /// A time ticket: its duration is entered (TimedDuration) or calculated from the start and end
    /// times less the break; the billed units are the duration in hours, the amount the units at
    /// the billing rate.
    /// </summary>
    public class TimeTicket : Ticket
    {
        private bool m_timerRunning;

        public TimeTicket()
        {
        }

        public TimeTicket(KeyInfoBase key)
        {
            Load(key);
        }

        protected TimeTicketDHO MyTimeDHO
        {
            [DebuggerStepThrough]
            get { return DHO as TimeTicketDHO; }
        }

        protected override EntityDLO DLO
        {
            get { return TimeTicketDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            var dho = new TimeTicketDHO();
            dho.Tickettype = TicketType.Time;
            dho.TimedDuration = true;
            dho.BillStatus = TicketBillingStatus.Billable;
            dho.CustJobAdmSel = TicketToBeApplied.Customer;
            dho.BillType = TicketBillingType.ActivityRate;
            return dho;
        }

        protected override Entity NewBasedOnCurrent()
        {
            return new TimeTicket(DHO.Key);
        }

        /// <summary>Whether the duration is entered (true) or calculated from the times (false).</summary>
        public bool TimedDuration
        {
            get { return MyTimeDHO.TimedDuration; }
            set
            {
                if (TimedDuration == value)
                    return;
                PrePropertySet("TimedDuration", TimedDuration, value);
                try
                {
                    MyTimeDHO.TimedDuration = value;
                }
                finally
                {
                    PostPropertySet("TimedDuration", value);
                }
                Recalculate();
            }
        }

        public TimeSpan? DurationTime
        {
            get { return MyTimeDHO.DurationTime; }
            set
            {
                TimeSpan duration = value ?? TimeSpan.Zero;
                if (DurationTime == duration)
                    return;
                PrePropertySet("DurationTime", DurationTime, duration);
                try
                {
                    MyTimeDHO.DurationTime = (TimeSpanStructData)duration;
                }
                finally
                {
                    PostPropertySet("DurationTime", duration);
                }
                Bill();
            }
        }

        public TimeSpan? BreakTime
        {
            get { return MyTimeDHO.BreakTime; }
            set
            {
                TimeSpan pause = value ?? TimeSpan.Zero;
                if (BreakTime == pause)
                    return;
                PrePropertySet("BreakTime", BreakTime, pause);
                try
                {
                    MyTimeDHO.BreakTime = (TimeSpanStructData)pause;
                }
                finally
                {
                    PostPropertySet("BreakTime", pause);
                }
                Recalculate();
            }
        }

        public DateTime? StartTime
        {
            get { return MyTimeDHO.StartTime; }
            set
            {
                DateTime start = value ?? DateTime.Today;
                if (Equals(StartTime, start))
                    return;
                PrePropertySet("StartTime", StartTime, start);
                try
                {
                    MyTimeDHO.StartTime = (TimeStructData)start;
                }
                finally
                {
                    PostPropertySet("StartTime", start);
                }
                Recalculate();
            }
        }

        public DateTime? EndTime
        {
            get { return MyTimeDHO.EndTime; }
            set
            {
                DateTime end = value ?? DateTime.Today;
                if (Equals(EndTime, end))
                    return;
                PrePropertySet("EndTime", EndTime, end);
                try
                {
                    MyTimeDHO.EndTime = (TimeStructData)end;
                }
                finally
                {
                    PostPropertySet("EndTime", end);
                }
                Recalculate();
            }
        }

        /// <summary>Whether the window's timer is running for this ticket (not kept).</summary>
        public bool TimerRunning
        {
            get { return m_timerRunning; }
            set
            {
                if (m_timerRunning == value)
                    return;
                m_timerRunning = value;
                OnPropertyChanged("TimerRunning");
            }
        }

        /// <summary>A calculated duration is the end less the start less the break.</summary>
        private void Recalculate()
        {
            if (TimedDuration || !StartTime.HasValue || !EndTime.HasValue)
                return;
            TimeSpan span = EndTime.Value.TimeOfDay - StartTime.Value.TimeOfDay - (BreakTime ?? TimeSpan.Zero);
            DurationTime = span < TimeSpan.Zero ? TimeSpan.Zero : span;
        }

        /// <summary>The billed units are the duration in hours; the amount is the units at the rate.</summary>
        private void Bill()
        {
            DurationUnitQty = Math.Round((decimal)(DurationTime ?? TimeSpan.Zero).TotalHours, 2);
            if (BillType != TicketBillingType.FlatFee)
                BillAmount = Math.Round(DurationUnitQty * BillRateUnitPrice, 2);
        }
    }
}
