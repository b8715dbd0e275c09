#region USING_DIRECTIVES

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Globalization;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;

#endregion

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    /// <summary>
    /// Generic implementation of our SageNumericEdit class. It presumes that we use a generic 
    /// SageUnisgnedIntegerEditParser interface between this control and the underlying PartnerIntegerTextBox.
    /// This control can be used for any unsigned integer type which imlements IComparable and supports type casting.
    /// </summary>
    /// <typeparam name="T">any type that implements IComparable and supports type casting</typeparam>
	/// <typeparam name="P">A class which implements ISageIntegerParser</typeparam>
    public class SageUnsignedIntegerEdit<T, P> : SageNumericEdit<T, P>, ISageIntegerEdit
        where T : struct, IComparable<T>
        where P : class, ISageNumericParser<T>, new()
    {
        #region EVENTS

        private SafeDelegate m_displayFormatModeChanged = null;
        private SafeDelegate m_editFormatModeChanged = null;
        #endregion


        #region PUBLIC CREATORS

		/// <summary>
		/// Constructor
		/// </summary>
        public SageUnsignedIntegerEdit()
            : base()
		{
			// Numbers read right-aligned, so the default alignment is set here rather than being
			// left to the base textbox.
			this.TextAlign = HorizontalAlignment.Right;
		}
        #endregion

        #region PROPERTIES

		/// <summary>
		/// Cast of Style as SageUnsignedIntegerEditStyle class. Suppressed in property grid.
		/// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public SageUnsignedIntegerEditStyle<T> ExtendedUIntStyle
        {
            get
            {
                // Yields null when ExtendedStyle is absent or of another type; callers must check
                // before using it.
                return ExtendedStyle as SageUnsignedIntegerEditStyle<T>;
            }
        }
		/// <summary>
		/// Gets or sets the format mode in which the value will be displayed.
		/// Int Properties appear in their own category.
		/// </summary>
        [Category("Appearance")]
        [RefreshProperties(RefreshProperties.All)]
        [Description("define which format rules to apply when displaying the value ")]
        [DefaultValue(IntegerFormatMode.Unformatted)]
		public IntegerFormatMode DisplayFormatMode
		{
			get { return this.InternalUIntStyle.DisplayFormatMode; }
			set 
			{
                // The event fires and Refresh runs only on a real change, so assigning the same
                // mode again causes no redraw.
                if (this.InternalUIntStyle.DisplayFormatMode != value)
                {
                    this.InternalUIntStyle.DisplayFormatMode = value;
                    OnDisplayFormatModeChanged(new EventArgs());
                }
			}
		}
		/// <summary>
		/// Gets or sets the format mode in which the value is shown when edited.
		///Int Properties appear in their own category.
		/// </summary>
        [Category("Appearance")]
        [RefreshProperties(RefreshProperties.All)]
        [Description("define which format rules to apply when editing the value ")]
        [DefaultValue(IntegerFormatMode.Unformatted)]
		public IntegerFormatMode EditFormatMode
		{
			get { return this.InternalUIntStyle.EditFormatMode; }
			set 
			{
                // The event fires and Refresh runs only on a real change, so assigning the same
                // mode again causes no redraw.
                if (this.InternalUIntStyle.EditFormatMode != value)
                {
                    this.InternalUIntStyle.EditFormatMode = value;
                    OnEditFormatModeChanged(new EventArgs());
                }
			}
		}

        #endregion

        #region HANDLERS



        /// <summary>
        /// Calls Refresh when triggered.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnDisplayFormatModeChanged(EventArgs e)
        {
            // Copy the delegate to a local first so a handler removed during the call cannot null
            // the field between the check and the invoke.
            SafeDelegate d = m_displayFormatModeChanged;
            if (null != d)
                d.Invoke(new object[] { this, e });
            // Refresh runs whether or not anyone is subscribed, so the new mode is always painted.
            Refresh();
        }

        /// <summary>
        /// Event raised when the Display Format Mode has changed
        /// </summary>
        [Category("Property Changed")]
        [Description("Event raised when the Display Format Mode changes")]
        public event EventHandler DisplayFormatModeChanged
        {
            // CombineUnique keeps one registration per handler, so adding the same handler twice
            // still calls it only once.
            add { m_displayFormatModeChanged = SafeDelegate.CombineUnique(m_displayFormatModeChanged, value); }
            remove { m_displayFormatModeChanged = SafeDelegate.Remove(m_displayFormatModeChanged, value); }
        }
        /// <summary>
        /// Calls Refresh when triggered.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnEditFormatModeChanged(EventArgs e)
        {
            // Copy the delegate to a local first so a handler removed during the call cannot null
            // the field between the check and the invoke.
            SafeDelegate d = m_editFormatModeChanged;
            if (null != d)
                d.Invoke(new object[] { this, e });
            Refresh();
        }

        /// <summary>
        /// Event raised when the Edit Format Mode has changed
        /// </summary>
        [Category("Property Changed")]
        [Description("Event raised when the Edit Format Mode changes")]
        public event EventHandler EditFormatModeChanged
        {
            add { m_editFormatModeChanged = SafeDelegate.CombineUnique(m_editFormatModeChanged, value); }
            remove { m_editFormatModeChanged = SafeDelegate.Remove(m_editFormatModeChanged, value); }
        }
        #endregion

        #region OVERRIDES

        /// <summary>
        /// Prevents the typing of -, and any alphabetic characters, (and ANY non-numeric for that matter ... this is generic!) into the control.
        /// ';' is explicitly disallowed to avoid issues with consecutive paste and parse failures forcing empty foreign value for this control.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Put the default handling first to take precedence over ';' check.
            base.OnKeyPress(e);
            
            // Assume we'll be setting to true.
            bool handled = true;
            // Control characters such as backspace and Ctrl+V skip the checks below and are never
            // rejected here.
            if (!Char.IsControl(e.KeyChar))
            {
                // Get the current culture separator
                NumberFormatInfo nfi = EditFormatProvider as NumberFormatInfo;
                // The key becomes a one-character string because separators in NumberFormatInfo
                // are strings and may be longer than one character.
                string keyChar = e.KeyChar.ToString();

                // A decimal separator is always rejected, since an unsigned whole number has no
                // fractional part.
                if (keyChar.Equals(nfi.NumberDecimalSeparator))
                {
                    handled = false;
                }
                else
                {
                    // Find out if the text that is about to be inserted is valid. If not, do not allow it.
                    handled = ValidTextForInsert(keyChar);
                }
            }

            // Rejected keys are swallowed and the user is notified with a beep but no flash;
            // accepted keys keep whatever state the base handler set.
            if (!handled)
            {
                e.Handled = true;
                SageControlUserNotificationManager.Instance.Notify(this, true, false);
            }
        }
        /// <summary>
        /// Returns 0. We do not allow hex characters nor non-whitespace affixes or Thousand separators etc
        /// </summary>
        protected override NumberStyles ParserHints
        {
            // None accepts digits only, so signs, whitespace, thousands separators and hex are all
            // refused when parsing.
            get { return NumberStyles.None; }
        }
        #endregion

        #region INTERNALS
        /// <summary>
        /// Internal cast of Style as SageUnsignedIntegerEditStyle class
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        internal SageUnsignedIntegerEditStyle<T> InternalUIntStyle
        {
            get
            {
                // Yields null when InternalStyle is not a SageUnsignedIntegerEditStyle of the same
                // T; the format mode properties use it without checking.
                return InternalStyle as SageUnsignedIntegerEditStyle<T>;
            }
        }

        #endregion

        #region FACTORY
        /// <summary>
        /// Implements SageTextBox.CreateExtendedStyle. A SageUnsignedIntegerEditStyle object is created and used to extend the Style of the control.
        /// </summary>
        /// <returns></returns>
        public override SageTextBoxStyle CreateExtendedStyle()
        {
            // This is what makes InternalUIntStyle and ExtendedUIntStyle resolve to the
            // unsigned-integer style.
            return new SageUnsignedIntegerEditStyle<T>();
        }
        #endregion

    }
}
