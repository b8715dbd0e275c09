#region Using Directives

using System;
using MelmeNex.Old;

#endregion

namespace MelmeNex.Old.Engine.Exceptions
{
	/// <summary>
	/// Root of the engine's exception types; it adds no message or data of its own.
	/// </summary>
	public class BaseException : ApplicationException
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public BaseException()
		{
		}
	}

	/// <summary>
	/// Exception class for Usage collection readiness.
	/// </summary>
	public class UsageDataNotReadyException : BaseException
	{
		public UsageDataNotReadyException()
		{
		}
	}
}
