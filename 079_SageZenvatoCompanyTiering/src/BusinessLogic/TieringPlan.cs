/*
 * Holds one tiering plan: a start date, an end date and an integer limit.
 */
using System;

namespace Sage.Zenvato.CompanyTiering.BusinessLogic
{
    public class TieringPlan
    {
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public int Limit { get; set; }
    }
}
