// Members the MFC/WinForms bridge image (010) hands off to that no part held.
using System;
using System.Data;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    public partial class CompanyContext
    {
        /// <summary>The database server's offset from UTC now (its local time less its UTC time).</summary>
        public TimeSpan ServerUTCOffsetExtrapolated
        {
            get { return ServerLocalDateTimeExtrapolated - ServerUTCDateTimeExtrapolated; }
        }
    }

    public static partial class PayrollService
    {
        private const string PaidEmployeesOfMonth =
            "SELECT COUNT(DISTINCT emprecordnumber) FROM jrnlhdr WHERE journalex = ? AND emprecordnumber <> 0 " +
            "AND EXTRACT(MONTH FROM transactiondate) = ? AND EXTRACT(YEAR FROM transactiondate) = ?";

        /// <summary>How many employees were paid (payroll entries) in the month of the year.</summary>
        public static int GetCurrentNumOfUniqueEmployeesPerMonthAndYear(int transactionDateMonth, int transactionDateYear)
        {
            return Count(PaidEmployeesOfMonth, transactionDateMonth, transactionDateYear);
        }

        /// <summary>True when the employee (record number) has no payroll entry yet in the month of the year.</summary>
        public static bool IsEmployeeUniqueThisMonthAndYear(int transactionDateMonth, int transactionDateYear, int employeeNumber)
        {
            return Count(PaidEmployeesOfMonth + " AND emprecordnumber = ?", transactionDateMonth, transactionDateYear, employeeNumber) == 0;
        }

        private static int Count(string sql, params int[] values)
        {
            using (DbOperationContext operation = DbManager.Instance.GetOperationContext(true))
            {
                IDbCommand command = operation.CreateCommand();
                command.CommandText = sql;
                Add(command, (int)JournalExType.PayrollEx);
                foreach (int value in values)
                    Add(command, value);
                object result = command.ExecuteScalar();
                return result == null || result is DBNull ? 0 : Convert.ToInt32(result);
            }
        }

        private static void Add(IDbCommand command, object value)
        {
            IDbDataParameter param = command.CreateParameter();
            param.Value = value;
            command.Parameters.Add(param);
        }
    }

    public partial class Vendor
    {
        /// <summary>The default payment method (its index in the payables defaults) of the vendor with the ID.</summary>
        public static int VendorAPPaymentMethod(string vendorID)
        {
            Vendor vendor = new Vendor();
            vendor.Load(vendorID);
            return (int)vendor.DefaultPaymentMethod;
        }
    }

    /// <summary>The date the year-end wizard was last run to, kept for the current user.</summary>
    public static class YearEndWizardDateUserPreference
    {
        public static void UpdateYearEndWizardDateUserPreference(string yearEndDate)
        {
            var preference = new StringUserPreference("YearEndWizard", CompanyContext.Instance.CurrentUser.UserID, "YearEndDate");
            preference.UserPreferenceValue = yearEndDate;
            preference.Save();
        }
    }
}

namespace Sage.Zenvato.BusinessLogic.Collections
{
    public partial class EmployeeList
    {
        private const string ActiveEmployees = "SELECT COUNT(*) FROM employee WHERE employeeisinactive = 0";

        /// <summary>How many employees are active (not marked inactive).</summary>
        public static int GetNumberOfActiveEmployees()
        {
            using (DbOperationContext operation = DbManager.Instance.GetOperationContext(true))
            {
                IDbCommand command = operation.CreateCommand();
                command.CommandText = ActiveEmployees;
                return Convert.ToInt32(command.ExecuteScalar());
            }
        }
    }
}
