// Stand-in for the native application's C++/CLI bridge Sage.Zenvato.NativeAccess (with its NativeAccessInit types)
// that 104 (PDFGen) drives, and for the native forms engine behind it, which can't be had: the shell app's message
// loop (runs until its token is cancelled or the shell process is stopped), the PDF forms worker (takes the queued
// documents one by one and writes each as a one-page PDF naming the transaction: its reference and amount, read from
// the open company's database by the journal GUID; the form template is not laid out) and the engine's
// notifications (Started when the shell runs, Finished or Failed per document, Exit when the shell ends).
using System;
using System.Collections.Concurrent;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using Sage.DALRONO.RALNONO.Framework.DataAccess;

namespace Sage.Zenvato.NativeAccess
{
    public enum NativeProcessorStatusState
    {
        COMPLETED,
        CLEAN_UP,
        FILE_STORAGE_OR_SECURITY_EXCEPTION,
        CAN_NOT_OPEN_TEMPLATE_FAIL,
        CAN_NOT_FIND_TEMPLATE_ON_DISK,
        PDF_ENGINE_MISSING,
        OUT_OF_MEMORY
    }

    public class LegacyStartupNotificationEventArgs : EventArgs
    {
        public LegacyStartupNotificationEventArgs(string eventType, NativeProcessorStatusState processStatus)
        {
            EventType = eventType;
            ProcessStatus = processStatus;
            TimeStamp = DateTime.Now;
        }

        public string EventType { get; private set; }
        public DateTime TimeStamp { get; private set; }
        public NativeProcessorStatusState ProcessStatus { get; private set; }
    }

    public static class LegacyStartup
    {
        public static event EventHandler<LegacyStartupNotificationEventArgs> StartedEvent;
        public static event EventHandler<LegacyStartupNotificationEventArgs> PausedEvent;
        public static event EventHandler<LegacyStartupNotificationEventArgs> FinishedEvent;
        public static event EventHandler<LegacyStartupNotificationEventArgs> FailedEvent;
        public static event EventHandler<LegacyStartupNotificationEventArgs> ExitEvent;

        public static volatile bool ShellAppMessagePumpRunning;

        internal static void Raise(string eventType, NativeProcessorStatusState status)
        {
            EventHandler<LegacyStartupNotificationEventArgs> handler = null;
            switch (eventType)
            {
                case "Started": handler = StartedEvent; break;
                case "Paused": handler = PausedEvent; break;
                case "Finished": handler = FinishedEvent; break;
                case "Failed": handler = FailedEvent; break;
                case "Exit": handler = ExitEvent; break;
            }
            if (handler != null)
                handler(null, new LegacyStartupNotificationEventArgs(eventType, status));
        }
    }

    public static class ShellApp
    {
        internal static readonly ManualResetEvent Stopped = new ManualResetEvent(false);

        /// <summary>
        /// Runs the shell's message loop on the calling thread until the token is cancelled or the shell
        /// process is stopped; the PDF worker must have been started first.
        /// </summary>
        public static int StartMFCShellApp(CancellationToken token)
        {
            if (!PDF_Forms_Connector.WorkerStarted)
                throw new ExceptionHandling.ShellAppThreadNotInitializedException();
            Stopped.Reset();
            LegacyStartup.ShellAppMessagePumpRunning = true;
            LegacyStartup.Raise("Started", NativeProcessorStatusState.COMPLETED);
            WaitHandle.WaitAny(new[] { token.WaitHandle, Stopped });
            LegacyStartup.ShellAppMessagePumpRunning = false;
            LegacyStartup.Raise("Exit", NativeProcessorStatusState.CLEAN_UP);
            return 0;
        }
    }

    public class FormLink
    {
        public void StopPDFShellProcess()
        {
            ShellApp.Stopped.Set();
        }
    }

    public static class PDF_Forms_Connector
    {
        private static BlockingCollection<NativeAccessInit.Managed_PDF_Info> s_work;
        internal static bool WorkerStarted { get { return s_work != null; } }

        public static void StartPDFWorkerThread(CancellationToken token)
        {
            var work = new BlockingCollection<NativeAccessInit.Managed_PDF_Info>();
            s_work = work;
            var thread = new Thread(() =>
            {
                try
                {
                    foreach (var info in work.GetConsumingEnumerable(token))
                        Print(info);
                }
                catch (OperationCanceledException)
                {
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        public static void ProvideWorkToPDFWorker(NativeAccessInit.Managed_PDF_Info info)
        {
            s_work.Add(info);
        }

        private static void Print(NativeAccessInit.Managed_PDF_Info info)
        {
            string reference = null;
            decimal amount = 0;
            try
            {
                DbOperationContext db = DbManager.Instance.GetOperationContext(false);
                try
                {
                    db.Open();
                    using (IDbCommand command = db.CreateCommand())
                    {
                        command.CommandText = "SELECT Reference, MainAmount FROM JrnlHdr WHERE JournalGUID = ?";
                        EntityDLO.AddGuidParameter(command, ":JournalGUID", new Guid(info.s_JrnlHDR_GUID));
                        using (IDataReader reader = command.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                reference = Convert.ToString(reader.GetValue(0)).Trim();
                                amount = Convert.ToDecimal(reader.GetValue(1));
                            }
                        }
                    }
                }
                finally
                {
                    db.Close();
                }
                if (reference == null)
                {
                    // No such transaction: the document is finished without a PDF.
                    LegacyStartup.Raise("Finished", NativeProcessorStatusState.CLEAN_UP);
                    return;
                }
                string title = (info.JournalExType == 9 ? "Credit Memo " : "Invoice ") + reference;
                File.WriteAllBytes(info.s_Output_PDF_FileName, OnePagePdf(title, amount.ToString("0.00", CultureInfo.InvariantCulture)));
                LegacyStartup.Raise("Finished", NativeProcessorStatusState.COMPLETED);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                LegacyStartup.Raise("Failed", NativeProcessorStatusState.FILE_STORAGE_OR_SECURITY_EXCEPTION);
            }
        }

        // A one-page PDF 1.4 with two lines of Helvetica text.
        private static byte[] OnePagePdf(string line1, string line2)
        {
            string text = string.Format("BT /F1 18 Tf 72 720 Td ({0}) Tj 0 -28 Td ({1}) Tj ET", Escape(line1), Escape(line2));
            string[] objects =
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
                "<< /Length " + text.Length + " >>\nstream\n" + text + "\nendstream"
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new int[objects.Length];
            for (int i = 0; i < objects.Length; i++)
            {
                offsets[i] = pdf.Length;
                pdf.AppendFormat("{0} 0 obj\n{1}\nendobj\n", i + 1, objects[i]);
            }
            int xref = pdf.Length;
            pdf.AppendFormat("xref\n0 {0}\n0000000000 65535 f \n", objects.Length + 1);
            foreach (int offset in offsets)
                pdf.AppendFormat("{0:D10} 00000 n \n", offset);
            pdf.AppendFormat("trailer\n<< /Size {0} /Root 1 0 R >>\nstartxref\n{1}\n%%EOF\n", objects.Length + 1, xref);
            return Encoding.ASCII.GetBytes(pdf.ToString());
        }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
        }
    }
}

namespace Sage.Zenvato.NativeAccess.ExceptionHandling
{
    public class ShellAppThreadNotInitializedException : Exception
    {
        public ShellAppThreadNotInitializedException()
            : base("The shell app's thread is not initialized: the PDF worker thread was not started.")
        {
        }
    }
}

namespace Sage.Zenvato.NativeAccessInit
{
    /// <summary>
    /// A document for the PDF forms worker: the transaction (journal GUID and kind), the company, the form template and
    /// the PDF to write.
    /// </summary>
    public class Managed_PDF_Info
    {
        public int JournalExType { get; set; }
        public string s_JrnlHDR_GUID { get; set; } = string.Empty;
        public string s_CompanyPath { get; set; } = string.Empty;
        public string s_CompanyName { get; set; } = string.Empty;
        public string s_Server { get; set; } = string.Empty;
        public string s_Version { get; set; } = string.Empty;
        public string s_Flavor { get; set; } = string.Empty;
        public string s_FormTemplateFileName { get; set; } = string.Empty;
        public string s_Output_PDF_FileName { get; set; } = string.Empty;
    }
}
