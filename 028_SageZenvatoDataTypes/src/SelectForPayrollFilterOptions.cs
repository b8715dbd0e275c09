using System;
using System.Collections.Generic;

using FilterOptions = Sage.Zenvato.DataTypes.FilterOptions;

namespace Sage.Zenvato.DataTypes 
{
    public class SelectForPayrollFilterOptions
    {
        public SelectForPayrollFilterOptions()
        {
            this.Clear();
        }
        public void Clear()
        {
            this.PayEndDate = DateTime.Now;
            this.EmployeeIDFilterType = FilterOptions.eFilterOperator.enAll;
            this.EmployeeIDFrom = null;
            this.EmployeeIDTo = null;
            this.SelectedEmployeeRecordNumbers = null;

            this.PayAnnually = true;
            this.PayBiWeekly = true;
            this.PayMonthly = true;
            this.PaySemiMonthly = true;
            this.PayWeekly = true;
            this.HourlyEmployee = true;
            this.SalaryEmployee = true;

            this.Check = true;
            this.DirectDeposit = true;

            this.EmployeeTypeFilterType = EmployeeTypeFilterTypes.All;
            this.EmployeeTypeFrom = null;
            this.EmployeeTypeTo = null;
            this.EmployeeTypeMask = null;
        }
        public DateTime PayEndDate { get; set; }

        public Sage.Zenvato.DataTypes.FilterOptions.eFilterOperator EmployeeIDFilterType { get; set; }
        public string EmployeeIDFrom { get; set; }
        public string EmployeeIDTo { get; set; }

        public List<int> SelectedEmployeeRecordNumbers { get; set; }

        public bool PayFrequencyAll 
        {
            get
            {
                return PayAnnually & PayBiWeekly & PayMonthly & PaySemiMonthly & PayWeekly;
            }

        }
        public bool PayAnnually { get; set; }
        public bool PayBiWeekly { get; set; }
        public bool PayMonthly { get; set; }
        public bool PaySemiMonthly { get; set; }
        public bool PayWeekly { get; set; }

        public bool HourlyEmployee { get; set; }
        public bool SalaryEmployee { get; set; }

        public bool Check { get; set; }
        public bool DirectDeposit { get; set; }

        public EmployeeTypeFilterTypes EmployeeTypeFilterType { get; set; }
        public string EmployeeTypeFrom { get; set; }
        public string EmployeeTypeTo { get; set; }
        public string EmployeeTypeMask { get; set; }
    }
}
