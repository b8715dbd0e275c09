using System;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.Zenvato.UI.SageDrive
{
    /// <summary>
    /// The wait window of a shared company's transfers: shown while changes download
    /// (StartDownloadProgress .. StopDownloadProgress, called by the collaboration back office)
    /// or upload (PerformUploadProgress).
    /// </summary>
    public class SageDriveProgress : ZenvatoDialog
    {
        private static SageDriveProgress s_download;

        public SageDriveProgress(string message)
        {
            Text = "Sage 50";
            ControlBox = false;
            ClientSize = new Size(360, 80);
            Controls.Add(new Label { Text = message, Bounds = new Rectangle(12, 12, 336, 20) });
            Controls.Add(new ProgressBar { Style = ProgressBarStyle.Marquee, Bounds = new Rectangle(12, 40, 336, 20) });
        }

        public static void StartDownloadProgress()
        {
            if (s_download != null) return;
            s_download = new SageDriveProgress("Downloading changes to the shared company...");
            s_download.Show(ApplicationSession.MainWindow);
            s_download.Refresh();
        }

        public static void StopDownloadProgress()
        {
            if (s_download == null) return;
            s_download.Close();
            s_download.Dispose();
            s_download = null;
        }

        /// <summary>Uploads the captured changes of the shared company while the window shows.</summary>
        public static void PerformUploadProgress()
        {
            using (var progress = new SageDriveProgress("Uploading changes to the shared company..."))
            {
                progress.Show(ApplicationSession.MainWindow);
                progress.Refresh();
                Sage.Collaboration.CollaborationUtil.Instance.UploadCapturedChangesets(null);
                progress.Close();
            }
        }
    }
}
