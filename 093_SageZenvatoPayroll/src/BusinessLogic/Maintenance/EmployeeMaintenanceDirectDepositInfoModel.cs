/*
 * Exposes one direct deposit account of an employee as display-ready text and numbers for an
 * editable grid row, reading and writing the employee's CDirectDepositAccount array at a fixed
 * position. Getters check IsEmployeeValid and fall back to empty text, 0 or null. Setters write
 * straight into the account, so they need a non-null employee whose account array holds the
 * position. Enum values are turned into strings and back by exact string comparison. Percent and
 * FixedAmount share one stored number whose meaning depends on the allocation method.
 */
using System;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.Payroll.BusinessLogic.Maintenance
{
    /// <summary>
    /// Model class for direct deposit information for employees.
    /// </summary>
    internal class EmployeeMaintenanceDirectDepositInfoModel
    {
        /// <summary>
        /// Zero-based position in the employee's direct deposit account array, fixed for the
        /// model's life.
        /// </summary>
        private int m_index;
        private Employee m_employee;

        /// <summary>
        /// The employee may be null; getters then return defaults, but any setter call dereferences
        /// it.
        /// </summary>
        public EmployeeMaintenanceDirectDepositInfoModel(Employee employee, int index)
        {
            m_index = index;
            m_employee = employee;
        }

        public string AccountOrder
        {
            // Shown one-based, so position 0 displays as "1".
            get { return (m_index+1).ToString(); }
        }

        public string Type
        {
            get
            {
                if(IsEmployeeValid)
                {                   
                    // Returns the enum member's name as text, for example "ckAccount" for a
                    // checking account.
                    return m_employee.CDirectDepositAccount[m_index].AccountType.ToString();
                }
                return string.Empty;
            }
            set
            {
                // Only the exact texts "Checking" and "Savings" change the type; any other text,
                // including null or a different letter case, leaves the stored type as it was.
                if(value == "Checking")
                    m_employee.CDirectDepositAccount[m_index].AccountType = EmployeeDirectDepositAccount.AccountTypeType.ckAccount;
                if(value == "Savings")
                    m_employee.CDirectDepositAccount[m_index].AccountType = EmployeeDirectDepositAccount.AccountTypeType.saveAccount;

            }
        }

        public string RoutingNumber
        {
            get
            {
                if (IsEmployeeValid)
                {
                    return m_employee.CDirectDepositAccount[m_index].RoutingNumber;

                }
                return string.Empty;
            }

            set
            {
                m_employee.CDirectDepositAccount[m_index].RoutingNumber = value;
            }
        }
        
        public string BankAccountNumber
        {
            get
            {
                if (IsEmployeeValid)
                {
                    return m_employee.CDirectDepositAccount[m_index].AccountNumber;
                }
                return string.Empty;
            }

            set
            {
                m_employee.CDirectDepositAccount[m_index].AccountNumber = value;
            } 
        }


        public string AllocationMethod
        {
            get
            {
                if (IsEmployeeValid)
                {
                   // Any allocation method other than these three maps to empty text, the same
                   // result as an invalid employee.
                   switch (m_employee.CDirectDepositAccount[m_index].AllocationMethod)
                   {
                       case EmployeeDirectDepositAccount.AllocationMethodType.Amount:
                           return "Amount";
                       case EmployeeDirectDepositAccount.AllocationMethodType.Percent:
                            return "Percent";
                       case EmployeeDirectDepositAccount.AllocationMethodType.Remainder:
                            return "Remainder";
                       default:
                            return string.Empty;
                   }
                }
                return string.Empty;
            }

            set
            {
                // As with Type, only exact matches change the stored method; other text is
                // ignored.
                if(value == "Amount")
                    m_employee.CDirectDepositAccount[m_index].AllocationMethod = EmployeeDirectDepositAccount.AllocationMethodType.Amount;
                if (value == "Percent")
                    m_employee.CDirectDepositAccount[m_index].AllocationMethod = EmployeeDirectDepositAccount.AllocationMethodType.Percent;
                if (value == "Remainder")
                    m_employee.CDirectDepositAccount[m_index].AllocationMethod = EmployeeDirectDepositAccount.AllocationMethodType.Remainder;
            }
        }



       /// <summary>
       /// Percent and FixedAmount both read and write AmountPercentToDistribute, and the allocation
       /// method decides which property sees it. Example: with method Amount and a stored 150,
       /// FixedAmount returns 150 and Percent returns 0.
       /// </summary>
       public decimal Percent
        {
            get
            {
                if (IsEmployeeValid)
                {


                    if (m_employee.CDirectDepositAccount[m_index].AllocationMethod == EmployeeDirectDepositAccount.AllocationMethodType.Amount)
                        return 0;

                   // For Percent and Remainder accounts the stored number comes back as is.
                   if ( m_employee.CDirectDepositAccount[m_index].AmountPercentToDistribute == 0)
                       return 0;
                   else
                       return m_employee.CDirectDepositAccount[m_index].AmountPercentToDistribute;
                }
                return 0;
            }
            set
            {
                // Writes are dropped while the method is Amount, so AllocationMethod must be set
                // before the percentage or the value is lost.
                if (m_employee.CDirectDepositAccount[m_index].AllocationMethod == EmployeeDirectDepositAccount.AllocationMethodType.Amount)
                    return;
                m_employee.CDirectDepositAccount[m_index].AmountPercentToDistribute = value;
            }
        }

        public decimal FixedAmount
        {
            get
            {
                if (IsEmployeeValid)
                {
                    // Percent and Remainder accounts report no fixed amount even when a number is
                    // stored.
                    if (m_employee.CDirectDepositAccount[m_index].AllocationMethod == EmployeeDirectDepositAccount.AllocationMethodType.Percent ||
                        m_employee.CDirectDepositAccount[m_index].AllocationMethod == EmployeeDirectDepositAccount.AllocationMethodType.Remainder)
                        return 0;
                    if(m_employee.CDirectDepositAccount[m_index].AmountPercentToDistribute == 0)
                        return 0;
                    return m_employee.CDirectDepositAccount[m_index].AmountPercentToDistribute;
                }
                return 0;
            }
            set
            {
                // Writes are dropped for Percent and Remainder accounts, so the method must be
                // switched to Amount first.
                if (m_employee.CDirectDepositAccount[m_index].AllocationMethod == EmployeeDirectDepositAccount.AllocationMethodType.Percent ||
                        m_employee.CDirectDepositAccount[m_index].AllocationMethod == EmployeeDirectDepositAccount.AllocationMethodType.Remainder)
                    return;
                m_employee.CDirectDepositAccount[m_index].AmountPercentToDistribute = value;
            }
        }
      
        public string PreStatusNote
        {
            get
            {
                if (IsEmployeeValid)
                {
                    // Statuses other than these four fall through to the empty text below.
                    switch (m_employee.CDirectDepositAccount[m_index].PreNoteStatus)
                    {
                        case EmployeeDirectDepositAccount.PreNoteStatusType.Approved:
                            return "Approved";
                        case EmployeeDirectDepositAccount.PreNoteStatusType.NotSent:
                            return "Not Sent";
                        case EmployeeDirectDepositAccount.PreNoteStatusType.Pending:
                            return "Pending";
                        case EmployeeDirectDepositAccount.PreNoteStatusType.Rejected:
                            return "Rejected";                           
                    }
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Date of the account's pre-note status, passed through from the account; null when the
        /// employee or its account array is missing.
        /// </summary>
        public DateTime? StatusDate
        {
            get
            {
                if (IsEmployeeValid)
                {
                    return m_employee.CDirectDepositAccount[m_index].PreNoteStatusDate;
                }
                return null;
            }
        }


        protected bool IsEmployeeValid
        {
            get
            {
                // Checks only that the array exists, not that m_index lies inside it.
                return (m_employee != null && m_employee.CDirectDepositAccount != null);
            }
        }
    }
}
