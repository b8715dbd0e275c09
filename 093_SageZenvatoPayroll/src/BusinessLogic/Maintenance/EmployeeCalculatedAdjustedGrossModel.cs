using System;
using Sage.Zenvato.Payroll;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.InterOp.Managed;

namespace Sage.Zenvato.Payroll.BusinessLogic.Maintenance
{
    /// <summary>
    /// Model class for employee's calculated adjusted gross information.
    /// </summary>
    public class EmployeeCalculatedAdjustedGrossModel
    {
        int m_cagPRIndex;
        int m_fieldIndex;
        Employee m_employee;
        bool m_add;
        bool m_deduct;

        /// <summary>
        /// Constructor for the payroll field for caculating the adjusted gross for an employee.
        /// </summary>
        /// <param name="employee">Employee at hand</param>
        /// <param name="cagPRFieldIndex">Index of the field in the array for calculating adjusted gross</param>
        /// <param name="fieldIndex">Payroll field index</param>
        public EmployeeCalculatedAdjustedGrossModel(Employee employee, int cagPRFieldIndex, int fieldIndex)
        {
            m_cagPRIndex = cagPRFieldIndex;
            // The +1 keeps grid index 0 free for the "all" check box; for example grid field 0
            // maps to payroll field 1.
            m_fieldIndex = fieldIndex + 1;
            m_employee = employee;
            // Add and deduct are worked out once from the filing statuses and tax jurisdiction at
            // construction, so later changes to those leave them stale until the row is rebuilt.
            m_add = CEmployeeMaintenanceDataInterface.IsCAGCalcFieldAdd(
                        m_fieldIndex,
                        m_employee.FedfilingStatus,
                        m_employee.StateFilingstatus,
                        m_employee.LocalFilingStatus,
                        m_employee.TaxState,
                        m_employee.TaxLocality);
            m_deduct = CEmployeeMaintenanceDataInterface.IsCAGCalcFieldDeduction(
                        m_fieldIndex,
                        m_employee.FedfilingStatus,
                        m_employee.StateFilingstatus,
                        m_employee.LocalFilingStatus,
                        m_employee.TaxState,
                        m_employee.TaxLocality);
        }

        public bool Use
        {
            get
            {
                if (IsEmployeeValid)
                {
                    // index 0 is the all check box and is not actually saved.
                    if (m_fieldIndex == 0)
                    {
                        return true;
                    }
                    // The row for this adjusted gross entry is picked by m_cagPRIndex and the flag
                    // within it by the shifted field index.
                    return m_employee.PayrollFields[m_cagPRIndex].FieldsForGross[m_fieldIndex];
                }
                return false;
            }
            set
            {
                // index 0 is the all check box and is not actually saved.
                if (m_fieldIndex == 0)
                {
                    return;
                }
                // The setter skips IsEmployeeValid, so it needs the employee's payroll fields to
                // be present.
                m_employee.PayrollFields[m_cagPRIndex].FieldsForGross[m_fieldIndex] = value;
            }
        }

        public string FieldName
        {
               get
               {
                if (IsEmployeeValid)
                {
                    return PRDefaults.Instance.Fields[m_fieldIndex].Description;
                }
                return string.Empty;
               }
        }

        public bool Add 
        {
            get 
            {
                return m_add;
            }
        }

        public bool Deduct
        {
            get 
            {
                return m_deduct;
            }
        }
        protected bool IsEmployeeValid
        {
            get
            {
                return m_employee != null && m_employee.PayrollFields != null;
            }
        }

        /// <summary>
        /// Gets the index of the payroll field in the PayrollFields array.
        /// </summary>
        public int PayrollFieldIdx
        {
            get { return m_fieldIndex; }
        }

        /// <summary>
        /// Determines whether the employee has non zero payroll fields for the current year and vice versa.
        /// </summary>
        public bool EmployeeHasNonZeroPRFieldForCurrentYear()
        {
            // Passes the shifted index, the same one used in the payroll fields arrays.
            return this.m_employee.EmployeeHasNonZeroPRFieldForCurrentYear(this.PayrollFieldIdx);
        }
    }
}
