/*
 * Appends timestamped, level-tagged lines to the one log file chosen through SetLogFile. Every
 * public write goes through LogWrite, which does nothing until a path is set and that file already
 * exists. It then opens the file shared, seeks to the end and hands off to AppendLog.
 */
using System;
using System.Diagnostics;
using System.IO;

public static class LogWriter
{
	private static string m_logFilePathName = string.Empty;

	public static void LogWriteInfo(string logMessage)
	{
		LogWrite("Info", logMessage);
	}

	public static void LogWriteDevInfo(string logMessage)
	{
		if (Debugger.IsAttached)
		{
			LogWrite("DevInfo", logMessage);
		}
	}

	public static void LogWriteError(string logMessage)
	{
		LogWrite("Error", logMessage);
	}

	public static void LogWriteWarning(string logMessage)
	{
		LogWrite("Warning", logMessage);
	}

	private static void LogWrite(string logLevel, string logMessage)
	{
		if (m_logFilePathName.Length == 0 || !File.Exists(m_logFilePathName))
		{
			return;
		}
		try
		{
			using StreamWriter streamWriter = new StreamWriter(new FileStream(m_logFilePathName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite));
			streamWriter.BaseStream.Seek(0L, SeekOrigin.End);
			AppendLog(logLevel, logMessage, streamWriter);
		}
		catch (Exception ex)
		{
			Console.WriteLine(ex.Message);
		}
	}

	public static void SetLogFile(string logFilePathName)
	{
		// A path without this suffix is ignored, and the previous path stays in effect.
		if (logFilePathName.EndsWith("aatrixforms.log", StringComparison.OrdinalIgnoreCase))
		{
			m_logFilePathName = logFilePathName;
		}
	}

	private static void AppendLog(string logLevel, string logMessage, TextWriter txtWriter)
	{
		try
		{
			// The level is left-aligned in a seven-character field so that the messages line up.
			txtWriter.WriteLine("{0}   {1, -7}   {2}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), logLevel, logMessage);
			txtWriter.Flush();
		}
		catch (Exception ex)
		{
			Console.WriteLine(ex.Message);
		}
	}
}
