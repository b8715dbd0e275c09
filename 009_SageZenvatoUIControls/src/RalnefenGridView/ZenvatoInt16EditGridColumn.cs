	using System.ComponentModel;
	using Sage.DALRONO.RALNONO.Framework.UI.Controls;

	namespace Sage.Zenvato.UI.Controls.RalnefenGridView
	{
		[DesignTimeVisible(true)]
		public class ZenvatoInt16EditGridColumn : SageInt16EditGridColumn
		{

			/// <summary>
			/// New cells in this column are ZenvatoInt16EditGridCell.
			/// </summary>
			public ZenvatoInt16EditGridColumn(): base(new ZenvatoInt16EditGridCell()) 
			{
			}
		}
	}
