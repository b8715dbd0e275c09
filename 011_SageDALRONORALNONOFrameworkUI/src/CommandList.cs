/*
 * Maps invoker objects to commands and, for menu items, runs the associated command on Click.
 * Exceptions from Execute go to OnCommandException handlers and are rethrown unless a handler sets
 * ExceptionHandled.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.DALRONO.RALNONO.Framework.UI
{
	public class CommandList
	{
		/// <summary>
		/// Keyed by invoker. Hashtable.Add throws ArgumentException if the same invoker is
		/// associated twice.
		/// </summary>
		private Hashtable m_Invokers;

		private ArrayList m_Commands;

		private SafeDelegate m_CommandExceptionHandler;

		// Summary:
		//     Initializes a new instance of the CommandList class.
		public CommandList()
		{
			m_Invokers = new Hashtable();
			m_Commands = new ArrayList();
		}

		private void InvokerAction(object sender, EventArgs e)
		{
			// An invoker with no entry yields null, so no command runs and nothing is raised.
			Command command = (Command)m_Invokers[sender];
			try
			{
				command?.Execute();
			}
			catch (Exception ex)
			{
				CommandExceptionEventArgs commandExceptionEventArgs = new CommandExceptionEventArgs(command, ex);
				// With no subscribers, ExceptionHandled stays false and the exception is rethrown.
				m_CommandExceptionHandler?.InvokeSafe(sender, commandExceptionEventArgs);
				if (!commandExceptionEventArgs.ExceptionHandled)
				{
					throw ex;
				}
			}
		}

		public event CommandExceptionHandler OnCommandException
		{
			add
			{
				m_CommandExceptionHandler = SafeDelegate.CombineUnique(m_CommandExceptionHandler, value);
			}

			remove
			{
				m_CommandExceptionHandler = SafeDelegate.Remove(m_CommandExceptionHandler, value);
			}
		}

		public void Associate(object invoker, Command command)
		{
			MenuItem menuItem = invoker as MenuItem;
			// Every invoker is recorded, but only a MenuItem gets a Click hookup; other invokers
			// never trigger their command.
			m_Invokers.Add(invoker, command);
			m_Commands.Add(command);
			if (menuItem != null)
			{
				menuItem.Click += InvokerAction;
			}
		}
	}
}
