using System;
using System.Collections.Generic;
using System.Data;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// The company's accounting periods (the General_GL record): three years of up to 14 periods
    /// each, numbered on (1-14 the last closed year, 15-28 the first open year, 29-42 the second
    /// open year), and the period the company is in.
    /// </summary>
    public partial class GLPeriods : ZenvatoBusinessObject, IKeyedData<KeyInfo<Guid>>
    {
        /// <summary>Period numbers each year takes, whether it uses them all or not.</summary>
        public const uint PERIODS_PER_YEAR_SLOT = 14;

        private static GLPeriods s_instance;

        public GLPeriods()
        {
        }

        /// <summary>The open company's periods, read on first use after the company opens.</summary>
        public static GLPeriods Instance
        {
            get
            {
                if (s_instance == null)
                {
                    GLPeriods periods = new GLPeriods();
                    periods.Load(new KeyInfo<Guid>(ReadGuid()));
                    s_instance = periods;
                    CompanyContext.Instance.CompanyClosed += delegate { s_instance = null; };
                }
                return s_instance;
            }
        }

        private static Guid ReadGuid()
        {
            using (DbOperationContext operation = GLPeriodsDLO.Instance.GetDbOperationContext(true))
            {
                IDbCommand command = operation.CreateCommand();
                command.CommandText = "SELECT \"GUID\" FROM \"General_GL\"";
                using (IDataReader reader = command.ExecuteReader())
                {
                    if (!reader.Read())
                    {
                        throw new InvalidOperationException("The company has no accounting periods.");
                    }
                    object value = reader.GetValue(0);
                    return value is Guid ? (Guid)value : new Guid((byte[])value);
                }
            }
        }

        protected GLPeriodsDHO MyDHO
        {
            get { return (GLPeriodsDHO)DHO; }
        }

        protected override EntityDLO DLO
        {
            get { return GLPeriodsDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return GLPeriodsDLO.Instance.CreateDHO();
        }

        public KeyInfo<Guid> Key
        {
            get { return (KeyInfo<Guid>)MyDHO.Key; }
        }

        /// <summary>The period the company is in.</summary>
        public uint CurrentPeriod
        {
            get { return MyDHO.CurrentPeriod; }
            set
            {
                if (CurrentPeriod != value)
                {
                    PrePropertySet("CurrentPeriod", CurrentPeriod, value);
                    try { MyDHO.CurrentPeriod = value; }
                    finally { PostPropertySet("CurrentPeriod", value); }
                }
            }
        }

        /// <summary>Periods the company's fiscal year has (12 or 13).</summary>
        public uint NumberOfPeriodsInYear
        {
            get { return MyDHO.NumberOfPeriodsInYear; }
            set
            {
                if (NumberOfPeriodsInYear != value)
                {
                    PrePropertySet("NumberOfPeriodsInYear", NumberOfPeriodsInYear, value);
                    try { MyDHO.NumberOfPeriodsInYear = value; }
                    finally { PostPropertySet("NumberOfPeriodsInYear", value); }
                }
            }
        }

        /// <summary>The dates of every period, period 1 first.</summary>
        public FromToDateData[] Periods
        {
            get { return MyDHO.Periods; }
        }

        public DateTime GetFromDateForPeriod(uint period)
        {
            return Periods[period - 1].From;
        }

        public DateTime GetToDateForPeriod(uint period)
        {
            return Periods[period - 1].To;
        }

        /// <summary>The period whose dates hold the date; 0 when none does.</summary>
        public uint GetPeriodForDate(DateTime date)
        {
            for (uint slot = 0; slot < 3; slot++)
            {
                for (uint index = 1; index <= NumberOfPeriodsInYear; index++)
                {
                    uint period = slot * PERIODS_PER_YEAR_SLOT + index;
                    if (GetFromDateForPeriod(period) <= date.Date && date.Date <= GetToDateForPeriod(period))
                    {
                        return period;
                    }
                }
            }
            return 0;
        }

        /// <summary>First period of the year the current period is in.</summary>
        public uint StartPeriodThisYear
        {
            get { return (CurrentPeriod - 1) / PERIODS_PER_YEAR_SLOT * PERIODS_PER_YEAR_SLOT + 1; }
        }

        /// <summary>Last period of the year the current period is in.</summary>
        public uint EndPeriodThisYear
        {
            get { return StartPeriodThisYear + NumberOfPeriodsInYear - 1; }
        }

        public uint EndPeriodLastClosedYear
        {
            get { return NumberOfPeriodsInYear; }
        }

        public uint EndPeriodFirstOpenYear
        {
            get { return PERIODS_PER_YEAR_SLOT + NumberOfPeriodsInYear; }
        }

        public uint EndPeriodNextOpenYear
        {
            get { return 2 * PERIODS_PER_YEAR_SLOT + NumberOfPeriodsInYear; }
        }

        /// <summary>The last day of the second open year.</summary>
        public DateTime EndDateNextOpenYear
        {
            get { return GetToDateForPeriod(EndPeriodNextOpenYear); }
        }

        /// <summary>Every period number in use, year slot by year slot (kept once read).</summary>
        public List<uint> PeriodNumbers
        {
            get
            {
                if (m_periodNumbers == null)
                {
                    List<uint> numbers = new List<uint>();
                    for (uint slot = 0; slot < 3; slot++)
                    {
                        for (uint index = 1; index <= NumberOfPeriodsInYear; index++)
                        {
                            numbers.Add(slot * PERIODS_PER_YEAR_SLOT + index);
                        }
                    }
                    m_periodNumbers = numbers;
                }
                return m_periodNumbers;
            }
        }

        private List<uint> m_periodNumbers;

        /// <summary>The period numbers of the open years (past the last closed year's).</summary>
        public List<uint> OpenPeriodNumbers
        {
            get { return PeriodNumbers.FindAll(n => n > EndPeriodLastClosedYear); }
        }

        public Guid Guid { get { return MyDHO.Guid; } }

        /// <summary>The period after the one given; past a year's last period, the next year's first.</summary>
        public uint IncrementPeriod(uint period)
        {
            uint next = period + 1;
            if ((next - 1) % PERIODS_PER_YEAR_SLOT >= NumberOfPeriodsInYear)
            {
                next = ((next - 1) / PERIODS_PER_YEAR_SLOT + 1) * PERIODS_PER_YEAR_SLOT + 1;
            }
            return next;
        }

        /// <summary>The period before the one given; before a year's first period, the last year's last.</summary>
        public uint DecrementPeriod(uint period)
        {
            if ((period - 1) % PERIODS_PER_YEAR_SLOT == 0)
            {
                return period <= PERIODS_PER_YEAR_SLOT ? period : period - PERIODS_PER_YEAR_SLOT + NumberOfPeriodsInYear - 1;
            }
            return period - 1;
        }

        /// <summary>The segments account IDs are made of.</summary>
        public AccountSegmentData[] AccountSegments
        {
            get { return MyDHO.AccountSegments; }
        }

        public int BeginingBalanceEquityAccount
        {
            get { return MyDHO.BeginingBalanceEquityAccount; }
            set
            {
                if (BeginingBalanceEquityAccount != value)
                {
                    PrePropertySet("BeginingBalanceEquityAccount", BeginingBalanceEquityAccount, value);
                    try { MyDHO.BeginingBalanceEquityAccount = value; }
                    finally { PostPropertySet("BeginingBalanceEquityAccount", value); }
                }
            }
        }

        public int CashAccount
        {
            get { return MyDHO.CashAccount; }
            set
            {
                if (CashAccount != value)
                {
                    PrePropertySet("CashAccount", CashAccount, value);
                    try { MyDHO.CashAccount = value; }
                    finally { PostPropertySet("CashAccount", value); }
                }
            }
        }

        public int RoundAccountNumber
        {
            get { return MyDHO.RoundAccountNumber; }
            set
            {
                if (RoundAccountNumber != value)
                {
                    PrePropertySet("RoundAccountNumber", RoundAccountNumber, value);
                    try { MyDHO.RoundAccountNumber = value; }
                    finally { PostPropertySet("RoundAccountNumber", value); }
                }
            }
        }

        /// <summary>The calendar year the current period falls in.</summary>
        public uint YearOfCurrentPeriod
        {
            get { return (uint)GetToDateForPeriod(CurrentPeriod).Year; }
        }

        /// <summary>The calendar year the company's books were set up for.</summary>
        public uint CalendarYear
        {
            get { return MyDHO.CalendarYear; }
            set
            {
                if (CalendarYear != value)
                {
                    PrePropertySet("CalendarYear", CalendarYear, value);
                    try { MyDHO.CalendarYear = value; }
                    finally { PostPropertySet("CalendarYear", value); }
                }
            }
        }

        /// <summary>The last day of the month the date falls in.</summary>
        public static DateTime EndOfMonth(DateTime date)
        {
            return new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month), date.Hour, date.Minute, date.Second);
        }

        public override List<KeyInfoBase> GetKeys()
        {
            return new List<KeyInfoBase> { new KeyInfo<Guid>(MyDHO.Guid) };
        }
    }
}
