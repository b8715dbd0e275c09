using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using System;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    /// <summary>
    /// column for editing positive and negative decimal values
    /// </summary>
    [ToolboxItem(false)]
    public class SageDecimalEditGridColumn : SageNumericEditGridColumn<decimal, SageDecimalParser>, ISageDecimalEdit
    {
        /// <summary>
        /// The protected constructor lets subclasses supply their own cell template while keeping
        /// the right-aligned default.
        /// </summary>
        protected SageDecimalEditGridColumn(DataGridViewCell newCellTemplate)
            : base(newCellTemplate)
        {
            //decimal editor defaults to Right
            this.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SageDecimalEditGridColumn"/> class.
        /// </summary>
        public SageDecimalEditGridColumn()
            : this(new SageDecimalEditGridCell()) { }

        /// <summary>
        /// get/set the decimal editor style for the column
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SageDecimalEditStyle ExtendedDecimalStyle
        {
            get
            {
                // Yields null when the assigned extended style is not a SageDecimalEditStyle.
                return this.ExtendedStyle as SageDecimalEditStyle;
            }
            set
            {
                this.ExtendedStyle = value;
            }
        }

        /// <summary>
        /// for internal use
        /// </summary>
        [Browsable(false)]
        internal SageDecimalEditStyle InternalDecimalStyle
        {
            get
            {
                // The decimal properties below dereference this without a null check, so it must
                // hold a SageDecimalEditStyle.
                return this.InternalStyle as SageDecimalEditStyle;
            }
            set
            {
                this.InternalStyle = value;
            }
        }

        /// <summary>
        /// override to create the decimal edit style
        /// </summary>
        /// <returns></returns>
        public override SageTextBoxStyle CreateExtendedStyle()
        {
            // Overriding this factory makes the column's styles SageDecimalEditStyle, which
            // InternalDecimalStyle relies on.
            return new SageDecimalEditStyle();
        }
        /// <summary>
        /// color for negative numbers
        /// </summary>
        [Category("Appearance"),
        Description("optional color for negative numbers")]
        public System.Drawing.Color NegativeColor
        {
            get
            {
                return this.InternalDecimalStyle.NegativeColor;
            }
            set
            {
                // The event and the repaint happen only on a real change, so an unchanged value
                // does not redraw the column.
                if (this.InternalDecimalStyle.NegativeColor != value)
                {
                    this.InternalDecimalStyle.NegativeColor = value;
                    this.OnNegativeColorChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// color for positive numbers
        /// </summary>
        [Category("Appearance"),
        Description("optional color for positive numbers")]
        public System.Drawing.Color PositiveColor
        {
            get
            {
                return this.InternalDecimalStyle.PositiveColor;
            }
            set
            {
                if (this.InternalDecimalStyle.PositiveColor != value)
                {
                    this.InternalDecimalStyle.PositiveColor = value;
                    this.OnPositiveColorChanged(new EventArgs());
                }
            }
        }

        #region ISageDecimalEdit members
        /// <summary>
        /// force decimal positioning to a certain number decimal digits after the decimal point 
        /// </summary>
        [Category("Appearance"),
        RefreshProperties(RefreshProperties.All),
        DefaultValue((UInt32) 0),
        Description("automatic decimal positioning")
        ]
        public virtual uint AutoDecimalPosition
        {
            get
            {
                return this.InternalDecimalStyle.AutoDecimalPosition;
            }
            set
            {
                // Zero is the declared default; any change raises the event and repaints, because
                // displayed values depend on this setting.
                if (this.InternalDecimalStyle.AutoDecimalPosition != value)
                {
                    this.InternalDecimalStyle.AutoDecimalPosition = value;
                    this.OnAutoDecimalPositionChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// define which format rules to apply when displaying the value 
        /// </summary>
        [Category("Appearance"),
        RefreshProperties(RefreshProperties.All),
        Description("define which format rules to apply when displaying the value "),
        DefaultValue(DecimalFormatMode.Numeric)
        ]
        public DecimalFormatMode DisplayFormatMode
        {
            get
            {
                return this.InternalDecimalStyle.DisplayFormatMode;
            }
            set
            {
                // A changed display mode repaints the column through the change handler.
                if (this.InternalDecimalStyle.DisplayFormatMode != value)
                {
                    this.InternalDecimalStyle.DisplayFormatMode = value;
                    this.OnDisplayFormatModeChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// define which format rules to apply when editing the value 
        /// </summary>
        [Category("Appearance"),
        RefreshProperties(RefreshProperties.All),
        Description("define which format rules to apply when editing the value "),
        DefaultValue(DecimalFormatMode.Numeric)
        ]
        public DecimalFormatMode EditFormatMode
        {
            get
            {
                return this.InternalDecimalStyle.EditFormatMode;
            }
            set
            {
                if (this.InternalDecimalStyle.EditFormatMode != value)
                {
                    // A changed edit mode also triggers a repaint even though it governs editing.
                    this.InternalDecimalStyle.EditFormatMode = value;
                    this.OnEditFormatModeChanged(new EventArgs());
                }
            }
        }



        // AutoDecimalPosition
        SafeDelegate m_autoDecimalPositionChanged;
        /// <summary>
        /// protected method to signal that the property has changed
        /// </summary>
        /// <param name="e">
        /// the event for the property changed for AutoDecimalPosition
        /// </param>
        protected virtual void OnAutoDecimalPositionChanged(EventArgs e)
        {
            // Copying the field to a local first means a handler removed on another thread between
            // the check and the call cannot leave a null reference.
            SafeDelegate eventHandler = m_autoDecimalPositionChanged;
            if (eventHandler != null)
                eventHandler.Invoke(new object[] { this, e });

            // Invalidate runs after the handlers, so the repaint reflects any further changes they
            // make, and it runs even when nobody has subscribed.
            this.Invalidate();
        }

        /// <summary>
        /// called when the AutoDecimalPosition value changed
        /// </summary>
        [Category("Property Changed"),
        Description("Event raised when AutoDecimalPosition value changes")]
        public event EventHandler AutoDecimalPositionChanged
        {
            // CombineUnique keeps one copy of each handler, so repeated subscription runs it only
            // once.
            add { m_autoDecimalPositionChanged = SafeDelegate.CombineUnique(m_autoDecimalPositionChanged, value); }
            remove { m_autoDecimalPositionChanged = SafeDelegate.Remove(m_autoDecimalPositionChanged, value); }
        }

        // NegativeColor
        SafeDelegate m_negativeColorChanged;
        /// <summary>
        /// protected method to signal that the property has changed
        /// </summary>
        /// <param name="e">
        /// the event for the property changed for NegativeColor
        /// </param>
        protected virtual void OnNegativeColorChanged(EventArgs e)
        {
            SafeDelegate eventHandler = m_negativeColorChanged;
            if (eventHandler != null)
                eventHandler.Invoke(new object[] { this, e });

            // The repaint is needed so existing negative values take on the new colour.
            this.Invalidate();
        }

        /// <summary>
        /// called then the Negative color changed
        /// </summary>
        [Category("Property Changed"),
        Description("Event raised when the negative color changes")]
        public event EventHandler NegativeColorChanged
        {
            add { m_negativeColorChanged = SafeDelegate.CombineUnique(m_negativeColorChanged, value); }
            remove { m_negativeColorChanged = SafeDelegate.Remove(m_negativeColorChanged, value); }
        }

        // PositiveColor
        SafeDelegate m_positiveColorChanged;
        /// <summary>
        /// protected method to signal that the property has changed
        /// </summary>
        /// <param name="e">
        /// the event for the property changed for PositiveColor
        /// </param>
        protected virtual void OnPositiveColorChanged(EventArgs e)
        {
            SafeDelegate eventHandler = m_positiveColorChanged;
            if (eventHandler != null)
                eventHandler.Invoke(new object[] { this, e });
            
            // The repaint is needed so existing positive values take on the new colour.
            this.Invalidate();
        }

        /// <summary>
        /// called then the positive color changed
        /// </summary>
        [Category("Property Changed"),
        Description("Event raised when the positive color changes")]
        public event EventHandler PositiveColorChanged
        {
            add { m_positiveColorChanged = SafeDelegate.CombineUnique(m_positiveColorChanged, value); }
            remove { m_positiveColorChanged = SafeDelegate.Remove(m_positiveColorChanged, value); }
        }

        // DisplayFormatMode
        SafeDelegate m_displayFormatModeChanged;
        /// <summary>
        /// protected method to signal that the property has changed
        /// </summary>
        /// <param name="e">
        /// the event for the property changed for DisplayFormatMode
        /// </param>
        protected virtual void OnDisplayFormatModeChanged(EventArgs e)
        {
            SafeDelegate eventHandler = m_displayFormatModeChanged;
            if (eventHandler != null)
                eventHandler.Invoke(new object[] { this, e });
            
            // The repaint shows the cells in the new display format.
            this.Invalidate();
        }

        /// <summary>
        /// called when the Display Format Mode Changed
        /// </summary>
        [Category("Property Changed"),
        Description("Event raised when the Display Format Mode changes")]
        public event EventHandler DisplayFormatModeChanged
        {
            add { m_displayFormatModeChanged = SafeDelegate.CombineUnique(m_displayFormatModeChanged, value); }
            remove { m_displayFormatModeChanged = SafeDelegate.Remove(m_displayFormatModeChanged, value); }
        }

        // EditFormatMode
        SafeDelegate m_editFormatModeChanged;
        /// <summary>
        /// protected method to signal that the property has changed
        /// </summary>
        /// <param name="e">
        /// the event for the property changed for EditFormatMode
        /// </param>
        protected virtual void OnEditFormatModeChanged(EventArgs e)
        {
            SafeDelegate eventHandler = m_editFormatModeChanged;
            if (eventHandler != null)
                eventHandler.Invoke(new object[] { this, e });

            // The repaint runs after the handlers, as in the other change methods.
            this.Invalidate();
        }

        /// <summary>
        /// called when the Edit Format Mode Changed
        /// </summary>
        [Category("Property Changed"),
        Description("Event raised when the Edit Format Mode changes")]
        public event EventHandler EditFormatModeChanged
        {
            add { m_editFormatModeChanged = SafeDelegate.CombineUnique(m_editFormatModeChanged, value); }
            remove { m_editFormatModeChanged = SafeDelegate.Remove(m_editFormatModeChanged, value); }   
        }
        #endregion
    }
}
