/*
 * A Button whose window, when OverridesAutomationID is non-empty, answers UI Automation's
 * WM_GETOBJECT request with an AutomationElementProvider carrying the override ID and name, so
 * automation clients see those values. Otherwise it behaves like the base button.
 */
using System.Windows.Automation.Provider;
using Sage.DALRONO.RALNONO.Framework.UI.Controls.Support;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    public class SageButton : System.Windows.Forms.Button
    {
        private const int WM_GETOBJECT = 0x003D;

        public SageButton()
        {
            InitializeComponent();
        }

        protected override void OnPaint( System.Windows.Forms.PaintEventArgs pe )
        {
            base.OnPaint( pe );
        }

        public string OverridesAutomationID
        {
            get;
            set;
        }
        public string OverridesAutomationName
        {
            get;
            set;
        }
        /// <summary>
        /// The base handles the message first; for WM_GETOBJECT with an override set, its result is
        /// replaced by the provider reference from AutomationInteropProvider.
        /// </summary>
        protected override void WndProc( ref System.Windows.Forms.Message m )
        {
            base.WndProc( ref m );
            if ( m.Msg == WM_GETOBJECT && OverridesAutomationID != null && OverridesAutomationID.Length > 0 )
            {
                AutomationElementProvider provider = new AutomationElementProvider();
                provider.AutomationID = OverridesAutomationID;
                provider.Name = OverridesAutomationName;
                m.Result = AutomationInteropProvider.ReturnRawElementProvider( Handle, m.WParam, m.LParam, provider );
            }
        }

        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        private System.ComponentModel.IContainer components;
    }
}
