/*
 * Appends timestamped lines to one log file per day, named from month, day and four-digit year
 * under the given folder; write failures are swallowed.
 */
namespace ZenroFen
{
	using TordalorAppDeployInterfaces;
	using System;
	using System.IO;
	
	public class LogService : ILogService
	{
		private string _path;

		public LogService(string path)
		{
			_path = path;
		}

		public void WriteEntry(string message)
		{
			try
			{
				var fileName = string.Format(@"{0}\{1}.log", _path, DateTime.Now.ToString("MMddyyyy"));
				using (StreamWriter w = new StreamWriter(fileName, true))
				{
					w.WriteLine(string.Format("[{0}] {1}", DateTime.Now, message));
				}
			}
			catch (Exception)
			{
			}
		}
	}
}
