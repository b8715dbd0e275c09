/*
 * Adds a Button subclass and a LinkLabel subclass that restyle themselves from MetroResources when
 * ApplyMetroStyle is called. The button reapplies its style on every Enabled change, switching
 * between enabled and disabled palettes, which also overwrites any colors set earlier by
 * SetActionButtonPreferences.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.Zenvato.UI.Controls
{
     public class MetroButton : Button, IMetroUI
    {
        public MetroButton() : base()
        {

        }

        #region Public Methods
        public void ApplyMetroStyle()
        {
            this.UseVisualStyleBackColor = false;

            this.FlatStyle = FlatStyle.Flat;
            this.TextAlign = ContentAlignment.MiddleCenter;
            this.Font = MetroResources.DEFAULT_FONT;

            // The disabled branch leaves the hover and pressed colors from any earlier enabled
            // styling in place.
            if (this.Enabled)
            {
                this.ForeColor = MetroResources.DEFAULT_FORE_COLOR;
                this.BackColor = MetroResources.ALTGREY_BACK_COLOR;
                this.FlatAppearance.BorderColor = MetroResources.DARK_BORDER_COLOR;
                this.FlatAppearance.MouseOverBackColor = MetroResources.BTN_MOUSE_OVER_BACK_COLOR;
                this.FlatAppearance.MouseDownBackColor = MetroResources.BTN_MOUSE_DOWN_BACK_COLOR;
            }
            else
            {
                this.ForeColor = MetroResources.ICON_DISABLED_COLOR;
                this.BackColor = MetroResources.GREY_BACK_COLOR;
                this.FlatAppearance.BorderColor = MetroResources.LIGHT_BORDER_COLOR;
            }
            this.Height = 24;
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // Runs after the base call so Enabled already holds its new value when the palette is
            // chosen.
            this.ApplyMetroStyle();
        }

        /// <summary>
        /// Must be called after ApplyMetroStyle, and again after every Enabled change, because each
        /// restyle resets BackColor and ForeColor.
        /// </summary>
        public void SetActionButtonPreferences()
        {
            this.BackColor = MetroResources.ACTION_BLUE_BACK_COLOR;
            this.ForeColor = MetroResources.WHITE_BACK_COLOR;
        }
        #endregion
    }

     public class MetroLinkLabel : LinkLabel, IMetroUI
     {
         public MetroLinkLabel() : base()
         {

         }
         private Color m_defaultActionColor = MetroResources.ACTION_COLOR;

         /// <summary>
         /// Hidden from the property grid and never serialized by the designer, so it can only be
         /// set in code.
         /// </summary>
         [Browsable(false),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
         public Color DefaultActionColor
         {
             get { return m_defaultActionColor; }
             set { m_defaultActionColor = value; }
         }

         #region Public Methods
         public void ApplyMetroStyle()
         {
             this.LinkBehavior = LinkBehavior.HoverUnderline;
             this.ActiveLinkColor = MetroResources.ACTIVE_LINK_COLOR;
             // Both the visited and the normal link colors come from DefaultActionColor, so a link
             // looks the same after it is visited; changing DefaultActionColor takes effect only
             // on the next ApplyMetroStyle call.
             this.VisitedLinkColor = this.m_defaultActionColor;
             this.LinkColor = this.m_defaultActionColor;
             this.Font = MetroResources.DEFAULT_FONT;
         }
         #endregion
     }
}
