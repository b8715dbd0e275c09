/*
 * Generic range used as GenericFilter.SelectionRange. Its bounds are untyped objects, so one class
 * can serve any property type, and each end has its own inclusion flag. Nothing here compares the
 * bounds or checks their order.
 */
using System;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.Common.Filter
{
    public class FilterRange : FilterSelection
    {
        private Object m_startAt;
        private Object m_endAt;
        /// <summary>
        /// Both flags start true, so the two-argument constructor gives a range with both ends
        /// included. Only the four-argument constructor or the setters can exclude an end; for
        /// example, (0, 10, true, false) leaves out 10.
        /// </summary>
        private bool m_includeStartAt = true;
        private bool m_includeEndAt = true;

        public FilterRange(Object startAt, Object endAt)
        {
            this.m_startAt = startAt;
            this.m_endAt = endAt;
        }

        public FilterRange(Object startAt, Object endAt, bool includeStartAt, bool includeEndAt)
        {
            this.m_startAt = startAt;
            this.m_endAt = endAt;
            this.m_includeStartAt = includeStartAt;
            this.m_includeEndAt = includeEndAt;
        }

        public Object StartAt
        {
            get
            {
                return m_startAt;
            }
            set
            {
                m_startAt = value;
            }
        }

        public Object EndAt
        {
            get
            {
                return m_endAt;
            }
            set
            {
                m_endAt = value;
            }
        }  

        public bool IncludeStartAt
        {
            get
            {
                return m_includeStartAt;
            }
            set
            {
                m_includeStartAt = value;
            }
        }
 
        public bool IncludeEndAt
        {
            get
            {
                return m_includeEndAt;
            }
            set
            {
                m_includeEndAt = value;
            }
        }
    }
}
