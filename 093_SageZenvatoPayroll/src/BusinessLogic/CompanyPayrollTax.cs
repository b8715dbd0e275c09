/*
 * Company-side tax payroll field. The create constructor passes true to TaxPayrollField where
 * EmployeePayrollTax passes false, and the persistence overrides all forward to the base.
 * FindNamedOrEmptyTax turns the slot found for a name into a named instance.
 */
using System;

using Sage.Zenvato.DataTypes;
using Sage.Zenvato.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
	/// <summary>
	/// This is a Payroll Business object to manage Company Payroll Taxes in Simple Setup
	/// </summary>
	public class CompanyPayrollTax : TaxPayrollField
	{
    #region *** Constructors ***

		// Constructor to load an existing Tax from the database by index.
		public CompanyPayrollTax(int index): base(index)
        {
        }

		// Constructor to create a new Tax.
        public CompanyPayrollTax(PayrollFieldCategory payrollFieldCategory, PayrollTaxType payrollTaxType, string taxName)
			:base(payrollFieldCategory, payrollTaxType, taxName, true)
		{
		}

    #endregion

    #region *** Methods ***

	#region *** Public methods ***
		/// <summary>
		/// A null argument returns false here; for any other type the cast yields null and
		/// base.Equals decides with that null.
		/// </summary>
		public override bool Equals(object obj)
		{
			CompanyPayrollTax ct = obj as CompanyPayrollTax;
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
		/// <summary>
		/// Only Index is carried over; every other value of the copy comes from the index
		/// constructor, not from this instance.
		/// </summary>
		public override object Clone()
		{
			return new CompanyPayrollTax(Index);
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
		/// An index of 0 means no slot and returns null; any other index gives a tax already named
		/// taxName, even when the slot was empty.
		/// </summary>
		public static CompanyPayrollTax FindNamedOrEmptyTax(string taxName)
		{
			CompanyPayrollTax cpt=null;
			int index = FindNamedOrEmptyCompanyPayrollFieldIndex(taxName , null);
			if( index != 0 )
			{
				cpt = new CompanyPayrollTax(index);
				if(cpt != null)
					cpt.PayrollFieldName = taxName;
			}

			return cpt;
		}

    #endregion

    #endregion
	}
}
