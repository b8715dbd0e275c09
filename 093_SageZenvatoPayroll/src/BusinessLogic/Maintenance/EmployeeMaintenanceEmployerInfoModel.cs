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
    /// Employee Maintenance Employer Information model. Used to edit employer
    /// information (such as FUTA or SUTA) in the Information tabs of the 
    /// Employee Maintenance window; uses both standard and custom payroll
    /// field settings.
    /// </para>
    /// </summary>
    internal class EmployeeMaintenanceEmployerInfoModel
    {
        #region Member Variables

        /// <summary>
        /// Index into PRDefaults.Instance.Fields and PayrollFields, already offset past the
        /// employee fields.
        /// </summary>
        private int m_index;

        /// <summary>
        /// The employee being modified.
        /// </summary>
        private Sage.Zenvato.BusinessLogic.Employee m_employee;

        /// <summary>
        /// Pending new account ID for the expense account. The record number stays -1 until this ID
        /// resolves.
        /// </summary>
        private string m_glNewAccount;
        /// <summary>
        /// Pending new contra account ID. It is tracked on its own because each account can be
        /// pending independently.
        /// </summary>
        private string m_glNewContraAccount;

        #endregion;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the EmployeeMaintenanceEmployerInfoModel class.
        /// </summary>
        /// <param name="employee">The employee being edited.</param>
        /// <param name="index">The index of the payroll field to model.</param>
        public EmployeeMaintenanceEmployerInfoModel(Sage.Zenvato.BusinessLogic.Employee employee, int index)
        {
            // Add the max number of employee information fields to get the real index
            this.m_index = index + PRDefaults.NumberOfEmployeeFields;
            // Example: if NumberOfEmployeeFields were 20, employer index 0 would map to field 20.
            this.m_employee = employee;
        }

        #endregion

        #region Properties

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
                    // The field entry can be null here, unlike in the employee model, and a null
                    // entry reads as custom rather than standard.
                    EmployeePayrollField @field = m_employee.PayrollFields[m_index];
                    if (@field != null)
                    {
                        return !@field.UseCustom;
                    }
                }
                // Returning false sends getters to their custom branch, and IsEmployeeValid then
                // yields empty values.
                return false;
            }

            set
            {
                // Throws when the employee, PayrollFields, or the field entry is null. The getter
                // tolerates all three.
                m_employee.PayrollFields[m_index].UseCustom = !value;
            }
        }

        /// <summary>
        /// Links a pending new expense account once its ID resolves to a valid record number. The
        /// contra account has its own reset.
        /// </summary>
        public void ResetGLAccount()
        {
            if (!UseStandard && this.IsEmployeeValid)
            {
                EmployeePayrollField field = m_employee.PayrollFields[m_index];
                if (field != null && field.AccountRecordNumber.GetIDStatus() == BIDStatus.Invalid)
                {
                    int newAccountRecordNumber = m_glNewAccount.IDToRecordNumber<MiniAccount>();
                    if (newAccountRecordNumber.GetIDStatus() == BIDStatus.Valid)
                    {
                        field.AccountRecordNumber = newAccountRecordNumber;
                    }
                }
            }
        }

        /// <summary>
        /// Same as ResetGLAccount, but for the contra account and m_glNewContraAccount.
        /// </summary>
        public void ResetGLContraAccount()
        {
            if (!UseStandard && this.IsEmployeeValid)
            {
                EmployeePayrollField field = m_employee.PayrollFields[m_index];
                if (field != null && field.ContraAccountRecordNumber.GetIDStatus() == BIDStatus.Invalid)
                {
                    int newContraAccountRecordNumber = m_glNewContraAccount.IDToRecordNumber<MiniAccount>();
                    if (newContraAccountRecordNumber.GetIDStatus() == BIDStatus.Valid)
                    {
                        field.ContraAccountRecordNumber = newContraAccountRecordNumber;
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
            get
            {
                string glAccountID = string.Empty;

                // The standard branch returns directly. The local is only used on the custom path.
                if (UseStandard)
                {
                   return PRDefaults.Instance.Fields[m_index].AccountRecordNumber.RecordNumberToID<MiniAccount>(string.Empty);
                    
                }
                else if (this.IsEmployeeValid && m_employee.PayrollFields[m_index] != null)
                {
                    int accountRecordNumber = m_employee.PayrollFields[m_index].AccountRecordNumber;
                    BIDStatus status = accountRecordNumber.GetIDStatus();

                    // Only Invalid, which is -1, means a new account may be pending. Other
                    // non-Valid statuses show as empty.
                    if (status != BIDStatus.Invalid)
                    {
                        if (status == BIDStatus.Valid)
                        {
                            glAccountID = accountRecordNumber.RecordNumberToID<MiniAccount>(string.Empty);
                        }
                    }
                    else if (m_glNewAccount == null)
                    {
                        glAccountID = string.Empty;
                    }
                    else
                    {
                        int newAccountRecordNumber = m_glNewAccount.IDToRecordNumber<MiniAccount>();
                        if (newAccountRecordNumber.GetIDStatus() == BIDStatus.Valid)
                        {
                            m_employee.PayrollFields[m_index].AccountRecordNumber = newAccountRecordNumber;
                        }

                        // The getter links the account once it exists, and otherwise still echoes
                        // the typed ID.
                        glAccountID = m_glNewAccount;
                    }
                }

                // Return the ID.
                return glAccountID; 
            }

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
                            // -1 is the pending marker that the getter and ResetGLAccount look
                            // for.
                            m_employee.PayrollFields[m_index].AccountRecordNumber = -1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the ID of the GL account to use for the payroll 
        /// field - whether it is custom for the employee, or the standard setting.
        /// </summary>
        public string GLContraAccount
        {
            get
            {
                string glContraAccountID = string.Empty;

                if (UseStandard)
                {
                    // The default contra account comes from the company field, and an unset or
                    // unknown number gives an empty string.
                    return PRDefaults.Instance.Fields[m_index].ContraAccountRecordNumber.RecordNumberToID<MiniAccount>(string.Empty);
                }
                else if (this.IsEmployeeValid && m_employee.PayrollFields[m_index] != null)
                {
                    // Reading this can write a newly resolved contra record number back to the
                    // employee.
                    int contraAccountRecordNumber = m_employee.PayrollFields[m_index].ContraAccountRecordNumber;
                    BIDStatus status = contraAccountRecordNumber.GetIDStatus();
                    if (status != BIDStatus.Invalid)
                    {
                        if (status == BIDStatus.Valid)
                        {
                            glContraAccountID = contraAccountRecordNumber.RecordNumberToID<MiniAccount>(string.Empty);
                        }
                    }
                    else if (m_glNewContraAccount == null)
                    {
                        glContraAccountID = string.Empty;
                    }
                    else
                    {
                        int newContraAccountRecordNumber = m_glNewContraAccount.IDToRecordNumber<MiniAccount>();
                        if (newContraAccountRecordNumber.GetIDStatus() == BIDStatus.Valid)
                        {
                            m_employee.PayrollFields[m_index].ContraAccountRecordNumber = newContraAccountRecordNumber;
                        }

                        glContraAccountID = m_glNewContraAccount;
                    }

                }

                // Return the ID.
                return glContraAccountID; 
            }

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
                            // This overwrites only the contra account. The expense account and its
                            // pending ID are unchanged.
                            m_employee.PayrollFields[m_index].ContraAccountRecordNumber = account.RecordNumber;
                        }
                        catch (RecordNotFoundException)
                        {
                            // Since the account does not exist, it must be new
                            m_glNewContraAccount = value;
                            // This sets the contra pending marker, separate from the expense
                            // account's -1.
                            m_employee.PayrollFields[m_index].ContraAccountRecordNumber = -1;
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
            get 
            {
                if (UseStandard)
                {
                    // With no valid employee, the custom branch reads false instead of the company
                    // value.
                    return PRDefaults.Instance.Fields[m_index].Calculateable;
                }
                else 
                {
                    return this.IsEmployeeValid && m_employee.PayrollFields[m_index] != null && m_employee.PayrollFields[m_index].Calculateable;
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
                else if (this.IsEmployeeValid && m_employee.PayrollFields[m_index] != null)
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
        /// Gets a value indicating whether the employee is valid for use by this model.
        /// </summary>
        protected bool IsEmployeeValid
        {
            get
            {
                // A company field with an empty description is treated as unused for this
                // employee, so getters return empty values.
                return m_employee != null
                    && m_employee.PayrollFields != null
                    && String.Empty != PRDefaults.Instance.Fields[m_index].Description;
            }
        }

        /// <summary>
        /// Returns the offset index, not the constructor's index.
        /// </summary>
        public int PayrollFieldIdx
        {
            get { return m_index; }
        }

        #endregion
    }
}
