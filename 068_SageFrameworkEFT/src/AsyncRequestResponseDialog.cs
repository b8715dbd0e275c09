using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Sage.Framework.EFT.Interfaces;

namespace Sage.Framework.EFT
{
    /// <summary>
    /// A modal wait box: runs the request on a worker thread while it shows the message, and
    /// closes itself when the request has finished. An exception thrown by the request is thrown
    /// again to the caller of ShowDialog.
    /// </summary>
    internal class AsyncRequestResponseDialog : Form
    {
        private IEFTRequestResponse request;
        private Exception failure;

        public AsyncRequestResponseDialog()
        {
            Text = StringResources.Default_MessageBox_Caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(360, 80);
            ShowInTaskbar = false;
        }

        public DialogResult ShowDialog(string message, IEFTRequestResponse rr)
        {
            request = rr;
            Controls.Add(new Label { Text = message, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            DialogResult result = ShowDialog();
            if (failure != null)
            {
                throw failure;
            }
            return result;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Thread worker = new Thread(Run);
            worker.IsBackground = true;
            worker.Start();
        }

        private void Run()
        {
            try
            {
                request.Execute();
            }
            catch (Exception e)
            {
                failure = e;
            }
            BeginInvoke(new MethodInvoker(delegate { DialogResult = DialogResult.OK; Close(); }));
        }
    }
}
