using Sage.Zenvato.DataTypes;
using Sage.Zenvato.InterOp.Managed;
using Sage.Zenvato.UI.ListView;

namespace Sage.Zenvato.UI.Dashboard.Common
{
    /// <summary>The tasks the dashboard's links start (a link's Tag names its task).</summary>
    public static class TaskManager
    {
        public static class StockTasks
        {
            public enum Commands { ViewPurchasesList, MakePayment, SelectForPayments, MaintainVendors }

            // PEGCMD_SELECT_PAY, the host's Select for Payment command.
            private const int SelectForPaymentCommand = 0x802B;

            public static void Execute(Commands command)
            {
                switch (command)
                {
                    case Commands.ViewPurchasesList:
                        ZenvatoWindowManager.LaunchWindow(DialogID.PurchaseListDialog, ListViewControllerBase.CreateListViewController(DialogID.PurchaseListDialog));
                        break;
                    case Commands.MakePayment:
                        LaunchUnmanagedWindow.LaunchPaymentsWindow(new[] { string.Empty });
                        break;
                    case Commands.SelectForPayments:
                        LaunchUnmanagedWindow.LaunchMenuCommandID(SelectForPaymentCommand);
                        break;
                    case Commands.MaintainVendors:
                        LaunchUnmanagedWindow.LaunchVendorWindow(new[] { string.Empty }, false);
                        break;
                }
            }
        }
    }

    public static class DashUtil
    {
        /// <summary>Opens a text file (a log) in Notepad.</summary>
        public static void OpenInNotepad(string path)
        {
            System.Diagnostics.Process.Start("notepad.exe", "\"" + path + "\"");
        }
    }
}
