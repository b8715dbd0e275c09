using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
	/// <summary>
	/// Class that represents a Zenvato Payroll Field. Maybe be lightweight system field or user defined.
	/// </summary>
	public class MiniPayrollField: ValidatingComponent
	{
		///<summary>
		/// PayrollField implemented as static object in BLL.MiniPayrollField. 
		/// It can be referred directly as MiniPayrollField.None. 
		/// This design will implement the PayrollField.None in a more independent way by preventing 
		/// to be used directly and instead though MiniPayrollField class.
		/// 
		/// Actual payroll field parameter value has been used to prevent incompatible change.
		///</summary>
		public static readonly MiniPayrollField None = new MiniPayrollField(PR_FIELD_NONE);

        /// <summary>
        /// Payroll Field "None" parameter value
        /// </summary>
        private const int PR_FIELD_NONE = 0;

		/// <summary>
		/// Index of a  Payroll Field.
		///<remarks>
		/// This index <b>only</b> refers to the Companyfile.db Payroll Field. This index is <b>not</b> directly related
        /// to the Payroll  PayrollFieldManager index.
		///</remarks>
		/// </summary>
		private int m_index;

		/// <summary>
		/// Description of this Payroll Field
		/// </summary>
		private string m_description;

		/// <summary>
		/// Constructor that takes index and loads the data.
		/// </summary>        
		public MiniPayrollField(int index)
		{
			// Index is assigned before Load because Load reads it; an out-of-range index throws
			// IndexOutOfRangeException and Load never runs.
			Index = index;
            Load();
		}

        /// <summary>
        /// Index of the Payroll Field. Accepted values are None and the company and employee payroll field ranges.
        ///<remarks>
        /// This index <b>only</b> refers to the Companyfile.db Payroll Field. This index is <b>not</b> directly related to the 
        /// Payroll  PayrollFieldManager index.
        ///</remarks>
        /// </summary>
        public int Index
		{
			// DebuggerStepThrough keeps the debugger from stepping into this accessor.
			[System.Diagnostics.DebuggerStepThrough]
            get { return m_index; }
			protected set
			{
                // Accepts 0 (None) or any index inside the employee or company PRDefaults field
                // ranges.
                if (!IsValidPayrollFieldIndex(value)) {
					throw new IndexOutOfRangeException();
				}
				m_index = value;
			}
		}

		/// <summary>
		/// Description of the payroll field.
		/// Setting a Description to the PayrollField makes it into a user defined field
		/// </summary>
		public string Description
		{
			[System.Diagnostics.DebuggerStepThrough]
            get { return m_description; }
			protected set
			{
				m_description = value;
			}
		}
       
        /// <summary>
        /// MiniPayrollField is equal to another MiniPayrollField if they are the same object
        /// </summary>
        public override bool Equals(object obj)
        {
            // Reference equality only: two instances with the same Index are not equal, and
            // Clone's result never equals its source.
            if (!(obj is MiniPayrollField) || this != obj ) {
                return false;
            }
            return true;
        }

        /// <summary>
		/// GetHasCode
		/// </summary>
		public override int GetHashCode()
		{
			 return base.GetHashCode ();
		}

		/// <summary>
		/// Clone this object.
		/// </summary>        
		public override object Clone()
		{
			// Builds a new instance, so the description is reloaded from PRDefaults rather than
			// copied.
			return new MiniPayrollField(Index);
		}

       
		/// <summary>
		/// Validates the supplied index. 
		/// 0 - None is valid
		/// Company PayrollField range is valid
		/// Employee PayrollField range is valid.
		/// </summary>
		protected static bool IsValidPayrollFieldIndex(int index) 
        {
			// Validate value
			if ((index != PR_FIELD_NONE)
				&& ((index < PRDefaults.FirstEmployeeField) || (index > PRDefaults.LastEmployeeField))
				&& ((index < PRDefaults.FirstCompanyField) || index > PRDefaults.LastCompanyField)) 
			{
					// Rejected only when the index is not None and falls outside both ranges; the
					// ranges' bounds are inclusive.
					return false;
			}
			return true;
		}

        /// <summary>
        /// Load the  PayrollField identified by this PayrollField.Index.
        /// This load only the description, we dont need any detailed information.
        /// </summary>
        public virtual bool Load()
        {
			
            if ( Index == PR_FIELD_NONE)
            {
                // The None field gets a fixed padded label instead of a PRDefaults lookup.
                Description = " None ";
            }


            else
            {
                // Every index other than None is used directly as a PRDefaults field index.
                Description = PayrollField.PRDefaults.Fields[Index].Description;

            }
            return true;
        }
	}
}
