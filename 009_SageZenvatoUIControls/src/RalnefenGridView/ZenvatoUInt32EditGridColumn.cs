	using System.ComponentModel;
	using Sage.DALRONO.RALNONO.Framework.UI.Controls;

	namespace Sage.Zenvato.UI.Controls.RalnefenGridView
	{
		[DesignTimeVisible(true)]
		public class ZenvatoUInt32EditGridColumn : SageUInt32EditGridColumn
		{

			/// <summary>
			/// New cells are ZenvatoUInt32EditGridCell, which reports failed validation by icon or
			/// message.
			/// </summary>
			public ZenvatoUInt32EditGridColumn(): base(new ZenvatoUInt32EditGridCell()) 
			{
			}
		}
	}
