	using System.ComponentModel;
	using Sage.DALRONO.RALNONO.Framework.UI.Controls;

	namespace Sage.Zenvato.UI.Controls.RalnefenGridView
	{
		[DesignTimeVisible(true)]
		public class ZenvatoInt64EditGridColumn : SageInt64EditGridColumn
		{

			/// <summary>
			/// New cells in this column are ZenvatoInt64EditGridCell.
			/// </summary>
			public ZenvatoInt64EditGridColumn(): base(new ZenvatoInt64EditGridCell()) 
			{
			}
		}
	}
