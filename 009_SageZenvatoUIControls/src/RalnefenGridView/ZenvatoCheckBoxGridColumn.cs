	using Sage.DALRONO.RALNONO.Framework.UI.Controls;


	namespace Sage.Zenvato.UI.Controls.RalnefenGridView
	{
		public class ZenvatoCheckBoxGridColumn : SageCheckBoxGridColumn
		{
			/// <summary>
			/// New cells in this column are ZenvatoCheckBoxGridCell.
			/// </summary>
			public ZenvatoCheckBoxGridColumn(): base(new ZenvatoCheckBoxGridCell()) 
			{
			}
		}
	}
