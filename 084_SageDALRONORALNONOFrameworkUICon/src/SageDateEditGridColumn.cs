using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    /// <summary>
    /// Represents type of <see cref="System.Windows.Forms.DataGridViewColumn"/> that can
    /// host <see cref="Sage.DALRONO.RALNONO.Framework.UI.Controls.SageDateEditGridCell"/> cells.
    /// </summary>
    public class SageDateEditGridColumn : SageParsedTextBoxGridColumn<DateTime, SageDateParser>, ISageDateEdit
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:Sage.DALRONO.RALNONO.Framework.UI.Controls.SageDateEditGridColumn"/> class, 
        /// that is unbound.
        /// </summary>
        public SageDateEditGridColumn()
            : this(new SageDateEditGridCell())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:Sage.DALRONO.RALNONO.Framework.UI.Controls.SageDateEditGridColumn"/> class, 
        /// that is bound.
        /// </summary>
        protected SageDateEditGridColumn(DataGridViewCell newCellTemplate)
            : base(newCellTemplate)
        {
            // This is set in the protected constructor, which the public one chains to, so every
            // date column starts right-aligned. It can still be changed afterwards through
            // DefaultCellStyle.
            this.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
        }

        /// <summary>
        /// Gets or sets extended style this grid column has.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SageDateEditStyle ExtendedDateStyle
        {
            // The as cast yields null when the extended style is of another type.
            get { return this.ExtendedStyle as SageDateEditStyle; }
            set { this.ExtendedStyle = value; }
        }

        /// <summary>
        /// Gets or sets extended style this grid column has.
        /// </summary>
        internal SageDateEditStyle InternalDateStyle
        {
            // Every date property below dereferences this without a null check.
            // CreateExtendedStyle returns a SageDateEditStyle, which matches the cast.
            get { return this.InternalStyle as SageDateEditStyle; }
            set { this.InternalStyle = value; }
        }

        #region SageTextBoxProvider Overrides
        /// <summary>
        /// Creates an instance of a style to be used as extended text
        /// box style.
        /// </summary>
        /// <returns>
        /// An instance of <see cref="Sage.DALRONO.RALNONO.Framework.UI.Controls.SageDateEditStyle"/> class.
        /// </returns>
        public override SageTextBoxStyle CreateExtendedStyle()
        {
            // A new style instance is returned on each call.
            return new SageDateEditStyle();
        }
        #endregion
        #region ISageDateEdit Members
        /// <summary>
        /// Gets or sets the format for this grid column cells
        /// in display mode.
        /// </summary>
        /// <value>Default value is DateTimePickerFormat.Long.</value>
        /// <remarks>Is forwarded to the corresponding property in <see cref="ExtendedDateStyle">ExtendedDateStyle</see>.</remarks>
        [Category("Appearance"),
            Description("the format to use when displaying the date when the control does not have focus"), Localizable(false)]
        public DateTimePickerFormat DisplayDateFormat
        {
            get { return this.InternalDateStyle.DisplayDateFormat; }
            set
            {
                // Only a real change stores the value and raises the event. The event also
                // repaints the column, and the change can alter which parser DefaultParser
                // returns.
                if (this.InternalDateStyle.DisplayDateFormat != value)
                {
                    this.InternalDateStyle.DisplayDateFormat = value;
                    this.OnDisplayDateFormatChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Gets or sets the format for this grid column cells
        /// in edit mode.
        /// </summary>
        /// <value>Default value is DateTimePickerFormat.Short.</value>
        /// <remarks>Is forwarded to the corresponding property in <see cref="ExtendedDateStyle">ExtendedDateStyle</see>.</remarks>
        [Category("Appearance"),
            Description("the format to use when displaying the date when the control has focus"), Localizable(false)]
        public DateTimePickerFormat EditDateFormat
        {
            get { return this.InternalDateStyle.EditDateFormat; }
            set
            {
                if (this.InternalDateStyle.EditDateFormat != value)
                {
                    this.InternalDateStyle.EditDateFormat = value;
                    this.OnEditDateFormatChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Gets or sets the minimum date value for this grid column cells.
        /// </summary>
        /// <value>Default value is <see langword="null"/>.</value>
        /// <remarks>Is forwarded to the corresponding property in <see cref="ExtendedDateStyle">ExtendedDateStyle</see>.</remarks>
        [Category("Behavior"),
            Description("the minimum DateTime value of this control"), Localizable(false),
            DefaultValue(null)]
        public DateTime? MinDate
        {
            get { return this.InternalDateStyle.MinDate; }
            set
            {
                // This is a lifted comparison on DateTime?. Going from null to null is no change,
                // while going from null to a date, or back, is one.
                if (this.InternalDateStyle.MinDate != value)
                {
                    this.InternalDateStyle.MinDate = value;
                    this.OnMinDateChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Gets or sets the maximum date value for this grid column cells.
        /// </summary>
        /// <value>Default value is <see langword="null"/>.</value>
        /// <remarks>Is forwarded to the corresponding property in <see cref="ExtendedDateStyle">ExtendedDateStyle</see>.</remarks>
        [Category("Behavior"),
            Description("the maximum DateTime value of this control"), Localizable(false),
            DefaultValue(null)]
        public DateTime? MaxDate
        {
            get { return this.InternalDateStyle.MaxDate; }
            set
            {
                if (this.InternalDateStyle.MaxDate != value)
                {
                    this.InternalDateStyle.MaxDate = value;
                    this.OnMaxDateChanged(new EventArgs());
                }
            }
        }

        private SafeDelegate m_displayDateFormatChanged = null;
        /// <summary>
        /// This event is raised when <see cref="DisplayDateFormat">DisplayDateFormat</see> changes.
        /// </summary>
        [Category("Property Changed"), Description("Event raised when The Display format changes")]
        public event EventHandler DisplayDateFormatChanged
        {
            add { m_displayDateFormatChanged = SafeDelegate.CombineUnique(m_displayDateFormatChanged, value); }
            remove { m_displayDateFormatChanged = SafeDelegate.Remove(m_displayDateFormatChanged, value); }
        }
        /// <summary>
        /// Raises the <see cref="DisplayDateFormatChanged">DisplayDateFormatChanged</see> event.
        /// </summary>
        /// <param name="args">Provides event arguments.</param>
        protected virtual void OnDisplayDateFormatChanged(EventArgs args)
        {
            // Handlers run before the column is invalidated, so they see the new format before any
            // repaint is requested.
            SafeDelegate e = m_displayDateFormatChanged;
            if (e != null)
                e.Invoke(new object[] { this, args });

            // The column is invalidated so its cells redraw with the new format. MinDate and
            // MaxDate changes only raise their event.
            this.Invalidate();
        }

        private SafeDelegate m_editDateFormatChanged = null;
        /// <summary>
        /// This event is raised when <see cref="EditDateFormat">EditDateFormat</see> changes.
        /// </summary>
        [Category("Property Changed"), Description("Event raised when The Edit format changes")]
        public event EventHandler EditDateFormatChanged
        {
            add { m_editDateFormatChanged = SafeDelegate.CombineUnique(m_editDateFormatChanged, value); }
            remove { m_editDateFormatChanged = SafeDelegate.Remove(m_editDateFormatChanged, value); }
        }
        /// <summary>
        /// Raises the <see cref="EditDateFormatChanged">EditDateFormatChanged</see> event.
        /// </summary>
        /// <param name="args">Provides event arguments.</param>
        protected virtual void OnEditDateFormatChanged(EventArgs args)
        {
            SafeDelegate e = m_editDateFormatChanged;
            if (e != null)
                e.Invoke(new object[] { this, args });

            this.Invalidate();
        }

        private SafeDelegate m_minDateChanged = null;
        /// <summary>
        /// This event is raised when <see cref="MinDate">MinDate</see> changes.
        /// </summary>
        [Category("Property Changed"), Description("Event raised when the minimum date changes")]
        public event EventHandler MinDateChanged
        {
            add { m_minDateChanged = SafeDelegate.CombineUnique(m_minDateChanged, value); }
            remove { m_minDateChanged = SafeDelegate.Remove(m_minDateChanged, value); }
        }
        /// <summary>
        /// Raises the <see cref="MinDateChanged">MinDateChanged</see> event.
        /// </summary>
        /// <param name="args">Provides event arguments.</param>
        protected virtual void OnMinDateChanged(EventArgs args)
        {
            SafeDelegate e = m_minDateChanged;
            if (e != null)
                e.Invoke(new object[] { this, args });
        }

        private SafeDelegate m_maxDateChanged = null;
        /// <summary>
        /// This event is raised when <see cref="MaxDate">MaxDate</see> changes.
        /// </summary>
        [Category("Property Changed"), Description("Event raised when the maximum date changes")]
        public event EventHandler MaxDateChanged
        {
            add { m_maxDateChanged = SafeDelegate.CombineUnique(m_maxDateChanged, value); }
            remove { m_maxDateChanged = SafeDelegate.Remove(m_maxDateChanged, value); }
        }
        /// <summary>
        /// Raises the <see cref="MaxDateChanged">MaxDateChanged</see> event.
        /// </summary>
        /// <param name="args">Provides event arguments.</param>
        protected virtual void OnMaxDateChanged(EventArgs args)
        {
            SafeDelegate e = m_maxDateChanged;
            if (e != null)
                e.Invoke(new object[] { this, args });
        }
        #endregion

        #region SageParsedTextBoxGridColumn Overrides

        /// <summary>
        /// Gets the default format provider for display mode.
        /// </summary>
        protected override IFormatProvider DefaultDisplayFormatProvider
        {
            get
            {
                // The culture is read on every access, so a change to Application.CurrentCulture
                // after the column was built is picked up.
                return Application.CurrentCulture.DateTimeFormat;
            }
        }

        /// <summary>
        /// Gets the dedault custom format provider for edit mode.
        /// </summary>
        protected override IFormatProvider DefaultEditFormatProvider
        {
            get
            {
                // there is really nothing to do in customization here
                // in comparison with the parent class.
                return Application.CurrentCulture.DateTimeFormat;
            }
        }

        /// <summary>
        /// Gets the default parser for this column.
        /// </summary>
        protected override ISageParser<DateTime> DefaultParser
        {
            // Either format being Time is enough. For example, DisplayDateFormat Long with
            // EditDateFormat Time still yields SageTimeParser. In that case a new parser instance
            // is created on each read; otherwise the base class's parser is returned.
            get
            {
                // if a time picker will be used, if so, change the type of
                // parser to the one that can understand user specified time
                // string.
                if (this.DisplayDateFormat == DateTimePickerFormat.Time ||
                    this.EditDateFormat == DateTimePickerFormat.Time)
                    return new SageTimeParser();
                else
                    return base.DefaultParser;
            }
        }
        #endregion
    }
}
