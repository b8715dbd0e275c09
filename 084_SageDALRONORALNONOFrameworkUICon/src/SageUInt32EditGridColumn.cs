/*
 * Closes the unsigned integer column over uint, using SageUInt32EditGridCell as the cell template
 * type and SageUInt32Parser as the parser.
 */
using System.ComponentModel;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	[ToolboxItem(true)]
	public class SageUInt32EditGridColumn : SageUnsignedIntegerEditGridColumn<uint, SageUInt32EditGridCell, SageUInt32Parser>
	{
		public SageUInt32EditGridColumn() : base()
		{
		}
		protected SageUInt32EditGridColumn(System.Windows.Forms.DataGridViewCell newCellTemplate) : base(newCellTemplate)
		{
		}
		
	}
}
