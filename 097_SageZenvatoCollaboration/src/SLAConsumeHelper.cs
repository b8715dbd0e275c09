/*
 * Counts nested SLA starts against one single-user access area, so only the first Start claims the
 * area and only the matching last Stop ends it. Ownership is split between the payload-consume
 * worker thread and all other threads. While one side holds the count, Start returns false and
 * Stop does nothing for the other side. For API accessors the current directory is switched to the
 * company data path around starting and ending the area.
 */
using System;
using System.IO;
using System.Threading;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.Zenvato.InterOp.Managed;

namespace Sage.Zenvato.Collaboration
{
    class SLAConsumeHelper
    {
        private volatile int m_SLACount = 0;
        private volatile Thread m_CurrentThreadOwner = null;
        private SingleUserAccess m_SageDriveConsumeArea = new SingleUserAccess(SingleUserAccess.Area.GENERAL_SAGEDRIVE_IDLE);
        private bool m_IsApiAccessor = false;
        private string m_APIAccessorPreviousWorkingDirectory = string.Empty;

        public SLAConsumeHelper(bool isApiAccessor)
        {
            m_IsApiAccessor = isApiAccessor;
        }

        public bool HasSLA
        {
            get
            {
                return m_SLACount > 0;
            }
        }

        public bool Start()
        {
            if (m_SLACount == 0)
            {
                if (m_IsApiAccessor)
                {
                    // The previous directory stays stored after Start, so the final Stop knows to
                    // switch to the company path again around ending the area.
                    m_APIAccessorPreviousWorkingDirectory = Directory.GetCurrentDirectory();
                    Directory.SetCurrentDirectory(CompanyContext.Instance.CompanyDataPath);
                }
                // If the area cannot be started, the count stays 0 and Start returns false.
                if (m_SageDriveConsumeArea.Start())
                {
                    ++m_SLACount;
                    m_CurrentThreadOwner = Thread.CurrentThread;
                }
                if (!String.IsNullOrEmpty(m_APIAccessorPreviousWorkingDirectory))
                {
                    Directory.SetCurrentDirectory(m_APIAccessorPreviousWorkingDirectory);
                }
            }
            else if (IsThreadSLAOwner)
            {
                ++m_SLACount;
            }
            else
            {
                return false; //waiting for a SLA owner - timout;
            }
            return m_SLACount > 0;
        }

        public void Stop(bool releaseAllLocks)
        {
            if (!IsThreadSLAOwner) //could return if no sla, but lets protect our data
            {
                return;
            }

            // Ends the area and zeroes the count whatever its depth, so a count of 3 goes straight
            // to 0.
            if (releaseAllLocks)
            {
                m_SageDriveConsumeArea.End();
                m_SLACount = 0;
                return;
            }
            
            // Only the last nested Stop ends the area: Start, Start, Stop leaves count 1 with the
            // area held, and the next Stop ends it.
            if (m_SLACount == 1)
            {
                if (!String.IsNullOrEmpty(m_APIAccessorPreviousWorkingDirectory))
                {
                    Directory.SetCurrentDirectory(CompanyContext.Instance.CompanyDataPath);
                }

                m_SageDriveConsumeArea.End();

                if (!String.IsNullOrEmpty(m_APIAccessorPreviousWorkingDirectory))
                {
                    Directory.SetCurrentDirectory(m_APIAccessorPreviousWorkingDirectory);
                    m_APIAccessorPreviousWorkingDirectory = null;
                }
            }

            if (m_SLACount > 0) //just to be safe
            {
                --m_SLACount;
            }
            
        }

        private bool IsThreadSLAOwner
        {
            get
            {
                // Compares sides, not single threads: if the worker took the area, only the worker
                // is owner; otherwise any thread but the worker is.
                if (m_CurrentThreadOwner == CollaborationConsumePayloadBackgroundWorker.WorkerThread)
                {
                    return Thread.CurrentThread == CollaborationConsumePayloadBackgroundWorker.WorkerThread;
                }
                else
                {
                    return Thread.CurrentThread != CollaborationConsumePayloadBackgroundWorker.WorkerThread;
                }
            }
        }
    }
}
