/*
 * Supplies the base list with one SalaryPayType per entry of PRDefaults.Instance.SalaryFields, so
 * the list's length follows that array's Length.
 */
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;


namespace Sage.Zenvato.Payroll.BusinessLogic
{
	public class SalaryPayTypeList : PayTypeList<SalaryPayType>
	{
		public SalaryPayTypeList()
		{
		}

		protected override int NumberPRDefaultsPayTypeFields
		{
			get
			{
				return PRDefaults.Instance.SalaryFields.Length;
			}
		}

		protected override SalaryPayType CreateNewListItem(int i)
		{
			return new SalaryPayType(i);
		}
	}//SalaryPayTypeList
}//Sage.Zenvato.Payroll.BusinessLogic
