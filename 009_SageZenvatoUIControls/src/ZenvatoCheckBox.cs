namespace Sage.Zenvato.UI.Controls
{
    using System.Windows.Forms;
    using Sage.DALRONO.RALNONO.Framework.UI.Controls;

    /// <summary>
    /// Extends the functionality of the CheckBox control
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(true)]
    public class ZenvatoCheckBox : SageCheckBox
    {
        #region Constructors
        /// <summary>
        /// InitializeComponent creates an empty components container. All behaviour comes from
        /// SageCheckBox.
        /// </summary>
        public ZenvatoCheckBox()
        {
            this.InitializeComponent();
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            // The container holds no components here, but it is disposed with the control.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        private System.ComponentModel.IContainer components;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
