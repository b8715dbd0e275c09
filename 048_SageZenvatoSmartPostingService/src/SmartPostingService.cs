using System;
using System.ServiceProcess;

namespace Sage.Zenvato.SmartPostingService
{
    /// <summary>
    /// The Windows service: starting it sets the dispatcher going, stopping it stops the dispatcher.
    /// </summary>
    public class SmartPostingService : ServiceBase
    {
        public static string s_serviceName = "SmartPostingService";

        public SmartPostingService()
        {
            ServiceName = s_serviceName;
            CanStop = true;
            Instance = this;
        }

        public static SmartPostingService Instance { get; private set; }

        /// <summary>True while OnStart runs: the service can't be stopped through the SCM then.</summary>
        public bool Starting { get; private set; }

        protected override void OnStart(string[] args)
        {
            Starting = true;
            try
            {
                if (!Dispatcher.Instance.Start())
                    throw new ApplicationException("The SmartPosting service could not start.");
            }
            finally
            {
                Starting = false;
            }
        }

        protected override void OnStop()
        {
            Dispatcher.Instance.Stop();
        }
    }
}
