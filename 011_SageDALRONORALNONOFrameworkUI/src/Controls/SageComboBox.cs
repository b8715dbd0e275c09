using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Reflection;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    [DesignTimeVisible(true)]
    public class SageComboBox : ComboBox
    {
        private string                      m_defaultText;
        private bool                        m_disabledBackground;

        /// <summary>
        /// The order matters. InitializeComponent forces DropDownList first, then owner drawing is
        /// switched on, and the selection starts empty so the prompt is what gets drawn.
        /// </summary>
        public SageComboBox()
        {
			InitializeComponent();
			base.DrawMode = DrawMode.OwnerDrawFixed;
            SelectedIndex = -1;
		}
 
        [Description("The font used for the prompt text when there is no selection.")]
        [Category("Appearance"), ReadOnly(true)]
        public new DrawMode DrawMode
        {
          get { return base.DrawMode; }
        }

        [DefaultValue(typeof(string), "")]
        [Description("The text drawn when there is no selection.")]
        [Category("Appearance")]
        public string Prompt
        {
          get { return m_defaultText; }
          set { m_defaultText = value; }
        }

        [DefaultValue(typeof(bool), "false")]
        [Description("Enable the disabled background color when the control is disabled.")]
        [Category("Appearance")]
        public bool DisabledBackground
        {
          get { return m_disabledBackground; }
          set { m_disabledBackground = value; }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // With the draw mode set to OwnerDrawFixed, this is called every time a
            // visual element of the combobox needs to be drawn.

            base.OnDrawItem(e);

            // Draw the background.
            
            if (Enabled || !DisabledBackground)
              e.DrawBackground();

            // Draw the text.

            using (SolidBrush brsh = new SolidBrush(e.ForeColor))
            {
                // Is there a selection?

                if ((e.Index == -1) && (SelectedIndex == -1))
                {
                    // No. Draw the prompt (if any) using italics

                    using (Font font = new Font(Font.Name, Font.Size, Font.Style | FontStyle.Italic, Font.Unit))
                    {
                        // A null or empty prompt draws nothing, which leaves only the background
                        // in the box.
                        e.Graphics.DrawString(m_defaultText, font, brsh, e.Bounds);
                        font.Dispose();
                    }
                }
                else
                {
                    // Yes, find the selected item. The items stored in the control may be complex objects (not just simple text
                    // strings) so we have to deal with that. First, find out what property is used to select the displayable 
                    // text value.
                    
                    PropertyInfo PropInfo = null;
                    // When DisplayMember is set, its value is read by reflection from the item's
                    // runtime type. If that type has no such property, the item's ToString() is
                    // used instead.
                    if (!String.IsNullOrEmpty(DisplayMember))
                      PropInfo = Items[e.Index].GetType().GetProperty(DisplayMember);

                    // We can now determine the text to display. If we can't find a displayable value the draw the object's
                    // ToString() result to the display otherwise use the selected property value.

                    if (PropInfo == null)
                      e.Graphics.DrawString(Items[e.Index].ToString(), Font, brsh, e.Bounds);
                    else  
                      e.Graphics.DrawString(Convert.ToString(PropInfo.GetValue(Items[e.Index], null)), Font, brsh, e.Bounds);
                }
                brsh.Dispose();
            }
        }

        /// <summary>
        /// DropDownList keeps free text out of the edit box. Because of that, the Text shown with
        /// no selection can only be the drawn prompt.
        /// </summary>
        private void InitializeComponent()
        {
			// This control can only be in DropDownList mode otherwise we can't control what's
            // in the Text property.

            DropDownStyle = ComboBoxStyle.DropDownList;
        }
    }
}
