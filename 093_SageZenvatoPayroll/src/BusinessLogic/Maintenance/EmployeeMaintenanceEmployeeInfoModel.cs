namespace Sage.Zenvato.Payroll.BusinessLogic.Maintenance
{
    using System;

    using Sage.Zenvato.BusinessLogic;
    using Sage.Zenvato.UI;
    using Sage.Zenvato.UI.Controls;
    using Sage.Zenvato.DataTypes;
    using BIDStatus = Sage.Zenvato.BusinessLogic.IDStatus;
    using Sage.DALRONO.RALNONO.Framework.DataTypes;

    /// <summary>
    /// <para>
    /// Employee Maintenance Employee Information model. Used to edit employee
    /// information in the Information tabs of the Employee Maintenance window;
    /// uses both standard and custom payroll field settings.
    /// </para>
    /// </summary>
    internal class EmployeeMaintenanceEmployeeInfoModel
    {
        #region Member Variables

        /// <summary>
        /// Index into both PRDefaults.Instance.Fields and the employee's PayrollFields, so the two
        /// lists must line up position for position.
        /// </summary>
        private int m_index;

        /// <summary>
        /// The employee being modified.
        /// </summary>
        private Sage.Zenvato.BusinessLogic.Employee m_employee;

        /// <summary>
        /// Holds an account ID typed by the user that does not exist yet. The employee field keeps
        /// -1 until the account can be found by this ID.
        /// </summary>
        private string m_glNewAccount;

        #endregion;
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the EmployeeMaintenanceEmployeeInfoModel class.
        /// </summary>
        /// <param name="employee">The employee being edited.</param>
        /// <param name="index">The index of the payroll field to model.</param>
        public EmployeeMaintenanceEmployeeInfoModel(Sage.Zenvato.BusinessLogic.Employee employee, int index)
        {
            // The index is stored as given. The employer model adds
            // PRDefaults.NumberOfEmployeeFields to its own index, so these models use separate
            // ranges of the same field list.
            this.m_index = index;
            this.m_employee = employee;

        }

        #endregion

        #region Properties

        /// <summary>
        /// Always read from the company defaults, so the label is the same whether or not the
        /// employee overrides the field.
        /// </summary>
        public string FieldName
        {
            get { return PRDefaults.Instance.Fields[m_index].Description; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the payroll field should use
        /// the standard company setting, or a custom setting for the employee.
        /// </summary>
        public bool UseStandard
        {
            get
            {
                if (this.IsEmployeeValid)
                {
                    // Field 1 always reports the standard setting, whatever its UseCustom flag
                    // says. As a result, its custom GL account, amount and tax name can never be
                    // read or changed through this model.
                    return (m_index == 1) || !m_employee.PayrollFields[m_index].UseCustom;
                }
                // With no valid employee, this returns false, so the getters fall through to their
                // employee branch and then to empty or zero values.
                return false;
            }

            set
            {
                // Unlike the getter, this does not check IsEmployeeValid. It throws when the
                // employee or PayrollFields is null.
                m_employee.PayrollFields[m_index].UseCustom = !value;
            }
        }


        /// <summary>
        /// Call this once a pending new account may have been created. It links the field to that
        /// account if the stored ID now resolves to a valid record number.
        /// </summary>
        public void ResetGLAccount()
        {
            // Only a custom field can hold the -1 placeholder, and a standard field's account is
            // never touched here.
            if (!UseStandard && this.IsEmployeeValid)
            {
                EmployeePayrollField field = m_employee.PayrollFields[m_index];
                if (field != null && field.AccountRecordNumber.GetIDStatus() == BIDStatus.Invalid)
                {
                    // m_glNewAccount may still be null here if the field was -1 before this model
                    // set it. The result then depends on how IDToRecordNumber treats null.
                    int newAccountRecordNumber = m_glNewAccount.IDToRecordNumber<MiniAccount>();
                    if (newAccountRecordNumber.GetIDStatus() == BIDStatus.Valid)
                    {
                        field.AccountRecordNumber = newAccountRecordNumber;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the ID of the GL account to use for the payroll 
        /// field - whether it is custom for the employee, or the standard setting.
        /// </summary>
        public string GLAccount
        {
            // Reading this can change the employee: a pending new account is linked as soon as it
            // exists.
            get
            {
                string glAccountID = string.Empty;

                if (UseStandard)
                {
                    // Standard fields show the company default account. An unset or unknown record
                    // number gives an empty string.
                    glAccountID = PRDefaults.Instance.Fields[m_index].AccountRecordNumber.RecordNumberToID<MiniAccount>(string.Empty);
                }
                else if (this.IsEmployeeValid)
                {
                    int accountRecordNumber = m_employee.PayrollFields[m_index].AccountRecordNumber;
                    BIDStatus status = accountRecordNumber.GetIDStatus();

                    // Any status other than Invalid or Valid leaves the ID empty. Only Invalid,
                    // which is -1 from the setter, means a new account may be pending.
                    if (status!=BIDStatus.Invalid)
                    {
                        if (status == BIDStatus.Valid)
                        {
                            glAccountID = accountRecordNumber.RecordNumberToID<MiniAccount>(string.Empty);
                        }
                    }
                    else
                    {
                        int newAccountRecordNumber = m_glNewAccount.IDToRecordNumber<MiniAccount>();
                        if (newAccountRecordNumber.GetIDStatus() == BIDStatus.Valid)
                        {
                            m_employee.PayrollFields[m_index].AccountRecordNumber = newAccountRecordNumber;
                        }

                        // The pending ID is returned even when it still does not resolve, so the
                        // screen keeps what the user typed.
                        glAccountID = m_glNewAccount;
                    }
                    
                }

                // Return the ID.
                return glAccountID; 
            }

            // Writes are ignored while the field uses the standard setting.
            set
            {
                if (!UseStandard)
                {
                    MiniAccount account = new MiniAccount();

                    // Only set if a blank was not passed.
                    if (!string.IsNullOrEmpty(value))
                    {
                        try
                        {
                            account.Load(value);
                            m_employee.PayrollFields[m_index].AccountRecordNumber = account.RecordNumber;
                        }
                        catch (RecordNotFoundException)
                        {
                            // Since the account does not exist, it must be new
                            m_glNewAccount = value;
                            // -1 marks the account as pending. The getter and ResetGLAccount treat
                            // it as Invalid and look up m_glNewAccount instead.
                            m_employee.PayrollFields[m_index].AccountRecordNumber = -1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not the payroll field will 
        /// be calculated - whether it is custom for the employee, or 
        /// the standard setting.
        /// </summary>
        public bool Calculated
        {
            // The custom branch returns false, not the company value, when the employee is not
            // valid.
            get 
            {
                if (UseStandard)
                {
                    return PRDefaults.Instance.Fields[m_index].Calculateable;
                }
                else 
                {
                    return this.IsEmployeeValid && m_employee.PayrollFields[m_index].Calculateable;
                }
            }
            
            set
            {
                if (!UseStandard)
                {
                    m_employee.PayrollFields[m_index].Calculateable = value;
                }
            }   
        }

        /// <summary>
        /// Gets or sets a value indicating the name of the tax to use for the
        /// payroll field - whether it is custom for the employee, or the standard
        /// setting.
        /// </summary>
        public string TaxName
        {
            get
            {
                if (UseStandard)
                {
                    return PRDefaults.Instance.Fields[m_index].CalculationName;
                }
                else if (this.IsEmployeeValid)
                {
                    return m_employee.PayrollFields[m_index].CalculationName;
                }
                else
                {
                    return string.Empty;
                }
            }

            set
            {
                if (!UseStandard)
                {
                    m_employee.PayrollFields[m_index].CalculationName = value;
                }
            }
        }

        /// <summary>
        /// Amount follows the same standard/custom rule as TaxName. With no valid employee, a
        /// custom field reads as zero.
        /// </summary>
        public decimal Amount
        {
            get
            {
                if (UseStandard)
                {
                    return PRDefaults.Instance.Fields[m_index].DefaultAmount;
                }
                else if (this.IsEmployeeValid)
                {
                    return m_employee.PayrollFields[m_index].DefaultAmount;
                }
                else
                {
                    return decimal.Zero;
                }
            }

            set
            {
                if (!UseStandard)
                {
                    m_employee.PayrollFields[m_index].DefaultAmount = value;
                }
            }
        }

        /// <summary>
        /// Memo and RunningBalance cannot be overridden per employee and are always taken from the
        /// company field.
        /// </summary>
        public bool Memo
        {
            get { return PRDefaults.Instance.Fields[m_index].Memo; }
        }

        public bool RunningBalance
        {
            get { return PRDefaults.Instance.Fields[m_index].RunningBalance; }
        }

        /// <summary>
        /// Gets a value indicating whether the employee is valid for use by this model.
        /// </summary>
        protected bool IsEmployeeValid
        {
            // A field with an empty company description counts as unused, so a custom field reads
            // as empty or zero. Setters do not check this.
            get
            {
                return m_employee != null
                    && m_employee.PayrollFields != null
                    && String.Empty != PRDefaults.Instance.Fields[m_index].Description;
            }
        }

        /// <summary>
        /// For the employer model this is the offset index, not the index passed to the
        /// constructor.
        /// </summary>
        public int PayrollFieldIdx
        {
            get { return m_index; }
        }

        #endregion
    }
}
