/*
 * Hosts a pluggable browser control inside a WinForms user control and holds back scripts until
 * the browser's first navigation completes. Initialize records the target address and an init
 * script, and InitCustomBrowser then navigates. Until the NavigationCompleted handler fires,
 * ExecuteScript queues scripts. The handler runs the init script, then the queued scripts in
 * order, and after that scripts run immediately on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Sage.QUATATRA.Notifications.Client.Common;

namespace Sage.QUATATRA.Notifications.Client.BrowserComponent
{
    public class NotificationsBrowser : UserControl, INotificationsBrowser
    {
        private Tuple<string, object[]> _browserInitScript;
        private string _targetUrl;

        private List<Tuple<string, object[]>> _delayedScripts = new List<Tuple<string, object[]>>();
        private bool _ready;
        private bool _browserInit;

        private IBrowser CustomBrowser { set; get; }

        public NotificationsBrowser(IBrowser customBrowser)
        {
            // Must be assigned before InitializeComponent, which reads CustomBrowser to dock its
            // control and subscribe to NavigationCompleted.
            CustomBrowser = customBrowser;
            InitializeComponent();
        }

        public void Initialize(string address, string browserInitScript, object[] initParams)
        {
            // Only stores settings. Nothing navigates until InitCustomBrowser, which builds a Uri
            // from the address stored here, so Initialize must come first.
            _ready = false;
            _targetUrl = address;
            _browserInitScript = new Tuple<string, object[]>(browserInitScript, initParams);
        }

        public void ExecuteScript(string script, object[] scriptParams)
        {
            if (!_ready)
            {
                // Skips a script already queued with the same text and the same parameter array;
                // arrays compare by reference, so an equal but separate array is queued again.
                if (!_delayedScripts.Any(s => s.Item1 == script && s.Item2 == scriptParams))
                {
                    _delayedScripts.Add(new Tuple<string, object[]>(script, scriptParams));
                }
            }
            else
            {
                ExecuteScriptDirect(script, scriptParams);
            }
        }

        public void InitCustomBrowser()
        {
            if (!_browserInit)
            {
                // Set before navigating so that repeated calls navigate only once.
                _browserInit = true;
                CustomBrowser.Initialize(null);
                CustomBrowser.NavigateTo(new Uri(_targetUrl));
            }
        }
        private void _webBrowser_DocumentCompleted(object sender, EventArgs e)
        {
            if (!_ready)
            {
                // The init script runs first, then queued scripts in the order they were added.
                ExecuteScriptDirect(_browserInitScript.Item1, _browserInitScript.Item2);
                _delayedScripts.ForEach(s => { ExecuteScriptDirect(s.Item1, s.Item2); });
                _delayedScripts.Clear();
                // From here on ExecuteScript skips the queue and runs scripts directly.
                _ready = true;
            }
        }

        private async void ExecuteScriptDirect(string script, object[] parameters)
        {

            // Calls from other threads are re-dispatched through Invoke onto the control's UI
            // thread before the browser is touched.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => { ExecuteScriptDirect(script, parameters); }));
            }
            else
            {
                Trace.TraceInformation("ExecuteScriptDirect(" + script + ")");
                await CustomBrowser.ExecuteScriptAsync(script, parameters);
            }
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components!=null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();

            CustomBrowser.BrowserControl.Dock = DockStyle.Fill;
            CustomBrowser.BrowserControl.Location = new System.Drawing.Point(0, 0);
            CustomBrowser.BrowserControl.MinimumSize = new System.Drawing.Size(20, 20);
            CustomBrowser.BrowserControl.Name = "_webBrowser";
            CustomBrowser.BrowserControl.Size = new System.Drawing.Size(382, 162);
            CustomBrowser.BrowserControl.TabIndex = 0;

            CustomBrowser.NavigationCompleted += _webBrowser_DocumentCompleted;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(CustomBrowser.BrowserControl);
            Name = "NotificationsBrowser";
            Size = new System.Drawing.Size(382, 162);
            ResumeLayout(false);
        }

        #endregion
    }
}
