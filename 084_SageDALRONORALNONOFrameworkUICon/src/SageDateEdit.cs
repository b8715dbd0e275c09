/*
 * Provides a date and time text box built on the parsed text box base, whose limits and display
 * and edit formats are stored in a SageDateEditStyle reached through InternalDateStyle. While the
 * whole text is selected and the current format is not Time, '+' and '-', the Up and Down keys and
 * the mouse wheel each move the value by one day through AddDaysInternal. AddDaysInternal throws
 * ArgumentOutOfRangeException when the result falls outside MinDate..MaxDate, so the handlers
 * leave the value as it was and notify the user instead. WndProc catches wheel messages itself and
 * routes them to OnMouseWheel. Once the base validation passes, OnValidatingParsedValue rejects
 * values outside the same range and records a range-violation problem.
 */
namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Globalization;
    using Sage.DALRONO.RALNONO.Framework.Common;

    #region SageDateEdit2

    /// <summary>
    /// A Sage formatted + parsed text box for entering Dates + Times
    /// </summary>
    [Description("Sage Date Edit Control")]
    [DesignTimeVisible(true)]
    public class SageDateEdit : SageParsedTextBox<DateTime, SageDateParser>, ISageDateEdit
    {
        #region Windows API Constants

        /// <summary>
        /// Message number that WndProc tests for, so that wheel messages are handled here before
        /// the base window procedure sees them.
        /// </summary>
        private const int WM_MOUSEWHEEL = 0x020A;

        #endregion

        #region Member Variables

        /// <summary>
        /// Handler lists behind the four property-changed events; each is null until a handler is
        /// added, which is why every On method checks for null before invoking.
        /// </summary>
        private SafeDelegate m_displayDateFormatChanged;
        private SafeDelegate m_editDateFormatChanged;
        private SafeDelegate m_minDateChanged;
        private SafeDelegate m_maxDateChanged;
        /// <summary>
        /// Container released in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #endregion

        #region Construction

        /// <summary>
        /// Creates a new SageDateEdit control
        /// </summary>
        public SageDateEdit()
            : base()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        [Category("Behavior")]
        [Description("the minimum DateTime value of this control")]
        [Localizable(false)]
        [DefaultValue(null)]
        public DateTime? MinDate
        {
            get { return InternalDateStyle.MinDate; }
            set
            {
                // The event is raised only when the stored value actually changes, so assigning
                // the same date twice raises it once. The lifted != also treats null to a date,
                // and a date to null, as a change.
                if (InternalDateStyle.MinDate != value)
                {
                    // The limit lives in the shared style object, which is also read by
                    // AddDaysInternal and OnValidatingParsedValue.
                    InternalDateStyle.MinDate = value;
                    OnMinDateChanged(new EventArgs());
                }
            }
        }

        [Category("Behavior")]
        [Description("the maximum DateTime value of this control")]
        [Localizable(false)]
        [DefaultValue(null)]
        public DateTime? MaxDate
        {
            get { return InternalDateStyle.MaxDate; }
            set
            {
                // Works the same way as MinDate: compare first, store in the style, then raise
                // MaxDateChanged only on a real change.
                if (InternalDateStyle.MaxDate != value)
                {
                    InternalDateStyle.MaxDate = value;
                    OnMaxDateChanged(new EventArgs());
                }
            }
        }

        [Category("Appearance")]
        [Description("the format to use when displaying the date when the control does not have focus")]
        [Localizable(false)]
        public DateTimePickerFormat DisplayDateFormat
        {
            get { return InternalDateStyle.DisplayDateFormat; }
            set
            {
                // The change handler also refreshes the control, so the new display format shows
                // without waiting for another repaint.
                if (InternalDateStyle.DisplayDateFormat != value)
                {
                    InternalDateStyle.DisplayDateFormat = value;
                    OnDisplayDateFormatChanged(new EventArgs());
                }
            }
        }

        [Category("Appearance")]
        [Description("the format to use when displaying the date when the control has focus")]
        [Localizable(false)]
        public DateTimePickerFormat EditDateFormat
        {
            get { return InternalDateStyle.EditDateFormat; }
            set
            {
                // Which of the two formats is in use depends on focus; see CurrentFormatMode.
                if (InternalDateStyle.EditDateFormat != value)
                {
                    InternalDateStyle.EditDateFormat = value;
                    OnEditDateFormatChanged(new EventArgs());
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public DateTimeFormatInfo EditDateFormatProvider
        {
            // The as cast returns null when the edit provider that is set is not a
            // DateTimeFormatInfo.
            get { return this.EditFormatProvider as DateTimeFormatInfo; }
            set { this.EditFormatProvider = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public DateTimeFormatInfo DisplayDateFormatProvider
        {
            // Also returns null when the display provider is any other kind of IFormatProvider.
            get { return this.DisplayFormatProvider as DateTimeFormatInfo; }
            set { this.DisplayFormatProvider = value; }
        }

        // To determine whether to serialize we'll work out whether the TextAlign
        // property is at the default value.
        protected bool ShouldSerializeTextAlign()
        {
            // Serialized only when it differs from Left, the value the constructor sets.
            return TextAlign != HorizontalAlignment.Left;
        }

        #endregion

        #region Events

        [Category("Property Changed")]
        [Description("Event raised when The Display format changes")]
        public event EventHandler DisplayDateFormatChanged
        {
            // Adding and removing go through SafeDelegate helpers rather than the usual multicast
            // delegate fields.
            add { m_displayDateFormatChanged = SafeDelegate.CombineUnique(m_displayDateFormatChanged, value); }
            remove { m_displayDateFormatChanged = SafeDelegate.Remove(m_displayDateFormatChanged, value); }
        }

        protected virtual void OnDisplayDateFormatChanged(EventArgs args)
        {
            // Handlers receive the sender and the arguments packed into one object array, in the
            // order of an EventHandler signature.
            if (m_displayDateFormatChanged != null)
                m_displayDateFormatChanged.Invoke(new object[] { this, args });

            // The repaint happens even when no handler is attached.
            this.Refresh();
        }

        [Category("Property Changed")]
        [Description("Event raised when The Edit format changes")]
        public event EventHandler EditDateFormatChanged
        {
            add { m_editDateFormatChanged = SafeDelegate.CombineUnique(m_editDateFormatChanged, value); }
            remove { m_editDateFormatChanged = SafeDelegate.Remove(m_editDateFormatChanged, value); }
        }

        protected virtual void OnEditDateFormatChanged(EventArgs args)
        {
            if (m_editDateFormatChanged != null)
                m_editDateFormatChanged.Invoke(new object[] { this, args });

            this.Refresh();
        }

        [Category("Property Changed")]
        [Description("Event raised when the minimum date changes")]
        public event EventHandler MinDateChanged
        {
            add { m_minDateChanged = SafeDelegate.CombineUnique(m_minDateChanged, value); }
            remove { m_minDateChanged = SafeDelegate.Remove(m_minDateChanged, value); }
        }

        protected virtual void OnMinDateChanged(EventArgs args)
        {
            // Unlike the format handlers, nothing is repainted here, because a new limit does not
            // change how the text looks.
            if (m_minDateChanged != null)
                m_minDateChanged.Invoke(new object[] { this, args });
        }

        [Category("Property Changed")]
        [Description("Event raised when the maximum date changes")]
        public event EventHandler MaxDateChanged
        {
            add { m_maxDateChanged = SafeDelegate.CombineUnique(m_maxDateChanged, value); }
            remove { m_maxDateChanged = SafeDelegate.Remove(m_maxDateChanged, value); }
        }

        protected virtual void OnMaxDateChanged(EventArgs args)
        {
            if (m_maxDateChanged != null)
                m_maxDateChanged.Invoke(new object[] { this, args });
        }

        #endregion

        #region Protected Definitions

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SageDateEditStyle ExtendedDateStyle
        {
            // The as cast yields null unless the style is a SageDateEditStyle; CreateExtendedStyle
            // supplies that type.
            get { return this.ExtendedStyle as SageDateEditStyle; }
            set { this.ExtendedStyle = value; }
        }

        internal SageDateEditStyle InternalDateStyle
        {
            // Backing store for MinDate, MaxDate, DisplayDateFormat and EditDateFormat.
            get { return this.InternalStyle as SageDateEditStyle; }
            set { this.InternalStyle = value; }
        }

        protected DateTimePickerFormat CurrentFormatMode
        {
            // Focused selects the edit format, unfocused the display format. For example,
            // EditDateFormat Short and DisplayDateFormat Long give Short while the user is typing
            // and Long afterwards.
            get { return this.Focused ? this.EditDateFormat : this.DisplayDateFormat; }
        }

        protected override IFormatProvider DefaultDisplayFormatProvider
        {
            // Both defaults follow the application's current culture at the moment they are read,
            // not when the control was created.
            get { return System.Windows.Forms.Application.CurrentCulture.DateTimeFormat; }
        }

        protected override IFormatProvider DefaultEditFormatProvider
        {
            get { return System.Windows.Forms.Application.CurrentCulture.DateTimeFormat; }
        }

        protected override ISageParser<DateTime> DefaultParser
        {
            get
            {
                // The check runs on every read, so the parser chosen depends on focus at that
                // moment: in Time mode a SageTimeParser is returned, and otherwise the base date
                // parser.
                if (CurrentFormatMode == DateTimePickerFormat.Time)
                    return new SageTimeParser();

                return base.DefaultParser;
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// When the whole text is selected, '+' and '-' move the date
        /// one day forward or back.
        /// If the result is out of range, we beep!
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);

            // The requirement that all text be selected keeps '+' and '-' usable as ordinary
            // characters during partial editing. Empty text also passes, because 0 == 0.
            if (Enabled == true && this.SelectionLength == this.Text.Length)
            {
                try
                {
                    if (CurrentFormatMode != DateTimePickerFormat.Time)
                    {
                        if (e.KeyChar == '+')
                        {
                            // AddDaysInternal throws before this assignment when the result is out
                            // of range, so NullableValue keeps its old value in that case.
                            this.NullableValue = AddDaysInternal(1.0);
                            // Reselecting all the text keeps the condition above true, so repeated
                            // presses go on stepping.
                            SelectAll();
                            e.Handled = true;
                        }
                        else if (e.KeyChar == '-')
                        {
                            this.NullableValue = AddDaysInternal(-1.0);
                            SelectAll();
                            e.Handled = true;
                        }
                    }
                }
                catch (ArgumentOutOfRangeException)
                {
                    // The key is swallowed even on failure, so '+' or '-' is never inserted into a
                    // fully selected date.
                    e.Handled = true;
                    // The user is notified, with a beep only when ControlValidationMode includes
                    // the Beep flag.
                    SageControlUserNotificationManager.Instance.Notify(this, (ControlValidationMode & ValidationMode.Beep) == ValidationMode.Beep, false);
                }
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Same stepping as OnKeyPress, but on Up and Down, which never produce a KeyPress
            // character.
            if (Enabled == true && this.SelectionLength == Text.Length)
            {
                try
                {
                    if (CurrentFormatMode != DateTimePickerFormat.Time)
                    {
                        if (e.KeyCode == Keys.Up)
                        {
                            this.NullableValue = AddDaysInternal(1.0);
                            SelectAll();
                            e.Handled = true;
                            // SuppressKeyPress also stops the key from reaching OnKeyPress and the
                            // native edit control.
                            e.SuppressKeyPress = true;
                        }
                        else if (e.KeyCode == Keys.Down)
                        {
                            this.NullableValue = AddDaysInternal(-1.0);
                            SelectAll();
                            e.Handled = true;
                            e.SuppressKeyPress = true;
                        }
                    }
                }
                catch (ArgumentOutOfRangeException)
                {
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    SageControlUserNotificationManager.Instance.Notify(this, (ControlValidationMode & ValidationMode.Beep) == ValidationMode.Beep, false);
                }
            }
        }

        /// <summary>
        /// We need to intercept mouse wheel events to increment / decrement
        /// the date.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);

            // Steps only when the pointer, taken in screen coordinates, lies over the control's
            // client area and the whole text is selected.
            if (Enabled && this.RectangleToScreen(this.ClientRectangle).Contains(e.Location)
                && this.SelectionLength == Text.Length)
            {
                try
                {
                    if (CurrentFormatMode != DateTimePickerFormat.Time)
                    {
                        // Only the sign of Delta counts: one notch or several both move by exactly
                        // one day.
                        if (e.Delta > 0)
                        {
                            this.NullableValue = AddDaysInternal(1.0);
                            SelectAll();
                        }
                        else if (e.Delta < 0)
                        {
                            this.NullableValue = AddDaysInternal(-1.0);
                            SelectAll();
                        }
                    }
                }
                catch (ArgumentOutOfRangeException)
                {
                    // Unlike the key handlers, there is no Handled flag to set here; only the
                    // notification is issued.
                    SageControlUserNotificationManager.Instance.Notify(this, (ControlValidationMode & ValidationMode.Beep) == ValidationMode.Beep, false);
                }
            }
        }

        /// <summary>
        /// We need to intercept mouse wheel events that have focus and bubble up to parent
        /// to tick us.
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            // Wheel messages are intercepted here so they are handled before the base window
            // procedure runs.
            if (m.Msg == WM_MOUSEWHEEL)
            {
                // The low 32 bits of WParam are taken as an int and used as the wheel delta; only
                // its sign is tested later in OnMouseWheel.
                int wheelData = unchecked((int)m.WParam.ToInt64());

                // LParam carries the pointer position in screen coordinates: x in the low 16 bits
                // and y in the high 16 bits. For example, 0x00C80064 gives x = 100 and y = 200.
                int xPos = m.LParam.ToInt32() & 0xFFFF;
                int yPos = (m.LParam.ToInt32() >> 16) & 0xFFFF;

                MouseEventArgs e = new MouseEventArgs(System.Windows.Forms.MouseButtons.None, 0, xPos, yPos, wheelData);
                // This is the same test OnMouseWheel applies, so the message is only claimed when
                // stepping is possible.
                if (Enabled && this.RectangleToScreen(this.ClientRectangle).Contains(e.Location)
                     && this.SelectionLength == Text.Length)
                {
                    OnMouseWheel(e);
                    // Setting Result to 1 marks the message as handled, so the check below skips
                    // the base window procedure and the wheel is not also processed by default
                    // handling.
                    m.Result = new System.IntPtr(1);
                }
            }

            if (m.Result.ToInt32() != 1)
                base.WndProc(ref m);
        }

        /// <summary>
        /// Checks the new input value is within range when the YourValue property changes
        /// </summary>
        /// <param name="e">a CancelEventArgs argument</param>
        protected override void OnValidatingParsedValue(CancelEventArgs e)
        {
            base.OnValidatingParsedValue(e);

            if (!e.Cancel)
            {
                // Range checking is skipped when the value is null or no limit is set. The lifted
                // comparisons below are false whenever their limit is null.
                if (NullableValue != null && (MaxDate != null || MinDate != null))
                {
                    // Example: with MinDate 1 Jan 2020, MaxDate null and a value of 31 Dec 2019,
                    // the first clause is false and the second is true, so validation is
                    // cancelled.
                    e.Cancel = (MaxDate != null && NullableValue > MaxDate) ||
                                    (MinDate != null && NullableValue < MinDate);

                    // The problem records the rejected value together with both limits, either of
                    // which may be null.
                    if (e.Cancel)
                        YourValidationProblem = new Sage.DALRONO.RALNONO.Framework.DataTypes.ValidationProblemRangeViolation<DateTime>(DataTypes.ValidationResult.MaxMinViolation, NullableValue.Value, MinDate, MaxDate);
                }
            }
        }

        /// <summary>
        /// This is a legacy function that now builds upon the functionality of the sage parser.
        /// </summary>
        /// <param name="days"></param>
        /// <returns></returns>
        DateTime? AddDaysInternal(double days)
        {
            // The current value is preferred. If it is null, the text is parsed with the provider
            // for the current mode; if that still leaves d null, null is returned.
            DateTime? d = this.NullableValue;

            if (d == null)
                this.TryParse(Text, CurrentFormatProvider, out d);

            if (d != null)
            {
                // DateTime.AddDays throws ArgumentOutOfRangeException by itself when the result
                // would pass DateTime.MinValue or MaxValue, and the callers catch that the same
                // way.
                d = d.Value.AddDays(days);

                // Example: with MaxDate 31 Jan and a value of 31 Jan, +1 gives 1 Feb, which is
                // greater than MaxDate, so this throws and the caller leaves the value unchanged.
                if ((MaxDate != null && d > MaxDate) || (MinDate != null && d < MinDate))
                    throw new ArgumentOutOfRangeException();
            }

            return d;
        }

        public override SageTextBoxStyle CreateExtendedStyle()
        {
            // Supplies the style type that ExtendedDateStyle and InternalDateStyle cast to; any
            // other type would make those casts return null.
            return new SageDateEditStyle();
        }

        #endregion
        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            // The components container is released only on an explicit Dispose, not from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SageDateEdit
            // 
            this.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ResumeLayout(false);

        }

        #endregion Component Designer generated code
    }

    #endregion
}
