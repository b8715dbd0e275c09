using System;
using System.Text;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    // Members of the company, account, employee and payroll service that the payroll setup (093) uses.

    public partial class Account
    {
        /// <summary>The account's record number (the number the payroll fields and pay types keep).</summary>
        public int RecordNumber
        {
            get { return GLAccountNumber; }
        }

        /// <summary>The account type in words ("OtherCurrentAsset" reads "Other Current Asset").</summary>
        public static string AccountTypeToString(AccountType type)
        {
            string name = type.ToString();
            StringBuilder text = new StringBuilder(name.Length + 8);
            for (int i = 0; i < name.Length; i++)
            {
                if (i > 0 && char.IsUpper(name[i]) && !char.IsUpper(name[i - 1]))
                {
                    text.Append(' ');
                }
                text.Append(name[i]);
            }
            return text.ToString();
        }
    }

    public partial class Company
    {
        /// <summary>Whether the company's direct deposit service is active.</summary>
        public bool DirectDepositActive
        {
            get { return MyDHO.DirectDepositActive; }
        }

        /// <summary>Reads the company's record again.</summary>
        public void Load()
        {
            Load(Key);
        }
    }

    public partial class Employee
    {
        /// <summary>
        /// Whether the employee has a non-zero amount for the payroll field in the earnings of the
        /// current payroll year (the quarters the employee's earnings summary holds).
        /// </summary>
        public bool EmployeeHasNonZeroPRFieldForCurrentYear(int payrollFieldIndex)
        {
            foreach (EarningSummaryDHO summary in MyDHO.EarningSummaryList)
            {
                foreach (EarnSummPRFldDHO field in summary.EarnSummPRFldList)
                {
                    if (field.FieldNumber == payrollFieldIndex && field.Amount != decimal.Zero)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Whether any employee uses the payroll field: has own settings for it or an amount in the
        /// current payroll year.
        /// </summary>
        public static bool IsPRFieldUsedOnAnyEmployee(int payrollFieldIndex)
        {
            EmployeeList employees = new EmployeeList();
            employees.LoadAll();
            foreach (Employee employee in employees)
            {
                foreach (EmployeePayrollField field in employee.PayrollFields)
                {
                    if (field.FieldNumber == payrollFieldIndex && field.UseCustom)
                    {
                        return true;
                    }
                }
                if (employee.EmployeeHasNonZeroPRFieldForCurrentYear(payrollFieldIndex))
                {
                    return true;
                }
            }
            return false;
        }
    }

    public static partial class PayrollService
    {
        /// <summary>
        /// Whether the company may e-file its payroll tax forms: e-filing comes with a payroll
        /// subscription that runs today (without entitlements there is none).
        /// </summary>
        public static bool HasEFileSubscription()
        {
            return HasCurrentPayrollSubscription(DateTime.Today);
        }
    }
}
