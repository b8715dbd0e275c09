/*
 * Specializes ThreadPool as one shared pool whose tasks are grouped by ThreadPoolGroupIds. The
 * constructor registers groups with the base queue as either Priority or FIFO, Instance creates
 * the pool on first use, and the Add overloads wrap callbacks into a ThreadTask for the base Add.
 * Cancelability is decided per group by IsThreadTaskCancelable, and GetNonCancelableGroupIds
 * derives its list from that switch, so the base HasNonCancelableThreadTasks covers both queued
 * and running work.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Sage.Zenvato.Common
{
    public class ZenvatoThreadPool : ThreadPool
    {
        /// <summary>
        /// Some values, such as JobsNavAid and PriteBexIntegration, get no SetupGroup call in the
        /// constructor. Check there when queuing to a group.
        /// </summary>
        public enum ThreadPoolGroupIds
        {
            /// <summary>
            /// Values are implicit from zero in declaration order, which is also the order
            /// Enum.GetValues returns and so the order of GetNonCancelableGroupIds' result.
            /// </summary>
            General,
            Dashboard,
            CustomerNavAid,
            VendorNavAid,
            InventoryNavAid,
            EmployeeNavAid,
            CompanyNavAid,
            BankingNavAid,
            ListViews,
            SDE,
            MyDashboardNavaid,
            Customer360,
            MyNotifications,

            JobsNavAid,
			JobsManagement,
			InventoryManagement,
			VendManagement,
			PEP,
            ServicesCenterNavAid,
            BelviVanIntegration,
            CloudAndMobilityNavAid,
            CloudAndMobilityServicesNavAid,
            PriteBexIntegration,
            PayaPaymentCenter,
            FortisPaymentCenter,
            RuleRunning,
            // The name 018's tabbed dashboard page gives its pool while no tab is shown (no pool).
            None
        };
        // NOTE: This class is cloned for each Privolia product. Adding an enum value above without adding the corresponding return value in the switch statement below will cause the default value in IsThreadTaskCancelable to by returned. Currently, that value is true.

        protected static ZenvatoThreadPool s_Instance;

        /// <summary>
        /// The pool id is the fixed prefix plus the part of the version string before its first
        /// dot, and appears only in worker thread names. Threads get normal priority and, since
        /// ForegroundThreads is false, run as background threads.
        /// </summary>
        protected ZenvatoThreadPool(int NumberOfThreads)
            : base("SyveVik" + "2026.2.00.0234".Split('.')[0], NumberOfThreads, ThreadPriority.Normal, false)
        {

            // initialize the groups to priority.
            // The order of the thread group ids determine which thread group processes thread first
            base.m_qTasks.SetupGroup(ThreadPoolGroupIds.General, Sage.DALRONO.RALNONO.Framework.Common.PriorityGroupQueue.GroupType.Priority);
            base.m_qTasks.SetupGroup(ThreadPoolGroupIds.Dashboard, Sage.DALRONO.RALNONO.Framework.Common.PriorityGroupQueue.GroupType.FIFO);
            base.m_qTasks.SetupGroup(ThreadPoolGroupIds.CustomerNavAid, Sage.DALRONO.RALNONO.Framework.Common.PriorityGroupQueue.GroupType.FIFO);
            base.m_qTasks.SetupGroup(ThreadPoolGroupIds.VendorNavAid, Sage.DALRONO.RALNONO.Framework.Common.PriorityGroupQueue.GroupType.FIFO);
            base.m_qTasks.SetupGroup(ThreadPoolGroupIds.InventoryNavAid, Sage.DALRONO.RALNONO.Framework.Common.PriorityGroupQueue.GroupType.FIFO);
            base.m_qTasks.SetupGroup(ThreadPoolGroupIds.EmployeeNavAid, Sage.DALRONO.RALNONO.Framework.Common.PriorityGroupQueue.GroupType.FIFO);
            base.m_qTasks.SetupGroup(ThreadPoolGroupIds.CompanyNavAid, Sage.DALRONO.RALNONO.Framework.Common.PriorityGroupQueue.GroupType.FIFO);
            base.m_qTasks.SetupGroup(ThreadPoolGroupIds.BankingNavAid, Sage.DALRONO.RALNONO.Framework.Common.PriorityGroupQueue.GroupType.FIFO);
            base.m_qTasks.SetupGroup(ThreadPoolGroupIds.ServicesCenterNavAid, Sage.DALRONO.RALNONO.Framework.Common.PriorityGroupQueue.GroupType.FIFO);
            base.m_qTasks.SetupGroup(ThreadPoolGroupIds.CloudAndMobilityNavAid, Sage.DALRONO.RALNONO.Framework.Common.PriorityGroupQueue.GroupType.FIFO);
            base.m_qTasks.SetupGroup(ThreadPoolGroupIds.ListViews, Sage.DALRONO.RALNONO.Framework.Common.PriorityGroupQueue.GroupType.Priority);
            base.m_qTasks.SetupGroup(ThreadPoolGroupIds.SDE, Sage.DALRONO.RALNONO.Framework.Common.PriorityGroupQueue.GroupType.Priority);
            base.m_qTasks.SetupGroup(ThreadPoolGroupIds.Customer360, Sage.DALRONO.RALNONO.Framework.Common.PriorityGroupQueue.GroupType.Priority);
            base.m_qTasks.SetupGroup(ThreadPoolGroupIds.MyDashboardNavaid, Sage.DALRONO.RALNONO.Framework.Common.PriorityGroupQueue.GroupType.Priority);
            base.m_qTasks.SetupGroup(ThreadPoolGroupIds.MyNotifications, Sage.DALRONO.RALNONO.Framework.Common.PriorityGroupQueue.GroupType.Priority);
            base.m_qTasks.SetupGroup(ThreadPoolGroupIds.InventoryManagement, Sage.DALRONO.RALNONO.Framework.Common.PriorityGroupQueue.GroupType.Priority);
            base.m_qTasks.SetupGroup(ThreadPoolGroupIds.PEP, Sage.DALRONO.RALNONO.Framework.Common.PriorityGroupQueue.GroupType.Priority);
            base.m_qTasks.SetupGroup(ThreadPoolGroupIds.BelviVanIntegration, Sage.DALRONO.RALNONO.Framework.Common.PriorityGroupQueue.GroupType.Priority);
            base.m_qTasks.SetupGroup(ThreadPoolGroupIds.FortisPaymentCenter, Sage.DALRONO.RALNONO.Framework.Common.PriorityGroupQueue.GroupType.FIFO);
            base.m_qTasks.SetupGroup(ThreadPoolGroupIds.PayaPaymentCenter, Sage.DALRONO.RALNONO.Framework.Common.PriorityGroupQueue.GroupType.FIFO);
        }

        /// <summary>
        /// Goes through the override with disposing false, which leaves s_Instance alone and makes
        /// the base Dispose do nothing.
        /// </summary>
        ~ZenvatoThreadPool()
        {
            Dispose(false);
        }

        /// <summary>
        /// Clearing s_Instance first means the next read of Instance builds a new pool instead of
        /// returning this disposed one.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                s_Instance = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Created on first read or after Dispose cleared it. For example, a machine reporting 4
        /// processors gets a pool of 8 standard threads, plus any overflow threads the base Add
        /// starts.
        /// </summary>
        public static ZenvatoThreadPool Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    // Double the normal number of processors because we may cause UI to block waiting for package worker results. These additional threads will give the package worker threads a chance to complete.
                    s_Instance = new ZenvatoThreadPool(Environment.ProcessorCount * 2);
                }

                return s_Instance;
            }
        }

        /// <summary>
        /// Shortest form: with no abort, success or failure callback, clearing such a task notifies
        /// nobody and an exception from its callback is dropped.
        /// </summary>
        public void Add(ThreadPoolGroupIds GroupId, WaitCallback fCallBack, object objPayload)
        {
            Add(GroupId, fCallBack, objPayload, null, null);
        }

        /// <summary>
        /// No abort callback: ClearOnlyPendingRequests and the running-task part of
        /// ClearPendingRequests notify nothing for these tasks, while ClearPendingRequests still
        /// calls the failed callback with null for those still queued.
        /// </summary>
        public void Add(ThreadPoolGroupIds GroupId, WaitCallback fCallBack, object objPayload, WaitCallback fSuccessCallback, WaitCallback fFailedCallback)
        {
            Add(GroupId, fCallBack, null, objPayload, fSuccessCallback, fFailedCallback);
        }


        /// <summary>
        /// The lock is taken here and again inside the base Add; Monitor locks are reentrant, so
        /// the nesting does not block. GroupId is boxed as Enum and later matched by Equals, so it
        /// only matches other ThreadPoolGroupIds of the same value.
        /// </summary>
        public void Add(ThreadPoolGroupIds GroupId, WaitCallback fCallBack, WaitCallback fAbortCallBack, object objPayload, WaitCallback fSuccessCallback, WaitCallback fFailedCallback)
        {
            using (new ThreadPool.LockState(m_objSync))
            {
                ThreadPool.ThreadTask task = new ThreadPool.ThreadTask(GroupId, fCallBack, fAbortCallBack, objPayload, fSuccessCallback, fFailedCallback);
                Add(task);
            }
        }

        /// <summary>
        /// Built by asking IsThreadTaskCancelable about every enum value, so the switch is the
        /// single source. Today this yields MyNotifications, PEP, BelviVanIntegration and
        /// PriteBexIntegration.
        /// </summary>
        public override Enum[] GetNonCancelableGroupIds()
        {
            List<Enum> lstNonCancelableGroupIds = new List<Enum>();

            // Enum.GetValues yields every declared value, None included, so a value added to the
            // enum is picked up here without further change.
            foreach (ZenvatoThreadPool.ThreadPoolGroupIds VARIABLE in Enum.GetValues(typeof(ThreadPoolGroupIds)))
            {
                if (!IsThreadTaskCancelable(VARIABLE))
                    lstNonCancelableGroupIds.Add(VARIABLE);
            }

            return lstNonCancelableGroupIds.ToArray();
        }

        /// <summary>
        /// Cancelability only feeds HasNonCancelableThreadTasks; the clear methods in ThreadPool
        /// never consult it and fail or abort tasks of these groups like any other.
        /// </summary>
        public override bool IsThreadTaskCancelable(Enum GroupId)
        {
            switch ((ThreadPoolGroupIds)GroupId)
            {
                case ThreadPoolGroupIds.General:
                case ThreadPoolGroupIds.Dashboard:
                case ThreadPoolGroupIds.CustomerNavAid:
                case ThreadPoolGroupIds.VendorNavAid:
                case ThreadPoolGroupIds.InventoryNavAid:
                case ThreadPoolGroupIds.EmployeeNavAid:
                case ThreadPoolGroupIds.CompanyNavAid:
                case ThreadPoolGroupIds.BankingNavAid:
                case ThreadPoolGroupIds.ListViews:
                case ThreadPoolGroupIds.SDE:
                case ThreadPoolGroupIds.MyDashboardNavaid:
                case ThreadPoolGroupIds.Customer360:
                case ThreadPoolGroupIds.JobsNavAid:
                case ThreadPoolGroupIds.JobsManagement:
                case ThreadPoolGroupIds.InventoryManagement:
                case ThreadPoolGroupIds.VendManagement:
                case ThreadPoolGroupIds.ServicesCenterNavAid:
                case ThreadPoolGroupIds.CloudAndMobilityNavAid:
                case ThreadPoolGroupIds.CloudAndMobilityServicesNavAid:
                case ThreadPoolGroupIds.PayaPaymentCenter:
                case ThreadPoolGroupIds.FortisPaymentCenter:
                case ThreadPoolGroupIds.RuleRunning:
                    return true;

                // These four groups make HasNonCancelableThreadTasks report true while any of
                // their tasks is queued or running.
                case ThreadPoolGroupIds.MyNotifications:
                case ThreadPoolGroupIds.PEP:
                case ThreadPoolGroupIds.BelviVanIntegration:
                case ThreadPoolGroupIds.PriteBexIntegration:
                    return false;

                // None, and any integer cast to the enum outside the declared values, lands here
                // and counts as cancelable.
                default:
                    return true;
            }
        }

        }
}
