/*
 * A wizard page panel that stores a title, an icon and a help ID and reports its position among
 * the pages of the Wizard hosting it; these values are only stored here, and the gradient
 * inherited from its base panel is switched off.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Sage.Zenvato.UI.Controls;

#pragma warning disable 169

namespace Sage.Zenvato.UI.Controls
{
    /// <summary>
    /// Summary description for WizardPage.
    /// </summary>
    [System.ComponentModel.DesignerAttribute(typeof(WizardPageDesigner))]
    [System.ComponentModel.DesignTimeVisible(true)]
    public class WizardPage : VerticalGradientPanel
    {
        #region Private Members

        private string m_title;
        private Image  m_image;
        private int m_HelpID;

        #endregion

        #region Properties

        /// Returns the index of the wizard page in the parent pages collection ( if it exists )
        [Category("Wizard")]
        public int Index
        {
            get 
            {
                // Also false when the page has no parent, which gives -1.
                if (Parent is Wizard)
                {
                    // IndexOf yields -1 too if the page is a child of the Wizard but not in its
                    // Pages list.
                    return ((Parent as Wizard).Pages.IndexOf(this));
                }
                else
                {
                    return (-1);
                }
            }
        }

        public string Title
        {
            set
            {
                m_title = value;
            }
            get
            {
                return m_title;
            }
        }

        public Image PageIcon
        {
            set
            {
                m_image = value;
            }
            get
            {
                return m_image;
            }
        }

        public int HelpID
        {
            set
            {
                m_HelpID = value;
            }
            get
            {
                return m_HelpID;
            }
        }

        #endregion

        #region Constructors

        public WizardPage()
        {
            // Pages start with a flat background; GradientBackgroundEnabled can still be turned
            // back on after construction.
            GradientBackgroundEnabled = false;
        }

        #endregion
    }
}
