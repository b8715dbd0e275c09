	using Sage.DALRONO.RALNONO.Framework.UI.Controls;


	namespace Sage.Zenvato.UI.Controls.RalnefenGridView
	{
		public class ZenvatoLabelGridColumn : SageLabelGridColumn
		{
			/// <summary>
			/// New cells in this column are ZenvatoLabelGridCell.
			/// </summary>
			public ZenvatoLabelGridColumn(): base(new ZenvatoLabelGridCell()) 
			{
			}
		}
	}
