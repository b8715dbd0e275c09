using System.ComponentModel;
using System.Windows.Forms;

namespace Sage.Zenvato.UI.Controls
{
    /// <summary>The controller behind a wizard's pages (012's and 093's setup wizards).</summary>
    public interface IWizardController
    {
    }

    /// <summary>
    /// A wizard page that works on its wizard's controller: BindControls hands the controller to
    /// the page, which binds its controls to it in BindControlsInternal. Like 078's page base it
    /// holds the "* = required field" label and the embedded-help tooltip controller.
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class BasePageControl<T> : UserControl where T : class, IWizardController
    {
        private IContainer components = null;
        private ZenvatoLabel lblRequiredFields;
        protected ZenvatoToolTipController m_toolTipCtrlrEmbeddedHelp;

        public BasePageControl()
        {
            InitializeComponent();
        }

        public T Controller { get; protected set; }

        /// <summary>The "* = required field" label.</summary>
        protected ZenvatoLabel RequiredFields
        {
            get { return lblRequiredFields; }
        }

        /// <summary>Whether the page shows the required-field label.</summary>
        public bool HasRequiredFields
        {
            get { return lblRequiredFields.Visible; }
            set { lblRequiredFields.Visible = value; }
        }

        public void BindControls(T controller)
        {
            Controller = controller;
            BindControlsInternal(controller);
        }

        protected virtual void BindControlsInternal(IWizardController controller)
        {
        }

        /// <summary>Runs each time the wizard shows the page.</summary>
        public virtual void InitPage()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblRequiredFields = new ZenvatoLabel();
            this.m_toolTipCtrlrEmbeddedHelp = new ZenvatoToolTipController();
            this.SuspendLayout();
            this.lblRequiredFields.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.lblRequiredFields.BackColor = System.Drawing.Color.Transparent;
            this.lblRequiredFields.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
                new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo() { Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text, Value = "*" },
                new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo() { Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text, Value = " = required field" }};
            this.lblRequiredFields.Location = new System.Drawing.Point(476, 340);
            this.lblRequiredFields.Name = "lblRequiredFields";
            this.lblRequiredFields.Size = new System.Drawing.Size(131, 21);
            this.lblRequiredFields.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblRequiredFields.Visible = false;
            this.m_toolTipCtrlrEmbeddedHelp.AutomaticDelay = 5000;
            this.m_toolTipCtrlrEmbeddedHelp.AutoPopDelay = 5000;
            this.m_toolTipCtrlrEmbeddedHelp.InitialDelay = 500;
            this.m_toolTipCtrlrEmbeddedHelp.ReshowDelay = 100;
            this.Controls.Add(this.lblRequiredFields);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "BasePageControl";
            this.Size = new System.Drawing.Size(627, 374);
            this.ResumeLayout(false);
        }
    }
}
