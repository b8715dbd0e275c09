namespace Sage.Zenvato.Common
{
	using System;
	using Sage.DALRONO.RALNONO.Framework.Common;
	using System.Collections.Generic;

	/// <summary>
	/// IdleTaskManger manages delegates that should be called when the app is idle.
	/// </summary>
	public class IdleTaskManager
	{
		#region Public Methods

		/// <summary>
		/// Called when the application is idle.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void OnIdle(object sender, EventArgs e)
		{
            // Ticks are 100 ns units, so elapsed ticks compare directly with
            // MAX_IDLE_TIME_PROCESSING.
            long lStartTicks = DateTime.Now.Ticks;
            // Counts the handlers that asked to stay. It starts at -1, so it equals their number
            // minus one.
            int iQuietPeriodLen = -1;

            for (int i = m_IdleEventHandlerList.Count - 1; i >= 0; i--)
            {
                IdleEventArgs idleEventArgs = new IdleEventArgs();
                SafeDelegate idleEventHandler = m_IdleEventHandlerList[i];
                // The handler is taken out before it runs. One that throws, or does not opt back
                // in, is therefore gone from the list.
                m_IdleEventHandlerList.RemoveAt(i);

                try
                {
                    //	Call the safe delegate
                    //	Exceptions that may happen here need to be caught and discarded	
                    //	because the call to DoEvents() will propagate them up the stack.
                    idleEventHandler.InvokeSafe(new object[] { sender, idleEventArgs });
                }
                catch
                {
                }

                //	If someone wants to continue recieving Idle events, so be it..
                if (idleEventArgs.ContinueReceivingIdleEvents)
                {
                    // Re-added at the front, which keeps the handler subscribed for later OnIdle
                    // calls.
                    m_IdleEventHandlerList.Insert(0, idleEventHandler);
                    iQuietPeriodLen++;
                }

                // Check to see if we have hit the end of the 'quiet' period (i.e. nobody wants to receieve
                // idle events anymore).  If so, stop processing the current OnIdle() method, as nobody
                // wants to receive a 'real' OnIdle() event anyway, in this case.
                if ((i - 1) == iQuietPeriodLen)
                {
                    break;
                }

                // If OnIdle has taken too much time, we need to stop and get back to the Windows Msg Loop!
                if ((DateTime.Now.Ticks - lStartTicks) >= MAX_IDLE_TIME_PROCESSING)
                {
                    // The budget is checked only after a handler returns, so a single slow handler
                    // can run past it.
                    break;
                }
            }

            return;
		}

		/// <summary>
		/// Gets an instance of this object. It is a singleton.
		/// </summary>
		public static IdleTaskManager Instance
		{
			get
			{
				if (s_Instance == null)
				{
					// Created on first access and shared by every caller.
					s_Instance = new IdleTaskManager();
				}

				return s_Instance;
			}
		}

		/// <summary>
		/// Occurs when the application is idle.
		/// </summary>
		public event IdleEventHandler Idle
		{
			add
			{
				// Contains and Remove rely on SafeDelegate equality. A handler already registered
				// is not added a second time.
				SafeDelegate del = new SafeDelegate(value);
				if (!m_IdleEventHandlerList.Contains(del))
				{
					m_IdleEventHandlerList.Add(del);
				}
			}
			remove
			{
				// Removing a handler that is not registered does nothing.
				m_IdleEventHandlerList.Remove(new SafeDelegate(value));
			}
		}

		/// <summary>
		/// Set the PostMessageAfterIdle to determine whether to send a message at the end of the Idle loop.
		/// </summary>
		public bool PostMessageAfterIdle
		{
			get { return m_postMessageAfterIdle; }
			set { m_postMessageAfterIdle = value; }
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// IdleTaskManger constructor
		/// </summary>
		private IdleTaskManager()
		{
		}

		#endregion

		#region Private Data Members

        private static IdleTaskManager s_Instance = null;
		private bool m_postMessageAfterIdle = false;
            /// <summary>
            /// 2,500,000 ticks × 100 ns = 0.25 s of handler work per OnIdle call.
            /// </summary>
            private const long MAX_IDLE_TIME_PROCESSING = 2500000;	// 0.25 sec
        private List<SafeDelegate> m_IdleEventHandlerList = new List<SafeDelegate>();
		#endregion
	}
}
