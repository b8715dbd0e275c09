	/*
	 * Decimal-edit grid column, hidden from the toolbox, whose cells default to
	 * ZenvatoDecimalEditGridCell and whose extended style is a ZenvatoDecimalEditStyle. The
	 * ZenvatoNumericFieldType property reads and writes that style through GetInternalStyle, and
	 * raises ZenvatoNumericFieldTypeChanged only when the value really changes. The field type
	 * also gates AutoDecimalPosition: writes to it and its designer serialization take effect only
	 * when the type is SystemDefault.
	 */
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using Sage.DALRONO.RALNONO.Framework.UI.Controls;
	using Sage.DALRONO.RALNONO.Framework.Common;

	namespace Sage.Zenvato.UI.Controls.RalnefenGridView
	{
		[ToolboxItem(false)]
		public class ZenvatoDecimalEditGridColumn : SageDecimalEditGridColumn
		{
			#region Constructors
			public ZenvatoDecimalEditGridColumn()
				: this(new ZenvatoDecimalEditGridCell())
			{
			}
			/// <summary>
			/// Lets derived columns supply their own cell template; the public constructor passes a
			/// new ZenvatoDecimalEditGridCell.
			/// </summary>
			protected ZenvatoDecimalEditGridColumn(System.Windows.Forms.DataGridViewCell newCellTemplate)
				: base (newCellTemplate)
			{
			}
			#endregion Constructors
			#region Properties
			
			[Category("Zenvato"), Description("Gets or sets Zenvato numeric field type"), DefaultValue(ZenvatoNumericFieldType.Standard)]
			public ZenvatoNumericFieldType ZenvatoNumericFieldType
			{
				get
				{
					// GetInternalStyle must return a ZenvatoDecimalEditStyle, or this access
					// throws.
					return this.InternalZenvatoDecimalStyle.ZenvatoNumericFieldType;
				}
				set
				{
					// Comparing first means setting the current value again neither touches the
					// style nor raises the event.
					if (this.InternalZenvatoDecimalStyle.ZenvatoNumericFieldType != value)
					{
						this.InternalZenvatoDecimalStyle.ZenvatoNumericFieldType = value;
						this.OnZenvatoNumericFieldTypeChanged(EventArgs.Empty);
					}
				}
			}

			[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			public ZenvatoDecimalEditStyle ExtendedZenvatoDecimalStyle
			{
				get
				{
					return this.ExtendedStyle as ZenvatoDecimalEditStyle;
				}
				set
				{
					this.ExtendedStyle = value;
				}
			}

			[Browsable(false)]
			internal ZenvatoDecimalEditStyle InternalZenvatoDecimalStyle
			{				
				get
				{
					return (this.GetInternalStyle() as ZenvatoDecimalEditStyle);
				}
			}
			#endregion Properties

			#region Methods
			/// <summary>
			/// Overridden so the extended style is a ZenvatoDecimalEditStyle;
			/// ExtendedZenvatoDecimalStyle yields null for any other style type.
			/// </summary>
			public override SageTextBoxStyle CreateExtendedStyle()
			{
				return new ZenvatoDecimalEditStyle();
			}
			#endregion  Methods
			#region Events

			/// <summary>
			/// Backing store for ZenvatoNumericFieldTypeChanged; it is null until a handler is
			/// added.
			/// </summary>
			SafeDelegate m_zenvatoNumericFieldTypeChanged;

			[Category("Property Changed"), Description("Event raised when ZenvatoNumericFieldType value changes")]
			public event EventHandler ZenvatoNumericFieldTypeChanged
			{
				add
				{
					this.m_zenvatoNumericFieldTypeChanged = SafeDelegate.CombineUnique(this.m_zenvatoNumericFieldTypeChanged, value);
				}
				remove
				{
					this.m_zenvatoNumericFieldTypeChanged = SafeDelegate.Remove(this.m_zenvatoNumericFieldTypeChanged, value);
				}
			}

			protected virtual void OnZenvatoNumericFieldTypeChanged(System.EventArgs e)
			{
				SafeDelegate eventDeleg = this.m_zenvatoNumericFieldTypeChanged;
				if (eventDeleg != null)
				{
					eventDeleg.Invoke(this, e);
				}
			}
			
			public override uint AutoDecimalPosition
			{
				get
				{
					return base.AutoDecimalPosition;
				}
				set
				{
					// Writes are dropped silently unless the field type is SystemDefault; with
					// Standard, for example, setting 3 leaves the base value unchanged.
					if (ZenvatoNumericFieldType == ZenvatoNumericFieldType.SystemDefault)
					{
						base.AutoDecimalPosition = value;
					}
				}
			}

			/// <summary>
			/// Keeps the designer from writing AutoDecimalPosition unless the setter would accept
			/// it, matching the SystemDefault gate above.
			/// </summary>
			protected virtual bool ShouldSerializeAutoDecimalPosition()
			{
				return (ZenvatoNumericFieldType == ZenvatoNumericFieldType.SystemDefault);
			}
			#endregion Events
		}
	}
