using System;
using System.ComponentModel;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using Sage.DALRONO.RALNONO.Framework.UI;
using Sage.Zenvato.UI.Controls.RalnefenGridView;

namespace Sage.Zenvato.UI.Controls
{
    /// <summary>
    /// Summary description for ZenvatoDecimalEdit.
    /// TEAM: UIDEV
    /// LAYER: Presentation - Custom Control
    /// 
    /// </summary>
    [DesignTimeVisible(true)]
    [Description("Zenvato Decimal Edit Control")]
    public class ZenvatoDecimalEdit : SageDecimalEdit
    {
        private SafeDelegate m_zenvatoNumericFieldTypeChanged;

        public ZenvatoDecimalEdit()
        {

        }

        [Browsable(true), Description("Specifies how this control will format its value for display.")]
        public ZenvatoNumericFieldType ZenvatoNumericFieldType
        {
            get 
            {
                return ZenvatoDecimalEditStyle.ZenvatoNumericFieldType;
            }

            // The old value is read before the change. The style is changed and then assigned back
            // through ExtendedStyle so the control takes it up. Requires ExtendedStyle to be a
            // ZenvatoDecimalEditStyle, which CreateExtendedStyle supplies. The event fires only
            // after reassignment, and only when the type actually differs.
            set 
            {
                ZenvatoNumericFieldType oldValue = this.ZenvatoNumericFieldType;
                ZenvatoDecimalEditStyle newStyle = this.ZenvatoDecimalEditStyle;
                newStyle.ZenvatoNumericFieldType = value;
                this.ZenvatoDecimalEditStyle =  newStyle;
                bool differenceInZenvatoNumericFieldType = (oldValue != value);
                if (differenceInZenvatoNumericFieldType == true)
                {
                    this.OnZenvatoNumericFieldTypeChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// This method is called when ZenvatoNumericFieldType changes.
        /// </summary>
        /// <param name="e">Event Args.</param>
        protected virtual void OnZenvatoNumericFieldTypeChanged(EventArgs e)
        {
            // Copied to a local first so a handler removed on another thread cannot null the field
            // between the check and the call.
            SafeDelegate handler = m_zenvatoNumericFieldTypeChanged;
            if (handler != null)
            {
                handler.Invoke(new object[] { this, e });
            }
        }

        [Category("Property Changed")]
        [Description("Event raised when ZenvatoNumericFieldType value changes")]
        /// <summary>
        /// This event is raised when ZenvatoNumericFieldType changes.
        /// </summary>
        public event EventHandler ZenvatoNumericFieldTypeChanged
        {
            // Adding is done via the CombineUnique so that the event doesn't fire twice.
            add 
            {
                m_zenvatoNumericFieldTypeChanged = SafeDelegate.CombineUnique(m_zenvatoNumericFieldTypeChanged, value);
            }
            remove 
            {
                m_zenvatoNumericFieldTypeChanged = SafeDelegate.Remove(m_zenvatoNumericFieldTypeChanged, value);
            }
        }

        /// <summary>
        /// Supplies the style type that the ZenvatoDecimalEditStyle property casts to. Any other
        /// style would make that property return null.
        /// </summary>
        public override SageTextBoxStyle CreateExtendedStyle()
        {
            return new Sage.Zenvato.UI.Controls.RalnefenGridView.ZenvatoDecimalEditStyle();
        }

        /// <summary>
        /// The designer writes AutoDecimalPosition only for SystemDefault, matching the setter,
        /// which ignores values for every other field type.
        /// </summary>
        protected virtual bool ShouldSerializeAutoDecimalPosition()
        {
            bool result = false;
            if (this.ZenvatoNumericFieldType == ZenvatoNumericFieldType.SystemDefault)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Gets and sets the AutoDecimalPosition
        /// </summary>
        public override uint AutoDecimalPosition
        {
            get {
                return base.AutoDecimalPosition;
            }

            // Writes are dropped unless the field type is SystemDefault, so other types keep the
            // current position. Set ZenvatoNumericFieldType before this property.
            set {

                if (ZenvatoNumericFieldType  == ZenvatoNumericFieldType.SystemDefault)
                {
                    base.AutoDecimalPosition = value;
                }
            }
        }

        /// <summary>
        /// This is a convenience method to get the ZenvatoDecimalEditStyle for this control.
        /// </summary>
        protected Sage.Zenvato.UI.Controls.RalnefenGridView.ZenvatoDecimalEditStyle ZenvatoDecimalEditStyle
        {
            get
            {
                return ExtendedStyle as Sage.Zenvato.UI.Controls.RalnefenGridView.ZenvatoDecimalEditStyle;
            }
            set
            {
                ExtendedStyle = value;
            }
        }
    }
}
