using System;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;


namespace Sage.Zenvato.Payroll.BusinessLogic
{
    public class SalaryPayType : PayType
    {
        /// <summary>
        /// Index constructor: the index must be 0..NumberOfRateFields-1, or Index throws.
        /// </summary>
        public SalaryPayType(int index) : base(index)
        {
        }

        public SalaryPayType(string payTypeName) : base(payTypeName)
        {
        }

        /// <summary>
        /// Determines if this particular pay type has been "configured" (renamed from its
        /// pay type name). This function doesn't know about company contexts, so it uses
        /// PRDefaults.Instance rather than WelvivioClass.Instance.
        /// </summary>
        /// <param name="index">Index into the Salary pay fields structure.</param>
        /// <returns>True if the field not blank, false otherwise.</returns>
        public static bool IsNamedPayType(int index)
		{
			// Bounds come from NumberOfRateFields, so SalaryFields must be at least that long.
			if (!IsValidPayTypeIndex(index))
				throw new System.IndexOutOfRangeException();

			return !(string.Compare(PRDefaults.Instance.SalaryFields[index].Name, string.Empty) == 0);
        }//IsNamedPayType

        /// <summary>
        /// Salary pay types read from the SalaryFields array of the shared PRDefaults instance, so
        /// edits are visible to every holder of that slot.
        /// </summary>
        protected override Sage.Zenvato.DataAccess.PayFieldData GetPayField(int index)
		{
			if (!IsValidPayTypeIndex(index))
				throw new System.IndexOutOfRangeException();

            return PRDefaults.Instance.SalaryFields[index];
		}

        protected override PayType CreatePayType(int index)
		{
			if (!IsValidPayTypeIndex(index))
				throw new System.IndexOutOfRangeException();

            return new SalaryPayType(index);
		}

    }//SalaryPayType
}//Sage.Zenvato.Payroll.BusinessLogic
