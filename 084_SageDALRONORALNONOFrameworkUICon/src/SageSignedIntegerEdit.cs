using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Globalization;
using Sage.DALRONO.RALNONO.Framework.Common;
using System.Security.Permissions;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    /// <summary>
    /// Signed Integer Edit.
    /// </summary>
    /// <typeparam name="T">A signed numeric type</typeparam>
    /// <typeparam name="P">A numeric parser for T</typeparam>
    [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
    [Description("Sage Signed Integer Edit")]
    public class SageSignedIntegerEdit<T, P> : SageNumericEdit<T, P>, ISageSignedNumericEdit
        where T : struct, IComparable<T>
        where P : class, ISageNumericParser<T>, new()
    {
        private SafeDelegate m_negativeColorChanged;
        private SafeDelegate m_positiveColorChanged;
        private SafeDelegate m_displayFormatModeChanged;
        private SafeDelegate m_editFormatModeChanged;

        /// <summary>
        /// Create a SageSignedIntegerEdit
        /// </summary>
        public SageSignedIntegerEdit()
        {
            // Numbers are right-aligned by default.
            this.TextAlign = HorizontalAlignment.Right;
        }

        /// <summary>
        /// Define the color to use when the number is negative, or leave empty to be ignored.
        /// </summary>
        [Category("Appearance"), Description("optional color for negative numbers")]
        public Color NegativeColor
        {
            get { return this.InternalIntegerStyle.NegativeColor; }
            set 
            {
                if (this.InternalIntegerStyle.NegativeColor != value)
                {
                    this.InternalIntegerStyle.NegativeColor = value;
                    OnNegativeColorChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Define the color to use when the number is positive, or leave empty to be ignored.
        /// </summary>
        [Category("Appearance"), Description("optional color for positive numbers")]
        public Color PositiveColor
        {
            get { return this.InternalIntegerStyle.PositiveColor; }
            set 
            { 
                if(  this.InternalIntegerStyle.PositiveColor != value)
                {
                    this.InternalIntegerStyle.PositiveColor = value;
                    OnPositiveColorChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Control how this edit region shows numbers.
        /// </summary>
        [Category("Appearance"), RefreshProperties(RefreshProperties.All), Description("define which format rules to apply when displaying the value "), DefaultValue(IntegerFormatMode.Unformatted)]
        public IntegerFormatMode DisplayFormatMode
        {
            get { return this.InternalIntegerStyle.DisplayFormatMode; }
            set 
            {
                if (this.InternalIntegerStyle.DisplayFormatMode != value)
                {
                    this.InternalIntegerStyle.DisplayFormatMode = value;
                    OnDisplayFormatModeChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Control how this edit region edits numbers.
        /// </summary>
        [Category("Appearance"), RefreshProperties(RefreshProperties.All), Description("define which format rules to apply when editing the value "), DefaultValue(IntegerFormatMode.Unformatted)]
        public IntegerFormatMode EditFormatMode
        {
            get { return this.InternalIntegerStyle.EditFormatMode; }
            set 
            {
                if (this.InternalIntegerStyle.EditFormatMode != value)
                {
                    this.InternalIntegerStyle.EditFormatMode = value;
                    OnEditFormatModeChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Override this edit's ForeColor to handle the case where it needs to change colors based on what the user typed, 
        /// while still presenting us with the regular interface where they can define positive and negative colors independently.
        /// </summary>
        public override Color ForeColor
        {
            get
            {
                Color color = base.ForeColor;
                // Parsing is skipped when neither colour is set. Zero, empty or unparsable text
                // keeps the base colour.
                if (!this.NegativeColor.IsEmpty || !this.PositiveColor.IsEmpty)
                {
                    T? value;
                    // TryParse's result is ignored, and a null value is treated as a failed parse.
                    TryParse(this.Text, this.CurrentFormatProvider, out value);
                    if (value.HasValue)
                    {
                        // The comparison is against default(T), which is zero for numeric structs.
                        if (!this.NegativeColor.IsEmpty && value.Value.CompareTo(default(T)) < 0)
                            color = this.NegativeColor;
                        else if (!this.PositiveColor.IsEmpty && value.Value.CompareTo(default(T)) > 0)
                            color = this.PositiveColor;
                    }
                }
                return color;
            }
            set 
            {
                base.ForeColor = value;    
            }
        }

        /// <summary>
        /// Respond to when the negative color chgages by setting this edit dirty and refreshing.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnNegativeColorChanged(EventArgs e)
        {
            // ForeColor is computed on read, so a repaint is needed for the new colour to show.
            Invalidate();
            SafeDelegate negativeChanged = m_negativeColorChanged;
            if (negativeChanged != null)
                negativeChanged.Invoke(new object[] { this, e });
            Refresh();
        }

        /// <summary>
        /// Notifies when the negative color is changed.
        /// </summary>
        [Category("Property Changed"), Description("Event raised when the negative color changes")]
        public event EventHandler NegativeColorChanged
        {
            add
            {
                // CombineUnique keeps one handler from being added twice.
                m_negativeColorChanged = SafeDelegate.CombineUnique(m_negativeColorChanged, value);
            }
            remove
            {
                m_negativeColorChanged = SafeDelegate.Remove(m_negativeColorChanged, value);
            }
        }

        /// <summary>
        /// Respond to when the positive color chgages by setting this edit dirty and refreshing.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnPositiveColorChanged(EventArgs e)
        {
            Invalidate();
            SafeDelegate positiveChanged = m_positiveColorChanged;
            if (positiveChanged != null)
                positiveChanged.Invoke(new object[] { this, e });
            Refresh();
        }

        /// <summary>
        /// Notifies when the positive color is changed.
        /// </summary>
        [Category("Property Changed"), Description("Event raised when the positive color changes")]
        public event EventHandler PositiveColorChanged
        {
            add
            {
                m_positiveColorChanged = SafeDelegate.CombineUnique(m_positiveColorChanged, value);
            }
            remove
            {
                m_positiveColorChanged = SafeDelegate.Remove(m_positiveColorChanged, value);
            }
        }

        /// <summary>
        /// Responds to when the display format mode changes by updating the display and firing any appropriate events.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnDisplayFormatModeChanged(EventArgs e)
        {
            SafeDelegate displayFormatChanged = m_displayFormatModeChanged;
            if (displayFormatChanged != null)
                displayFormatChanged.Invoke(new object[] { this, e });
            Refresh();
        }

        /// <summary>
        /// Notifies when the display format mode is changed.
        /// </summary>
        [Category("Property Changed"), Description("Event raised when the Display Format Mode changes")]
        public event EventHandler DisplayFormatModeChanged
        {
            add
            {
                m_displayFormatModeChanged = SafeDelegate.CombineUnique(m_displayFormatModeChanged, value);
            }
            remove
            {
                m_displayFormatModeChanged = SafeDelegate.Remove(m_displayFormatModeChanged, value);
            }
        }

        /// <summary>
        /// Responds to when the edit format mode changes by updating how the user is interacting with the control while 
        /// editing and firing proper events.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnEditFormatModeChanged(EventArgs e)
        {
            SafeDelegate editFormatChanged = m_editFormatModeChanged;
            if (editFormatChanged != null)
                editFormatChanged.Invoke(new object[] { this, e });
            Refresh();
        }

        /// <summary>
        /// Notifies when the edit format mode is changed.
        /// </summary>
        [Category("Property Changed"), Description("Event raised when the Edit Format Mode changes")]
        public event EventHandler EditFormatModeChanged
        {
            add
            {
                m_editFormatModeChanged = SafeDelegate.CombineUnique(m_editFormatModeChanged, value);
            }
            remove
            {
                m_editFormatModeChanged = SafeDelegate.Remove(m_editFormatModeChanged, value);
            }
        }

        /// <summary>
        /// Handles filtering characters when they are typed.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            bool insertValid = true;
            // Control characters such as backspace always pass the filter.
            if (!char.IsControl(e.KeyChar))
            {
                // This assumes EditFormatProvider is a NumberFormatInfo; any other provider makes
                // info null and throws.
                NumberFormatInfo info = this.EditFormatProvider as NumberFormatInfo;
                string testString = e.KeyChar.ToString();
                // A decimal separator is always rejected because the type is integer-only.
                if (testString.Equals(info.NumberDecimalSeparator))
                    insertValid = false;
                else
                    insertValid = ValidTextForInsert(testString);
            }
            if (!insertValid)
            {
                e.Handled = true;
                // The keystroke is swallowed and the user is notified.
                SageControlUserNotificationManager.Instance.Notify(this, true, false);
            }
        }

        /// <summary>
        /// Access the integer implementation in an unsafe way.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal SageSignedIntegerEditStyle<T> InternalIntegerStyle
        {
            // This is null if the style isn't a SageSignedIntegerEditStyle, and then every colour
            // and format property throws.
            get { return this.InternalStyle as SageSignedIntegerEditStyle<T>; }
        }

        /// <summary>
        /// Access the integer implementation in a safe way.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SageSignedIntegerEditStyle<T> ExtendedIntegerStyle
        {
            get { return this.ExtendedStyle as SageSignedIntegerEditStyle<T>; }
        }

        /// <summary>
        /// Create the integer implementation instance.
        /// </summary>
        /// <returns></returns>
        public override SageTextBoxStyle CreateExtendedStyle()
        {
            return new SageSignedIntegerEditStyle<T>();
        }

        /// <summary>
        /// Give the parser instance the usual signed integer flags.
        /// </summary>
        protected override NumberStyles ParserHints
        {
            get { return NumberStyles.Integer; }
        }

        ///<internalonly/>
        protected override string PreParse(string value)
        {
            string result = base.PreParse(value);
            NumberFormatInfo editInfo = this.EditFormatProvider as NumberFormatInfo;
            NumberFormatInfo displayInfo = this.DisplayFormatProvider as NumberFormatInfo;
            // don't try to parse punctuation only strings, i.e. is there stuff in result minus punctuation
            if (result
                .Replace(editInfo.PositiveSign, "").Replace(displayInfo.PositiveSign, "")
                .Replace(editInfo.NegativeSign, "").Replace(displayInfo.NegativeSign, "")
                .Replace(editInfo.NumberDecimalSeparator, "").Replace(displayInfo.NumberDecimalSeparator, "")
                .Length == 0)
                result = string.Empty;
            return result;
        }
    }
}
