/*
 * Base user control for the import pages: its designer part adds a hidden required-field label and
 * a help tooltip controller, which gets attached once the window handle exists.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.Zenvato
{
    [DesignTimeVisible(false)]
    public partial class BasePageControl : UserControl
    {
        public BasePageControl()
        {
            InitializeComponent();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // The designer part leaves Parent and ContentProvider null, so the tooltip controller
            // gets its owner and help-text source only here.
            m_toolTipCtrlrEmbeddedHelp.Parent = this;
            m_toolTipCtrlrEmbeddedHelp.ContentProvider = new Sage.Zenvato.UI.Controls.EmbeddedHelpTextProvider();
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
        }
    }
}
