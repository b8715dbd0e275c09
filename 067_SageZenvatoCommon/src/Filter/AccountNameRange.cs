/*
 * Selects accounts whose names lie between two string bounds, given together at construction and
 * changeable later through the setters. Ordering, comparison and inclusiveness are not decided
 * here; the code that consumes the selection does that.
 */
using System;

namespace Sage.Zenvato.Common.Filter
{
    public class AccountNameRange : AccountSelection
    {
        private String m_startAt;
        private String m_endAt;

        public AccountNameRange(String startAt, String endAt)
        {
            this.m_startAt = startAt;
            this.m_endAt = endAt;
        }

        public String StartAt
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

        public String EndAt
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
    }
}
