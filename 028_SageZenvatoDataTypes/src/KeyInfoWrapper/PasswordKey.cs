/*
 * Wraps a password string in a serializable key object. The constructor passes the string to
 * Helpers.CheckForNullReference and then stores it, and the read-only Password property, ToString
 * and Equals all work on that one stored string.
 */
using System;
using System.Diagnostics;

using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.DataTypes.KeyInfoWrapper
{
	/// <summary>
	/// Summary description for PasswordKey.
	/// </summary>
	[Serializable()]
	public class PasswordKey
	{
		#region public methods

		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="password"></param>
		public PasswordKey ( string password )
		{
			Helpers.CheckForNullReference ( password, "password" );
			m_password = password;
		}

		#endregion public methods

		#region public properties

		public string Password
		{
			[DebuggerStepThrough]
			get { return m_password; }
		}

		#endregion public properties

		#region Public Static Property Helpers

		/// <summary>
		/// Returns one shared instance, created once when the class is first used, rather than a
		/// new key on each call.
		/// </summary>
		public static PasswordKey EmptyKey { [DebuggerStepThrough] get { return s_EmptyKey; } }

		#endregion

		#region equality and formatting

		/// <summary>
		/// 
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public bool Equals(PasswordKey key)
		{
			if (key == null)
			{
				return false;
			}

            // Compares the stored strings with string.Equals, which is ordinal and case-sensitive;
            // a null key has already returned false above.
            return (m_password.Equals(key.Password));
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public override string ToString ()
		{
			// Returns the password text itself, so formatting a key shows the raw string.
			return m_password;
		}

		#endregion equality and formatting

		#region private variables

		private string m_password;

		#endregion private variables

		#region Private Static Variables

		private static readonly PasswordKey s_EmptyKey = new PasswordKey ( string.Empty );

		#endregion

	} // PasswordKey
} // namespace Sage.Zenvato.DataTypes.KeyInfoWrapper
