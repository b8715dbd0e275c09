/*
 * A grid column that stores extended combo box settings for its cells. Each public setting lives
 * in a SageComboBoxExStyle reached through the inherited InternalStyle. A setter writes to that
 * style only when the new value differs, and then raises the matching change event. Change events
 * keep their handlers in SafeDelegate fields, and each protected virtual On method copies its
 * field to a local and invokes it with the column as sender. Clone builds the copy through the
 * base class and then re-applies the settings through the public setters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Data;

using Sage.DALRONO.RALNONO.Framework.Common;
using System.Windows.Forms.Design;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    /// <summary>
    /// The column keeps no settings storage of its own. Every combo box property below reads and
    /// writes the style object exposed by the base class, so that style must be a
    /// SageComboBoxExStyle for them to work.
    /// </summary>
    public class SageComboBoxExGridColumn : SageTextBoxGridColumn, ISageComboBoxEx
    {
        /// <summary>
        /// The parameterless constructor supplies a fresh SageComboBoxExGridCell as the cell
        /// template handed to the base class.
        /// </summary>
        public SageComboBoxExGridColumn():base(new SageComboBoxExGridCell())
        {
        }


        /// <summary>
        /// Protected so a derived column can pass its own cell, which must still be a
        /// SageComboBoxExGridCell.
        /// </summary>
        protected SageComboBoxExGridColumn(SageComboBoxExGridCell cellObject):base(cellObject)
        {
        }

        /// <summary>
        /// Hidden from designer serialization. The as cast yields null, rather than throwing, when
        /// the assigned style is of another type.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SageComboBoxExStyle ExtendedComboBoxExStyle
        {
            get { return this.ExtendedStyle as SageComboBoxExStyle; }
            set { this.ExtendedStyle = value; }
        }
        
        /// <summary>
        /// This is the view of the style that every forwarding property uses. If InternalStyle is
        /// not a SageComboBoxExStyle, the cast gives null and every getter or setter below fails
        /// with a NullReferenceException.
        /// </summary>
        internal SageComboBoxExStyle InternalComboBoxExStyle
        {
            get { return this.InternalStyle as SageComboBoxExStyle; }
            set { this.InternalStyle = value; }
        }

        public override object Clone()
        {
            // The copy comes from the base clone. The following lines assign settings through the
            // public setters, so on the new column each setter raises its change event only where
            // the cloned value differs from this column's value.
            SageComboBoxExGridColumn newColumn = base.Clone() as SageComboBoxExGridColumn;
            newColumn.AutoCompleteMode = this.AutoCompleteMode;
            newColumn.BorderStyle = this.BorderStyle;
            // DataSource is assigned by reference, so both columns end up holding the same list
            // object.
            newColumn.DataSource = this.DataSource;
            newColumn.DropDownOnKeyPress = this.DropDownOnKeyPress;
            newColumn.DropDownStyle = this.DropDownStyle;
            newColumn.IntegralHeight = this.IntegralHeight;
            newColumn.MaxDropDownItems = this.MaxDropDownItems;

            return newColumn;
        }

        #region ISageComboBoxEx Members

        /// <summary>
        /// Supplies the concrete style type. The casts in ExtendedComboBoxExStyle and
        /// InternalComboBoxExStyle depend on styles created here being SageComboBoxExStyle.
        /// </summary>
        public override SageTextBoxStyle CreateExtendedStyle()
        {
            return new SageComboBoxExStyle();
        }

        [Category("Appearance"), DefaultValueAttribute(ComboBoxStyle.DropDown),
            Description("Controls functionality of this control.\nOnly \"DropDown\" and \"DropDownList\" styles are supported.")]
        public ComboBoxStyle DropDownStyle
        {
            get
            {
                return this.InternalComboBoxExStyle.DropDownStyle;
            }
            set
            {
                // The value is stored before the event fires, so handlers that read DropDownStyle
                // see the new value. If the style rejects the value with
                // InvalidExpressionException, nothing is stored by this code and no event is
                // raised.
                try
                {
                    if (this.InternalComboBoxExStyle.DropDownStyle != value)
                    {
                        this.InternalComboBoxExStyle.DropDownStyle = value;
                        this.OnDropDownStyleChanged(new EventArgs());
                    }
                }
                catch (InvalidExpressionException ex)
                {
                    // Rewraps the style's exception with a message naming the rejected value and
                    // the runtime column type, keeping the original as the inner exception. For
                    // example, if the style rejects ComboBoxStyle.Simple, the message begins with
                    // "ComboBoxStyle.Simple" in quotes followed by "is not supported for" and the
                    // type name.
                    throw new InvalidExpressionException("\"ComboBoxStyle." + value.ToString() + "\" is not supported for " + this.GetType().ToString() + ". Only \"ComboBoxStyle.DropDown\" or \"ComboBoxStyle.DropDownList\" can be used", ex);
                }
            }
        }

        [Category("Appearance"), DefaultValueAttribute(BorderStyle.None),
            Description("Indicates whether the SageComboBoxEx control should have a border")]
        public BorderStyle BorderStyle
        {
            get
            {
                return this.InternalComboBoxExStyle.BorderStyle;
            }
            set
            {
                // This is the same compare-then-store pattern as the other setters. Assigning the
                // current value, such as None when the style already holds None, changes nothing
                // and raises no event.
                if (this.InternalComboBoxExStyle.BorderStyle != value)
                {
                    this.InternalComboBoxExStyle.BorderStyle = value;
                    this.OnBorderStyleChanged(new EventArgs());
                }
            }
        }

        [Browsable(true), DefaultValueAttribute(AutoCompleteMode.Append),
            Category("Misc"), Description("Indicates the text completion behavior of this control.\nOnly \"None\" and \"Append\" modes are supported.")]
        public AutoCompleteMode AutoCompleteMode
        {
            get
            {
                return this.InternalComboBoxExStyle.AutoCompleteMode;
            }
            set
            {
                // Mirrors DropDownStyle. A mode the style refuses surfaces as an
                // InvalidExpressionException thrown from the style, which is rewrapped below with
                // the value in the message.
                try
                {
                    if (this.InternalComboBoxExStyle.AutoCompleteMode != value)
                    {
                        this.InternalComboBoxExStyle.AutoCompleteMode = value;
                        this.OnAutoCompleteModeChanged(new EventArgs());
                    }
                }
                catch (InvalidExpressionException ex)
                {
                    // The message names the attempted mode via value.ToString(), so setting
                    // Suggest would report "AutoCompleteMode.Suggest" in quotes.
                    throw new InvalidExpressionException("\"AutoCompleteMode." + value.ToString() + "\" is not supported for " + this.GetType().ToString() + ". Only \"None\" and \"Append\" modes are supported.", ex);
                }
            }
        }

        [Browsable(true), DefaultValueAttribute(true),
            Category("Behavior"), Description("Indicates whether the combobox should resize to avoid showing partial items.")]
        public bool IntegralHeight
        {
            get
            {
                return this.InternalComboBoxExStyle.IntegralHeight;
            }
            set
            {
                // A bool setter fires only on a real flip. Setting true while the style already
                // holds true raises no IntegralHeightChanged.
                if (this.InternalComboBoxExStyle.IntegralHeight != value)
                {
                    this.InternalComboBoxExStyle.IntegralHeight = value;
                    this.OnIntegralHeightChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// RefreshProperties.All makes a property grid re-read every property after this one
        /// changes.
        /// </summary>
        [Browsable(true), DefaultValueAttribute(7), RefreshProperties(RefreshProperties.All),
            Category("Behavior"), Description("Number of items visible in the dropdown portion of the control.")]
        public int MaxDropDownItems
        {
            get
            {
                return this.InternalComboBoxExStyle.MaxDropDownItems;
            }
            set
            {
                // No range check happens here; any int, including zero or a negative number, is
                // passed straight to the style. For example, with the style holding 7, setting 7
                // raises nothing, while setting 10 stores 10 and raises MaxDropDownItemsChanged.
                if (this.InternalComboBoxExStyle.MaxDropDownItems != value)
                {
                    this.InternalComboBoxExStyle.MaxDropDownItems = value;
                    this.OnMaxDropDownItemsChanged(new EventArgs());
                }
            }
        }

        [Browsable(true), DefaultValueAttribute(true),
            Category("Behavior"), Description("Determines if dropdown is shown when user press any key.")]
        public bool DropDownOnKeyPress
        {
            get
            {
                return this.InternalComboBoxExStyle.DropDownOnKeyPress;
            }
            set
            {
                // Handlers run synchronously inside this setter, after the style already holds the
                // new value.
                if (this.InternalComboBoxExStyle.DropDownOnKeyPress != value)
                {
                    this.InternalComboBoxExStyle.DropDownOnKeyPress = value;
                    this.OnDropDownOnKeyPressChanged(new EventArgs());
                }
            }
        }

        [Browsable(true), DefaultValueAttribute(false),
            Category("Behavior"), Description("Determines if case sensetive string matching is going to be used. This gnored, f Autocomplete is set to None.")]
        public bool MatchCase
        {
            get
            {
                return this.InternalComboBoxExStyle.MatchCase;
            }
            set
            {
                // The flag is only stored and announced here; any effect on matching happens
                // wherever the style's MatchCase is read.
                if (this.InternalComboBoxExStyle.MatchCase != value)
                {
                    this.InternalComboBoxExStyle.MatchCase = value;
                    this.OnMatchCaseChanged(new EventArgs());
                }
            }
        }

        [Browsable(false), DefaultValueAttribute(null),
            Category("Data"), Description("Indicates the list that this control will use to get its items.")]
        public object DataSource
        {
            get
            {
                return this.InternalComboBoxExStyle.DataSource;
            }
            set
            {
                // The comparison on object is by reference. Assigning the same list instance again
                // raises nothing, while a different instance with equal contents is stored and
                // raises DataSourceChanged.
                if (this.InternalComboBoxExStyle.DataSource != value)
                {
                    this.InternalComboBoxExStyle.DataSource = value;
                    this.OnDataSourceChanged(new EventArgs());
                }
            }
        }

        [Browsable(true)]
        [DefaultValue(true)]
        [Category("Appearance")]
        [Description("Indicates if dropdown portion of this control has a shadow.")]
        public bool DropShadowEnabled
        {
            get
            {
                return this.InternalComboBoxExStyle.DropShadowEnabled;
            }
            set
            {
                // Same compare, store, then notify order as the other setters, so a handler that
                // throws surfaces from this setter after the value is already stored.
                if (this.InternalComboBoxExStyle.DropShadowEnabled != value)
                {
                    this.InternalComboBoxExStyle.DropShadowEnabled = value;
                    this.OnDropShadowEnabledChanged(new EventArgs());
                }
            }
        }

        [Browsable(true), DefaultValueAttribute(""),
         Category("Data")]
        public string DisplayMember
        {
            get
            {
                return this.InternalComboBoxExStyle.DisplayMember;
            }
            set
            {
                // String inequality compares contents, so assigning an equal string built
                // separately raises no event. Null and an empty string count as different, so
                // switching between them raises DisplayMemberChanged.
                if (this.InternalComboBoxExStyle.DisplayMember != value)
                {
                    InternalComboBoxExStyle.DisplayMember = value;
                    this.OnDisplayMemberChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Items has no setter. The designer serializes the collection's contents, because
        /// visibility is Content, and edits them with the Windows Forms string collection editor
        /// named in the Editor attribute.
        /// </summary>
        [Category("Data")]
        [Localizable(true)]
        [Description("Gets an object representing the collection of the items contained in each combobox in the conlumn.")]
        [Editor("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a",
                typeof(System.Drawing.Design.UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ISageObjectCollection Items
        {
            get
            {
                // Returns the style's own collection, so edits made through this property change
                // the style directly and raise no change event from this column.
                return InternalComboBoxExStyle.Items;
            }
        }


        /// <summary>
        /// Handler list for DropDownStyleChanged, null until the first handler is added. Both add
        /// and remove replace the field with the result of the SafeDelegate call rather than
        /// changing the existing value.
        /// </summary>
        private SafeDelegate m_dropDownStyleChanged = null;
        [Category("Behavior"), Description("Event raised when DropDownStyle changes ")]
        public event EventHandler DropDownStyleChanged
        {
            add { m_dropDownStyleChanged = SafeDelegate.CombineUnique(m_dropDownStyleChanged, value); }
            remove { m_dropDownStyleChanged = SafeDelegate.Remove(m_dropDownStyleChanged, value); }
        }
        /// <summary>
        /// The field is copied to a local before the null check, so the checked value is the one
        /// invoked even if a handler is removed in between. Handlers receive the column as sender.
        /// An override that does not call the base method stops subscribers from being notified.
        /// </summary>
        protected virtual void OnDropDownStyleChanged(EventArgs args)
        {
            SafeDelegate e = m_dropDownStyleChanged;
            if (e != null)
                e.Invoke(new object[] { this, args });
        }

        /// <summary>
        /// Holds handlers for DataSourceChanged, which the DataSource setter raises only after a
        /// reference change.
        /// </summary>
        private SafeDelegate m_dataSourceChanged = null;
        [Category("Property Changed"), Description("Event raised when Data Source changes ")]
        public event EventHandler DataSourceChanged
        {
            add { m_dataSourceChanged = SafeDelegate.CombineUnique(m_dataSourceChanged, value); }
            remove { m_dataSourceChanged = SafeDelegate.Remove(m_dataSourceChanged, value); }
        }
        /// <summary>
        /// Invokes the handlers with the same object array shape, sender first and then args, used
        /// by every On method here.
        /// </summary>
        protected virtual void OnDataSourceChanged(EventArgs args)
        {
            SafeDelegate e = m_dataSourceChanged;
            if (e != null)
                e.Invoke(new object[] { this, args });
        }

        /// <summary>
        /// Holds handlers for AutoCompleteModeChanged. The event is never raised when the style
        /// rejects the mode.
        /// </summary>
        private SafeDelegate m_autoCompleteModeChanged = null;
        [Category("Property Changed"), Description("Event raised when AutoCompleteMode changes ")]
        public event EventHandler AutoCompleteModeChanged
        {
            add { m_autoCompleteModeChanged = SafeDelegate.CombineUnique(m_autoCompleteModeChanged, value); }
            remove { m_autoCompleteModeChanged = SafeDelegate.Remove(m_autoCompleteModeChanged, value); }
        }
        protected virtual void OnAutoCompleteModeChanged(EventArgs args)
        {
            SafeDelegate e = m_autoCompleteModeChanged;
            if (e != null)
                e.Invoke(new object[] { this, args });
        }

        /// <summary>
        /// Holds handlers for BorderStyleChanged, raised from the BorderStyle setter.
        /// </summary>
        private SafeDelegate m_borderStyleChanged = null;
        [Category("Property Changed"), Description("Event raised when BorderStyle changes ")]
        public event EventHandler BorderStyleChanged
        {
            add { m_borderStyleChanged = SafeDelegate.CombineUnique(m_borderStyleChanged, value); }
            remove { m_borderStyleChanged = SafeDelegate.Remove(m_borderStyleChanged, value); }
        }
        protected virtual void OnBorderStyleChanged(EventArgs args)
        {
            SafeDelegate e = m_borderStyleChanged;
            if (e != null)
                e.Invoke(new object[] { this, args });
        }

        /// <summary>
        /// Uses the same add and remove pattern as the other events.
        /// </summary>
        private SafeDelegate m_selectedIndexChanged = null;
        [Category("Property Changed"), Description("Event raised when SelectedIndex changes ")]
        public event EventHandler SelectedIndexChanged
        {
            add { m_selectedIndexChanged = SafeDelegate.CombineUnique(m_selectedIndexChanged, value); }
            remove { m_selectedIndexChanged = SafeDelegate.Remove(m_selectedIndexChanged, value); }
        }
        /// <summary>
        /// Uses the same local-copy invoke as OnDropDownStyleChanged, with the column as sender.
        /// </summary>
        protected virtual void OnSelectedIndexChanged(EventArgs args)
        {
            SafeDelegate e = m_selectedIndexChanged;
            if (e != null)
                e.Invoke(new object[] { this, args });
        }

        /// <summary>
        /// Holds handlers for IntegralHeightChanged, raised when the bool flips.
        /// </summary>
        private SafeDelegate m_integralHeightChanged = null;
        [Category("Property Changed"), Description("Event raised when IntegralHeight changes ")]
        public event EventHandler IntegralHeightChanged
        {
            add { m_integralHeightChanged = SafeDelegate.CombineUnique(m_integralHeightChanged, value); }
            remove { m_integralHeightChanged = SafeDelegate.Remove(m_integralHeightChanged, value); }
        }
        protected virtual void OnIntegralHeightChanged(EventArgs args)
        {
            SafeDelegate e = m_integralHeightChanged;
            if (e != null)
                e.Invoke(new object[] { this, args });
        }

        /// <summary>
        /// Holds handlers for MaxDropDownItemsChanged, raised for any differing int value.
        /// </summary>
        private SafeDelegate m_maxDropDownItemsChanged = null;
        [Category("Property Changed"), Description("Event raised when MaxDropDownItems changes ")]
        public event EventHandler MaxDropDownItemsChanged
        {
            add { m_maxDropDownItemsChanged = SafeDelegate.CombineUnique(m_maxDropDownItemsChanged, value); }
            remove { m_maxDropDownItemsChanged = SafeDelegate.Remove(m_maxDropDownItemsChanged, value); }
        }
        protected virtual void OnMaxDropDownItemsChanged(EventArgs args)
        {
            SafeDelegate e = m_maxDropDownItemsChanged;
            if (e != null)
                e.Invoke(new object[] { this, args });
        }

        /// <summary>
        /// Uses the same add and remove pattern as the other events.
        /// </summary>
        private SafeDelegate m_dropDownHeightChanged = null;
        [Category("Property Changed"), Description("Event raised when DropDownHeight changes ")]
        public event EventHandler DropDownHeightChanged
        {
            add { m_dropDownHeightChanged = SafeDelegate.CombineUnique(m_dropDownHeightChanged, value); }
            remove { m_dropDownHeightChanged = SafeDelegate.Remove(m_dropDownHeightChanged, value); }
        }
        /// <summary>
        /// Uses the same local-copy invoke as the other On methods.
        /// </summary>
        protected virtual void OnDropDownHeightChanged(EventArgs args)
        {
            SafeDelegate e = m_dropDownHeightChanged;
            if (e != null)
                e.Invoke(new object[] { this, args });
        }

        /// <summary>
        /// Holds handlers for DropDownOnKeyPressChanged, raised from the DropDownOnKeyPress setter.
        /// </summary>
        private SafeDelegate m_dropDownOnKeyPressChanged = null;
        [Category("Property Changed"), Description("Event raised when DropDownOnKeyPress changes ")]
        public event EventHandler DropDownOnKeyPressChanged
        {
            add { m_dropDownOnKeyPressChanged = SafeDelegate.CombineUnique(m_dropDownOnKeyPressChanged, value); }
            remove { m_dropDownOnKeyPressChanged = SafeDelegate.Remove(m_dropDownOnKeyPressChanged, value); }
        }
        protected virtual void OnDropDownOnKeyPressChanged(EventArgs args)
        {
            SafeDelegate e = m_dropDownOnKeyPressChanged;
            if (e != null)
                e.Invoke(new object[] { this, args });
        }

        /// <summary>
        /// Holds handlers for MatchCaseChanged, raised from the MatchCase setter.
        /// </summary>
        private SafeDelegate m_matchCaseChanged = null;
        [Category("Property Changed"), Description("Event raised when MatchCase changes ")]
        public event EventHandler MatchCaseChanged
        {
            add { m_matchCaseChanged = SafeDelegate.CombineUnique(m_matchCaseChanged, value); }
            remove { m_matchCaseChanged = SafeDelegate.Remove(m_matchCaseChanged, value); }
        }
        protected virtual void OnMatchCaseChanged(EventArgs args)
        {
            SafeDelegate e = m_matchCaseChanged;
            if (e != null)
                e.Invoke(new object[] { this, args });
        }

        /// <summary>
        /// Holds handlers for DropShadowEnabledChanged. Its field name is capitalized unlike the
        /// others, but it works the same way.
        /// </summary>
        private SafeDelegate m_DropShadowEnabledChanged = null;
        [Category("Property Changed")]
        [Description("Event raised when the DropShadowEnabled property changes")]
        public event EventHandler DropShadowEnabledChanged
        {
            add { m_DropShadowEnabledChanged = SafeDelegate.CombineUnique(m_DropShadowEnabledChanged, value); }
            remove { m_DropShadowEnabledChanged = SafeDelegate.Remove(m_DropShadowEnabledChanged, value); }
        }

        protected virtual void OnDropShadowEnabledChanged(EventArgs args)
        {
            SafeDelegate e = m_DropShadowEnabledChanged;
            if (e != null)
                e.Invoke(new object[] { this, args });
        }
        /// <summary>
        /// Holds handlers for DisplayMemberChanged, raised when the string contents differ.
        /// </summary>
        private SafeDelegate m_displayMemberChanged = null;
        [Category("Property Changed"), Description("Event raised when DisplayMember changes ")]
        public event EventHandler DisplayMemberChanged
        {
            add { m_displayMemberChanged = SafeDelegate.CombineUnique(m_displayMemberChanged, value); }
            remove { m_displayMemberChanged = SafeDelegate.Remove(m_displayMemberChanged, value); }
        }
        /// <summary>
        /// Invoked after the style already holds the new display member, so handlers can read the
        /// updated value from the column.
        /// </summary>
        protected virtual void OnDisplayMemberChanged(EventArgs args)
        {
            SafeDelegate e = m_displayMemberChanged;
            if (e != null)
                e.Invoke(new object[] { this, args });
        }
        #endregion
   }
}
