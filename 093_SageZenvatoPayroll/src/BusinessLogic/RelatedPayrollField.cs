using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;
using System.Collections.Generic;
using System.Diagnostics;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
    /// <summary>
    /// Use this class to match employee fields to their related company field. Used mostly for functionality that is hardwired to only handle company fields. 
    /// (e.g. updating the W4 check boxes after employees W-4 tax information is updated).
    /// </summary>
	public class RelatedPayrollField
	{
		private int m_companyIndex;
		private int m_employeeIndex;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="companyPayrollFieldIndex">index of the company payroll field</param>
        /// <param name="employeePayrollFieldIndex">index of the employee payroll field</param>
		public RelatedPayrollField (int companyPayrollFieldIndex, int employeePayrollFieldIndex)
		{
			m_companyIndex = companyPayrollFieldIndex;
			m_employeeIndex = employeePayrollFieldIndex;
		}

        /// <summary>
        /// Get or set the company index
        /// </summary>
		public int CompanyIndex
		{
			[DebuggerStepThrough]
			get { return m_companyIndex; }
			[DebuggerStepThrough]
			set { m_companyIndex = value; }
		}

        /// <summary>
        /// Get or set the employee index
        /// </summary>
		public int EmployeeIndex
		{
			[DebuggerStepThrough]
			get { return m_employeeIndex; }
			[DebuggerStepThrough]
			set { m_employeeIndex = value; }
		}
	}

    /// <summary>
    /// A list of employee-to-company field pairs where either index may be zero, meaning no
    /// counterpart was found for that side.
    /// </summary>
    class RelatedPayrollFieldList : List<RelatedPayrollField>
    {
        public RelatedPayrollFieldList () : base()
        {
        }

        protected static RelatedPayrollFieldList LoadInternal (int fieldCategory, int subcategory)
        {
            int relatedField;
            RelatedPayrollFieldList returnList = new RelatedPayrollFieldList ();

            // Employee fields are matched first, each paired with its listed company field or with
            // zero when none is listed or the listed index is not a valid company field.
            for (int i = PRDefaults.FirstEmployeeField; i < PRDefaults.LastEmployeeField; i++)
            {
                if (PRDefaults.Instance.Fields[i].Category == fieldCategory && PRDefaults.Instance.Fields[i].Subcategory == subcategory)
                {
                    // If company listed as a match in defaults, use it
                    relatedField = 0;
                    if (PRDefaults.Instance.Fields[i].RelatedField > 0)
                    {
                        relatedField = PRDefaults.Instance.Fields[i].RelatedField;
                        if (!PayrollField.IsValidCompanyPayrollFieldIndex (relatedField))
                        {
                            // If company incorrectly listed as match, ingore
                            relatedField = 0;
                        }
                    }
                    // The employee field is added even when relatedField is zero, so callers must
                    // handle pairs with no company side.
                    returnList.Add (new RelatedPayrollField (relatedField, i));
                }
            }

            // Make sure we have a company field to match this employee field
            for (int i = PRDefaults.FirstCompanyField; i < PRDefaults.LastCompanyField; i++)
            {
                // While we are at it, pickup all unmatched company fields that have the same criteria as well (e.g. the state SIT fields)
                if (PRDefaults.Instance.Fields[i].Category == fieldCategory && PRDefaults.Instance.Fields[i].Subcategory == subcategory && PRDefaults.Instance.Fields[i].RelatedField <= 0)
                {
                    // Company fields with no RelatedField of their own get a pair with employee
                    // index zero; company fields that do list a relation are skipped here, so they
                    // only appear through an employee entry pointing at them.
                    returnList.Add (new RelatedPayrollField (i, 0));
                }
            }

            // Callers get null rather than an empty list when nothing matches the category and
            // subcategory.
            if (returnList.Count > 0)
                return returnList;
            else
                return null;
        }

        /// <summary>
        /// Finds the matched fields for this field category and benefit type
        /// </summary>
        /// <param name="fieldCategory">Specifies the current field category.</param>
        /// <param name="benefitType">Specifies the type of benefit data item (e.g. Health savings account).</param>
        /// <returns></returns>
        public static RelatedPayrollFieldList Load (PayrollFieldCategory fieldCategory, PayrollBenefitType benefitType)
        {
            // The benefit type is passed as the subcategory, so it must share the numbering that
            // PRDefaults uses for Subcategory in this category.
            return LoadInternal ((int) fieldCategory, (int) benefitType);
        }

        /// <summary>
        /// Finds the matched fields for this field category and tax type. Only works for categories PayrollFieldCategory.StateTax, PayrollFieldCategory.LocalTax.
        /// and PayrollFieldCatetory federal tax (e.g. SIT, LIT, FIT)
        /// </summary>
        /// <param name="fieldCategory">Specifies the current field category.</param>
        /// <param name="payrollTaxType">Specifies the tax type of the current field.</param>
        /// <returns></returns>
        public static RelatedPayrollFieldList Load (PayrollFieldCategory fieldCategory, PayrollTaxType payrollTaxType)
        {
            return LoadInternal ((int) fieldCategory, (int) payrollTaxType);
        }
    }
}
