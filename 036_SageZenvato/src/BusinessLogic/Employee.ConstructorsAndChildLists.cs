using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    // The part of Employee that the other three files use and do not hold: its constructors, its
    // data holder and table class, its keys, and the wrappers of the employee record's fields and
    // child lists that Employee.FieldsSToZ.cs does not cover.
    public partial class Employee
    {
        private static bool s_registeredForLegacyEvents = false;

        public Employee()
        {
        }

        public Employee(KeyInfoBase key)
            : base(key)
        {
        }

        public Employee(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
        }

        public Employee(EmployeeDHO dho)
        {
            SetDHO(dho);
        }

        public Employee(ITracksChanges parent, string parentPropertyName, EmployeeDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
        }

        protected EmployeeDHO MyDHO
        {
            get { return (EmployeeDHO)DHO; }
        }

        protected override EntityDLO DLO
        {
            get { return EmployeeDLO.Instance; }
        }

        public KeyInfo<Guid> Key
        {
            get { return (KeyInfo<Guid>)MyDHO.Key; }
        }

        public int RecordNumber
        {
            get { return MyDHO.RecordNumber; }
        }

        private Employee m_supervisor;
        private PRSpecialFieldsList m_specialFields;
        private EmployeePayInfoList m_payInfos;
        private EmployeePayrollFieldList m_payrollFields;
        private RaiseHistoryList m_raiseHistory;
        private EmployeeReviewList m_employeeReview;
        private EarningSummaryList m_earningSummary;
        private EmployeeReview m_employeeReviewer;
        private PrimitiveOwnedArray<string> m_customFields;
        private EmployeeDirectDepositAccountArray m_cDirectDepositAccount;
        private bool? m_hiredPriorTo2020;

        /// <summary>The employee's pay rates, one per pay type of the pay status.</summary>
        public EmployeePayInfoList PayInfos
        {
            get
            {
                if (m_payInfos == null)
                {
                    m_payInfos = new EmployeePayInfoList(MyDHO.PayInfos);
                    m_payInfos.SetParentInfo(this, "PayInfos");
                    if (!IsAdded && !MyDHO.PayInfos.HasAnyDataBeenLoaded)
                    {
                        m_payInfos.LoadAll();
                    }
                    PropertyInitialized("PayInfos");
                }
                return m_payInfos;
            }
        }

        /// <summary>The employee's payroll fields (employee fields, then company fields).</summary>
        public EmployeePayrollFieldList PayrollFields
        {
            get
            {
                if (m_payrollFields == null)
                {
                    m_payrollFields = new EmployeePayrollFieldList(MyDHO.PayrollFields);
                    m_payrollFields.SetParentInfo(this, "PayrollFields");
                    if (!IsAdded && !MyDHO.PayrollFields.HasAnyDataBeenLoaded)
                    {
                        m_payrollFields.LoadAll();
                    }
                    PropertyInitialized("PayrollFields");
                }
                return m_payrollFields;
            }
        }

        public RaiseHistoryList RaiseHistoryList
        {
            get
            {
                if (m_raiseHistory == null)
                {
                    m_raiseHistory = new RaiseHistoryList(MyDHO.RaiseHistoryList);
                    m_raiseHistory.SetParentInfo(this, "RaiseHistoryList");
                    if (!IsAdded && !MyDHO.RaiseHistoryList.HasAnyDataBeenLoaded)
                    {
                        m_raiseHistory.LoadAll();
                    }
                    PropertyInitialized("RaiseHistoryList");
                }
                return m_raiseHistory;
            }
        }

        public EmployeeReviewList EmployeeReviewList
        {
            get
            {
                if (m_employeeReview == null)
                {
                    m_employeeReview = new EmployeeReviewList(MyDHO.EmployeeReviewList);
                    m_employeeReview.SetParentInfo(this, "EmployeeReviewList");
                    if (!IsAdded && !MyDHO.EmployeeReviewList.HasAnyDataBeenLoaded)
                    {
                        m_employeeReview.LoadAll();
                    }
                    PropertyInitialized("EmployeeReviewList");
                }
                return m_employeeReview;
            }
        }

        public EarningSummaryList EarningSummaryList
        {
            get
            {
                if (m_earningSummary == null)
                {
                    m_earningSummary = new EarningSummaryList(MyDHO.EarningSummaryList);
                    m_earningSummary.SetParentInfo(this, "EarningSummaryList");
                    if (!IsAdded && !MyDHO.EarningSummaryList.HasAnyDataBeenLoaded)
                    {
                        m_earningSummary.LoadAll();
                    }
                    PropertyInitialized("EarningSummaryList");
                }
                return m_earningSummary;
            }
        }

        /// <summary>The employee's next review (its reviewer and date).</summary>
        public EmployeeReview EmployeeReviewer
        {
            get
            {
                if (m_employeeReviewer == null)
                {
                    m_employeeReviewer = new EmployeeReview(this, "EmployeeReviewer", MyDHO.EmployeeReviewer);
                    PropertyInitialized("EmployeeReviewer");
                }
                return m_employeeReviewer;
            }
        }

        /// <summary>The employee's custom field values.</summary>
        public PrimitiveOwnedArray<string> CustomFields
        {
            get
            {
                if (m_customFields == null)
                {
                    m_customFields = new PrimitiveOwnedArray<string>(this, "CustomFields", MyDHO.CustomFields);
                }
                return m_customFields;
            }
            set
            {
                PrePropertySet("CustomFields", CustomFields, value);
                try
                {
                    for (int index = 0; index < MyDHO.CustomFields.Length && index < value.Count; index++)
                    {
                        MyDHO.CustomFields[index] = value[index];
                    }
                    m_customFields = null;
                }
                finally
                {
                    PostPropertySet("CustomFields", value);
                }
            }
        }

        /// <summary>The employee's direct deposit accounts.</summary>
        public EmployeeDirectDepositAccountArray CDirectDepositAccount
        {
            get
            {
                if (m_cDirectDepositAccount == null)
                {
                    m_cDirectDepositAccount = new EmployeeDirectDepositAccountArray(this, "CDirectDepositAccount", MyDHO.CDirectDepositAccount);
                }
                return m_cDirectDepositAccount;
            }
            set
            {
                PrePropertySet("CDirectDepositAccount", CDirectDepositAccount, value);
                try
                {
                    value.CopyTo(MyDHO.CDirectDepositAccount);
                    m_cDirectDepositAccount = null;
                }
                finally
                {
                    PostPropertySet("CDirectDepositAccount", value);
                }
            }
        }

        /// <summary>An employee only (not a sales representative).</summary>
        public bool EmployeeOnly
        {
            get { return IsEmployee && !IsSalesRep; }
            set { if (value) { IsEmployee = true; IsSalesRep = false; } }
        }

        /// <summary>A sales representative only (not on the payroll).</summary>
        public bool SalesRepOnly
        {
            get { return IsSalesRep && !IsEmployee; }
            set { if (value) { IsEmployee = false; IsSalesRep = true; } }
        }

        public bool EmployeeAndSalesRep
        {
            get { return IsEmployee && IsSalesRep; }
            set { if (value) { IsEmployee = true; IsSalesRep = true; } }
        }

        /// <summary>
        /// Hired before 2020 (withholding from the W-4 form of before 2020): from the hire date
        /// unless set.
        /// </summary>
        public bool HiredPriorTo2020
        {
            get { return m_hiredPriorTo2020 ?? (HireDate.HasValue && HireDate.Value.Year < 2020); }
            set { m_hiredPriorTo2020 = value; }
        }

        /// <summary>The pay status as stored (before this edit).</summary>
        public WageTypes OriginalPayStatus
        {
            get
            {
                object original;
                return GetOriginalFieldValue("PayStatus", out original) && original != null ? (WageTypes)original : PayStatus;
            }
        }

        /// <summary>A contribution percentage must lie between 0 and 100.</summary>
        private static bool IsPercentageValid(decimal percentage)
        {
            return percentage >= 0m && percentage <= 100m;
        }
    }

    /// <summary>
    /// The direct deposit accounts held in the employee record.
    /// </summary>
    public partial class EmployeeDirectDepositAccountArray : OwnedArray
    {
        private readonly EmployeeDirectDepositAccountData[] m_data;

        public EmployeeDirectDepositAccountArray(ITracksChanges parent, string propertyName, EmployeeDirectDepositAccountData[] data)
            : base(parent, propertyName)
        {
            m_data = data;
        }

        protected override Array ArrayData
        {
            get { return m_data; }
        }

        /// <summary>Copies the accounts into another record's array.</summary>
        public void CopyTo(EmployeeDirectDepositAccountData[] target)
        {
            for (int index = 0; index < m_data.Length && index < target.Length; index++)
            {
                target[index] = (EmployeeDirectDepositAccountData)m_data[index].Clone();
            }
        }

        public override object Clone()
        {
            EmployeeDirectDepositAccountData[] copy = new EmployeeDirectDepositAccountData[m_data.Length];
            for (int index = 0; index < m_data.Length; index++)
            {
                copy[index] = (EmployeeDirectDepositAccountData)m_data[index].Clone();
            }
            return new EmployeeDirectDepositAccountArray(null, null, copy);
        }
    }
}
