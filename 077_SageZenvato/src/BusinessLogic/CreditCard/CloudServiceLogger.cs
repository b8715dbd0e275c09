/*
 * Adapts the cloud-services ILogger interface to the application's log file: each level forwards
 * its message to the ZenvatoLogFile singleton under the Debugging category, and the level only
 * changes the log call and the header word.
 */
using System;
using Sage.CloudServices.Common;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.BusinessLogic.CreditCard
{
    public class CloudServiceLogger : ILogger
    {
        public const String CS_PREFIX = "Cloud Service Log";

        public void Debug(String msg)
        {
            // The message goes on its own line under the prefixed header, so Error("x") logs
            // "Cloud Service Log ERROR:" followed by "x".
            ZenvatoLogFile.Instance.DebugFormat(LogFile.LogCategory.Debugging, "{0} Debug:\n{1}", CS_PREFIX, msg);
        }

        public void Error(String msg)
        {
            ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.Debugging, "{0} ERROR:\n{1}", CS_PREFIX, msg);
        }

        public void Info(String msg)
        {
            ZenvatoLogFile.Instance.InfoFormat(LogFile.LogCategory.Debugging, "{0} Info:\n{1}", CS_PREFIX, msg);
        }

        public void Warning(String msg)
        {
            ZenvatoLogFile.Instance.WarnFormat(LogFile.LogCategory.Debugging, "{0} WARNING:\n{1}", CS_PREFIX, msg);
        }
    }
}
