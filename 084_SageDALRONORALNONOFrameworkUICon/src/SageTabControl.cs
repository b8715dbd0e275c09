/*
 * Tab control that answers UI Automation requests with a provider whose automation id combines
 * this control's Name with the selected tab's Name, or its Text when the tab's Name is empty, so
 * the id changes with the selection.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Automation.Provider;
using Sage.DALRONO.RALNONO.Framework.UI.Controls.Support;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	///  extends dotnet tabcontrol to expose an automation id for the selected tab
	/// </summary>
    [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
    #pragma warning disable 1591
    public class SageTabControl : TabControl
    {
        

        #region Constructors

        /// <summary>
        /// Window message sent to obtain an accessibility object.
        /// </summary>
        private const int WM_GETOBJECT = 61;

        #endregion

        #region Control Overrides

        public SageTabControl()
        {
            InitializeComponent();
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }


        protected override void WndProc(ref Message m)
        {
            // The base handles the message first, and its result is then replaced for automation
            // requests.
            base.WndProc(ref m);

            // Skipped when no tab is selected (SelectedIndex -1) or there are no pages.
            if (m.Msg == WM_GETOBJECT && this.SelectedIndex >= 0 && this.Controls.Count > 0)
            {
                // Present a provider whose automation id names this tab control and its selected tab.
                var provider = new AutomationElementProvider();
                var tab = string.IsNullOrEmpty(this.SelectedTab.Name) ? this.SelectedTab.Text : this.SelectedTab.Name;
                // E.g. Name "tabs" with an unnamed selected tab whose Text is "General" gives
                // "tabs_General".
                provider.AutomationID = this.Name + "_" + tab;
                provider.Name = "";


                m.Result = AutomationInteropProvider.ReturnRawElementProvider(this.Handle, m.WParam, m.LParam, provider);
            }
        }

        #endregion

        private IContainer components;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }


        protected override void Dispose(bool disposing)
        {
            // Disposes the container only on explicit disposal.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
    #pragma warning restore 1591
}
