/*
 * A Windows Forms text box for entering a TimeSpan, which the base parsed text box parses through
 * SageTimeSpanParser. The lower and upper bounds are not held in fields of the control but in its
 * style object, reached through InternalTimeSpanStyle. Changing either bound raises its own event.
 * After the base validation passes, the parsed value is checked against whichever bounds are set.
 * Both the display and the edit format fall back to one shared static provider.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Security.Permissions;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{	
	#region SageTimeSpanEdit

	[Description( "Sage TimeSpan Edit Control")]
    [DesignTimeVisible(true)]
    public class SageTimeSpanEdit : SageParsedTextBox<TimeSpan, SageTimeSpanParser>, ISageTimeSpanEdit
	{
        /// <summary>
        /// The constructor sets left alignment, and ShouldSerializeTextAlign treats left as the
        /// default, so the designer writes TextAlign only when it differs from left.
        /// </summary>
        public SageTimeSpanEdit()
        {
            TextAlign = HorizontalAlignment.Left;
        }

        #region Inherited properties needing overrides and new attributes

        [Category("Behavior")]
        [Description( "the minimum TimeSpan value of this control")]
        [Localizable(false)]
        [DefaultValue(null)]
        public TimeSpan? MinValue
        {
            get { return InternalTimeSpanStyle.MinValue; }

            set
            { 
                // Lifted nullable comparison: two nulls compare equal, so setting the same value
                // or null again changes nothing and raises no MinValueChanged.
                if (InternalTimeSpanStyle.MinValue != value)
                { 
                    InternalTimeSpanStyle.MinValue = value; 
                    OnMinValueChanged(new EventArgs());
                }
            }
        }

        [Category("Behavior")]
        [Description( "the maximum TimeSpan value of this control")]
        [Localizable(false)]
        [DefaultValue(null)]
        public TimeSpan? MaxValue
        {
            get { return InternalTimeSpanStyle.MaxValue; }

            set
            { 
                // As with MinValue, the event fires only when the stored bound really changes.
                if (InternalTimeSpanStyle.MaxValue != value)
                { 
                    InternalTimeSpanStyle.MaxValue = value; 
                    OnMaxValueChanged(new EventArgs());
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SageTimeSpanFormatProvider EditTimeSpanFormatProvider
        {
            // The as-cast yields null when the edit provider is some other IFormatProvider type,
            // even though a provider is set.
            get { return EditFormatProvider as SageTimeSpanFormatProvider; }
            set { EditFormatProvider = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SageTimeSpanFormatProvider DisplayTimeSpanFormatProvider
        {
            get { return DisplayFormatProvider as SageTimeSpanFormatProvider; }
            set { DisplayFormatProvider = value; }
        }

        protected bool ShouldSerializeTextAlign()
        {
            return ( TextAlign != HorizontalAlignment.Left );
        }

        #endregion

        #region Events related to Value Properties
        [Category("Property Changed")]
        [Description( "Event raised when the minimum value changes")]
         public event EventHandler MinValueChanged
        {
            // Handlers are kept in a SafeDelegate rather than a plain delegate field, so the event
            // needs explicit add and remove accessors.
            add    { m_minValueChanged = SafeDelegate.CombineUnique(m_minValueChanged, value); }
            remove { m_minValueChanged = SafeDelegate.Remove(m_minValueChanged, value); }
        }

        protected virtual void OnMinValueChanged( System.EventArgs args )
        {
            // The field is read once into a local, so the null check and the Invoke act on the
            // same reference.
            SafeDelegate handler = m_minValueChanged;
            if (handler != null)
                handler.Invoke(new object[] { this, args });
        }
        private SafeDelegate m_minValueChanged;

        [Category("Property Changed")]
        [Description( "Event raised when the maximum Value changes")]
        public event EventHandler MaxValueChanged
        {
            add    { m_maxValueChanged = SafeDelegate.CombineUnique(m_maxValueChanged, value); }
            remove { m_maxValueChanged = SafeDelegate.Remove(m_maxValueChanged, value); }
        }

        protected virtual void OnMaxValueChanged(System.EventArgs args)
        {
            SafeDelegate handler = m_maxValueChanged;
            if (handler != null)
                handler.Invoke(new object[] { this, args });
        }
        private SafeDelegate m_maxValueChanged;

        #endregion

        #region Private, internal and protected properties and methods

        #region Style

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SageTimeSpanEditStyle ExtendedTimeSpanStyle
        {
            get { return ExtendedStyle as SageTimeSpanEditStyle; }
            set { ExtendedStyle = value; }
        }

        internal SageTimeSpanEditStyle InternalTimeSpanStyle
        {
            get { return InternalStyle as SageTimeSpanEditStyle; }
            set { InternalStyle = value; }
        }

        #endregion

        #region Format Providers

        /// <summary>
        /// Both DefaultDisplayFormatProvider and DefaultEditFormatProvider return this one static
        /// instance, shared by all controls of this type.
        /// </summary>
        public static SageTimeSpanFormatProvider DefaultFormatProvider = new SageTimeSpanFormatProvider();

        protected override IFormatProvider DefaultDisplayFormatProvider
        {
            get { return DefaultFormatProvider; }
        }

        protected override IFormatProvider DefaultEditFormatProvider
        {
            get { return DefaultFormatProvider; }
        }

        #endregion

        #region Validation

        protected override void OnValidatingParsedValue(System.ComponentModel.CancelEventArgs e)
        {
            base.OnValidatingParsedValue(e);

            // The range check runs only when base validation has not already cancelled, a value is
            // present, and at least one bound is set.
            if (! e.Cancel && NullableValue.HasValue && (MaxValue.HasValue || MinValue.HasValue))
            {
                // Each bound is tested only if it has a value. For example, with MaxValue 02:00:00
                // and no MinValue, 02:30:00 cancels, while 01:00:00 passes.
                e.Cancel = (MaxValue.HasValue && NullableValue > MaxValue) || (MinValue.HasValue && NullableValue < MinValue);
                // On a range failure the recorded problem keeps the rejected value and both
                // bounds, including a null one.
                if (e.Cancel)
                    YourValidationProblem = new ValidationProblemRangeViolation<TimeSpan>(ValidationResult.IllegalValue, NullableValue.Value, MinValue, MaxValue);
            }
        }

        #endregion

        #region Other Overriddens

        /// <summary>
        /// Returns a SageTimeSpanEditStyle, the type that the as-casts in ExtendedTimeSpanStyle and
        /// InternalTimeSpanStyle look for.
        /// </summary>
        public override SageTextBoxStyle CreateExtendedStyle()
        {
            return new SageTimeSpanEditStyle();
        }        

        private const int WM_MOUSEWHEEL = 522;

        #endregion

        #endregion
    }

	#endregion

	// SageTimeSpanEditStyle: the full class is in SageTimeSpanEditStyle.cs (this was an older two-field copy).
}
