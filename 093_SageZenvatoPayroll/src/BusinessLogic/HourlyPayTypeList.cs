/*
 * Supplies the base list with one HourlyPayType per entry of PRDefaults.Instance.HourlyFields, so
 * the list's length follows that array's Length.
 */
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
	public class HourlyPayTypeList : PayTypeList<HourlyPayType>
	{
		public HourlyPayTypeList()
		{
		}

		protected override int NumberPRDefaultsPayTypeFields
		{
			get
			{
				return PRDefaults.Instance.HourlyFields.Length;
			}
		}

		protected override HourlyPayType CreateNewListItem(int i)
		{
			return new HourlyPayType(i);
		}
	}//HourlyPayTypeList
}//Sage.Zenvato.Payroll.BusinessLogic
