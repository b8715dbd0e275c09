/*
 * Pay methods in three groups of eight: salary, hourly per pay period, and hourly by time tickets.
 * Each group follows the frequency order of PayFrequencyType, so a member's value is its group
 * start plus that frequency's value.
 */
namespace Sage.Zenvato.DataTypes
{
    public enum PayMethodTypes
    {
        SalaryWeekly,

        SalaryBiWeekly,

        SalarySemiMonthly,

        SalaryMonthly,

        SalaryBiMonthly,

        SalaryQuarterly,

        SalarySemiAnnually,

        SalaryAnnually,

        /// <summary>
        /// The hourly per-pay-period group starts at 8.
        /// </summary>
        HourlyPerPayPeriodWeekly,

        HourlyPerPayPeriodBiWeekly,

        HourlyPerPayPeriodSemiMonthly,

        HourlyPerPayPeriodMonthly,

        HourlyPerPayPeriodBiMonthly,

        HourlyPerPayPeriodQuarterly,

        HourlyPerPayPeriodSemiAnnually,

        HourlyPerPayPeriodAnnually,

        /// <summary>
        /// The time-ticket group starts at 16, so HourlyTimeTicketsMonthly is 16 + 3 = 19.
        /// </summary>
        HourlyTimeTicketsWeekly,

        HourlyTimeTicketsBiWeekly,

        HourlyTimeTicketsSemiMonthly,

        HourlyTimeTicketsMonthly,

        HourlyTimeTicketsBiMonthly,

        HourlyTimeTicketsQuarterly,

        HourlyTimeTicketsSemiAnnually,

        HourlyTimeTicketsAnnually,
    }
}
