/*
 * Writes timestamped lines to the console and to a per-day file, but only while IsLoggingOn is
 * true, so calls made before Main sets that flag do nothing. The file is opened on the first
 * logged line and kept open, and each line is flushed at once.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace Sage.Zenvato.ObnoNia
{
	class Logger
	{
        private const string        BASE_LOG_FILE_NAME = "ObnoNia.txt";

        static StreamWriter         s_logWriter;
        static string               s_logFileName;
        static bool                 s_isLoggingOn;
        

        static private string TimestampString
        {
            get
            {
                DateTime time = DateTime.Now;
                // Day comes before month here, and hh is a 12-hour clock with no AM/PM marker.
                return string.Format("   {0:yyyy-dd-MM hh:mm:ss.fffffff}",time);
            }
        }
        //-----------------------------------------------------------
        public static string LogFileName
        {
            get 
            { 
				if(s_logFileName == null)
				{
					// Defaults to the ApplicationData folder under Sage\Zenvato, named from the
					// date of first use as yyyyMMdd followed by " ObnoNia.txt". A value set after
					// the writer exists is not used.
					s_logFileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), 
						"Sage", 
						"Zenvato", 
						System.DateTime.Now.ToString("yyyyMMdd") + 
						" ObnoNia.txt");
				}
				return s_logFileName;
			}
            set 
            { 
                s_logFileName = value;
            }
        }
        //-----------------------------------------------------------

        static StreamWriter LogWriter
        {
            get
            {
                if(IsLoggingOn)
                {
                    if(s_logWriter == null)
                    {
                        string logDir = Path.GetDirectoryName(LogFileName);
                        if(!string.IsNullOrEmpty(logDir))
                            Directory.CreateDirectory(logDir);
                        // Opens with append set to false, so a second run on the same day
                        // overwrites that day's file.
                        s_logWriter = new StreamWriter(LogFileName,false);
                        s_logWriter.WriteLine();
                        s_logWriter.WriteLine(string.Format("***{0}]***************** New Session ******************** ",TimestampString));
                        s_logWriter.Flush();
                    }
                    return s_logWriter;
                }
                return null;
            }
        }
		public static void LogWriteLine(string msg)
        {
            if(IsLoggingOn)
            {
                Console.WriteLine(msg);
                LogWriter.WriteLine(string.Format("--[{0}]  --{1}",TimestampString,msg));
                LogWriter.Flush();
            }
        }

		//-----------------------------------------------------------
		public static bool IsLoggingOn
		{
			get
			{
				return s_isLoggingOn;
			}
			set
			{
				s_isLoggingOn = value;
			}
		}
    }
}
