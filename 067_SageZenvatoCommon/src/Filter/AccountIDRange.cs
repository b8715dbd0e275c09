/*
 * Selects accounts whose IDs lie between two string bounds. The bounds are only stored. Nothing
 * here checks their order, compares them or decides whether the ends are inclusive; that is left
 * to whatever reads the selection.
 */
using System;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.Common.Filter
{
    public class AccountIDRange : AccountSelection
    {
        private String m_startAt;
        private String m_endAt;

        public AccountIDRange(String startAt, String endAt)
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
