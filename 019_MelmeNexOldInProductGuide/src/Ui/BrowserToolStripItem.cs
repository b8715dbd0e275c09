/*
 * Hosts a WebBrowser control as a tool strip item and ties the browser's lifetime to the item's
 * disposal.
 */
using System.Windows.Forms;


namespace MelmeNex.Old.InProductGuide.Ui
{
    public class BrowserToolStripItem : ToolStripControlHost
    {
        private System.ComponentModel.IContainer components = new System.ComponentModel.Container();

        public BrowserToolStripItem()
            : base(new WebBrowser())
        {
            InitializeComponent();
            // Must follow InitializeComponent, which swaps in a new container; if added earlier,
            // the browser would not be disposed with the item.
            this.components.Add(Browser);
        }

        public WebBrowser Browser
        {
            get
            {
                return (WebBrowser)this.Control;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
