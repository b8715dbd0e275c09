/*
 * Closes the unsigned integer column over ulong, using SageUInt64EditGridCell as the cell template
 * type and SageUInt64Parser as the parser.
 */
using System.ComponentModel;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	[ToolboxItem(true)]
	public class SageUInt64EditGridColumn : SageUnsignedIntegerEditGridColumn<ulong, SageUInt64EditGridCell, SageUInt64Parser>
	{
		public SageUInt64EditGridColumn() : base()
		{
		}
		protected SageUInt64EditGridColumn(System.Windows.Forms.DataGridViewCell newCellTemplate) : base(newCellTemplate)
		{
		}
		
	}
}
