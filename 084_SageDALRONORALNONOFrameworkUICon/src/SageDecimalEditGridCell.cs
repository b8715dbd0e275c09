using System;
using System.Globalization;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    /// <summary>
    /// Grid cell with a decimal editor. Negative and positive values can each be painted in their
    /// own colour, and display and edit text follow a currency or number format.
    /// </summary>
    public class SageDecimalEditGridCell : SageNumericEditGridCell<decimal, SageDecimalEdit, SageDecimalParser>, ISageDecimalEdit
    {
        private Sage.DALRONO.RALNONO.Framework.Common.SafeDelegate m_autoDecimalPositionChanged;
        private Sage.DALRONO.RALNONO.Framework.Common.SafeDelegate m_negativeColorChanged;
        private Sage.DALRONO.RALNONO.Framework.Common.SafeDelegate m_positiveColorChanged;
        private Sage.DALRONO.RALNONO.Framework.Common.SafeDelegate m_displayFormatModeChanged;
        private Sage.DALRONO.RALNONO.Framework.Common.SafeDelegate m_editFormatModeChanged;

        public SageDecimalEditGridCell()
        {
        }


        public override Type EditType
        {
            get { return typeof(SageDecimalEdit); }
        }


        /// <summary>
        /// This property defines the color of negative numbers. 
        /// If set to Color.Empty, color for negative numbers is determined by the host control.
        /// </summary>
        [Category("Appearance"), Description("optional color for negative numbers")]
        public Color NegativeColor
        {
            get
            {
                return InternalDecimalStyle.NegativeColor;
            }
            set
            {
                // The write and the event happen only on a real change, so assigning the same
                // colour raises nothing.
                if (InternalDecimalStyle.NegativeColor != value)
                {
                    // This runs before the write, so the value lands on the style that
                    // VerifyCustomStyle has prepared. The same order is used in every setter of
                    // this class.
                    VerifyCustomStyle();
                    InternalDecimalStyle.NegativeColor = value;
                    OnNegativeColorChanged(new EventArgs());
                }
            }
        }


        /// <summary>
        /// This property defines the color of positive numbers. 
        /// If set to Color.Empty, color for positive numbers is determined by the host control.
        /// </summary>
        [Category("Appearance"), Description("optional color for positive numbers")]
        public Color PositiveColor
        {
            get
            {
                return InternalDecimalStyle.PositiveColor;
            }
            set
            {
                if (InternalDecimalStyle.PositiveColor != value)
                {
                    VerifyCustomStyle();
                    InternalDecimalStyle.PositiveColor = value;
                    OnPositiveColorChanged(new EventArgs());
                }
            }
        }


        /// <summary>
        /// Automatic decimal point positioning.
        /// </summary>
        [Category("Appearance"), Description("automatic decimal positioning"), RefreshProperties(System.ComponentModel.RefreshProperties.All), DefaultValue(0)]
        public virtual uint AutoDecimalPosition
        {
            get
            {
                return InternalDecimalStyle.AutoDecimalPosition;
            }
            set
            {
                // The unsigned type means a negative position can never be assigned.
                if (InternalDecimalStyle.AutoDecimalPosition != value)
                {
                    VerifyCustomStyle();
                    InternalDecimalStyle.AutoDecimalPosition = value;
                    OnAutoDecimalPositionChanged(new EventArgs());
                }
            }
        }


        /// <summary>
        /// This enum defines which format settings - if any - to apply when the value is displayed
        /// </summary>
        [Category("Appearance"), Description("define which format rules to apply when displaying the value "), RefreshProperties(System.ComponentModel.RefreshProperties.All), DefaultValue(DecimalFormatMode.Numeric)]
        public DecimalFormatMode DisplayFormatMode
        {
            get
            {
                return InternalDecimalStyle.DisplayFormatMode;
            }
            set
            {
                if (InternalDecimalStyle.DisplayFormatMode != value)
                {
                    VerifyCustomStyle();
                    InternalDecimalStyle.DisplayFormatMode = value;
                    OnDisplayFormatModeChanged(new EventArgs());
                }
            }
        }


        /// <summary>
        /// This enum defines which format settings - if any - to apply when the value is displayed for editing
        /// </summary>
        [Category("Appearance"), Description("define which format rules to apply when editing the value "), RefreshProperties(System.ComponentModel.RefreshProperties.All), DefaultValue(DecimalFormatMode.Numeric)]
        public DecimalFormatMode EditFormatMode
        {
            get
            {
                return InternalDecimalStyle.EditFormatMode;
            }
            set
            {
                if (InternalDecimalStyle.EditFormatMode != value)
                {
                    VerifyCustomStyle();
                    InternalDecimalStyle.EditFormatMode = value;
                    OnEditFormatModeChanged(new EventArgs());
                }
            }
        }


        /// <summary>
        /// Raises the <see cref="AutoDecimalPositionChanged"/> event
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        protected virtual void OnAutoDecimalPositionChanged(EventArgs e)
        {
            // The handler list is copied to a local first. A remove on another path then cannot
            // null the field between the check and the Invoke.
            Sage.DALRONO.RALNONO.Framework.Common.SafeDelegate eh = m_autoDecimalPositionChanged;
            if (eh != null)
                eh.Invoke(new object[] { this, e });
        }


        /// <summary>
        /// Event is raised when <see cref="AutoDecimalPosition"/> value changes
        /// </summary>
        [Category("Property Changed"), Description("Event raised when AutoDecimalPosition value changes")]
        public event System.EventHandler AutoDecimalPositionChanged
        {
            add
            {
                // CombineUnique and Remove return the new list, so the field must be reassigned on
                // every add and remove.
                m_autoDecimalPositionChanged = Sage.DALRONO.RALNONO.Framework.Common.SafeDelegate.CombineUnique(m_autoDecimalPositionChanged, value);
            }
            remove
            {
                m_autoDecimalPositionChanged = Sage.DALRONO.RALNONO.Framework.Common.SafeDelegate.Remove(m_autoDecimalPositionChanged, value);
            }
        }


        /// <summary>
        /// Raises the <see cref="NegativeColorChanged"/> event
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        protected virtual void OnNegativeColorChanged(EventArgs e)
        {
            Sage.DALRONO.RALNONO.Framework.Common.SafeDelegate eh = m_negativeColorChanged;
            if (eh != null)
                eh.Invoke(new object[] { this, e });
            // The repaint comes after the handlers, so the paint uses the new colour and anything
            // the handlers changed.
            Invalidate();
        }


        /// <summary>
        /// Event is raised when the <see cref="NegativeColor"/> property value has changed.
        /// </summary>
        [Category("Property Changed"), Description("Event raised when the negative color changes")]
        public event EventHandler NegativeColorChanged
        {
            add
            {
                m_negativeColorChanged = Sage.DALRONO.RALNONO.Framework.Common.SafeDelegate.CombineUnique(m_negativeColorChanged, value);
            }
            remove
            {
                m_negativeColorChanged = Sage.DALRONO.RALNONO.Framework.Common.SafeDelegate.Remove(m_negativeColorChanged, value);
            }
        }


        /// <summary>
        /// Raises the <see cref="PositiveColorChanged"/> event
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        protected virtual void OnPositiveColorChanged(EventArgs e)
        {
            Sage.DALRONO.RALNONO.Framework.Common.SafeDelegate eh = m_positiveColorChanged;
            if (eh != null)
                eh.Invoke(new object[] { this, e });
            Invalidate();
        }


        /// <summary>
        /// Event is raised when the <see cref="PositiveColor"/> property value has changed.
        /// </summary>
        [Category("Property Changed"), Description("Event raised when the positive color changes")]
        public event EventHandler PositiveColorChanged
        {
            add
            {
                m_positiveColorChanged = Sage.DALRONO.RALNONO.Framework.Common.SafeDelegate.CombineUnique(m_positiveColorChanged, value);
            }
            remove
            {
                m_positiveColorChanged = Sage.DALRONO.RALNONO.Framework.Common.SafeDelegate.Remove(m_positiveColorChanged, value);
            }
        }


        /// <summary>
        /// Raises the <see cref="DisplayFormatModeChanged"/> event
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        protected virtual void OnDisplayFormatModeChanged(EventArgs e)
        {
            Sage.DALRONO.RALNONO.Framework.Common.SafeDelegate eh = m_displayFormatModeChanged;
            if (eh != null)
                eh.Invoke(new object[] { this, e });
            Invalidate();
        }


        /// <summary>
        /// Event is raised when the <see cref="SageDecimalEditGridCell.DisplayFormatMode"/> property value has changed.
        /// </summary>
        [Category("Property Changed"), Description("Event raised when the Display Format Mode changes")]
        public event EventHandler DisplayFormatModeChanged
        {
            add
            {
                m_displayFormatModeChanged = Sage.DALRONO.RALNONO.Framework.Common.SafeDelegate.CombineUnique(m_displayFormatModeChanged, value);
            }
            remove
            {
                m_displayFormatModeChanged = Sage.DALRONO.RALNONO.Framework.Common.SafeDelegate.Remove(m_displayFormatModeChanged, value);
            }
        }


        /// <summary>
        /// Raises the <see cref="SageDecimalEditGridCell.EditFormatModeChanged"/> event
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        protected virtual void OnEditFormatModeChanged(EventArgs e)
        {
            Sage.DALRONO.RALNONO.Framework.Common.SafeDelegate eh = m_editFormatModeChanged;
            if (eh != null)
                eh.Invoke(new object[] { this, e });
            Invalidate();
        }


        /// <summary>
        /// Event is raised when the <see cref="SageDecimalEditGridCell.EditFormatMode"/> property value has changed.
        /// </summary>
        [Category("Property Changed"), Description("Event raised when the Edit Format Mode changes")]
        public event EventHandler EditFormatModeChanged
        {
            add
            {
                m_editFormatModeChanged = Sage.DALRONO.RALNONO.Framework.Common.SafeDelegate.CombineUnique(m_editFormatModeChanged, value);
            }
            remove
            {
                m_editFormatModeChanged = Sage.DALRONO.RALNONO.Framework.Common.SafeDelegate.Remove(m_editFormatModeChanged, value);
            }
        }


        /// <summary>
        /// Paints a cell like <see cref="DataGridViewCell.Paint"/>.
        /// Handles the colors depending on the value (e.g. positive and negative values may have another color)
        /// </summary>
        /// <inheritdoc cref="DataGridViewCell.Paint"/>
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // The colouring below must be applied before base.Paint, because the base draws with
            // this cellStyle. A null or non-decimal value leaves the style as it is.
            if (value != null)
            {
                System.Nullable<decimal> d = value as System.Nullable<decimal>;
                if (d.HasValue)
                {
                    System.Nullable<decimal> n;
                    System.Nullable<decimal> m;
                    decimal zero;

                    // Zero counts as positive. With PositiveColor empty, a zero or positive value
                    // falls through to the negative branch, fails its < 0 test and keeps the host
                    // colour.
                    if (this.PositiveColor != System.Drawing.Color.Empty &&
                        (n = d) >= (m = zero = 0))
                    {
                        // The selection colour is set as well, so a selected row still shows the
                        // sign colour.
                        cellStyle.ForeColor = this.PositiveColor;
                        cellStyle.SelectionForeColor = this.PositiveColor;
                    }
                    else if (this.NegativeColor != System.Drawing.Color.Empty &&
                        (n = d) < (m = zero = 0))
                    {
                        cellStyle.ForeColor = this.NegativeColor;
                        cellStyle.SelectionForeColor = this.NegativeColor;
                    }
                }
            }
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
        }


        /// <inheritdoc cref="SageNumericEditGridCell{C, T, P}.ExtendedNumericStyle" />
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SageDecimalEditStyle ExtendedDecimalStyle
        {
            // The as cast yields null when the base style is not a SageDecimalEditStyle.
            // CreateExtendedStyle below keeps the type matching.
            get { return base.ExtendedStyle as SageDecimalEditStyle; }
            set { base.ExtendedStyle = value; }
        }


        internal SageDecimalEditStyle InternalDecimalStyle
        {
            get { return base.InternalStyle as SageDecimalEditStyle; }
            set { base.InternalStyle = value; }
        }


        /// <inheritdoc cref="SageGridCell.CreateExtendedStyle"/>
        public override SageTextBoxStyle CreateExtendedStyle()
        {
            // Every style created for this cell must be a SageDecimalEditStyle, or
            // InternalDecimalStyle and ExtendedDecimalStyle return null.
            return new SageDecimalEditStyle();
        }


        /// <inheritdoc cref="SageNumericEditGridCell{C, T, P}.ParserHints" />
        protected override NumberStyles ParserHints
        {
            get
            {
                // The parse rules follow EditFormatMode, not DisplayFormatMode, because the parser
                // reads what the user typed in the editor. Currency also accepts the culture's
                // currency symbol, for example "$1,234.50" under en-US.
                if (this.EditFormatMode == DecimalFormatMode.Currency)
                {
                    return System.Globalization.NumberStyles.Currency;
                }
                else if (this.EditFormatMode == DecimalFormatMode.Numeric)
                {
                    // Number accepts a sign, group separators and a decimal point, but no currency
                    // symbol.
                    return System.Globalization.NumberStyles.Number;
                }
                else
                {
                    // Any other mode accepts every NumberStyles element.
                    return System.Globalization.NumberStyles.Any;
                }
            }
        }
    }
}
