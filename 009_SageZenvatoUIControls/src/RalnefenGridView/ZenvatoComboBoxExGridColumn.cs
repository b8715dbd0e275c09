	using System.ComponentModel ;
	using System.Resources;
	using System.Windows.Forms;
	using System.ComponentModel.Design;
	using System.ComponentModel.Design.Serialization;

	using Sage.DALRONO.RALNONO.Framework.UI.Controls ;
	using Sage.DALRONO.RALNONO.Framework.Common;
	using Sage.Zenvato.Common;

	namespace Sage.Zenvato.UI.Controls.RalnefenGridView
	{
		/// <summary>
		/// Hidden from the toolbox. The cell template is ZenvatoComboBoxExGridCell, or a derived
		/// cell given to the protected constructor.
		/// </summary>
		[ToolboxItem(false)]
		public class ZenvatoComboBoxExGridColumn : SageComboBoxExGridColumn, ISageComboBoxEx, ISageTextBox
		{			
			#region Constructors
			public ZenvatoComboBoxExGridColumn()
				: base(new ZenvatoComboBoxExGridCell())
			{
			}
			protected ZenvatoComboBoxExGridColumn(ZenvatoComboBoxExGridCell cellObject)	: base(cellObject)
			{
			}
			#endregion Constructors

			#region Methods
			/// <summary>
			/// No fields of its own, so the base clone is complete.
			/// </summary>
			public override object Clone()
			{
				return (base.Clone() as ZenvatoComboBoxExGridColumn);
			}
			#endregion Methods
		}
	}
