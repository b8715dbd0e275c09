/*
 * Event data given to OnCommandException handlers when a command's Execute throws. A handler sets
 * ExceptionHandled to stop CommandList from rethrowing the exception.
 */
using System;
using System.Windows.Forms;

namespace Sage.DALRONO.RALNONO.Framework.UI
{
	public class CommandExceptionEventArgs : EventArgs
	{
		private Command m_executedCommand;

		private Exception m_exception;

		private bool m_exceptionHandled;

		// Summary:
		//     Initializes a new instance of the CommandExceptionEventArgs class.
		public CommandExceptionEventArgs(Command commandInstance, Exception thrownException)
		{
			m_executedCommand = commandInstance;
			m_exception = thrownException;
			// Starts false, so the exception is rethrown unless some handler marks it handled.
			m_exceptionHandled = false;
		}

		public Command ExecutedCommand
		{
			get
			{
				return m_executedCommand;
			}
		}

		public Exception ThrownException
		{
			get
			{
				return m_exception;
			}
		}

		public bool ExceptionHandled
		{
			get
			{
				return m_exceptionHandled;
			}
			set
			{
				m_exceptionHandled = value;
			}
		}
	}
}
