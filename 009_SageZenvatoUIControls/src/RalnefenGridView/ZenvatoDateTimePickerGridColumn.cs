	using System;

	using Sage.DALRONO.RALNONO.Framework.UI.Controls;

	namespace Sage.Zenvato.UI.Controls.RalnefenGridView
	{
		/// <summary>
		/// Class manage a Zenvato grid with Zenvato Data Picker ablity.
		/// </summary>
		/// <remarks>This object uses ZenvatoDateTimePickerGridCell cells to store Zenvato DataPicker value.</remarks>
		public class ZenvatoDateTimePickerGridColumn : SageDateTimePickerGridColumn, ISageDateTimePicker, ISageDateEdit, ISageParsedTextBox<DateTime>, ISageFormattedTextBox, ISageTextBox
		{
			#region Constructors
			/// <summary>
			/// (Default) Initializes a new instance of the <see cref="ZenvatoDateTimePickerGridColumn"/> class.
			/// </summary>
			public ZenvatoDateTimePickerGridColumn()
				:base(new ZenvatoDateTimePickerGridCell())	{}
			#endregion Constructors
			#region Methods
			#region Clone

			/// <summary>
			/// Creates an exact copy of this column.
			/// </summary>
			/// <returns>An object that can be cast to a <see cref="DataGridViewColumn"/>.</returns>
			/// <remarks>Allow to clone a object in design mode.</remarks>
			public override object Clone()
			{
				// This class declares no fields, so the base clone already holds its whole state.
				// The cast gives null if the base returns another type.
				return (base.Clone() as ZenvatoDateTimePickerGridColumn);
			}
			#endregion Clone
			#endregion Methods
		}
	}
