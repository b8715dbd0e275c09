namespace Sage.Zenvato.Payroll.BusinessLogic.Maintenance
{
    using Sage.Zenvato.BusinessLogic;
    using Sage.Zenvato.UI;
    using Sage.Zenvato.UI.Controls;
    using Sage.Zenvato.DataTypes;

    using Sage.DALRONO.RALNONO.Framework.DataTypes;
    using PayTypes = Sage.Zenvato.BusinessLogic.PayTypes;

    /// <summary>
    /// <para>
    /// Employee Maintenance Pay Information model. Used to handle events 
    /// for the wage information controls and will delegate the work to methods
    /// retaining two sets of pay info, one for Hourly information and one for
    /// Salary information.
    /// 
    /// This model supports using the standard pay defaults, or pay specific
    /// to the employee.
    /// 
    /// This model is capable of multiple pay methods - but is expected only to
    /// ever operate on one; based on the pay method a different set of data
    /// will be made available.
    /// </para>
    /// </summary>
    internal class EmployeeMaintenancePayInfoModel
    {
        #region Member Variables

        /// <summary>
        /// The employee being modified.
        /// </summary>
        private Sage.Zenvato.BusinessLogic.Employee m_employee;

        /// <summary>
        /// Chooses whether RateNumber indexes the hourly or the salary pay types. The employee's
        /// PayInfos are indexed by RateNumber either way.
        /// </summary>
        private EmployeeMaintenanceModel.PayMethod m_payMethod;

        /// <summary>
        /// Account ID typed for a custom rate that does not exist yet. The employee pay info holds
        /// -1 until it loads.
        /// </summary>
        private string m_glNewAccount;

        #endregion;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the EmployeeMaintenancePayInfoModel class.
        /// </summary>
        /// <param name="employee">The employee being edited.</param>
        /// <param name="rateNumber">The pay type of this model.</param>
        /// <param name="payMethod">The pay method of this model.</param>
        public EmployeeMaintenancePayInfoModel(Sage.Zenvato.BusinessLogic.Employee employee, int rateNumber ,EmployeeMaintenanceModel.PayMethod payMethod)
        {
            // RateNumber must be valid both for the pay type list of this pay method and for
            // PayInfos.
            RateNumber = rateNumber;
            m_employee = employee;
            this.m_payMethod = payMethod;
        }

        #endregion;

        #region Properties

        /// <summary>
        /// Gets the name for the pay type.
        /// </summary>
        public string PayType
        {
            get
            {
                if (this.m_payMethod == EmployeeMaintenanceModel.PayMethod.Hourly)
                {
                    // Indexes the pay types filtered by wage type, so RateNumber is a position
                    // within that list, not across all pay types.
                    return PayTypes.GetPayTypeByWageType(WageTypes.Hourly)[RateNumber].Name;
                }
                else
                {
                    return PayTypes.GetPayTypeByWageType(WageTypes.Salary)[RateNumber].Name;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not to use the standard pay rates.
        /// </summary>
        public bool UseStandard
        {
            get
            {
                if (m_employee != null && m_employee.PayInfos != null)
                {
                    EmployeePayInfo payInfo = m_employee.PayInfos[RateNumber];
                    // A missing pay info reads as custom, and the GL getter then dereferences it.
                    return payInfo != null && payInfo.UseDefault;
                }
                else
                {
                    return false;
                }
            }

            set
            {
                // Unlike the getter, this throws if the employee, PayInfos, or the entry is null.
                m_employee.PayInfos[RateNumber].UseDefault = value;
            }
        }


        /// <summary>
        /// Unlike the payroll field models, this checks existence by loading the account. A pending
        /// ID that still does not exist leaves -1 in place, and nothing is thrown.
        /// </summary>
        public void ResetGLAccount()
        {
            if (!UseStandard 
                && m_employee != null 
                && m_employee.PayInfos != null) 
            {
                EmployeePayInfo info = m_employee.PayInfos[RateNumber];

                // Here -1 is compared directly, not through GetIDStatus as the payroll field
                // models do.
                if (info != null && info.AccountRecordNumber == -1) {
                    MiniAccount account = new MiniAccount();
                    if (!string.IsNullOrEmpty(this.m_glNewAccount))
                    {
                        try
                        {
                            account.Load(m_glNewAccount);
                            info.AccountRecordNumber = account.RecordNumber;
                        }
                        catch (RecordNotFoundException)
                        {
                            // Since the account does not exist, it must be new
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the GL account ID to use - whether it is standard from 
        /// the company or custom for the employee.
        /// </summary>
        public string GLAccount
        {
            get
            {
                // An account that is never loaded falls through to its ID, which is what the
                // getter returns when there is no employee data or the record number is 0 or
                // below, other than -1.
                MiniAccount account = new MiniAccount();

                if (UseStandard)
                {
                    int acctRecordNumber;
                    if (this.m_payMethod == EmployeeMaintenanceModel.PayMethod.Hourly)
                    {
                        acctRecordNumber = PayTypes.GetPayTypeByWageType(WageTypes.Hourly)[RateNumber].AccountRecordNumber;
                    }
                    else
                    {
                        acctRecordNumber = PayTypes.GetPayTypeByWageType(WageTypes.Salary)[RateNumber].AccountRecordNumber;
                    }

                    // 0 means the pay type has no default account.
                    if (acctRecordNumber != 0)
                    {
                        try
                        {
                            account.Load(acctRecordNumber);
                        }
                        catch (RecordNotFoundException)
                        {
                            return string.Empty;
                        }
                    }
                    else
                    {
                        return string.Empty;
                    }
                    
                }

                else if (m_employee != null && m_employee.PayInfos != null)
                {
                    int recordNumber = m_employee.PayInfos[RateNumber].AccountRecordNumber;

                    // Positive numbers are stored accounts. -1 is the pending marker, and other
                    // values fall through to the unloaded account's ID.
                    if (recordNumber > 0)
                    {
                        try
                        {
                            account.Load(recordNumber);
                        }
                        catch (RecordNotFoundException)
                        {
                            return string.Empty;
                        }
                    }
                    else if (recordNumber == -1)
                    {
                        if (m_glNewAccount == null)
                        {
                            return string.Empty;
                        }

                        try
                        {
                            account.Load(m_glNewAccount);
                            // Reading this resolves a pending account once it exists, and writes
                            // its record number back to the employee.
                            m_employee.PayInfos[RateNumber].AccountRecordNumber = account.RecordNumber;
                        }
                        catch (RecordNotFoundException)
                        {
                            // Since the account does not exist, it must be new
                            return this.m_glNewAccount;
                        }
                    }
                }

                return account.ID;
            }
   
            set
            {
                if (!UseStandard)
                {
                    MiniAccount account = new MiniAccount();
                    // A blank entry is ignored, so an account cannot be cleared through this
                    // setter.
                    if (!string.IsNullOrEmpty(value))
                    {
                        try
                        {
                            account.Load(value);
                            m_employee.PayInfos[RateNumber].AccountRecordNumber = account.RecordNumber;
                        }
                        catch (RecordNotFoundException)
                        {
                            // Since the account does not exist, it must be new
                            this.m_glNewAccount = value;
                            // -1 is the pending marker that the getter and ResetGLAccount look
                            // for.
                            m_employee.PayInfos[RateNumber].AccountRecordNumber = -1;
                        }
                    }
                   
                }
            }
        }

        /// <summary>
        /// Gets or sets the pay rate - whether it is standard from 
        /// the company or custom for the employee.
        /// </summary>
        public decimal PayRate
        {
            // The pay rate is always the employee's own value. UseStandard does not switch it to a
            // company default.
            get
            {
                if (this.m_employee != null && m_employee.PayInfos != null)
                {
                    return m_employee.PayInfos[RateNumber].PayRate;
                }
                else
                {
                    return decimal.Zero;
                }
            }

            set
            {
                // Throws when the employee, PayInfos, or the entry is null.
                m_employee.PayInfos[RateNumber].PayRate = value;
            }
        }

        /// <summary>
        /// The setter is protected, so the rate number is fixed after construction except in
        /// derived classes.
        /// </summary>
        public int RateNumber { get; protected set; }


        #endregion;
    }
}
