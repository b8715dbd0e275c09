using System;
using System.IO;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.BusinessLogic.ApplicationLogic
{
	/// <summary>
	/// Thin wrapper over the interop TrialManager. The single instance is created on the first read
	/// of Instance, and that check-and-assign takes no lock.
	/// </summary>
	public class TrialManager
	{
        // ==============================
        // METHODS
        // ==============================
        #region Methods

        /// <summary>
        /// Launch the Trial dialog
        /// </summary>
        public void LaunchTrialDialog()
        {
            Sage.Zenvato.InterOp.Managed.TrialManager.LaunchTrialDialog();
        }

        /// <summary>
        /// Get the startup URL
        /// </summary>
        /// <returns></returns>
        public string StartupURL()
        {
            string startupURL = String.Empty;

            IniFile iniFile = new IniFile(FlavorManager.GetIniFileName());
            string programPath = iniFile.ReadValue("Install", "PROGRAMPATH", "");

            // An install path that is missing or empty yields an empty URL. An absent demo page
            // does too, so callers must handle an empty string.
            if (programPath.Length == 0)
            {
                return String.Empty;
            }

            // We know that the URL is in the same location (on trove) for all flavors
            string demoPath = String.Format(@"{0}PTToday\Start\interviewdemo.html", programPath);

            // programPath is joined directly, so it must already end with a separator. For
            // example, "C:\App\" gives "C:\App\PTToday\Start\interviewdemo.html".
            if (File.Exists(demoPath))
            {
                string flavor = FlavorManager.GetFlavorShortName();

                // InterviewDemo.html expects PTXT instead of PTQT, so we'll fix it
                if (FlavorManager.IsQuantumFlavor(flavor))
                {
                    // The page is always given PTXT for quantum flavors.
                    flavor = "PTXT";
                }

                // Pass in Days Left and Flavor Type--twiddle these values to be consistent
                startupURL = String.Format(@"file://{0}?d={1},f={2}", demoPath, RemainingTrialDays, flavor);
            }
            return startupURL;
        }
        #endregion


        // ==============================
        // PROPERTIES
        // ==============================
        #region Properties
        /// <summary>
        /// Whether or not the trial has any uses left not counting prompts
        /// </summary>
        public bool HasNoPromptUsesRemaining
        {
            get { return Sage.Zenvato.InterOp.Managed.TrialManager.GetRemainingPromptDelayCount() != 0; }
        }

        /// <summary>
        /// Whether or not the trial has any uses left
        /// </summary>
        public bool HasUsesRemaining
        {
            get { return Sage.Zenvato.InterOp.Managed.TrialManager.GetRemainingUseCount() != 0; }
        }

        /// <summary>
        /// This is the same count HasUsesRemaining tests. It is unsigned, so it never goes below
        /// zero.
        /// </summary>
        public uint RemainingInactivateUsesLeft
        {
            get { return Sage.Zenvato.InterOp.Managed.TrialManager.GetRemainingUseCount(); }
        }

        /// <summary>
        /// Days left in the trial
        /// </summary>
        public int RemainingTrialDays
        {
            get { return Sage.Zenvato.InterOp.Managed.TrialManager.GetRemainingTrialDays(); }
        }
        #endregion
        private static TrialManager m_Instance;
		public static TrialManager Instance
		{
			get
			{
				if(m_Instance==null)
				{
					m_Instance = new TrialManager();
				}
				return m_Instance;
			}

		}
	}//end class TrialManager
}//end namespace Sage.Zenvato.BusinessLogic.ApplicationLogic
