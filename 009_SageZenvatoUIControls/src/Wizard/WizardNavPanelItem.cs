/*
 * Holds one caption of the wizard navigation panel with the size and location the panel measures
 * for it; setting the text notifies the owning item list, which passes the change on so the panel
 * re-measures and repaints.
 */
using System;
using System.ComponentModel;
using System.Drawing;

#pragma warning disable 169

namespace Sage.Zenvato.UI.Controls
{
    /// <summary>
    /// Summary description for WizardNavPanelItem.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(true)]
    public class WizardNavPanelItem : System.ComponentModel.Component
    {
        private string m_Text;
        private WizardNavPanelItemList m_Parent;
        private SizeF m_Size = new SizeF(0, 0);
        private PointF m_Location = (PointF)new Point(0, 0);

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        ///
        public WizardNavPanelItem()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Text of the navigation pane item
        /// </summary>
        ///
        public string Text
        {
            get { return m_Text; }
            set
            {
                // The two characters backslash and n become a real line break, so a caption typed
                // as Step\nOne draws on two lines.
                if (value != null)
                {
                    m_Text = value.Replace("\\n", "\n");
                }
                else
                {
                    m_Text = null;
                }
                // Parent is null until the item is inserted into a list, so text set before that
                // triggers no relayout.
                if (m_Parent != null)
                {
                    m_Parent.ItemTextChanged(this);
                }
            }
        }

        public WizardNavPanelItemList Parent
        {
            get { return m_Parent; }
            set { m_Parent = value; }
        }

        /// <summary>
        /// Filled by the panel's layout pass from measured text, so it is kept out of designer
        /// serialization.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SizeF Size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PointF Location
        {
            get { return m_Location; }
            set { m_Location = value; }
        }

        #endregion
    }
}
