using System;

namespace Sage.Zenvato.Common
{
	/// <summary>
	/// Generic Exception thrown when access to an event, method or property is prohibited
	/// </summary>
	public class AccessProhibitedException : System.ApplicationException
	{
		/// <summary>
		/// Thrown when access to an event, method or property is not allowed; the constructors only
		/// pass their arguments on to ApplicationException.
		/// </summary>
		public AccessProhibitedException() { }

		public AccessProhibitedException(string message)
			: base(message)
		{ }

		public AccessProhibitedException(string message, Exception innerException)
			: base(message, innerException)
		{ }
	}
}
