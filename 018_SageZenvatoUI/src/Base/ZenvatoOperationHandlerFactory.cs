using System;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.UI
{
    /// <summary>
    /// The program's handlers of business operations (ApplicationSession installs the factory). The
    /// "Report.ExceptionHandler" operation runs its command and shows a failure to the user, as an
    /// error box owned by the main window, instead of letting it escape into the host; any other id
    /// gets the framework's plain handler.
    /// </summary>
    public class ZenvatoOperationHandlerFactory : BusinessOperationHandlerFactory
    {
        public const string ReportExceptionHandler = "Report.ExceptionHandler";

        public override BaseBusinessOperationHandler GetBusinessOperationHandler(string handlerID)
        {
            if (handlerID == ReportExceptionHandler)
                return new ReportExceptionOperationHandler();
            return base.GetBusinessOperationHandler(handlerID);
        }

        private sealed class ReportExceptionOperationHandler : BaseBusinessOperationHandler
        {
            public override void Execute()
            {
                try
                {
                    DoCommand();
                }
                catch (Exception e)
                {
                    ZenvatoLogFile.Instance.Error(LogFile.LogCategory.General, e.ToString());
                    ZenvatoErrorBox.Show(ApplicationSession.MainWindow, ZenvatoMessageBox.NO_HELP_ID, e.Message, MessageBoxIcon.Error,
                                         MessageBoxExButtons.OK);
                }
            }
        }
    }
}
