using System;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;


namespace Sage.Zenvato.Payroll.BusinessLogic
{
	/// <summary>
	/// This class stands in for the equivalent ACS.PRDefaults HourlyPayType PayTypeFields.
	/// </summary>
	public class HourlyPayType : PayType
	{
		public HourlyPayType(int index) : base(index)
		{
		}

		public HourlyPayType(string payTypeName) : base(payTypeName)
		{
		}

		/// <summary>
		/// Determines if this particular pay type has been "configured" (renamed from its
		/// pay type name). This function doesn't know about company contexts, so it uses
		/// PRDefaults.Instance rather than WelvivioClass.Instance.
		/// </summary>
		/// <param name="index">Index into the Hourly pay fields structure.</param>
		/// <returns>True if the field not blank, false otherwise.</returns>
		public static bool IsNamedPayType(int index)
		{
			// Guards against the array index before PRDefaults is touched; bounds come from
			// NumberOfRateFields, not from the HourlyFields length.
			if (!IsValidPayTypeIndex(index))
				throw new System.IndexOutOfRangeException();

			// Unlike FindEmptyPayType this compare is case-sensitive, though that only matters for
			// the empty string, which has no case.
			return !(string.Compare(PRDefaults.Instance.HourlyFields[index].Name, string.Empty) == 0);
		}//IsNamedPayType

		/// <summary>
		/// Hourly pay types read from the HourlyFields array of the shared PRDefaults instance.
		/// </summary>
		protected override Sage.Zenvato.DataAccess.PayFieldData GetPayField(int index)
		{
			if (!IsValidPayTypeIndex(index))
				throw new System.IndexOutOfRangeException();

			return PRDefaults.Instance.HourlyFields[index];
		}

		protected override PayType CreatePayType(int index)
		{
			if (!IsValidPayTypeIndex(index))
				throw new System.IndexOutOfRangeException();

			return new HourlyPayType(index);
		}

	}//HourlyPayType
}//Sage.Zenvato.Payroll.BusinessLogic
