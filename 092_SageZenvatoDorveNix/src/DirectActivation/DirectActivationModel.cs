using Sage.Zenvato.Common;
using Sage.Zenvato.Common.Tools;

namespace Sage.Zenvato.BusinessLogic.ApplicationLogic
{
    /// <summary>
    /// The log of a direct (remote) activation: one file in the product's data folder, written by the
    /// key apply and the activation request, and shown by the activation form afterwards.
    /// </summary>
    public static class DirectActivationModel
    {
        private const string ActivationLogFileName = "DirectActivation.log";
        private static ProfileLogger s_logger;

        public static string ActivationLog
        {
            get { return ZenvatoPaths.DataPath + ActivationLogFileName; }
        }

        public static ProfileLogger Logger
        {
            get
            {
                if (s_logger == null)
                {
                    s_logger = new ProfileLogger(ActivationLog);
                }
                return s_logger;
            }
        }
    }
}
