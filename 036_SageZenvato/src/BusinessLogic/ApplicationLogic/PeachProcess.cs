/*
 * Holds a window name, a window handle and a process id given to the constructor, and exposes them
 * as read-only properties.
 */
using System;

namespace Sage.Zenvato.BusinessLogic.ApplicationLogic
{
	public class PeachProcess
	{
		/// <summary>
		/// The values are set only here and cannot change afterwards.
		/// </summary>
		public PeachProcess(string windowName, int hWnd, int pid)
		{
			m_windowName = windowName;
			m_hWnd = hWnd;
			m_pid = pid;
		}

		public string windowName
		{
			get { return m_windowName; }
		}

		public int hWnd
		{
			get { return m_hWnd; }
		}

		public int PID
		{
			get { return m_pid; }
		}

		private string m_windowName = String.Empty;
		private string m_pidWnd = String.Empty;
		private int m_hWnd = 0;
		private int m_pid = 0;
	}
}
