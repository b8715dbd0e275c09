/*
 * Defines the COM contracts for a synchronization step. The full interface has run, cancel, log
 * and stream-count members plus settable string properties. A reduced base interface has only run
 * and cancel. StatusUpdate is raised with a major and a minor status pair, each with a percentage,
 * plus a flag saying whether cancelling is possible.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Sage.Zenvato.InternetProducts.Sync
{
    [Guid("E5B3FC71-CBB1-40EF-A87D-63E4C521AC1F")]
    public interface ISyncWizSync
    {
        [DispId(1)] bool Syncronize();
        [DispId(2)] void Cancel();
        [DispId(3)] void ViewLog();
        [DispId(4)] int InboxCount();
        [DispId(5)] int PendingCount();
        [DispId(6)] int ProcessedCount();

        /// <summary>
        /// Each accessor has its own DispId from 99 upward, so getters and setters are separate
        /// dispatch members and stay clear of the method ids 1 to 6.
        /// </summary>
        String SiteID { [DispId(99)] get; [DispId(100)] set; }
        String OPTIONS { [DispId(101)] get; [DispId(102)] set; }

        String ServiceName { [DispId(103)] get; [DispId(104)] set; }
        String isPWAObsolete { [DispId(105)] get; [DispId(106)] set; }
        String isPDDObsolete { [DispId(107)] get; [DispId(108)] set; }
        String isPPSObsolete { [DispId(109)] get; [DispId(110)] set; }

        String isPWARetired { [DispId(111)] get; [DispId(112)] set; }
        String isPDDRetired { [DispId(113)] get; [DispId(114)] set; }

        String isPPSRetired { [DispId(115)] get; [DispId(116)] set; }
    }

    /// <summary>
    /// Reuses DispIds 1 and 2 from ISyncWizSync, so a script calling Syncronize or Cancel by id
    /// reaches the same member through either interface.
    /// </summary>
    [Guid("3D75869E-82AF-4925-BADE-167BF8EFF899")]
    public interface ISyncWizSync_Base
    {
        [DispId(1)] bool Syncronize();
        [DispId(2)] void Cancel();
    }


    /// <summary>
    /// Hidden from COM. Its signature matches ISyncWizSync_Events.StatusUpdate, so an event of this
    /// type can back the COM event.
    /// </summary>
    [ComVisible(false)]
    public delegate void StatusUpdateDelegate(
        string sMajorStatus, int nMajorPercent,
        string sMinorStatus, int nMinorPercent,
        bool bCanCancel);

    /// <summary>
    /// IDispatch-only, so scripting clients can sink StatusUpdate by DispId 1.
    /// </summary>
    [Guid("F89DF647-8482-4F9A-9DED-ADB8DB7B5575"), InterfaceType( ComInterfaceType.InterfaceIsIDispatch)]
    public interface ISyncWizSync_Events
    {
        [DispId(1)] void StatusUpdate(
            string sMajorStatus, int nMajorPercent,
            string sMinorStatus, int nMinorPercent,
            bool bCanCancel);
    }
}
