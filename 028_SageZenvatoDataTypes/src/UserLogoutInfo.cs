/*
 * Carries the data for a user logout: the server time, a message, a message start time, the logout
 * time and the action to take. The properties only read and write their fields and apply no checks
 * between them.
 */
using System;

using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataTypes
{
	public class UserLogoutInfo
	{
		#region constructors
		public UserLogoutInfo ()
		{
			// DateTime.MinValue marks both logout times as not yet set. ServerDateTime is left at
			// default(DateTime), which is the same value.
			m_logoutDateTime = DateTime.MinValue;
			m_logoutMessageStartDateTime = DateTime.MinValue;
			m_logoutMessage = string.Empty;
			// The action stays Undefined until a caller assigns one.
			m_logoutAction = UserLogoutAction.Undefined;
		} // UserLogoutInfo()

		#endregion constructors

		#region Public Properties

		public DateTime ServerDateTime
		{
			get { return m_serverDateTime; }
			set { m_serverDateTime = value; }
		} // ServerDateTime

		public string LogoutMessage
		{
			get { return m_logoutMessage; }
			set { m_logoutMessage = value; }
		} // LogoutMessage

		public DateTime LogoutDateTime
		{
			get { return m_logoutDateTime; }
			set { m_logoutDateTime = value; }
		} // LogoutDateTime

		public DateTime LogoutMessageStartDateTime
		{
			get { return m_logoutMessageStartDateTime; }
			set { m_logoutMessageStartDateTime = value; }
		} // LogoutMessageStartDateTime

		public UserLogoutAction LogoutAction
		{
			get { return m_logoutAction; }
			set { m_logoutAction = value; }
		} // LogoutAction

		#endregion Public Properties

		#region Private Members

		private DateTime m_logoutDateTime;
		private string m_logoutMessage;
		private DateTime m_serverDateTime;
		private UserLogoutAction m_logoutAction;
		private DateTime m_logoutMessageStartDateTime;

		#endregion Private Members
	} // class UserLogoutInfo
} // namespace Sage.Zenvato.DataTypes
