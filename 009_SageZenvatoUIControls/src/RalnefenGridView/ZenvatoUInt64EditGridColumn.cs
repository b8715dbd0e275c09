	using System.ComponentModel;
	using Sage.DALRONO.RALNONO.Framework.UI.Controls;

	namespace Sage.Zenvato.UI.Controls.RalnefenGridView
	{
		[DesignTimeVisible(true)]
		public class ZenvatoUInt64EditGridColumn : SageUInt64EditGridColumn
		{

			/// <summary>
			/// New cells are ZenvatoUInt64EditGridCell, which reports failed validation by icon or
			/// message.
			/// </summary>
			public ZenvatoUInt64EditGridColumn(): base(new ZenvatoUInt64EditGridCell()) 
			{
			}
		}
	}
