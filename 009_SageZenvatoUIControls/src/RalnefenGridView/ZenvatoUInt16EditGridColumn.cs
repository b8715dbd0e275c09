	using System.ComponentModel;
	using Sage.DALRONO.RALNONO.Framework.UI.Controls;

	namespace Sage.Zenvato.UI.Controls.RalnefenGridView
	{
		[DesignTimeVisible(true)]
		public class ZenvatoUInt16EditGridColumn : SageUInt16EditGridColumn
		{

			/// <summary>
			/// New cells are ZenvatoUInt16EditGridCell, which reports failed validation by icon or
			/// message.
			/// </summary>
			public ZenvatoUInt16EditGridColumn(): base(new ZenvatoUInt16EditGridCell()) 
			{
			}
		}
	}
