/*
 * Employee-side tax payroll field. It passes false to TaxPayrollField where CompanyPayrollTax
 * passes true, and Create, Load, SaveForLater, Finish and Delete only forward to the base.
 * FindNamedOrEmptyTax looks up the employee field slot for a name.
 */
using System;

using Sage.Zenvato.DataTypes;
using Sage.Zenvato.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
	/// <summary>
	/// This is a Payroll Business object to manage Employee Payroll Taxes in Simple Setup
	/// </summary>
	public class EmployeePayrollTax : TaxPayrollField
	{
    #region *** Constructors ***

        //Constructor to load an existing Tax from the database by index.
        public EmployeePayrollTax(int index): base(index)
        {
	        
        }

		// Constructor to create a new Tax.
		public EmployeePayrollTax(PayrollFieldCategory payrollFieldCategory, PayrollTaxType payrollTaxType, string taxName)
					:base(payrollFieldCategory, payrollTaxType, taxName, false)
		{
		}

    #endregion

    #region *** Methods ***

	#region *** Public methods ***
		/// <summary>
		/// A null argument returns false; for an object that is not an EmployeePayrollTax the cast
		/// gives null and base.Equals decides with that null.
		/// </summary>
		public override bool Equals(object obj)
		{
			EmployeePayrollTax ct = obj as EmployeePayrollTax;
			if (obj == null || !base.Equals(ct))
			{
				return false;
			}

			return true;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		#region ICloneable Members
		public override object Clone()
		{
			// The copy is rebuilt from Index alone, so other values come from the index
			// constructor.
			return new EmployeePayrollTax(Index);
		}
		#endregion

        public override bool Create()
        {
            return base.Create();
        }

        public override bool Load()
        {
            return base.Load();
        }

		public override bool SaveForLater(bool singletonsSavedByParent)
		{
			return base.SaveForLater(singletonsSavedByParent);
		}

		public override bool Finish(bool singletonsSavedByParent)
		{
			return base.Finish(singletonsSavedByParent);
		}

        public override void Delete(bool singletonsUpdatedByParent)
        {
			base.Delete(singletonsUpdatedByParent);
        }

		/// <summary>
		/// A returned index of 0 means no slot and yields null; any other index gives a new tax
		/// whose PayrollFieldName is set to taxName, even when the slot was empty.
		/// </summary>
		public static EmployeePayrollTax FindNamedOrEmptyTax(string taxName)
		{
			EmployeePayrollTax ept=null;
			int index = FindNamedOrEmptyEmployeePayrollFieldIndex(taxName , null);
			if( index != 0 )
			{
				ept = new EmployeePayrollTax(index);
				if(ept != null)
					ept.PayrollFieldName = taxName;
			}
			
			return ept;
		}
    #endregion

    #endregion
  }
}
