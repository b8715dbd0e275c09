/*
 * Carries the values for a session timestamp event: a logon session id, serial number, extension,
 * login user and an environment-update flag. Three Update flags tell handlers which sessions to
 * touch. The environment flag is set directly, while the company and logon flags are derived from
 * whether SerialNumber and LogonSessionId hold values. Setting those two values is therefore what
 * switches the matching updates on.
 */
using System;

namespace Sage.Zenvato.DataAccess
{
    public class SessionManagerTimestampEventArgs : EventArgs
    {
        public Guid LogonSessionId
        {
            set
            {
                m_logonSessionId = value;
            }
            get
            {
                return m_logonSessionId;
            }
        }
        /// <summary>
        /// Starts at Guid.Empty, so UpdateLogonSession stays false until a real id is assigned.
        /// </summary>
        Guid m_logonSessionId = Guid.Empty;

        public string SerialNumber
        {
            set
            {
                m_SerialNumber = value;
            }
            get
            {
                return m_SerialNumber;
            }
        }
        string m_SerialNumber;

        public int Extension
        {
            set
            {
                m_nExtension = value;
            }
            get
            {
                return m_nExtension;
            }
        }
        int m_nExtension;

        public string LoginUser
            {
            set
            {
                m_LoginUserName = value;
            }
            get
            {
                return m_LoginUserName;
            }
        }
        string m_LoginUserName;

        public bool UpdateEnvironmentSession
        {
            set
            {
                m_updateEnvironmentSession = value;
            }
            get
            {
                return m_updateEnvironmentSession;
            }
        }
        bool m_updateEnvironmentSession;

        public bool UpdateCompanySession
        {
            get
            {
                // True for any non-empty serial number, while both null and "" yield false.
                return !string.IsNullOrEmpty(SerialNumber);
            }
        }

        public bool UpdateLogonSession
        {
            get
            {
                // Any id other than Guid.Empty turns this on, and there is no setter to override
                // it.
                return m_logonSessionId != Guid.Empty;
            }
        }
    }
}
