// The running copies of the main program on this machine, as the native side asks after them through
// the host image's hand-offs (071's Module1), and as 010 asks. A copy is a process of the program's own name (other parts look the
// main program up the same way); the primary copy is the one started first.
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.UI
{
    public class ZenvatoInstanceManager
    {
        private static ZenvatoInstanceManager s_instance;

        public static ZenvatoInstanceManager Instance
        {
            get { return s_instance ?? (s_instance = new ZenvatoInstanceManager()); }
        }

        private static Process[] Copies()
        {
            Process current = Process.GetCurrentProcess();
            Process[] copies = Process.GetProcessesByName(current.ProcessName);
            return copies.Any(p => p.Id == current.Id) ? copies : copies.Concat(new[] { current }).ToArray();
        }

        private static Process Primary()
        {
            return Copies().OrderBy(p => { try { return p.StartTime; } catch (Exception) { return DateTime.MaxValue; } }).First();
        }

        /// <summary>True when this copy is the first one started.</summary>
        public bool IsPrimaryZenvato
        {
            get { return Primary().Id == Process.GetCurrentProcess().Id; }
        }

        /// <summary>This copy's product version.</summary>
        public int CurrentVersion
        {
            get { return FlavorManager.GetVersionID(); }
        }

        /// <summary>The primary copy's product version (its program file's major version when it is another copy).</summary>
        public int PrimaryVersion
        {
            get
            {
                Process primary = Primary();
                if (primary.Id == Process.GetCurrentProcess().Id)
                    return CurrentVersion;
                try { return primary.MainModule.FileVersionInfo.FileMajorPart; }
                catch (Exception) { return CurrentVersion; }
            }
        }

        /// <summary>The number of copies running.</summary>
        public int ZenvatoInstanceCount
        {
            get { return Copies().Length; }
        }

        /// <summary>True while one of this copy's windows is the active one.</summary>
        public bool IsCurrentInstanceActive
        {
            get { return Form.ActiveForm != null; }
        }

        /// <summary>Tells the user that no more copies may be open (info: the copy or company concerned).</summary>
        public void DisplayMultiLimitNotification(uint handle, bool isSpecific, string info)
        {
            string text = isSpecific && !string.IsNullOrEmpty(info)
                ? "The program is already open with " + info + ". Close it there before opening it here."
                : "The program is already open as many times as it may be. Close one of its windows first." + (string.IsNullOrEmpty(info) ? "" : "\n" + info);
            MessageBox.Show(new Sage.DALRONO.RALNONO.Framework.UI.NativeWindowWrapper((IntPtr)handle), text, "Welvivio", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// True when the company (its folder) is open in this copy (unless the open company is to be
        /// left out) or in another copy on this machine, as the logon sessions of the global database
        /// record them.
        /// </summary>
        public bool QueryCompanyAlreadyOpen(uint handle, string name, bool ignoreCurrentCompany)
        {
            bool here = CompanyContext.Instance.CompanyIsOpen && SamePath(CompanyContext.Instance.CompanyDataPath, name);
            if (here)
                return !ignoreCurrentCompany;
            return ZenvatoInstanceCount > 1 && LogonSessionsOnThisMachine().Any(path => SamePath(path, name));
        }

        private static bool SamePath(string a, string b)
        {
            return !string.IsNullOrEmpty(a) && !string.IsNullOrEmpty(b) &&
                string.Equals(a.TrimEnd('/', '\\'), b.TrimEnd('/', '\\'), StringComparison.OrdinalIgnoreCase);
        }

        private static string[] LogonSessionsOnThisMachine()
        {
            return new Sage.Zenvato.BusinessLogic.Collections.LogonSessionList().Cast<LogonSession>()
                .Where(s => string.Equals(s.HostName, Environment.MachineName, StringComparison.OrdinalIgnoreCase))
                .Select(s => s.Companypath).ToArray();
        }
    }
}
