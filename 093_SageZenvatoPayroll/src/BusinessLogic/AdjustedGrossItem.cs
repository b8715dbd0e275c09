using System;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
	/// <summary>
	/// Provides the interface to the Adjust Gross item that is used in the Adjust Gross List View.
	/// Since the Adjust Gross List View displays a combination of Employee and Company Payroll Fields,
	/// this is a wrapper for these fields and provides the specific information that is needed by the
	/// user control.
    /// </summary>
	public class AdjustedGrossItem : PayrollField 
	{
	#region *** Properties ***

	#region *** Private properties ***

		private PayrollField m_parentPayrollField;
		private string m_preTax = string.Empty;
		private string m_taxable = string.Empty;

		private string m_AdjustedGrossStatus  = string.Empty;
	
	#endregion
	#endregion

	#region *** Constructors ***
	
		//Used for Explicitly Adjusted Gross Items;
        public AdjustedGrossItem(int index, PayrollField parentPayroll)
			: base(index)
		{
            // Indexes up to LastEmployeeField are employee fields and get the employee combo
            // labels. Higher indexes are company fields.
            if (parentPayroll.Index <= PRDefaults.LastEmployeeField)
            {
                m_preTax = PayrollSetupWizardUtils.COMBO_ITEMS_EMPLOYEE[0];
                m_taxable = PayrollSetupWizardUtils.COMBO_ITEMS_EMPLOYEE[1];
            }
            else
            {
                m_preTax = PayrollSetupWizardUtils.COMBO_ITEMS_COMPANY[0];
                m_taxable = PayrollSetupWizardUtils.COMBO_ITEMS_COMPANY[1];
            }

            // Taxable is true only when the status equals the taxable label, so the status must
            // hold one of these two label strings.
            m_AdjustedGrossStatus = m_preTax;

			m_parentPayrollField = parentPayroll;
			
            // if it is an adjustable item, set to true by default if created
            //
            if (this.FieldsForGross[parentPayroll.Index])
                this.PreTax = m_preTax;
            else
                this.PreTax = m_taxable;
        }

	#endregion

	#region *** Methods ***

	#region *** Public methods ***

		// Accessor to the parent that corresponds to this Adjust Gross item.
		public PayrollField ParentPayrollField
		{
			get { return this.m_parentPayrollField; }
		}

		public string PreTax
		{
			get
			{
				return m_AdjustedGrossStatus;
			}
			set
			{
				m_AdjustedGrossStatus = value;
			}
		}

		public bool Taxable
		{
			get
			{
				if (m_AdjustedGrossStatus == m_taxable)
				{
					return true;
				}
				return false;
			}
		}
		#endregion
		#region *** Private methods ***

		//This method determines the adjust gross state of the parent field based on the Taxable status.
		private void SetAdjustedGrossStatus()
		{
			// A status that is not the taxable label, including any unexpected string, counts as
			// pre-tax and is included in the adjust bitmap.
			if (this.Taxable == false)
			{
				this.IncludeInAdjustBitMap(m_parentPayrollField.PayrollFieldName);
			}
			else if (this.Taxable == true)
			{
				this.ExcludeAdjustBitMap(m_parentPayrollField.PayrollFieldName);
			}
		}
	#endregion
	#endregion
	}
}
