/*
 * Same panel as AllRangeMultipleFilterSDE for the given column type, but with the
 * multiple-selection option switched off once the base constructor has run.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.UI;
using Sage.Zenvato.DataTypes.FilterOptions;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.UI.Controls.FilterOptions
{
	[DesignTimeVisible(true)]
	public class AllRangeFilterSDE : AllRangeMultipleFilterSDE
	{
		public AllRangeFilterSDE(eColumnType colType)
			:base(colType)
		{
			m_showMultiple = false;
		}
	}
}
