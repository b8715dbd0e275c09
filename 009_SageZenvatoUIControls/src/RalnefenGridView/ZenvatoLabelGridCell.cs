	using Sage.DALRONO.RALNONO.Framework.UI.Controls;


	namespace Sage.Zenvato.UI.Controls.RalnefenGridView
	{
		/// <summary>
		/// Cell template of ZenvatoLabelGridColumn; it adds no behaviour to the base cell.
		/// </summary>
		public class ZenvatoLabelGridCell : SageLabelGridCell
		{
		}
	}
