/*
 * Holds the identity of one user or role (key, GUID, role flag and email) together with an
 * AccessLevel array indexed by permission number. CanEdit uses that array to decide whether a
 * permission may be edited.
 */
using System;

namespace Sage.Zenvato.DataTypes
{
    public class StatusUserRolePermission
    {
        private string m_IDKey;
        private Guid m_GUID;
        private bool m_isRole;
        private AccessLevel[] m_accessLevel;
        private string m_email;

        public StatusUserRolePermission(string key, Guid guid, bool isRole, AccessLevel[] accessLevel)
        {
            m_IDKey = key;
            m_GUID = guid;
            m_isRole = isRole;
            m_accessLevel = accessLevel;
        }

        public string IDKey
        {
            get { return m_IDKey; }
            set { m_IDKey = value; }
        }

        public Guid Guid
        {
            get { return m_GUID; }
            set { m_GUID = value; }
        }

        public bool isRole
        {
            get { return m_isRole; }
            set { m_isRole = value; }
        }

		public string Email
		{
			get
			{
				// A null email reads back as an empty string.
				return m_email ?? string.Empty;
			}
			set
			{
				m_email = value;
			}
		}

		public bool CanEdit ( PermissionType permission )
		{
			// If the entry at index 16 is Full, every permission is editable. Otherwise the entry
			// at the permission's integer value must be Edit (3) or Full (4).
			if ( m_accessLevel [ 16 ] == AccessLevel.Full || m_accessLevel [ ( int ) permission ] >= AccessLevel.Edit )
				return true;
			else
				return false;
		}
    } // class StatusUserRolePermission
} // namespace
