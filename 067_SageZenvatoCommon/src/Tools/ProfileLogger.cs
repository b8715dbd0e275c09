/*
 * Writes timestamped entries to a log file, overwriting any existing one, and measures each
 * entry's elapsed time per thread name. Log serializes writers with a lock on the instance and
 * ignores calls made after Close.
 */
using System;
using System.IO; 
using System.Collections; 
using System.Threading;

namespace Sage.Zenvato.Common.Tools
{
	public class ProfileLogger
	{
	protected System.IO.StreamWriter m_file;
	protected DateTime m_lastTimeStamp;
	protected bool m_isopen;
	protected Hashtable m_threads = new Hashtable();

	public ProfileLogger(string fileName)
	{
		m_file =  new StreamWriter(fileName, false);
		m_file.WriteLine("******************** Log Started ******************** ");
		m_file.WriteLine(" ");
		m_file.Flush();
		m_isopen = true;
		m_lastTimeStamp = DateTime.Now;
	}

	public void Log(string text)
	{
		// Exceptions raised while writing an entry are swallowed here.
		try
		{
		lock(this)
		{
			if (!m_isopen)
				return;
			
			DateTime now = DateTime.Now;
			
			string threadName = "MAIN";
			if ( Thread.CurrentThread.Name != null)
				threadName = Thread.CurrentThread.Name;

			// Unnamed threads all share the key MAIN; a thread's first entry measures from the
			// most recent entry of any thread.
			DateTime previousTime = m_lastTimeStamp;
			
			if (m_threads.ContainsKey(threadName)) 
				previousTime = (DateTime)m_threads[threadName];  

			m_file.WriteLine(String.Format("Time: {0}  Entry:{1}  Elapsed:{2}", 
												now.TimeOfDay, 
												text , 
												now - previousTime ));
			
			m_file.Flush();
			m_lastTimeStamp = DateTime.Now;
			if (m_threads.ContainsKey(threadName)) 
				m_threads[threadName] = m_lastTimeStamp;  
			else
				m_threads.Add(threadName, m_lastTimeStamp);  

			}
		}
		catch(Exception)
		{
		}
	}

	/// <summary>
	/// Formatting happens before Log is called, so a format error propagates instead of being
	/// swallowed.
	/// </summary>
	public void LogFormat( String msgFormat, params object[] args )
	{
		Log( String.Format( msgFormat, args ) );
	}

	public void Close()
	{
	lock(this)
	{
		m_isopen = false;
		m_file.WriteLine("... Log closed ...");
		m_file.Close();
	}
	}

	}

}
