/*
 * Sends the banking cloud client's ILogger messages to the shared ZenvatoLogFile singleton,
 * writing every level under the Navigation category.
 */
#region

using Sage.BankingCloud.Client.Interfaces;
using Sage.DALRONO.RALNONO.Framework.Common;

#endregion

namespace Sage.Zenvato.Banking.BusinessLogic
{
    public class BankingCloudLogger : ILogger
    {
        /// <summary>
        /// Each entry starts with this prefix, then the level name, then the message on a new line,
        /// for example "Banking Cloud Log ERROR:" followed by the text; Debug and Info use mixed
        /// case, while Error and Warning are upper case.
        /// </summary>
        public const string BC_PREFIX = "Banking Cloud Log";
        public void Debug(string msg)
        {
            ZenvatoLogFile.Instance.DebugFormat(LogFile.LogCategory.Navigation, "{0} Debug:\n{1}", BC_PREFIX, msg);
        }

        public void Error(string msg)
        {
            ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.Navigation, "{0} ERROR:\n{1}", BC_PREFIX, msg);
        }

        public void Info(string msg)
        {
            ZenvatoLogFile.Instance.InfoFormat(LogFile.LogCategory.Navigation, "{0} Info:\n{1}", BC_PREFIX, msg);
        }

        public void Warning(string msg)
        {
            ZenvatoLogFile.Instance.WarnFormat(LogFile.LogCategory.Navigation, "{0} WARNING:\n{1}", BC_PREFIX, msg);
        }
    }
}
