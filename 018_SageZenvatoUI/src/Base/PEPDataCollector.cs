using System;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.UI
{
    /// <summary>
    /// Collects the product-usage records (PEPUsage, sent later by the usage upload): each menu,
    /// task, report, advisor message or help press used is counted in the open company, one record a
    /// day per item, user and machine. Nothing is collected while CollectPEPData is off (the user
    /// has not joined the program; the host sets it) or no company is open; a failure to record is
    /// logged and never reaches the user.
    /// </summary>
    public partial class PEPDataCollector
    {
        private static readonly PEPDataCollector s_instance = new PEPDataCollector();

        private PEPDataCollector()
        {
        }

        public static PEPDataCollector Instance
        {
            get { return s_instance; }
        }

        /// <summary>Whether usage is collected (the user's choice, handed over by the host).</summary>
        public bool CollectPEPData { get; set; }

        /// <summary>
        /// Called once at the start of a session. Each record goes to the company that is open when
        /// it is made, and the host sets CollectPEPData (before or after this call), so there is
        /// nothing to carry over here.
        /// </summary>
        public static void Initialize()
        {
        }

        public void TrackMenu(string menuName)
        {
            Track(PepTrackingTypes.Menu, menuName, 1, 0);
        }

        public void TrackTask(string taskName)
        {
            Track(PepTrackingTypes.Task, taskName, 1, 0);
        }

        public void TrackBusinessIntelligenceReport(string reportName)
        {
            Track(PepTrackingTypes.Report, reportName, 1, 0);
        }

        public void TrackAdvisor(PepTrackingTypes type, string name, uint count)
        {
            Track(type, name, (int)count, 0);
        }

        /// <summary>A press of Help in the named window.</summary>
        public void HelpPressed(string windowName)
        {
            Track(PepTrackingTypes.Dialog, windowName, 0, 1);
        }

        private void Track(PepTrackingTypes type, string trackingId, int activations, int helpPresses)
        {
            if (!CollectPEPData || string.IsNullOrEmpty(trackingId) || !CompanyContext.Instance.CompanyIsOpen)
                return;
            try
            {
                PEPUsage usage = new PEPUsage();
                usage.LoadDefaults();
                usage.UsageDate = DateTime.Now;
                usage.TrackingType = (uint)type;
                usage.TrackingId = trackingId;
                usage.MachineId = Environment.MachineName;
                usage.UserId = Environment.UserName;
                usage.PTUserGuid = Guid.Empty;
                usage.ActivationCount = activations;
                usage.HelpPresses = helpPresses;
                usage.MatchAndSave();
            }
            catch (Exception e)
            {
                ZenvatoLogFile.Instance.Error(LogFile.LogCategory.General, "PEP usage not recorded: " + e.Message);
            }
        }
    }
}
