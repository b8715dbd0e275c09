/*
 * Lets an idle handler set ContinueReceivingIdleEvents to stay registered; if left false,
 * IdleTaskManager drops the handler after one call.
 */
using System;

namespace Sage.Zenvato.Common
{
    public class IdleEventArgs : EventArgs
    {
        bool m_ContinueReceivingIdleEvents = false;

        public bool ContinueReceivingIdleEvents
        {
            set { m_ContinueReceivingIdleEvents = value; }
            get { return m_ContinueReceivingIdleEvents; }
        }
    }
}
