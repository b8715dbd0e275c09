#region *** Using directives ***
using System;
#endregion

namespace Sage.Zenvato.Payroll.BusinessLogic
{
	/// <summary>
	/// The exception class that is thrown when the formula name is not specified(blank)
	/// </summary>
	public class BlankFormulaNameException : System.ApplicationException
	{
    #region *** Properties ***
        /// <summary>
        /// Stays false when the parameterless constructor is used.
        /// </summary>
        private bool m_employeeFormulaBlank = false;
    #endregion

    #region *** Constructors ***

		// This constructor is used when we throw an exception using the instance of that class.
		public BlankFormulaNameException() : base() 
		{
		}

		// This constructor is used when we want to tell whether the blank formula
		// belongs to an employee field.
        public BlankFormulaNameException(bool employeeField) 
		{
            m_employeeFormulaBlank = employeeField;
		}

        public bool EmployeeFormulaBlank
        {
            get { return m_employeeFormulaBlank; }
        }
    #endregion
	}
}
