	using System.ComponentModel;
	using Sage.DALRONO.RALNONO.Framework.UI.Controls;

	namespace Sage.Zenvato.UI.Controls.RalnefenGridView
	{
		[DesignTimeVisible(true)]
		public class ZenvatoInt32EditGridColumn : SageInt32EditGridColumn
		{

			/// <summary>
			/// New cells in this column are ZenvatoInt32EditGridCell.
			/// </summary>
			public ZenvatoInt32EditGridColumn(): base(new ZenvatoInt32EditGridCell()) 
			{
			}
		}
	}
