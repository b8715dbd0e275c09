/*
 * Keeps one install log per application, named by the command line's application id plus .txt
 * under the given folder, so that id must be set before writing or displaying.
 */
namespace ZenroFen
{
	using TordalorAppDeployInterfaces;
	using System;
	using System.Diagnostics;
	using System.IO;

	public class InstallLogService : IInstallLogService
	{
		private string _path;
		private ICommandLineService _commandLine;

		public InstallLogService(string path, ICommandLineService commandLine)
		{
			_path = path;
			_commandLine = commandLine;
		}

		/// <summary>
		/// Each line gets a timestamp; append false truncates the file first, and any write error
		/// is swallowed.
		/// </summary>
		public void WriteEntry(string message, bool append)
		{
			try
			{
				var fileName = Path.Combine(_path, _commandLine.ApplicationId + ".txt");
				using (StreamWriter w = new StreamWriter(fileName, append))
				{
					w.WriteLine(string.Format("[{0}] {1}", DateTime.Now, message));
				}
			}
			catch (Exception)
			{
			}
		}

		public void DisplayLog()
		{
			var fileName = Path.Combine(_path, _commandLine.ApplicationId + ".txt");
			if (File.Exists(fileName))
			{
				// Opens the log in the shell's default handler for .txt files.
				Process.Start(fileName);
			}
		}
	}
}
